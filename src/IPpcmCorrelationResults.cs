using System;
using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Provides an object model for aceessing both correlation coeffecient and
    /// probability of correlation.
    /// </summary>
    [Guid("F5D088E1-5DF8-4761-A380-960CB4E7598B")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPpcmCorrelationResults
    {
        /// <summary>
        /// The R value of the analysis.
        /// </summary>
        double CorrelationCoefficient { get; }

        /// <summary>
        /// The P value for that correlation.
        /// </summary>
        double ProbabilityOfCorrelation { get;  }

    }
}
