using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Represents a linear equation, y = Intercept + Gradient * x.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("DC93881A-7ED6-4775-A23C-73CD9E9D634A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmLinearEquation : IPpcmEquation
    {
        /// <summary>
        /// Gets and sets the gradient of the line.
        /// </summary>
        double Gradient { get; set; }

        /// <summary>
        /// Gets and sets the intercept of the line.
        /// </summary>
        double Intercept { get; set; }
    }
}
