/*
 * Runs the data analyzer end to end through the public Ppcm interfaces. Most tests create a fresh
 * Ppcm, build exact y values from a known curve over the ten x values 1 to 10, run AnalyzeData or
 * a related call, and check the chosen equation, its coefficients and the results object.
 * Calculate turns a formula into y values. Analyze passes the unknown correlation constraint and
 * no progress handler. A recording progress handler checks the reported percentages and
 * cancellation. The last test builds each equation kind directly from coefficients and checks
 * evaluation, inversion, formatting and shape.
 */
using System;
using System.Collections.Generic;
using LorleFen.Ppcm;
using LorleFen.Ppcm.PpcmConsumer;
using Xunit;

namespace PpcmCOM.Tests
{
	/// <summary>
	/// AnalyzeData and the equations it fits.
	/// </summary>
	public class AnalyzeDataTests
	{
		/// <summary>
		/// Records every percentage the analyzer reports, in order, and answers each call with the
		/// current Cancel flag. Setting Cancel before a run therefore makes every progress call ask
		/// the analyzer to stop.
		/// </summary>
		private class ProgressRecorder : IPpcmProgressHandler
		{
			public List<int> Percentages = new List<int>();
			public bool Cancel;

			public void OnProgress(int percentComplete, out bool cancel)
			{
				Percentages.Add(percentComplete);
				cancel = Cancel;
			}
		}

		/// <summary>
		/// Ten evenly spaced x values shared by most tests, so every fit is judged on the same
		/// range.
		/// </summary>
		private static readonly double[] X = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

		/// <summary>
		/// Applies the formula to each x and gives noise-free y values. For example, 4 - 1.5x over
		/// X gives 2.5, 1, -0.5 and so on down to -11.
		/// </summary>
		private static double[] Calculate(Func<double, double> f, double[] x)
		{
			return Array.ConvertAll(x, v => f(v));
		}

		/// <summary>
		/// The tests treat true as a successful analysis and false as a run where nothing could
		/// model the data or the run was cancelled.
		/// </summary>
		private static bool Analyze(IPpcmDataAnalyzer analyzer, double confidence, double[] y, double[] x, PpcmAnalyzeEquationTypes types,
			out IPpcmEquation best, out IPpcmDataAnalysisResults results)
		{
			return analyzer.AnalyzeData(confidence, y, x, PpcmCorrelationConstraint.Unknown, types, out best, out results, null);
		}

		[Fact]
		public void AnalyzeDataChoosesTheEquationThatFitsTheTrend()
		{
			IPpcmDataAnalyzer analyzer = PpcmTests.CreatePpcm().GetDataAnalyzer();
			IPpcmEquation best;
			IPpcmDataAnalysisResults results;

			// Exact points on a line must select the linear equation and recover its gradient to 9
			// decimals.
			Assert.True(Analyze(analyzer, 0.95, Calculate(x => 4 - 1.5 * x, X), X, PpcmAnalyzeEquationTypes.All, out best, out results));
			Assert.True(best.IsLinear());
			Assert.Equal(-1.5, ((IPpcmLinearEquation)best).Gradient, 9);

			// With y = 2e^(0.3x) the exponential must win, with coefficient 0 as the multiplier 2
			// and coefficient 1 as the rate 0.3.
			Assert.True(Analyze(analyzer, 0.95, Calculate(x => 2 * Math.Exp(0.3 * x), X), X, PpcmAnalyzeEquationTypes.All, out best, out results));
			Assert.True(best.IsExponential());
			Assert.Equal(2, best.GetCoefficient(0).Value, 6);
			Assert.Equal(0.3, best.GetCoefficient(1).Value, 6);

			// The logarithmic equation is A + B·Ln(X + C), so the values 5, 3 and 2 must come back
			// to 4 decimals.
			Assert.True(Analyze(analyzer, 0.95, Calculate(x => 5 + 3 * Math.Log(x + 2), X), X, PpcmAnalyzeEquationTypes.All, out best, out results));
			IPpcmLogarithmicEquation logarithmic = Assert.IsAssignableFrom<IPpcmLogarithmicEquation>(best);
			Assert.Equal(5, logarithmic.A, 4);
			Assert.Equal(3, logarithmic.B, 4);
			Assert.Equal(2, logarithmic.C, 4);
			// With All, three equations are fitted, and each must be able to model this rising
			// curve with a goodness of fit of at least 0.5.
			Assert.Equal(3, results.EquationCount);
			for (int i = 0; i < results.EquationCount; i++)
			{
				Assert.True(results.GetEquation(i).CanModelData);
				Assert.InRange(results.GetEquation(i).GoodnessOfFit, 0.5, 1);
			}
			// The logarithmic fit is non-linear, so best also carries regression bookkeeping: an
			// iteration limit of 100 and between 1 and 100 iterations used.
			IPpcmEquationNlrInfo nlrInfo = (IPpcmEquationNlrInfo)best;
			Assert.Equal(100, nlrInfo.NlrIterationLimit);
			Assert.InRange(nlrInfo.NlrIterationsUsed, 1, 100);
		}

		[Fact]
		public void PreferredEquationIsChosenUnlessItsFitIsSignificantlyWorse()
		{
			IPpcmDataAnalyzer analyzer = PpcmTests.CreatePpcm().GetDataAnalyzer();
			IPpcmEquationHelper helper = PpcmTests.CreatePpcm().EquationHelper;
			// Preferred equations are named by their internal names and passed as one
			// comma-separated string.
			string exponential = helper.HelperEquationInternalName(PpcmAnalyzeEquationTypes.Exponential);
			string logarithmic = helper.HelperEquationInternalName(PpcmAnalyzeEquationTypes.Logarithmic);
			// A gently curving line: the linear, exponential and logarithmic fits are all close.
			double[] y = { 2.1, 2.9, 4.2, 4.8, 6.1, 7.2, 7.9, 9.1, 10.2, 10.8 };
			IPpcmEquation best;
			IPpcmDataAnalysisResults results;

			Assert.True(analyzer.AnalyzeData(0.95, y, X, PpcmCorrelationConstraint.Unknown, PpcmAnalyzeEquationTypes.All,
				logarithmic + "," + exponential, out best, out results, null));

			// On nearly linear points the preferred logarithmic equation is returned even though
			// another equation fits better, so best differs from the overall best-fit equation.
			Assert.True(best.IsLogarithmic());
			Assert.NotSame(best, results.GetBestFitEquation());

			// Points from an exponential make the logarithmic fit significantly worse.
			Assert.True(analyzer.AnalyzeData(0.95, Calculate(x => 2 * Math.Exp(0.3 * x), X), X, PpcmCorrelationConstraint.Unknown,
				PpcmAnalyzeEquationTypes.All, logarithmic, out best, out results, null));
			// On exact exponential points the preferred logarithmic fit is significantly worse at
			// 95% confidence, so the exponential is returned instead.
			Assert.True(best.IsExponential());
		}

		[Fact]
		public void UncorrelatedPointsFitNothingAndNoneComputesTheCorrelationOnly()
		{
			IPpcmDataAnalyzer analyzer = PpcmTests.CreatePpcm().GetDataAnalyzer();
			// Values scattered with no trend over X, so no equation should pass at 95% confidence.
			double[] y = { 5, 1, 4, 2, 6, 3, 5, 1, 4, 3 };
			IPpcmEquation best;
			IPpcmDataAnalysisResults results;

			// With All the call fails, gives no best equation and marks the first equation as
			// unable to model the data.
			Assert.False(Analyze(analyzer, 0.95, y, X, PpcmAnalyzeEquationTypes.All, out best, out results));
			Assert.Null(best);
			Assert.False(results.GetEquation(0).CanModelData);

			// With None nothing is fitted and the call still succeeds, leaving only the
			// correlation results; their probability stays at most 0.95 for these points.
			Assert.True(Analyze(analyzer, 0.95, y, X, PpcmAnalyzeEquationTypes.None, out best, out results));
			Assert.Null(best);
			Assert.Equal(0, results.EquationCount);
			Assert.InRange(results.PpcmCorrelationResults.ProbabilityOfCorrelation, 0, 0.95);
		}

		[Fact]
		public void ProgressHandlerSeesProgressAndCanCancel()
		{
			IPpcmDataAnalyzer analyzer = PpcmTests.CreatePpcm().GetDataAnalyzer();
			double[] y = Calculate(x => 2 * Math.Exp(0.3 * x), X);
			IPpcmEquation best;
			IPpcmDataAnalysisResults results;
			ProgressRecorder progress = new ProgressRecorder();

			// The reported percentages must end at 100 and never decrease.
			Assert.True(analyzer.AnalyzeData(0.95, y, X, PpcmCorrelationConstraint.Unknown, PpcmAnalyzeEquationTypes.All, out best, out results, progress));
			Assert.Equal(100, progress.Percentages[progress.Percentages.Count - 1]);
			for (int i = 1; i < progress.Percentages.Count; i++)
				Assert.True(progress.Percentages[i] >= progress.Percentages[i - 1]);

			// Every progress call now answers cancel, so the analysis returns false, flags itself
			// cancelled and gives no best equation.
			progress.Cancel = true;
			Assert.False(analyzer.AnalyzeData(0.95, y, X, PpcmCorrelationConstraint.Unknown, PpcmAnalyzeEquationTypes.All, out best, out results, progress));
			Assert.True(results.AnalysisCancelled);
			Assert.Null(best);
		}

		[Fact]
		public void ZeroPivotIsMarkedAsSingularMatrixErrorOnlyWhenAskedFor()
		{
			IPpcm ppcm = PpcmTests.CreatePpcm();
			// The flag is set on the Ppcm before each analyzer is taken from it, so every Analyze
			// below runs under the flag's current value.
			ppcm.GenerateSingularMatrixErrors = true;
			IPpcmEquation best;
			IPpcmDataAnalysisResults results;

			// Every x is 0, so the exponential's B has no effect.
			Analyze(ppcm.GetDataAnalyzer(), 0, new double[] { 1, 2, 3, 4, 5 }, new double[5], PpcmAnalyzeEquationTypes.Exponential, out best, out results);
			// Under the flag, the results record the singular matrix and the equation's
			// DataFitError contains the toolkit's singular-matrix text.
			Assert.True(results.SingularMatrixErrorEncountered);
			Assert.Contains(PpcmToolkitConstants.SingularMatrixError, results.GetEquation(0).DataFitError);

			// Every y is equal, so the logarithmic's C has no effect.
			Analyze(ppcm.GetDataAnalyzer(), 0, new double[] { 5, 5, 5, 5, 5 }, new double[] { 1, 2, 3, 4, 5 }, PpcmAnalyzeEquationTypes.Logarithmic, out best, out results);
			// Equal y values trigger the same singular case for the logarithmic equation.
			Assert.True(results.SingularMatrixErrorEncountered);

			// With the flag off, the same data still fails to fit and still gives an error text,
			// but the results no longer flag a singular matrix.
			ppcm.GenerateSingularMatrixErrors = false;
			Analyze(ppcm.GetDataAnalyzer(), 0, new double[] { 1, 2, 3, 4, 5 }, new double[5], PpcmAnalyzeEquationTypes.Exponential, out best, out results);
			Assert.False(results.SingularMatrixErrorEncountered);
			Assert.False(results.GetEquation(0).CanModelData);
			Assert.False(string.IsNullOrEmpty(results.GetEquation(0).DataFitError));
		}

		[Fact]
		public void GetXValuesForYValueGivesThePredictedXAndTheBandsCrossings()
		{
			IPpcmDataAnalyzer analyzer = PpcmTests.CreatePpcm().GetDataAnalyzer();
			// Points close to y = 1 + 2x with small deviations, for example 3.3 against 3 at x =
			// 1, so a line fits well and its bands are narrow.
			double[] y = { 3.3, 4.8, 7.1, 8.6, 11.2, 13.3, 14.9, 16.7, 19.2, 20.9 };
			IPpcmEquation line = StatisticsTests.FitLine(analyzer, y, X);
			double[] upperX, predictedX, lowerX, upper, predicted, lower;

			// A line meets y = 15 once, so the count is 1 and each out array holds one value.
			Assert.Equal(1, analyzer.GetXValuesForYValue(0.95, line, y, X, 15, out upperX, out predictedX, out lowerX));

			// Feeding the predicted x back through the line must give 15 again.
			Assert.Equal(15, line.CalculateY(predictedX[0]), 9);
			Assert.True(lowerX[0] < predictedX[0] && predictedX[0] < upperX[0]);
			// On a rising line the upper band reaches y at the lower x bound, the lower band at the upper one.
			analyzer.GetPredictionIntervals(0.95, line, y, X, new double[] { lowerX[0], upperX[0] }, out upper, out predicted, out lower);
			// upper[0] is the upper band at lowerX and lower[1] is the lower band at upperX; both
			// must return 15, which checks the crossings from the other direction.
			Assert.Equal(15, upper[0], 1);
			Assert.Equal(15, lower[1], 1);

			// The percentage band of scale factor 2 is wider, so its upper edge reaches y at a smaller x.
			double plainLowerX = lowerX[0];
			// The trailing arguments select the percentage band of scale factor 2. plainLowerX
			// keeps the plain band's crossing because this call overwrites the out arrays.
			analyzer.GetXValuesForYValue(0.95, line, y, X, 15, out upperX, out predictedX, out lowerX, true, 100, 2);
			Assert.True(lowerX[0] < plainLowerX);
		}

		[Fact]
		public void ResultsFindEquationsByTypeAndNameAndIgnoreOne()
		{
			IPpcmDataAnalyzer analyzer = PpcmTests.CreatePpcm().GetDataAnalyzer();
			IPpcmEquation best;
			IPpcmDataAnalysisResults results;
			Analyze(analyzer, 0.95, Calculate(x => 2 * Math.Exp(0.3 * x), X), X, PpcmAnalyzeEquationTypes.All, out best, out results);

			// Lookup by type must return the same object as the equation stored at index 1.
			Assert.Same(results.GetEquation(1), results.GetEquationOfType(PpcmAnalyzeEquationTypes.Exponential));
			// A name that matches no fitted equation gives null rather than an error.
			Assert.Same(results.GetEquation(2), results.GetEquationByName("ppcmhelper.logarithmic"));
			Assert.Null(results.GetEquationByName("PpcmHelper.Cubic"));

			// Passing the best equation's name as the one to ignore makes the call return a
			// different equation, which must still be able to model the data.
			IPpcmEquation next = results.GetBestFitEquation(null, 0.95, best.InternalName);
			Assert.NotSame(best, next);
			Assert.True(next.CanModelData);
			Assert.True(best.CanModelData);
		}

		[Fact]
		public void EachEquationKindCalculatesFormatsAndDescribesItsShape()
		{
			IPpcmEquationHelper helper = PpcmTests.CreatePpcm().EquationHelper;
			// Builds an equation of the given kind directly from coefficient values, with no
			// fitting.
			Func<PpcmAnalyzeEquationTypes, double[], IPpcmEquation> create =
				(type, values) => helper.CreatePpcmEquationFromInternalName(helper.HelperEquationInternalName(type), values);

			// Coefficients 1 and 2 give Y = 1 + 2X, so X = 3 gives 7, and CalculateX returns the
			// one-element array [3] for y = 7.
			IPpcmEquation linear = create(PpcmAnalyzeEquationTypes.Linear, new double[] { 1, 2 });
			Assert.Equal(7, linear.CalculateY(3));
			Assert.Equal(new double[] { 3 }, linear.CalculateX(7));
			// The argument of ToString is the number of decimals shown for each coefficient.
			Assert.Equal("Y = 1.00 + 2.00 * X", linear.ToString(2));
			Assert.Equal(PpcmAnalysisEquationShape.IncreasingAtAConstantRate, linear.GetEquationShape());
			Assert.True(linear.IsLinear() && !linear.IsExponential() && !linear.IsLogarithmic());

			// Coefficients 2 and 0.5 give Y = 2e^(0.5X), so X = 2 gives 2e.
			IPpcmEquation exponential = create(PpcmAnalyzeEquationTypes.Exponential, new double[] { 2, 0.5 });
			Assert.Equal(2 * Math.Exp(1), exponential.CalculateY(2), 12);
			Assert.Equal(2, exponential.CalculateX(2 * Math.Exp(1))[0], 12);
			Assert.Equal("Y = 2.000 * e^(0.500 * X)", exponential.ToString(3));
			Assert.True(exponential.IsExponential() && !exponential.IsLinear() && !exponential.IsLogarithmic());
			// The shape follows the signs. A positive multiplier and positive rate rise at an
			// increasing rate, a negative rate decays, a negative multiplier flips the curve, and
			// a zero rate has no known shape.
			Assert.Equal(PpcmAnalysisEquationShape.IncreasingAtAnIncreasingRate, exponential.GetEquationShape());
			Assert.Equal(PpcmAnalysisEquationShape.DecreasingAtADecreasingRate, create(PpcmAnalyzeEquationTypes.Exponential, new double[] { 2, -1 }).GetEquationShape());
			Assert.Equal(PpcmAnalysisEquationShape.DecreasingAtAnIncreasingRate, create(PpcmAnalyzeEquationTypes.Exponential, new double[] { -2, 1 }).GetEquationShape());
			Assert.Equal(PpcmAnalysisEquationShape.IncreasingAtADecreasingRate, create(PpcmAnalyzeEquationTypes.Exponential, new double[] { -2, -1 }).GetEquationShape());
			Assert.Equal(PpcmAnalysisEquationShape.Unknown, create(PpcmAnalyzeEquationTypes.Exponential, new double[] { 2, 0 }).GetEquationShape());

			// Coefficients 5, 3 and 2 give Y = 5 + 3·Ln(X + 2), so X = 1 gives 5 + 3·Ln 3 ≈ 8.296.
			IPpcmEquation logarithmic = create(PpcmAnalyzeEquationTypes.Logarithmic, new double[] { 5, 3, 2 });
			Assert.Equal(5 + 3 * Math.Log(3), logarithmic.CalculateY(1), 12);
			Assert.Equal(1, logarithmic.CalculateX(5 + 3 * Math.Log(3))[0], 12);
			Assert.Equal("Y = 5.0 + 3.0 * Ln(X + 2.0)", logarithmic.ToString(1));
			Assert.True(logarithmic.IsLogarithmic() && !logarithmic.IsLinear() && !logarithmic.IsExponential());
			// A positive B rises at a decreasing rate, a negative B falls at a decreasing rate,
			// and B = 0 has no known shape.
			Assert.Equal(PpcmAnalysisEquationShape.IncreasingAtADecreasingRate, logarithmic.GetEquationShape());
			Assert.Equal(PpcmAnalysisEquationShape.DecreasingAtADecreasingRate, create(PpcmAnalyzeEquationTypes.Logarithmic, new double[] { 5, -3, 2 }).GetEquationShape());
			Assert.Equal(PpcmAnalysisEquationShape.Unknown, create(PpcmAnalyzeEquationTypes.Logarithmic, new double[] { 5, 0, 2 }).GetEquationShape());
		}
	}
}
