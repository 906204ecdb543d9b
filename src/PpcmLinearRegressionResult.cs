/*
 * Stores the intercept, the parameter estimates and their standard errors from one linear
 * regression. The analyzer sets all four values in a single Initialize call, and the index getters
 * then read the stored arrays, so Initialize must be called before ParameterCount or either
 * getter.
 */
namespace LorleFen.Ppcm
{
	/// <summary>
	/// Holds the result of a linear regression; the analyzer fills it through
	/// <see cref="IPpcmLinearRegressionResultPrivate"/>.
	/// </summary>
	internal class PpcmLinearRegressionResult : IPpcmLinearRegressionResultPrivate
	{
		private double[] parameterEstimates;

		private double[] parameterEstimatesStandardError;

		public bool AnalyzedOk { get; set; }

		public string ErrorMessage { get; set; }

		public double Intercept { get; private set; }

		public double InterceptStandardError { get; private set; }

		public void Initialize(double intercept, double interceptStandardError, double[] parameterEstimates,
			double[] parameterEstimatesStandardError)
		{
			Intercept = intercept;
			InterceptStandardError = interceptStandardError;
			// Both arrays are kept by reference, so index j of one array and index j of the other
			// describe the same parameter.
			this.parameterEstimates = parameterEstimates;
			this.parameterEstimatesStandardError = parameterEstimatesStandardError;
		}

		public int ParameterCount()
		{
			return parameterEstimates.Length;
		}

		public double GetParameterEstimate(int index)
		{
			return parameterEstimates[index];
		}

		public double GetParameterEstimateStandardError(int index)
		{
			return parameterEstimatesStandardError[index];
		}
	}
}
