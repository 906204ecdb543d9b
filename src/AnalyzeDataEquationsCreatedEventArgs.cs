using System;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Handler for the <code>AnalyzeDataEquationsCreated</code> event.
    /// </summary>
    internal delegate void AnalyzeDataEquationsCreated(object sender, AnalyzeDataEquationsCreatedEventArgs e);

    /// <summary>
    /// Arguments used for the <code>AnalyzeDataEquationsCreated</code> event, available to be run
    /// by clients.
    /// </summary>
	internal class AnalyzeDataEquationsCreatedEventArgs : System.EventArgs
	{
        /// <summary>
        /// Array of equations that are created by the logic doing creation of equations
        /// </summary>
		public IPpcmEquation[] EquationArray;
	}
}
