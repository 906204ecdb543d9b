using LorleFen.Shared.Common;

namespace LorleFen.Ppcm.Statistics.Regression
{
	/// <summary>
	/// Weighted least-squares regression over the rows of x as given; no intercept row is added.
	/// </summary>
	internal class WeightedLinearRegression
	{
		/// <summary>
		/// Fits y on the rows of x, each point weighed by its weight. Row 0 is taken as the
		/// intercept's column of ones.
		/// </summary>
		public WeightedLinearRegressionResult GetResults(double[] y, double[,] x, double[] weights)
		{
			double[,] xtwx;
			double[] xtwy;
			PpcmStatisticsCommon.GetNormalEquations(QArray.RectangularArrayToJaggedArray(x), y, weights, out xtwx, out xtwy);
			double[,] inverse = PpcmStatisticsCommon.Invert(xtwx);

			if (inverse == null)
				return new WeightedLinearRegressionResult(null, "The matrix XᵀWX is singular, so the regression cannot be calculated.");

			return new WeightedLinearRegressionResult(PpcmStatisticsCommon.Multiply(inverse, xtwy), null);
		}
	}

	/// <summary>
	/// The estimates of a weighted linear regression.
	/// </summary>
	internal class WeightedLinearRegressionResult
	{
		private double[] estimates;

		private string errorMsg;

		public WeightedLinearRegressionResult(double[] estimates, string errorMsg)
		{
			this.estimates = estimates;
			this.errorMsg = errorMsg;
		}

		public bool Ok
		{
			get { return estimates != null; }
		}

		public string ErrorMsg
		{
			get { return errorMsg; }
		}

		/// <summary>
		/// The coefficient of row 0 of x, or NaN when the regression failed.
		/// </summary>
		public double Intercept
		{
			get { return Ok ? estimates[0] : double.NaN; }
		}

		/// <summary>
		/// The coefficient of row index + 1 of x, or NaN when the regression failed.
		/// </summary>
		public double Coefficients(int index)
		{
			return Ok ? estimates[index + 1] : double.NaN;
		}
	}
}
