using System;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Handler for the <code>AnalyzeDataCorrelationCalculated</code> event.
    /// </summary>
    internal delegate void AnalyzeDataCorrelationCalculated(object sender, AnalyzeDataCorrelationCalculatedEventArgs e);

    /// <summary>
    /// Arguments used for the <code>AnalyzeDataCorrelationCalculated</code> event, available to be run
    /// by clients.
    /// </summary>
    internal class AnalyzeDataCorrelationCalculatedEventArgs : System.EventArgs
	{
        /// <summary>
        /// The correlation coefficient value that was just calculated... R value.
        /// </summary>
		public double CorrelationCoefficient;

        /// <summary>
        /// The probability of correlation that was just calculated... P value.
        /// </summary>
		public double ProbabilityOfCorrelation;
	}
}
