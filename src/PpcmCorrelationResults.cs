namespace LorleFen.Ppcm
{
	/// <summary>
	/// Holds the correlation coefficient and the probability of correlation of an analysis.
	/// </summary>
	internal class PpcmCorrelationResults : IPpcmCorrelationResults
	{
		private double correlationCoefficient;

		private double probabilityOfCorrelation;

		public PpcmCorrelationResults(double correlationCoefficient, double probabilityOfCorrelation)
		{
			this.correlationCoefficient = correlationCoefficient;
			this.probabilityOfCorrelation = probabilityOfCorrelation;
		}

		public double CorrelationCoefficient
		{
			get { return correlationCoefficient; }
		}

		public double ProbabilityOfCorrelation
		{
			get { return probabilityOfCorrelation; }
		}

		internal void SetCorrelationCoefficient(double correlationCoefficient)
		{
			this.correlationCoefficient = correlationCoefficient;
		}

		internal void SetProbabilityOfCorrelation(double probabilityOfCorrelation)
		{
			this.probabilityOfCorrelation = probabilityOfCorrelation;
		}

		/// <summary>
		/// Returns the correlation coefficient and the probability of correlation.
		/// </summary>
		public override string ToString()
		{
			return string.Format("CorrelationCoefficient: {0}, ProbabilityOfCorrelation: {1}",
				correlationCoefficient, probabilityOfCorrelation);
		}
	}
}
