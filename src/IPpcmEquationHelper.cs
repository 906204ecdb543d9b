/*
 * Declares a COM-visible helper contract for equations: sampling an equation across an x range,
 * mapping an analysis equation type to an internal name, and building equations either from an
 * internal name with coefficient values or from a set of type flags.
 */
using System;
using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// A helper class to assist with <see cref="IPpcmEquation"/> classes.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("E34735C5-4032-488c-8FAE-9037EE24D20C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmEquationHelper
    {
        void CalculateValues(IPpcmEquation equation, double minX, double maxX, int count, out double[] xValues,
            out double[] yValues);
        string HelperEquationInternalName(PpcmAnalyzeEquationTypes ppcmAnalyzeEquationType);
        IPpcmEquation CreatePpcmEquationFromInternalName(string ppcmEquationInternalName, double[] coefficientValues);
        /// <summary>
        /// PpcmAnalyzeEquationTypes is a flags enum, so several types such as Linear and
        /// Logarithmic can be combined in one call.
        /// </summary>
        IPpcmEquation[] CreateEquations(PpcmAnalyzeEquationTypes equationTypes);
    }
}
