using LorleFen.Ppcm.NonLinearRegression;
using LorleFen.Ppcm.Statistics;

namespace LorleFen.Ppcm.NonLinearRegressionAnalyzer
{
	/// <summary>
	/// The Levenberg–Marquardt method for non-linear least squares, the engine that
	/// <see cref="PpcmNlrClient"/> runs.
	/// </summary>
	internal static class LevenbergMarquardt
	{
		/// <summary>The largest damping tried before the sum of squares is taken as no longer improving.</summary>
		private const double MaximumLambda = 1e10;

		/// <summary>
		/// Minimizes the (weighted) sum of squared residuals. Each iteration solves the damped normal
		/// equations (JᵀWJ + λ·diag(JᵀWJ))·δ = JᵀW·r; a step that gives a larger or non-finite sum is
		/// rejected and λ raised, an accepted one lowers λ. It stops when no step improves the sum, the
		/// improvement is negligible, or at the iteration limit.
		/// </summary>
		/// <returns>The fitted coefficients.</returns>
		public static double[] Fit(IPpcmNlrEquationEvaluator evaluator, int coefficientCount, double[] y, double[] x,
			double[] weights, double[] initialCoefficients, int iterationLimit, bool generateSingularMatrixErrors,
			out int iterations)
		{
			double[] coefficients = (double[])initialCoefficients.Clone();
			double[] residuals;
			double[][] derivatives;
			double sse = SumOfSquares(evaluator, coefficientCount, y, x, weights, coefficients, out residuals, out derivatives);
			if (double.IsNaN(sse) || double.IsInfinity(sse))
				throw new ENlrException("The initial coefficients give a sum of squares that is not a finite number.");

			double lambda = 0.001;
			iterations = 0;
			bool improving = true;

			while (improving && iterations < iterationLimit)
			{
				iterations++;
				double[,] alpha;
				double[] beta;
				PpcmStatisticsCommon.GetNormalEquations(derivatives, residuals, weights, out alpha, out beta);
				improving = false;

				while (!improving && lambda <= MaximumLambda)
				{
					double[,] damped = (double[,])alpha.Clone();
					for (int j = 0; j < coefficientCount; j++)
						damped[j, j] *= 1 + lambda;

					double[,] inverse = PpcmStatisticsCommon.Invert(damped);
					if (inverse == null)
					{
						if (generateSingularMatrixErrors)
							throw new SingularMatrixException("The normal equations of the non-linear regression are singular.");
						throw new ENlrException("The normal equations of the non-linear regression are singular.");
					}

					double[] step = PpcmStatisticsCommon.Multiply(inverse, beta);
					double[] trial = new double[coefficientCount];
					for (int j = 0; j < coefficientCount; j++)
						trial[j] = coefficients[j] + step[j];

					double[] trialResiduals;
					double[][] trialDerivatives;
					double trialSse = SumOfSquares(evaluator, coefficientCount, y, x, weights, trial, out trialResiduals, out trialDerivatives);

					// NaN fails this test too, so a non-finite sum is rejected.
					if (trialSse < sse)
					{
						improving = (sse - trialSse) > 1e-12 * sse;
						coefficients = trial;
						residuals = trialResiduals;
						derivatives = trialDerivatives;
						sse = trialSse;
						lambda /= 10;
						break;
					}
					lambda *= 10;
				}
			}

			return coefficients;
		}

		/// <summary>
		/// Calculates the equation at each x, and the partial derivatives there: derivatives[j][i] is
		/// that of coefficient j at point i.
		/// </summary>
		public static void Evaluate(IPpcmNlrEquationEvaluator evaluator, int coefficientCount, double[] x,
			double[] coefficients, out double[] yFit, out double[][] derivatives)
		{
			yFit = new double[x.Length];
			derivatives = new double[coefficientCount][];
			for (int j = 0; j < coefficientCount; j++)
				derivatives[j] = new double[x.Length];

			double[] pointDerivatives = new double[coefficientCount];
			for (int i = 0; i < x.Length; i++)
			{
				evaluator.CalculatePoint(x[i], coefficients, out yFit[i], ref pointDerivatives);
				for (int j = 0; j < coefficientCount; j++)
					derivatives[j][i] = pointDerivatives[j];
			}
		}

		/// <summary>
		/// Returns the (weighted) sum of squared residuals y - f(x) of the coefficients.
		/// </summary>
		private static double SumOfSquares(IPpcmNlrEquationEvaluator evaluator, int coefficientCount, double[] y, double[] x,
			double[] weights, double[] coefficients, out double[] residuals, out double[][] derivatives)
		{
			Evaluate(evaluator, coefficientCount, x, coefficients, out residuals, out derivatives);

			double sse = 0.0;
			for (int i = 0; i < y.Length; i++)
			{
				residuals[i] = y[i] - residuals[i];
				sse += ((weights == null) ? 1.0 : weights[i]) * residuals[i] * residuals[i];
			}
			return sse;
		}
	}
}
