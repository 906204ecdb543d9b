using System.Runtime.InteropServices;

namespace LorleFen.Ppcm.Trace
{
    /// <summary>
    /// Describes the types of messages that are to be traced.
    /// </summary>
    [Guid("20E67F7C-CC0A-4b90-B476-84EF4BC4D38B")]
    [System.Flags]
    [ComVisible(true)]
    public enum PpcmTraceMessageType
    {
        /// <summary>
        /// There is an error in the Ppcm.
        /// </summary>
        Error = 0x01,

        /// <summary>
        /// There is a warning in the Ppcm.
        /// </summary>
        Warning = 0x02,

        /// <summary>
        /// There is an informational message coming from the Ppcm.
        /// </summary>
        Info = 0x04,

        /// <summary>
        /// There is a debug message coming from the Ppcm.
        /// </summary>
        Debug = 0x08
    }
}
