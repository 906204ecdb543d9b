/*
 * Compares the analyzer's statistics with figures worked out by hand. It covers the probability of
 * a correlation under each sign constraint and the F and t quantiles behind the better-fit test
 * and prediction intervals. It also covers plain and weighted linear regression and stepwise
 * selection among several variables. LineX and NoisyLineY are shared data, and FitLine fits a
 * straight line to such data through AnalyzeData, asserting that the analysis succeeds.
 */
using System;
using LorleFen.Ppcm;
using Xunit;

namespace PpcmCOM.Tests
{
	/// <summary>
	/// Correlation, significance, prediction intervals and the regressions of the data analyzer.
	/// </summary>
	public class StatisticsTests
	{
		/// <summary>
		/// Minimal holder that lets a plain array be passed as an independent variable.
		/// </summary>
		private class Variable : IIndependantVariableValues
		{
			public double[] Values { get; set; }
		}

		/// <summary>
		/// For x = 1 to 10 the mean is 5.5 and the sum of squared deviations is 82.5. Both are used
		/// in the interval formula below.
		/// </summary>
		private static readonly double[] LineX = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
		/// <summary>
		/// Roughly y = 2x + 1 with noise.
		/// </summary>
		private static readonly double[] NoisyLineY = { 3.3, 4.8, 7.1, 8.6, 11.2, 13.3, 14.9, 16.7, 19.2, 20.9 };

		private static IPpcmDataAnalyzer CreateAnalyzer()
		{
			return PpcmTests.CreatePpcm().GetDataAnalyzer();
		}

		internal static IPpcmEquation FitLine(IPpcmDataAnalyzer analyzer, double[] y, double[] x)
		{
			IPpcmEquation equation;
			IPpcmDataAnalysisResults results;
			// Only the linear form is tried, so the best equation returned is a straight line.
			Assert.True(analyzer.AnalyzeData(0.95, y, x, PpcmCorrelationConstraint.Unknown, PpcmAnalyzeEquationTypes.Linear,
				out equation, out results, null));
			return equation;
		}

		[Fact]
		public void GetCorrelationGivesRAndTheProbabilityUnderEachConstraint()
		{
			IPpcmDataAnalyzer analyzer = CreateAnalyzer();
			double p, r;
			double[] x = { 1, 2, 3, 4, 5 };

			analyzer.GetCorrelation(new double[] { 3, 5, 7, 9, 11 }, x, PpcmCorrelationConstraint.Positive, out p, out r);
			// For an exact rising line r = 1, and the correlation is certain under the positive
			// constraint and impossible under the negative one.
			Assert.Equal(1, r, 12);
			Assert.Equal(1, p, 12);
			analyzer.GetCorrelation(new double[] { 3, 5, 7, 9, 11 }, x, PpcmCorrelationConstraint.Negative, out p, out r);
			Assert.Equal(0, p, 12);

			// r = 0.8 with 3 degrees of freedom: t = 2.3094, whose upper tail is 0.052044.
			double[] y = { 2, 1, 4, 3, 5 };
			analyzer.GetCorrelation(y, x, PpcmCorrelationConstraint.Unknown, out p, out r);
			Assert.Equal(0.8, r, 12);
			// An unknown sign counts both tails: 1 - 2 × 0.052044 = 0.895912.
			Assert.Equal(0.895912, p, 5);
			// Positive gives 1 - 0.052044 = 0.947956, and negative gives the tail 0.052044 itself.
			analyzer.GetCorrelation(y, x, PpcmCorrelationConstraint.Positive, out p, out r);
			Assert.Equal(0.947956, p, 5);
			analyzer.GetCorrelation(y, x, PpcmCorrelationConstraint.Negative, out p, out r);
			Assert.Equal(0.052044, p, 5);
		}

		[Fact]
		public void CriticalValuesOfStudentsTAndFAreTheKnownQuantiles()
		{
			IPpcmDataAnalyzer analyzer = CreateAnalyzer();

			// 13 points leave 10 degrees of freedom; F(0.95; 1, 10) = 4.965 lies between these two ratios.
			Assert.False(analyzer.IsEquationBetterFitSignificant(0.8504, 0.9, 13, 0.95)); // F = 4.96
			Assert.True(analyzer.IsEquationBetterFitSignificant(0.8503, 0.9, 13, 0.95)); // F = 4.97

			// The prediction interval of 10 points uses t(0.025, 8) = 2.306.
			IPpcmEquation line = FitLine(analyzer, NoisyLineY, LineX);
			double[] fit = line.CalculateY(LineX);
			double sse = 0;
			for (int i = 0; i < fit.Length; i++)
				sse += Math.Pow(NoisyLineY[i] - fit[i], 2);
			// The half width is t × sqrt(SSE / 10) × sqrt(1 + 1/n + (x0 - mean)² / Sxx), with n =
			// 10, mean 5.5, Sxx 82.5 and x0 = 12. SSE is divided by the number of points, 10.
			double halfWidth = 2.306 * Math.Sqrt(sse / 10) * Math.Sqrt(1 + 0.1 + Math.Pow(12 - 5.5, 2) / 82.5);
			double[] upper, predicted, lower;

			analyzer.GetPredictionIntervals(0.95, line, NoisyLineY, LineX, new double[] { 12 }, out upper, out predicted, out lower);

			Assert.Equal(line.CalculateY(12), predicted[0]);
			// The interval is symmetric about the prediction. Three decimals allow for t being
			// rounded to 2.306.
			Assert.Equal(halfWidth, upper[0] - predicted[0], 3);
			Assert.Equal(halfWidth, predicted[0] - lower[0], 3);

			// Ln(X + 2) is undefined at x = -3, so that point is left out: the 9 usable points give
			// t(0.025, 7) = 2.3646, and the mean and spread of x are theirs.
			IPpcmEquationHelper helper = PpcmTests.CreatePpcm().EquationHelper;
			IPpcmEquation logarithmic = helper.CreatePpcmEquationFromInternalName(
				helper.HelperEquationInternalName(PpcmAnalyzeEquationTypes.Logarithmic), new double[] { 5, 3, 2 });
			double[] x = { 1, 2, -3, 4, 5, 6, 7, 8, 9, 10 };
			double[] y = new double[x.Length];
			for (int i = 0; i < x.Length; i++)
				y[i] = i == 2 ? 0 : logarithmic.CalculateY(x[i]) + (i % 2 == 0 ? 0.2 : -0.2);
			// The 9 usable x values have mean 52 / 9 and Sxx = 376 - 52² / 9 = 680 / 9.
			halfWidth = 2.3646 * 0.2 * Math.Sqrt(1 + 1.0 / 9 + Math.Pow(12 - 52.0 / 9, 2) / (680.0 / 9));

			analyzer.GetPredictionIntervals(0.95, logarithmic, y, x, new double[] { 12 }, out upper, out predicted, out lower);

			Assert.Equal(halfWidth, upper[0] - predicted[0], 4);
		}

		[Fact]
		public void IsEquationBetterFitSignificantComparesFittedEquationsAndRefusesBadArguments()
		{
			IPpcmDataAnalyzer analyzer = CreateAnalyzer();
			double[] y = new double[LineX.Length];
			for (int i = 0; i < y.Length; i++)
				y[i] = 2 * Math.Exp(0.3 * LineX[i]);
			IPpcmEquation best;
			IPpcmDataAnalysisResults results;
			analyzer.AnalyzeData(0.95, y, LineX, PpcmCorrelationConstraint.Unknown, PpcmAnalyzeEquationTypes.All, out best, out results, null);
			IPpcmEquation linear = results.GetEquationOfType(PpcmAnalyzeEquationTypes.Linear);
			IPpcmEquation exponential = results.GetEquationOfType(PpcmAnalyzeEquationTypes.Exponential);

			Assert.True(analyzer.IsEquationBetterFitSignificant(linear, exponential, LineX.Length, 0.95));
			// The better-fitting equation must come second. Swapping the two throws.
			Assert.Throws<ArgumentException>(() => analyzer.IsEquationBetterFitSignificant(exponential, linear, LineX.Length, 0.95));
			// With 3 points, 3 - 3 = 0 degrees of freedom remain, and even a large gain is not
			// significant.
			Assert.False(analyzer.IsEquationBetterFitSignificant(0.1, 0.99, 3, 0.95));
			// A perfect second fit counts as significant with a single degree of freedom.
			Assert.True(analyzer.IsEquationBetterFitSignificant(0.99, 1, 4, 0.95));
			// The confidence must lie strictly between 0 and 1.
			Assert.Throws<ArgumentOutOfRangeException>(() => analyzer.IsEquationBetterFitSignificant(0.5, 0.6, 10, 1.0));
			Assert.Throws<ArgumentOutOfRangeException>(() => analyzer.IsEquationBetterFitSignificant(0.5, 0.6, 10, 0.0));
		}

		[Fact]
		public void PredictionIntervalsAsPercentageWidenAndNeedThreePoints()
		{
			IPpcmDataAnalyzer analyzer = CreateAnalyzer();
			IPpcmEquation line = FitLine(analyzer, NoisyLineY, LineX);
			double[] upper, predicted, lower;

			analyzer.GetPredictionIntervals(0.95, line, NoisyLineY, LineX, new double[] { 5 }, out upper, out predicted, out lower,
				true, 100, 2);

			// A scale factor of 2 keeps the width at least (2 * ratio - 1) times the prediction, with ratio above 1.
			Assert.True(upper[0] - predicted[0] > predicted[0]);
			// Two points are too few for an interval and raise ArgumentException.
			Assert.Throws<ArgumentException>(() => analyzer.GetPredictionIntervals(0.95, line, new double[] { 1, 2 },
				new double[] { 1, 2 }, new double[] { 3 }, out upper, out predicted, out lower));
		}

		[Fact]
		public void LinearRegressionGivesEstimatesAndStandardErrors()
		{
			IPpcmDataAnalyzer analyzer = CreateAnalyzer();
			double[] y = { 9.1, 8.2, 18.3, 16.5, 27.4, 25.6 };
			Variable x1 = new Variable { Values = new double[] { 1, 2, 3, 4, 5, 6 } };
			Variable x2 = new Variable { Values = new double[] { 2, 1, 4, 3, 6, 5 } };

			IPpcmLinearRegressionResult result = analyzer.LinearRegression(y, new IIndependantVariableValues[] { x1, x2 });

			// Worked out by hand from (XᵀX)⁻¹Xᵀy and SSE / (n - 3) · (XᵀX)⁻¹.
			Assert.True(result.AnalyzedOk);
			// ParameterCount counts the slopes only. The intercept is reported separately.
			Assert.Equal(2, result.ParameterCount());
			Assert.Equal(1.8979166667, result.Intercept, 9);
			Assert.Equal(1.48125, result.GetParameterEstimate(0), 9);
			Assert.Equal(2.98125, result.GetParameterEstimate(1), 9);
			Assert.Equal(0.3107986092, result.InterceptStandardError, 9);
			// Both columns have a sum of squared deviations of 17.5, so the inverse of the centred
			// matrix gives them equal standard errors.
			Assert.Equal(0.1374315907, result.GetParameterEstimateStandardError(0), 9);
			Assert.Equal(0.1374315907, result.GetParameterEstimateStandardError(1), 9);

			// The same column twice makes XᵀX singular. The failure is reported in the result, not
			// thrown as an exception.
			IPpcmLinearRegressionResult singular = analyzer.LinearRegression(y, new IIndependantVariableValues[] { x1, x1 });
			Assert.False(singular.AnalyzedOk);
			Assert.False(string.IsNullOrEmpty(singular.ErrorMessage));
		}

		[Fact]
		public void WeightedLinearRegressionWeighsEachPoint()
		{
			IPpcmDataAnalyzer analyzer = CreateAnalyzer();

			IPpcmWeightedLinearRegressionResult result = analyzer.WeightedLinearRegression(
				new double[] { 0, 1, 0 }, new double[] { 0, 1, 2 }, new double[] { 1, 2, 1 });
			Assert.True(result.AnalyzedOk);
			Assert.Equal(0.5, result.Intercept, 12);
			Assert.Equal(0, result.Gradient, 12);

			// A zero weight removes the outlier 20, leaving y = 2x + 1 through the first three
			// points.
			result = analyzer.WeightedLinearRegression(new double[] { 1, 3, 5, 20 }, new double[] { 0, 1, 2, 3 }, new double[] { 1, 1, 1, 0 });
			Assert.Equal(1, result.Intercept, 12);
			Assert.Equal(2, result.Gradient, 12);

			// Both x values equal 2, so there is no spread to fit a slope and the result reports
			// failure.
			result = analyzer.WeightedLinearRegression(new double[] { 1, 3 }, new double[] { 2, 2 }, new double[] { 1, 1 });
			Assert.False(result.AnalyzedOk);
			Assert.False(string.IsNullOrEmpty(result.ErrorMessage));
			// A weight array of a different length throws instead.
			Assert.Throws<ArgumentException>(() => analyzer.WeightedLinearRegression(new double[] { 1, 2 }, new double[] { 1, 2 }, new double[] { 1 }));
		}

		[Fact]
		public void AnalyzeMultivariateDataSelectsTheContributingVariablesStrongestFirst()
		{
			IPpcmDataAnalyzer analyzer = CreateAnalyzer();
			// y = 3 * row 0 + 2 * row 2 plus noise; row 1 is unrelated.
			double[,] x = {
				{ 7.9, 8.2, 4.9, 2.6, 0.0, 6.6, 4.7, 7.6, 3.7, 7.7, 2.7, 8.0 },
				{ 7.3, 4.1, 5.4, 6.8, 1.9, 5.5, 8.1, 2.7, 8.0, 6.9, 8.4, 3.4 },
				{ 0.9, 8.0, 8.0, 4.5, 0.9, 2.0, 6.3, 2.9, 9.5, 5.9, 2.0, 6.6 } };
			double[] y = { 25.1, 41.1, 31.0, 16.6, 1.5, 23.4, 27.0, 27.8, 30.4, 35.0, 11.9, 37.0 };
			// Every constraint is left at the enum's default value.
			PpcmCorrelationConstraint[] constraints = new PpcmCorrelationConstraint[3];

			IPpcmMultivariateDataAnalysisResults results = analyzer.AnalyzeMultivariateData(y, x, constraints, 0.95);

			Assert.False(results.AnalysisCancelled);
			// Row 1 is not selected. Row 0 enters first, and adding row 2 lifts the cumulative R²
			// from about 0.69 to 0.9996.
			Assert.Equal(2, results.ResultCount);
			Assert.Equal(0, results.GetResult(0).XIndex);
			Assert.Equal(0.6916003496, results.GetResult(0).CumulativeRSquared, 9);
			Assert.Equal(2, results.GetResult(1).XIndex);
			Assert.Equal(0.9996219602, results.GetResult(1).CumulativeRSquared, 9);
			// A confidence of 1.0 is refused here too.
			Assert.Throws<ArgumentOutOfRangeException>(() => analyzer.AnalyzeMultivariateData(y, x, constraints, 1.0));
		}
	}
}
