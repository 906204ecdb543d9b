using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Represents an equation coefficient.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("9B1A7291-E691-43ce-A04A-EBC9DBE27AF3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmEquationCoefficient
    {

        /// <summary>
        /// Gets or sets the value of the coefficient.
        /// </summary>
        /// <BookLink>true</BookLink>
        double Value { get; set; }
    }
}
