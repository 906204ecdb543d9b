namespace LorleFen.Ppcm.PpcmConsumer
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Provides the ability to receive events during execution of <see 
    /// cref="IPpcmDataAnalyzer.FindLastChangePoint"/>.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("5144D173-AE5C-4aa2-92A3-4E37E4E7DD8F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmChangePointDetectorEventHandler
    {
        /// <summary>
        /// Called when a potential change point is detected.
        /// </summary>
        /// <param name="yValues">
        /// The values of y such that <paramref name="yValues"/>[<paramref name="indexOfChangePoint"/>] and 
        /// <paramref name="yValues"/>[<paramref name="indexOfChangePoint"/>+1] represent the candidate change point.
        /// </param>
        /// <param name="xValues">
        /// The values of x such that <paramref name="xValues"/>[<paramref name="indexOfChangePoint"/>] and 
        /// <paramref name="xValues"/>[<paramref name="indexOfChangePoint"/>+1] represent the candidate change point.
        /// </param>
        /// <param name="indexOfChangePoint">
        /// The index of the change point.
        /// </param>
        /// <param name="acceptChangePoint">
        /// When this method returns, this value indicates if the candidate change point should be accepted or not.
        /// </param>
        /// <param name="vetoReason">
        /// When this method returns, this value contains the reason the change point was vetoed. If <paramref 
        /// name="acceptChangePoint"/> is true, this value must be null or zero length.
        /// </param>
        void OnPotentialChangePointDetected(double[] yValues, double[] xValues, int indexOfChangePoint, out bool acceptChangePoint, out string vetoReason);
    }
}
