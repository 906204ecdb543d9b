using System;
using LorleFen.Ppcm.Statistics.Distributions;
using LorleFen.Ppcm.Statistics.Regression;
using LorleFen.Shared.Common;

namespace LorleFen.Ppcm.Statistics.Correlation
{
	/// <summary>
	/// Pearson's product-moment correlation and its significance.
	/// </summary>
	internal static class PearsonCorrelation
	{
		/// <summary>
		/// Returns Pearson's r of x and y, or 0 when either variable has no spread.
		/// </summary>
		public static double GetCorrelationCoefficient(double[] x, double[] y)
		{
			double meanX = PpcmStatisticsCommon.GetMean(x);
			double meanY = PpcmStatisticsCommon.GetMean(y);
			double sumXY = 0.0;
			double sumXX = 0.0;
			double sumYY = 0.0;

			for (int i = 0; i < x.Length; i++)
			{
				sumXY += (x[i] - meanX) * (y[i] - meanY);
				sumXX += (x[i] - meanX) * (x[i] - meanX);
				sumYY += (y[i] - meanY) * (y[i] - meanY);
			}

			if (sumXX == 0 || sumYY == 0)
				return 0.0;

			return sumXY / Math.Sqrt(sumXX * sumYY);
		}

		/// <summary>
		/// Returns the confidence that a correlation r found in n points is real, from Student's t
		/// with n - 2 degrees of freedom; 0 when n &lt; 3.
		/// </summary>
		public static double ProbabilityOfCorrelation(int n, double r, TailDirection tail)
		{
			if (n < 3)
				return 0.0;

			int df = n - 2;
			// r = ±1 gives an infinite t, whose tail probability is 0 or 1.
			double t = r * Math.Sqrt(df / Math.Max(0.0, 1 - r * r));

			switch (tail)
			{
				case TailDirection.PositiveTail:
					return 1 - Student.GetUpperTailProbability(t, df);
				case TailDirection.NegativeTail:
					return Student.GetUpperTailProbability(t, df);
				default:
					return 1 - 2 * Student.GetUpperTailProbability(Math.Abs(t), df);
			}
		}

		/// <summary>
		/// Returns R² of the least-squares fit, with intercept, of y on the rows of xs.
		/// </summary>
		public static double GetCoefficientOfDetermination(double[,] xs, double[] y)
		{
			LinearRegression.LinearRegressionResults results =
				new LinearRegression(y, QArray.RectangularArrayToJaggedArray(xs)).GetResults();

			if (!results.ok)
				throw new ApplicationException(results.errorMsg);

			return results.rSquared;
		}
	}
}
