using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Represents a change point found in a trend by <see cref="IPpcmDataAnalyzer.FindLastChangePoint"/>.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("FD1BBEE2-8376-470E-8620-0394EAB9AC5C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmTrendChangePoint
    {
        /// <summary>
        /// Gets the index of the change point: the change lies between the points at this index and the next.
        /// </summary>
        int IndexOfChangePoint { get; }
    }
}
