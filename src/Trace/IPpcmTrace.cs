using System.Runtime.InteropServices;

namespace LorleFen.Ppcm.Trace
{
    /// <summary>
    /// Receives the trace messages of the Ppcm; assign one to <see cref="IPpcm.Trace"/>.
    /// </summary>
    [Guid("F537427E-3417-40E0-9896-8AA7F4CB9E9E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmTrace
    {
    }
}
