/*
 * Declares the COM-visible factory that creates IPpcm instances and reports an assembly file, plus
 * a COM-hidden interface that builds correlation results.
 */
using System;
using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    using NonLinearRegressionAnalyzer;
    using Statistics;

    /// <summary>
    /// Presents information about an analyzed data.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("CF9AD59E-61CE-4c03-A709-BDDC7B4A4A27")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmFactory
    {
        IPpcm CreatePpcm();
        string AssemblyFile();
    }

    [ComVisible(false)]
    [Guid("F6226D9D-5A5C-4a7f-96B6-F992E30DA067")]
    public interface IPpcmFactoryPrivate
    {
        /// <summary>
        /// Argument order is coefficient then probability, the reverse of the out parameters of
        /// GetCorrelation, so swapping them compiles silently.
        /// </summary>
        IPpcmCorrelationResults CreateCorrelationResults(double correlationCoefficient, double probabilityOfCorrelation);
    }
}
