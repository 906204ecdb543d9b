using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{

    /// <summary>
    /// Provides the ability to evaluate equations for the purposed of fitting curves using non-linear regression.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("130BFECC-4A38-49d2-B5E2-FDD0C1218493")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(false)]
    internal interface IPpcmEquationEvaluator
    {
        /// <summary>
        /// Calculates the value of the y regression point for the x value.
        /// </summary>
        /// <param name="x">
        /// The x value.
        /// </param>
        /// <param name="y">
        /// When this method returns, contains the y value of the regression point.
        /// </param>
        /// <param name="coefficientValues">
        /// The current state of the coefficients being estimated.
        /// </param>
        /// <param name="yFirstDerivitive">
        /// When this method returns, contains the partial derivitives (slope) of the equation with respect to each 
        /// parameters.
        /// </param>
        void CalculateRegressionPoint(double x, double[] coefficientValues, out double y, ref double[] yFirstDerivitive);

        /// <summary>
        /// Initializes the equation for calculating points of the regression.
        /// </summary>
        /// <param name="minX">
        /// The minimum x value.
        /// </param>
        /// <param name="maxX">
        /// The maximum x value.
        /// </param>
        void NlrInitialize(double minX, double maxX);

        /// <summary>
        /// Gets the number of coefficients for the non-linear analysis.
        /// </summary>
        /// <remarks>
        /// This can be different than the coefficients used with the equation.
        /// </remarks>
        int NlrCoefficientCount { get; }
      
        /// <summary>
        /// Sets the coefficient values.
        /// </summary>
        /// <param name="nlrCoefficientValues">
        /// The array of values corresponding to the value from <see cref="NlrCoefficientCount"/>.
        /// </param>
        void SetNlrCoefficientValues(double[] nlrCoefficientValues);

        /// <summary>
        /// Calculates the initial guesses for the coefficients.
        /// </summary>
        /// <param name="nlrCoefficientValues">
        /// The array of values returned to the client.
        /// </param>
        /// <param name="correlationResults">
        /// Calculated correlation results.
        /// </param>
        /// <param name="x">
        /// The x values of the data.
        /// </param>
        /// <param name="y">
        /// The y values of the data.
        /// </param>
        void GetNlrInitialCoefficientGuesses(ref double[] nlrCoefficientValues, 
            IPpcmCorrelationResults correlationResults, double[] x, double[] y);

    }
}
