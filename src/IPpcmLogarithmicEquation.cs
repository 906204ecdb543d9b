using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Represents a logarithmic equation.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    /// <Note>
    /// This type of equation is represented as <ph conref="MiscEquations.xml#MiscEquations/LogarithmicEquationString" 
    ///  />. 
    /// </Note>
    [Guid("CA68059A-6D6B-4090-801F-4A91BA9E33B1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmLogarithmicEquation : IPpcmEquation
    {
        /// <summary>
        /// Gets and sets the A coefficient in the equation.
        /// </summary>
        /// <BookLink>true</BookLink>
        /// <QualityBand>Preview</QualityBand>
        double A { get; set; }
        /// <summary>
        /// Gets and sets the B coefficient in the equation.
        /// </summary>
        /// <BookLink>true</BookLink>
        /// <QualityBand>Preview</QualityBand>
        double B { get; set; }
        /// <summary>
        /// Gets and sets the C coefficient in the equation.
        /// </summary>
        /// <BookLink>true</BookLink>
        /// <QualityBand>Preview</QualityBand>
        double C { get; set; }
    }
}
