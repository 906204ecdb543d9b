namespace LorleFen.Ppcm
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Contains the results about analyzing multivariate correlation.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("20B9D3AD-397F-46a5-A5A2-BFD991992764")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmMultivariateCorrelationResult 
    {
        /// <summary>
        /// Gets the X index.
        /// </summary>
        int XIndex { get; } // This is both an index into a 2D array of x values as well as the "column" index of the 
                            // covariance matrix.

        /// <summary>
        /// Gets the cumulative percentage of Y variance explained at this step in the process.
        /// </summary>
        double CumulativePercentOfYVarianceExplained { get; }
        
        /// <summary>
        /// Gets the cumulative R Squared at this step of the process.
        /// </summary>
        double CumulativeRSquared { get; }
    }
}
