using System;
using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Provides access to the various results of an equation analysis
    /// </summary>
    [Guid("B6FB1071-A2A3-4fc6-B35E-EC8AAF914BA5")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPpcmDataAnalysisResults
    {
        /// <summary>
        /// Returns the correlation results encapsulated in an object.
        /// </summary>
        IPpcmCorrelationResults PpcmCorrelationResults { get; }

        /// <summary>
        /// Indicates whether the analysis process was cancelled by a subscriber to
        /// any of the cancellable events that might be part of the analysis.
        /// </summary>
        bool AnalysisCancelled { get; }

        /// <summary>
        /// Returns the number of equations that were analyzed as part of this
        /// analysis process.
        /// </summary>
        int EquationCount { get; }

        /// <summary>
        /// Access to all of the equation objects analyzed in this data
        /// analysis.  Use <code>EquationCount</code> to determine the number
        /// of equations available to be accessed to loop through all available items.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        IPpcmEquation GetEquation(int index);

        /// <summary>
        /// Returns the equation of the specified analyzed equation type
        /// </summary>
        /// <param name="equationType">Requested equation type</param>
        /// <returns>Equation of the specified type, or a null value if the requested type
        /// is not found </returns>
        IPpcmEquation GetEquationOfType(PpcmAnalyzeEquationTypes equationType);

        /// <summary>
        /// Some helper equations might not be standard equation types.  One can look
        /// them up by name using the internal name of the equation given name of this method.
        /// </summary>
        /// <param name="internalName">Internal name of the equation.</param>
        /// <returns>Reference to the equation, or null if the given name is not found.</returns>
        IPpcmEquation GetEquationByName(string internalName);

        /// <summary>
        /// Returns the one equation object that has the highest goodness of fit value.
        /// Use this as the equation to have filters applied to, or use it as the
        /// one for the user to select if asking for preference.
        /// </summary>
        /// <returns></returns>
        IPpcmEquation GetBestFitEquation();

        /// <summary>
        /// Returns the "best fit" equation.  This is determined not by simply looking
        /// for the equation with the highest goodness of fit, but rather by selecting the
        /// first equation from the given list whose fit is not significantly worse than
        /// that of the equation with the highest goodness of fit.  If we don't find any
        /// such equation in the list, we select the equation with the highest goodness of fit value.
        /// </summary>
        /// <param name="preferredEquationList">A comma deliminated list of equation internal names
        /// representing a list of equations to select from in order of preference.</param>
        /// <param name="equationEquivalenceConfidence">A decimal value used to determine whether the
        /// magnitude of the goodness of fit for two equations is equivalent.</param>
        IPpcmEquation GetBestFitEquation(string preferredEquationList, double equationEquivalenceConfidence);

        /// <summary>
        /// Same as the other method, but this has a repeatable getting best fit equation.  It
        /// effectively calls the other method to get a result first, checks to see whether the given
        /// result is of the same name as the equation to "ignore", and if so, disables that
        /// equation, then re-calls the first method and returns the results from
        /// that call.  It also re-enables the disabled equation afterwards.
        /// </summary>
        /// <param name="preferredEquationList">See other call</param>
        /// <param name="equationEquivalenceConfidence">See other call</param>
        /// <param name="ignoreEquationInternalName"></param>
        /// <returns></returns>
        IPpcmEquation GetBestFitEquation(string preferredEquationList, double equationEquivalenceConfidence,
            string ignoreEquationInternalName);

        /// <summary>
        /// If "Singluar Matrix" errors are permitted, we return the errors to clients without
        /// running the analysis.  This Property indicates whether the analysis was run
        /// and a singular matrix error was set in one of the equations.
        /// </summary>
        bool SingularMatrixErrorEncountered { get; }
    }
}
