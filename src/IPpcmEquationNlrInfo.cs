using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Provides information about the non-linear regression used to fit an equation.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("7947BB6F-A3A4-4342-A31D-866370B6EA9B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmEquationNlrInfo
    {
        /// <summary>
        /// Gets the iteration limit of the non-linear regression.
        /// </summary>
        int NlrIterationLimit { get; }

        /// <summary>
        /// Gets the number of iterations used by the non-linear regression.
        /// </summary>
        int NlrIterationsUsed { get; }

        /// <summary>
        /// Gets the time in milliseconds taken by the non-linear regression.
        /// </summary>
        int NlrTimeMs { get; }
    }

    /// <summary>
    /// Redeclares the members of IPpcmEquationNlrInfo with setters only, like
    /// IPpcmLinearRegressionResultPrivate, so that only code in this assembly records them.
    /// </summary>
    internal interface IPpcmEquationNlrInfoPrivate : IPpcmEquationNlrInfo
    {
        new int NlrIterationLimit { set; }

        new int NlrIterationsUsed { set; }

        new int NlrTimeMs { set; }
    }
}
