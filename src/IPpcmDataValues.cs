using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Provides access to the Ppcm to a consumer of the Ppcm.
    /// </summary>
    [Guid("5211CB6D-D6F7-4f2f-A29B-DD0C894DB04C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(false)]
    internal interface IPpcmDataValues
    {
        int Count { get; }
        /// <summary>
        /// Reads count values starting at startIndex, so callers can take the data in slices up to
        /// Count.
        /// </summary>
        void GetValues(int startIndex, int count, out double[] yValues, out double[] xValues);
        void GetXRange(out double minX, out double maxX);
        PpcmCorrelationConstraint CorrelationConstraint { get; set; }
    }
}
