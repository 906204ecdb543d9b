namespace LorleFen.Ppcm.PpcmConsumer
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Provides progress notification over longer running functions.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("2718B631-1BEA-430c-8AF8-373532F27DB8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmProgressHandler
    {
        /// <summary>
        /// Called to provide progress notification.
        /// </summary>
        /// <param name="percentComplete">
        /// The percentage complete of this particular function.
        /// </param>
        /// <param name="cancel">
        /// When this method returns, the value indicates if the function should cancel or not.
        /// </param>
        void OnProgress(int percentComplete, out bool cancel);
    }
}
