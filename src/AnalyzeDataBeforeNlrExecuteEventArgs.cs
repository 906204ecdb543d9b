using System;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Handler for the <code>AnalyzeDataBeforeNlrExecute</code> event.
    /// </summary>
    internal delegate void AnalyzeDataBeforeNlrExecute(object sender, AnalyzeDataBeforeNlrExecuteEventArgs e);

    /// <summary>
    /// Arguments used for the <code>AnalyzeDataBeforeNlrExecute</code> event, available to be run
    /// by clients.
    /// </summary>
    internal class AnalyzeDataBeforeNlrExecuteEventArgs : System.EventArgs
	{
        /// <summary>
        /// Equation about to be analyzed.
        /// </summary>
        public IPpcmEquation PpcmEquation;

        /// <summary>
        /// Minimum X value... corresponds to the X value of the first data point
        /// about to be processed.
        /// </summary>
		public double MinX;

        /// <summary>
        /// Maximum X value... corresponds to the X value of the last data point
        /// about to be processed.
        /// </summary>
		public double MaxX;
	}
}
