using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Holds the results of <see cref="IPpcmDataAnalyzer.AnalyzeMultivariateData"/>: one result for each
    /// independent variable selected, in the order of selection.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("2104F3B1-34D4-479A-BD9A-82829AE9B542")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmMultivariateDataAnalysisResults
    {
        /// <summary>
        /// Gets the number of results.
        /// </summary>
        int ResultCount { get; }

        /// <summary>
        /// Gets a result.
        /// </summary>
        /// <param name="index">
        /// The index of the result, from 0 to <see cref="ResultCount"/> - 1.
        /// </param>
        IPpcmMultivariateCorrelationResult GetResult(int index);

        /// <summary>
        /// Indicates whether the analysis was cancelled through the progress handler.
        /// </summary>
        bool AnalysisCancelled { get; }
    }
}
