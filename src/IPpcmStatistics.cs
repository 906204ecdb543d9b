using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Gives access to equation statistics through <see cref="IPpcm.PpcmStatistics"/>.
    /// </summary>
    [Guid("11040051-2E8C-4F90-91AA-FCCEE572ACB5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmStatistics
    {
    }
}
