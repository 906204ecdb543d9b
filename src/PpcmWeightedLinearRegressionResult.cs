namespace LorleFen.Ppcm
{
	/// <summary>
	/// Holds the result of a weighted linear regression; the analyzer fills it through
	/// <see cref="IPpcmWeightedLinearRegressionResultPrivate"/>.
	/// </summary>
	internal class PpcmWeightedLinearRegressionResult : IPpcmWeightedLinearRegressionResultPrivate
	{
		public bool AnalyzedOk { get; set; }

		public string ErrorMessage { get; set; }

		public double Intercept { get; set; }

		public double Gradient { get; set; }
	}
}
