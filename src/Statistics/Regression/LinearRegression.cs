using System;

namespace LorleFen.Ppcm.Statistics.Regression
{
	/// <summary>
	/// Ordinary least-squares regression, with intercept, of a dependent variable on one or more
	/// independent variables.
	/// </summary>
	internal class LinearRegression
	{
		/// <summary>
		/// The estimates of a linear regression.
		/// </summary>
		internal class LinearRegressionResults
		{
			/// <summary>False when the sums of squares are not finite or XᵀX is singular; errorMsg says which.</summary>
			public bool ok;
			public string errorMsg;
			public double intercept;
			public double interceptSd;
			/// <summary>The estimate of each independent variable, in the order given.</summary>
			public double[] coeff;
			/// <summary>The standard error of each estimate in coeff.</summary>
			public double[] coeffSd;
			/// <summary>The coefficient of determination of the fit.</summary>
			public double rSquared;
		}

		private double[] y;

		private double[][] x;

		/// <param name="y">The dependent variable.</param>
		/// <param name="x">x[j] holds the values of independent variable j.</param>
		public LinearRegression(double[] y, double[][] x)
		{
			this.y = y;
			this.x = x;
		}

		/// <summary>
		/// Fits the regression. Standard errors come from σ²·(XᵀX)⁻¹, with σ² = SSE / (n - p - 1).
		/// </summary>
		public LinearRegressionResults GetResults()
		{
			int n = y.Length;
			int p = x.Length;
			LinearRegressionResults results = new LinearRegressionResults();
			results.coeff = new double[p];
			results.coeffSd = new double[p];

			// Row 0 of the design is the column of ones that gives the intercept.
			double[][] design = new double[p + 1][];
			design[0] = new double[n];
			for (int i = 0; i < n; i++)
				design[0][i] = 1.0;
			Array.Copy(x, 0, design, 1, p);

			double[,] xtx;
			double[] xty;
			PpcmStatisticsCommon.GetNormalEquations(design, y, null, out xtx, out xty);
			double[,] inverse = PpcmStatisticsCommon.Invert(xtx);
			if (inverse == null)
			{
				results.errorMsg = "The matrix XᵀX is singular, so the variance-covariance matrix cannot be calculated.";
				return results;
			}
			double[] estimates = PpcmStatisticsCommon.Multiply(inverse, xty);

			double mean = PpcmStatisticsCommon.GetMean(y);
			double sse = 0.0;
			double tss = 0.0;
			for (int i = 0; i < n; i++)
			{
				double fit = 0.0;
				for (int j = 0; j <= p; j++)
					fit += estimates[j] * design[j][i];
				sse += Math.Pow(y[i] - fit, 2);
				tss += Math.Pow(y[i] - mean, 2);
			}
			if (double.IsNaN(sse) || double.IsInfinity(sse) || double.IsNaN(tss) || double.IsInfinity(tss))
			{
				results.errorMsg = "The error sum of squares (SSE) or total sum of squares (TSS) is not a finite number.";
				return results;
			}

			double variance = sse / (n - p - 1);
			results.intercept = estimates[0];
			results.interceptSd = Math.Sqrt(variance * inverse[0, 0]);
			for (int j = 0; j < p; j++)
			{
				results.coeff[j] = estimates[j + 1];
				results.coeffSd[j] = Math.Sqrt(variance * inverse[j + 1, j + 1]);
			}
			results.rSquared = 1 - sse / tss;
			results.ok = true;
			return results;
		}
	}
}
