namespace LorleFen.Ppcm
{
	/// <summary>
	/// Holds one step of a multivariate run: the X index and the R squared reached with that
	/// variable and all earlier ones in the sequence.
	/// </summary>
	internal class PpcmMultivariateCorrelationResult : IPpcmMultivariateCorrelationResult
	{
		/// <summary>x index corresponds to the array index in the variable being proccessed</summary>
		private int xIndex;

		/// <summary>the cumulative r squared value for this x label and all x labels prior to it in the sequence</summary>
		private double cumulativeRSquared;

		/// <summary>Constructor</summary>
		/// <param name="xIndex"></param>
		/// <param name="cumulativeRSquared"></param>
		public PpcmMultivariateCorrelationResult(int xIndex, double cumulativeRSquared)
		{
			this.cumulativeRSquared = cumulativeRSquared;			
			this.xIndex = xIndex;
		}

		public int XIndex
		{
			get { return xIndex; }
		}

		/// <summary>
		/// Scales the fraction to a percent, so an R squared of 0.42 reads as 42.
		/// </summary>
		public double CumulativePercentOfYVarianceExplained
		{
			get { return cumulativeRSquared * 100; }
		}

		public double CumulativeRSquared
		{
			get { return cumulativeRSquared; }
		}
	}
}
