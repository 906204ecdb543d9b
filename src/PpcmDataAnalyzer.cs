/*
 * Fits and compares models of paired y/x data for a consumer, reporting progress and allowing
 * cancellation. Univariate analysis computes a Pearson correlation and, when its probability
 * reaches the requested confidence, fits each candidate equation: linear ones by closed-form least
 * squares, the rest by non-linear regression that calls back into this object through
 * CalculatePoint. Multivariate analysis adds independent variables one at a time by best combined
 * R² and stops when an F test finds the gain not significant. Other methods invert a fitted
 * equation to get x for a target y with prediction bounds, test whether one fit is significantly
 * better, and hand work to regression, change-point and curve-simplifier classes. The instance
 * fields for point count, current evaluator, progress handler and percentage are shared by every
 * call, so the callbacks only ever see the equation currently being regressed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LorleFen.Ppcm.NonLinearRegression;
using LorleFen.Ppcm.Statistics;
using LorleFen.Ppcm.Statistics.Correlation;
using LorleFen.Ppcm.Statistics.Distributions;
using LorleFen.Ppcm.Statistics.Regression;
using LorleFen.Shared.Common;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Serves both as the public analyzer and as the evaluator handed to PpcmNlrClient. The
	/// regression client therefore calls CalculatePoint on this object, which forwards to whichever
	/// equation evaluator was stored last.
	/// </summary>
	internal class PpcmDataAnalyzer : IPpcmDataAnalyzerPrivate, IPpcmNlrEquationEvaluator
	{
		#region Construct, destruct and CreateDataValues(...)
		/// <summary>
		/// Keeps the owning ppcm instance. It is needed later to create equations from type flags,
		/// to name the default preferred equation and to supply the equivalence confidence used
		/// when picking a best fit.
		/// </summary>
		public PpcmDataAnalyzer(IPpcm ppcm)
		{
			this.ppcm = ppcm;
		}
		#endregion

		#region Private Fields And Properties
		/// <summary>
		/// Set only by the constructor and read by AnalyzeData and by the private interface's Ppcm
		/// property.
		/// </summary>
		private IPpcm ppcm;
		/// <summary>
		/// Set from data.Count at the start of each univariate or multivariate analysis, and reset
		/// to 0 when that analysis throws or is cancelled. It is exposed read-only through
		/// NumberOfDataPoints.
		/// </summary>
		private int numberOfDataPoints = 0;
		/// <summary>
		/// Replaced just before each non-linear equation is regressed. CalculatePoint dereferences
		/// it, so it stays null until the first non-linear equation is analyzed.
		/// </summary>
		private IPpcmEquationEvaluator equationEvaluator;
		/// <summary>
		/// Copied onto every PpcmNlrClient created during univariate analysis. That client decides
		/// what a singular matrix does.
		/// </summary>
		private bool generateSingularMatrixErrors = false;
		private LorleFen.Ppcm.PpcmConsumer.IPpcmProgressHandler progressHandler; // the Ppcm consumer's handler
		/// <summary>
		/// Kept as a double, but the PercentComplete getter rounds it to an int. Only whole numbers
		/// are assigned here, so no fraction is ever stored.
		/// </summary>
		private double percentComplete;
		public int NumberOfDataPoints
		{
			get {
				return numberOfDataPoints;
			}
		}
		public bool GenerateSingularMatrixErrors
		{
			get {
				return generateSingularMatrixErrors;
			}
			set {
				generateSingularMatrixErrors = value;
			}
		}
		#endregion

		#region Validation
		/// <summary>
		/// Checks the preconditions shared by the analysis and simplification paths. Null checks
		/// come before the Length checks so a null array raises the message below rather than a
		/// NullReferenceException. An empty x array is caught by the length-equality test once y is
		/// known to be non-empty.
		/// </summary>
		private void CheckArrays(double[] yValues, double[] xValues)
		{
			if (yValues == null)
				throw new ApplicationException("The yValue array should not be null.");
			if (xValues == null)
				throw new ApplicationException("The xValue array should not be null.");
			if (yValues.Length == 0)
				throw new ApplicationException("The yValue array should not be empty.");
			if (yValues.Length != xValues.Length)
				throw new ApplicationException("The yValue array and xValue array are not the sample length.");
		}
		#endregion

		#region Data values
		/// <summary>
		/// Wraps the raw arrays and constraint in a data-values object. The analysis methods read
		/// values and x-range from that object rather than from the arrays.
		/// </summary>
		private IPpcmDataValues CreateDataValues(double[] yValues, double[] xValues, PpcmCorrelationConstraint correlationConstraint)
		{
			return new PpcmDataValues(yValues, xValues, correlationConstraint);
		}
		private IPpcmMultivariateDataValues CreateMultivariateDataValues(double[] yValues, double[,] xValues, PpcmCorrelationConstraint[] correlationConstraints)
		{
			return new PpcmMultivariateDataValues(yValues, xValues, correlationConstraints);
		}
		#endregion

		#region Sum of Squares function
		/// <summary>
		/// Calcualte Intercept and Gradient using Sum of Squares Method
		/// </summary>
		internal static void SumOfSquares(double[] x, double[] y, out double intercept, out double gradient)
		{
			// Closed-form least squares: D = nΣx² − (Σx)², intercept = (Σx²Σy − ΣxΣxy)/D, gradient
			// = (nΣxy − ΣxΣy)/D. For x {1,2,3} and y {2,4,6}: Σx=6, Σx²=14, Σy=12, Σxy=28 and
			// D=42−36=6, so intercept=(168−168)/6=0 and gradient=(84−72)/6=2. The loop indexes y
			// by x's length, so y must be at least as long as x.
			int n = x.Length;
			double sumX = 0.0;
			double sumX2 = 0.0;
			double sumY = 0.0;
			double sumXY = 0.0;

			for (int i = 0; i < x.Length; i++)
			{
				sumX += x[i];
				sumY += y[i];
				sumX2 += x[i] * x[i];
				sumXY += x[i] * y[i];
			}

			// D is zero when every x is the same, or when there is a single point. For example x
			// {5,5} gives 2·50 − 10² = 0, which makes the division below produce Infinity or NaN.
			double denominator = n * sumX2 - Math.Pow(sumX, 2);

			intercept = (sumX2 * sumY - sumX * sumXY) / denominator;
			gradient = (n * sumXY - sumX * sumY) / denominator;

            // Checking for infinity and NaN prevents nasty exceptions further down in the code.
            // This is something of a hack to accomodate circumstances which arise when plotting
            // cumulative probability graphs.
            if (double.IsInfinity(intercept) || double.IsNaN(intercept) ||
                double.IsInfinity(gradient) || double.IsNaN(gradient))
            {
                // The fallback is a horizontal line through the mean of y. For x {5,5} and y {1,3}
                // it gives gradient 0 and intercept 2.
                gradient = 0;
                intercept = sumY / x.Length;
            }
		}
		#endregion

	    /// <summary>
	    /// Runs the univariate analysis with confidence 0 and no equations, so only the correlation
	    /// step takes place. The zero defaults are what the caller gets back if the analysis is
	    /// cancelled.
	    /// </summary>
	    public void GetCorrelation(double[] yValues, double[] xValues, PpcmCorrelationConstraint constraint, out double probabilityOfCorrelation, out double correlationCoefficient)
		{
			probabilityOfCorrelation = 0.0;
			correlationCoefficient = 0.0;

			IPpcmDataValues dataValues = CreateDataValues(yValues, xValues, constraint);
			IPpcmDataAnalysisResults results = AnalyzeUnivariateData(0, dataValues);
			if (!results.AnalysisCancelled) {
				probabilityOfCorrelation = results.PpcmCorrelationResults.ProbabilityOfCorrelation;
				correlationCoefficient = results.PpcmCorrelationResults.CorrelationCoefficient;
			}
		}

		#region AnalyzeUnivariateData
		/// <summary>
		/// Analyzes the data by performing correlation analysis.
		/// If a correlation is established, linear regression is performed.
		/// If the analysis has significant confidence, the raw data are
		/// non-linearly regressed against the supplied equations.
		/// The results are returned to the calling function.
		/// 
		/// The 'confidence' parameter determines the significance for the analysis.  That is, if
		/// the Pearson correlation probability is greater the 'confidence', then further regression
		/// analysis is performed.  If the correlation probability is less than 'confidence',
		/// further analysis is not performed.  A value of 0.0 is valid, which amounts to no
		/// confidence (or, in other words, deactivates the confidence check).
		/// </summary>
		private IPpcmDataAnalysisResults AnalyzeUnivariateData(double confidence, IPpcmDataValues data)
		{
			return AnalyzeUnivariateData(data, null, confidence);
		}
		/// <summary>
		/// Control flows as follows: progress is set to 0, 5 and then 10; values are fetched and
		/// checked; the Pearson correlation is computed; the equations' previous fit state is
		/// cleared; the correlation event fires; each equation is fitted if the probability reaches
		/// the confidence; finally progress is set to 100.
		/// </summary>
		private IPpcmDataAnalysisResults AnalyzeUnivariateData(IPpcmDataValues data, IPpcmEquation[] equations, double confidence)
		{
			// The results object is created before the try block so the cancellation branch of the
			// catch can return it partly filled.
			PpcmDataAnalysisResults results = new PpcmDataAnalysisResults(this, equations);
			try {
				numberOfDataPoints = data.Count;

				// Each PercentComplete assignment calls the progress handler, which may abort the
				// thread. Every such line is therefore a point where the analysis can stop and
				// land in the catch below.
				PercentComplete = 0;
				double[] yValues, xValues;
				PercentComplete = 5;
				// Reads all data.Count points from index 0 as parallel y and x arrays.
				data.GetValues(0, numberOfDataPoints, out yValues, out xValues);

				CheckArrays(yValues, xValues);

				// With fewer than two points the results are returned with no correlation set and
				// progress left at 5. The equations are not reset either, so they keep whatever
				// fit state they already had.
				if (yValues.Length < 2) {
					return results;
				}

				PercentComplete = 10;
				// Calculate Pearsons probability of correlation.
				double pCorrelationCoefficient = PearsonCorrelation.GetCorrelationCoefficient(xValues, yValues);
				// The correlation constraint is turned into a tail direction, so the probability
				// comes from a one- or two-tailed test to match the constraint.
				double pProbabilityOfCorrelation = PearsonCorrelation.ProbabilityOfCorrelation(yValues.Length,
                                                                                               pCorrelationCoefficient,
																		                       PpcmCommon.PpcmCorrelationConstraintToTailDirection(data.CorrelationConstraint));
				results.SetCorrelationResults(pCorrelationCoefficient, pProbabilityOfCorrelation);

				// Initiaze modelSucceeded flags
				if (equations != null) {
					// Clears each equation before any fitting. If the correlation falls short of
					// the confidence, every equation then reports CanModelData false, an empty
					// error, zero goodness of fit and zeroed regression counters, rather than
					// stale values.
					for (int i = 0; i < equations.Length; i++) {
						IPpcmEquation equation = equations[i];
						equation.CanModelData = false;
						equation.DataFitError = "";
						equation.GoodnessOfFit = 0;
						if (equation as IPpcmEquationNlrInfoPrivate != null) {
							IPpcmEquationNlrInfoPrivate nlrInfo = equation as IPpcmEquationNlrInfoPrivate;
							nlrInfo.NlrIterationLimit = 0;
							nlrInfo.NlrIterationsUsed = 0;
							nlrInfo.NlrTimeMs = 0;
						}
					}
				}

				// The event fires before the confidence check. Subscribers therefore see the
				// correlation even when no regression follows.
				if (onCorrelationCalculated != null) {
					AnalyzeDataCorrelationCalculatedEventArgs correlationEventData = new AnalyzeDataCorrelationCalculatedEventArgs();
					correlationEventData.CorrelationCoefficient = results.PpcmCorrelationResults.CorrelationCoefficient;
					correlationEventData.ProbabilityOfCorrelation = results.PpcmCorrelationResults.ProbabilityOfCorrelation;
					onCorrelationCalculated(this, correlationEventData);
				}
				// If there exists a correlation with significant confidence,
				//  then perform regression analysis.
				if (pProbabilityOfCorrelation >= confidence) {
					// Determine %complete per equation
					double percentCompletePerEquation = 0.0;
					if (equations != null) {
						if (equations.Length > 0)
							percentCompletePerEquation = (100.0 - PercentComplete) / equations.Length;
					
						// For each function, in "functions"
						for (int i = 0; i < equations.Length; i++) {
							IPpcmEquation equation = equations[i];

							// If its a linear function, then perform simple linear regression
							if (equation.IsLinear()) {
								// For a linear equation, the least-squares gradient and intercept
								// are written into it. The equation's own CalculateY output is
								// then compared with the actual y values to give the coefficient
								// of determination.
								try {
									double intercept, gradient;

									// If all x values are equal, this stores the flat mean-of-y
									// line rather than throwing.
									SumOfSquares(xValues, yValues, out intercept, out gradient);
									(equation as IPpcmLinearEquation).Gradient = gradient;
									(equation as IPpcmLinearEquation).Intercept = intercept;
									
									// Generate R' (R-prime), which is the coefficient of determination.
									double[] yFit = equation.CalculateY(xValues);
									// Uses the static helper on PpcmNlrClient. The linear and
									// non-linear fits are therefore scored by the same measure.
									equation.GoodnessOfFit = PpcmNlrClient.GetCoefficientOfDetermination(yValues, yFit);

									equation.CanModelData = true;
								} catch (Exception ex) {
									// Any failure in the linear fit marks only this equation as
									// unusable, and the loop goes on to the next one. DataFitError
									// gets the message of each exception in the inner chain, one
									// per line, followed by the outer stack trace.
									equation.CanModelData = false;
									equation.GoodnessOfFit = 0;
									string message = "";
									Exception innerEx = ex;
									while (innerEx != null) {
										message += innerEx.Message + "\n";
										innerEx = innerEx.InnerException;
									}
									message += ex.StackTrace;
									equation.DataFitError = message;
								}
							}
							else {
								// Else, it's a function that requires the use non-linear regression.
								equationEvaluator = (equation as IPpcmEquationNonLinearBasePrivate).GetEvaluator();

								// Given the non-linear regression class...
								PpcmNlrClient ppcmNlrClient = new PpcmNlrClient(this);
								// The client is built with this object as its evaluator. The field
								// must be set above before Execute runs, because the client's
								// point evaluations come back through CalculatePoint.
								ppcmNlrClient.CoefficientCount = equationEvaluator.NlrCoefficientCount;
								ppcmNlrClient.GenerateSingularMatrixErrors = GenerateSingularMatrixErrors;

								// Initialize coefficient guess() and 
								//  error4Percent() as per the given Equation subclass
								double[] coeff_Guess = new double[ppcmNlrClient.CoefficientCount];
								// Every coefficient starts at 0.00001. The evaluator then receives
								// the array by ref with the correlation results and data, so it
								// can overwrite some or all entries, or replace the array, with
								// its own starting guesses.
								for (int j = 0; j < coeff_Guess.Length; j++) {
									coeff_Guess[j] = 0.00001;
								}

								equationEvaluator.GetNlrInitialCoefficientGuesses(ref coeff_Guess, results.PpcmCorrelationResults, xValues, yValues);

								// ...perform nlr to receive R', calculated function according to R',
								// and the residual error of each data point
								try {
									// Only ENlrException is handled here. Any other exception from
									// the evaluator, event handler or client leaves this loop,
									// goes to the outer catch and ends the whole analysis.
									double minX, maxX;
									data.GetXRange(out minX, out maxX);
									// The evaluator is initialized with the data's x range before
									// the before-execute event and the regression run, and the
									// event is given the same range.
									equationEvaluator.NlrInitialize(minX, maxX);
									if (beforeNlrExecute != null) {
										AnalyzeDataBeforeNlrExecuteEventArgs beforeNlrExecuteEventData = new AnalyzeDataBeforeNlrExecuteEventArgs();
										beforeNlrExecuteEventData.PpcmEquation = equation;
										beforeNlrExecuteEventData.MinX = minX;
										beforeNlrExecuteEventData.MaxX = maxX;
										beforeNlrExecute(this, beforeNlrExecuteEventData);
									}
									// Wall-clock time is taken around Execute only. For 1234.6 ms
									// elapsed, NlrTimeMs becomes 1235.
									DateTime startTime = DateTime.Now;
									ppcmNlrClient.Execute(yValues, xValues, null, coeff_Guess);
									DateTime endTime = DateTime.Now;
									// Reached only when Execute returns without throwing, so
									// CanModelData is true only for a completed regression.
									equation.CanModelData = true;
									if (equation as IPpcmEquationNlrInfoPrivate != null) {
										IPpcmEquationNlrInfoPrivate nlrInfo = equation as IPpcmEquationNlrInfoPrivate;
										nlrInfo.NlrIterationLimit = ppcmNlrClient.IterationLimit;
										nlrInfo.NlrIterationsUsed = ppcmNlrClient.Iterations;
										nlrInfo.NlrTimeMs = (int)Math.Round(new TimeSpan(endTime.Ticks - startTime.Ticks).TotalMilliseconds);
									}
								} catch (ENlrException ex) {
									// Builds the error text in the same way as the linear branch.
									// When the exception is a SingularMatrixException, the
									// toolkit's singular-matrix text is added on its own line.
									equation.CanModelData = false;
									equation.GoodnessOfFit = 0;
									string message = "";
									Exception innerEx = ex;
									while (innerEx != null) {
										message += innerEx.Message + "\n";
										innerEx = innerEx.InnerException;
									}
									message += ex.StackTrace;
									equation.DataFitError = message;
									if (ex as SingularMatrixException != null) {
										equation.DataFitError += "\n" + PpcmToolkitConstants.SingularMatrixError;
									}
								}

								// Goodness of fit and coefficients are copied only after success.
								// A failed equation keeps the zero fit set in the catch and its
								// previous coefficient values. The evaluator is fetched again from
								// the equation here rather than read from the field.
								if (equation.CanModelData) {
									// Report R-prime
									equation.GoodnessOfFit = ppcmNlrClient.GetCoefficientOfDetermination();
									// Receive the coefficients
									(equation as IPpcmEquationNonLinearBasePrivate).GetEvaluator().SetNlrCoefficientValues(ppcmNlrClient.GetCoefficients());
								}
							}
							PercentComplete += (int)percentCompletePerEquation;
						}
					}
				}
				// Progress reaches 100 even when the confidence was not met and no equation was
				// fitted.
				PercentComplete = 100;
				return results;
			} catch(Exception ex) {
				// A ThreadAbortException comes from a cancel request raised through
				// PercentComplete. ResetAbort lets the thread go on, and the partly filled results
				// come back flagged as cancelled. Any other exception is converted for the
				// interface caller and rethrown.
				numberOfDataPoints = 0;
				if (ex as ThreadAbortException != null) {
					Thread.ResetAbort();
					results.AnalysisCancelled = true;
					return results;
				}
				throw PpcmExceptionHandler.CreateExceptionForInterfaceCaller(ex);
			}
		}
		#endregion

        #region Manage prediction intervals
        /// <summary>
        /// Forwards with percentage-based intervals turned off and both percentage parameters at 0.
        /// </summary>
        public void GetPredictionIntervals(double probability,
                                            IPpcmEquation equation,
                                            double[] actualYValues, double[] actualXValues,
                                            double[] predictXValues,
                                            out double[] upperPredictedYValues, out double[] predictedYValues, out double[] lowerPredictedYValues)
		{
			GetPredictionIntervals(probability, equation, actualYValues, actualXValues, predictXValues,
									out upperPredictedYValues, out predictedYValues, out lowerPredictedYValues,
									false, 0, 0);
		}
		
        public void GetPredictionIntervals(
											double probability,
											IPpcmEquation equation,
											double[] actualYValues, double[] actualXValues,
											double[] predictXValues,
											out double[] upperPredictedYValues, out double[] predictedYValues, out double[] lowerPredictedYValues,
											bool calculatePIAsPercentage,
											double maxResidualPercentage, double piPercentageScaleFactor
											)
        {
			// All interval work is done by a calculator built from the actual data for this call.
			// Nothing is kept on this object.
			PpcmPredictionIntervalCalculator calculator =
				new PpcmPredictionIntervalCalculator(probability,equation, actualYValues, actualXValues,
													calculatePIAsPercentage, maxResidualPercentage, piPercentageScaleFactor);
			calculator.GetPredictionIntervals(predictXValues, out upperPredictedYValues, out predictedYValues, out lowerPredictedYValues);
        }
		#endregion

        #region YDeviancesFromEquation(...), GetDeviancesFromMean(...), EvaluatePoint(...)
        /// <summary>
        /// Residual for each point is actual y minus the equation's fitted y. CalculateY must
        /// return at least as many values as yValues has, or the index throws.
        /// </summary>
        internal double[] GetYDeviancesFromEquation(IPpcmEquation equation, double[] yValues, double[] xValues)
        {
            int n = yValues.Length;
            double[] yDev = new double[n];
            double[] ey = equation.CalculateY(xValues);
            for (int i = 0; i < n; i++) {
                yDev[i] = yValues[i] - ey[i];
            }
            return yDev;
        }

        private double[] GetDeviancesFromMean(double[] x)
        {
            double mean = PpcmStatisticsCommon.GetMean(x);
            double[] xDev = new double[x.Length];
            for (int i = 0; i < x.Length; i++) {
                xDev[i] = x[i] - mean;
            }
            return xDev;
        }

        /// <summary>
        /// Callback used by the regression client for each data point. It forwards the candidate
        /// coefficients to the evaluator of the equation being regressed, which fills y and the
        /// by-ref derivative array.
        /// </summary>
        public void CalculatePoint(double x, double[] coefficientValues,
                                        out double y, ref double[] yFirstDerivitive)
		{
            equationEvaluator.CalculateRegressionPoint(x, coefficientValues, out y, ref yFirstDerivitive);
		}
        #endregion

        #region PercentComplete and ProgressHandler
        public LorleFen.Ppcm.PpcmConsumer.IPpcmProgressHandler ProgressHandler
        {
            get {
                return progressHandler;
            }
            set {
                progressHandler = value;
            }
        }

        /// <summary>
        /// The setter clamps the value to 0..100 before storing it, so assigning 130 stores 100. If
        /// a progress handler is present, it receives the rounded value. A cancel answer aborts the
        /// current thread, which the analysis methods catch and turn into AnalysisCancelled.
        /// </summary>
        private int PercentComplete
        {
            set {
                if (value < 0) 
                    value = 0;
                if (value > 100) 
                    value = 100;
                percentComplete = value;
                if (ProgressHandler != null) {
                    bool cancel;
                    // Passes the getter's rounded int rather than the raw field.
                    ProgressHandler.OnProgress(PercentComplete, out cancel);
                    if (cancel)
                        Thread.CurrentThread.Abort();
                }
            }
            get {
                return (int)Math.Round(percentComplete);
            }
        }
        #endregion

        #region XValuesFromYValue()
        /// <summary>
        /// Forwards with percentage-based intervals turned off and both percentage parameters at 0.
        /// </summary>
        public int GetXValuesForYValue(double probability,
										IPpcmEquation equation,
										double[] actualYValues, double[] actualXValues,
										double predictYValue,
										out double[] upperPredictedXValue, out double[] predictedXValue, out double[] lowerPredictedXValue
										)
		{
			return GetXValuesForYValue(probability, equation, actualYValues, actualXValues, predictYValue,
										out upperPredictedXValue, out predictedXValue, out lowerPredictedXValue,
										false, 0, 0);
		}
		/// <summary>
		/// For each x at which the equation reaches the target y, the predicted x is returned,
		/// along with the x values where the upper and lower prediction bands reach that y. A band
		/// bound is found by stepping outward on a linear estimate until the band crosses the
		/// target, then bisecting. Bounds that are never found stay NaN. The return value is the
		/// number of x solutions.
		/// </summary>
		public int GetXValuesForYValue(	
										double probability,
										IPpcmEquation equation,
										double[] actualYValues, double[] actualXValues,
										double predictYValue,
										out double[] upperPredictedXValue, out double[] predictedXValue, out double[] lowerPredictedXValue,
										bool calculatePIAsPercentage,
										double maxResidualPercentage, double piPercentageScaleFactor
										)
		{
			// CalculateX may return several x values, one slot per solution. An empty array gives
			// a count of 0 and three empty outputs.
			double[] resultXValues = equation.CalculateX(predictYValue);
			if (resultXValues == null)
				throw new ApplicationException("An empty array was returned from equation.CalculateX()");
			int resultCount = resultXValues.Length;

			upperPredictedXValue = new double[resultCount];
			predictedXValue = new double[resultCount];
			lowerPredictedXValue = new double[resultCount];

			for( int i = 0; i < resultXValues.Length; i++ ) {
				predictedXValue[i] = resultXValues[i];
				// NaN is the marker for a bound that was not found, and it stays there unless a
				// bisection below converges.
				upperPredictedXValue[i] = double.NaN;
				lowerPredictedXValue[i] = double.NaN;

                double knownXValue;
                double knownYValue;
				// For a predicted x of 50 the first candidate is 45. If the curve is undefined
				// there, the scale halves to 0.05 and the next candidate is 47.5.
				double scale = 0.1;
				int count = 0;
				// Picks a neighbouring x 10% nearer to zero than the predicted x, or 0.1 below a
				// predicted x of zero. Whenever the curve is NaN, infinite or above 1000 times the
				// target y there, the offset is halved, up to 20 times, so the bracket stays where
				// the equation is defined. If all 20 tries fail, the last candidate is kept anyway.
				do {
					if (predictedXValue[i] > 0)
						knownXValue = predictedXValue[i] * (1.0 - scale);
					else if (predictedXValue[i] < 0)
						knownXValue = predictedXValue[i] * (1.0 + scale);
					else
						knownXValue = -scale;
					knownYValue = equation.CalculateY(knownXValue);
					if (double.IsNaN(knownYValue) || double.IsInfinity(knownYValue) || knownYValue > (1000 * predictYValue))
						scale /= 2;
					else
						break;
					count++;
				} while (count < 20);

                double unknownXValue;
                double unknownYValue;
				// The scale is reset, so the second point starts at 10 percent on its side. For a
				// predicted x of 50 the first candidate is 55.
				scale = 0.1;
				count = 0;
				// Picks the neighbouring x on the side away from zero, or 0.1 above a predicted x
				// of zero, using the same halving rule, so the two points bracket the predicted x.
				do {
					if (predictedXValue[i] > 0)
						unknownXValue = predictedXValue[i] * (1.0 + scale);
					else if (predictedXValue[i] < 0)
						unknownXValue = predictedXValue[i] * (1.0 - scale);
					else
						unknownXValue = scale;
					unknownYValue = equation.CalculateY(unknownXValue);
					if (double.IsNaN(unknownYValue) || double.IsInfinity(unknownYValue) || unknownYValue > (1000 * predictYValue))
						scale /= 2;
					else
						break;
					count++;
				} while (count < 20);

                // One calculator per solution is built from the actual data. It is reused for
                // every band evaluation in the search for this x.
                PpcmPredictionIntervalCalculator predictionIntervalCalculator =
                                new PpcmPredictionIntervalCalculator(probability,
                                                                    equation,
                                                                    actualYValues, actualXValues,
                                                                    calculatePIAsPercentage, maxResidualPercentage, piPercentageScaleFactor);
                double[] upper;
                double[] predicted;
                double[] lower;
				// Band values at the known, predicted and unknown x land at indexes 0, 1 and 2 of
				// each output array.
				predictionIntervalCalculator.GetPredictionIntervals(new double[] {knownXValue, predictedXValue[i], unknownXValue}, out upper, out predicted, out lower);

				// Slopes are finite differences across the bracket. For a predicted x of 50 the
				// bracket is 45..55, so each band's change is divided by 10.
				double upperGradient = (upper[2] - upper[0]) / (unknownXValue - knownXValue);
				double predictedGradient = (predicted[2] - predicted[0]) / (unknownXValue - knownXValue);
				double lowerGradient = (lower[2] - lower[0]) / (unknownXValue - knownXValue);

				// Each step estimates how far x must move for a band to cover its gap to the curve
				// at the predicted x. For example, an upper band 4 above the curve with gradient 2
				// gives a step of −2, and a lower band 3 below with gradient 1.5 gives +2.
				double stepTowardsZero = (upper[1] - predicted[1]) / -upperGradient;
				double stepAwayFromZero = (predicted[1] - lower[1]) / lowerGradient;

				double upperYFactorY = upper[1];
				double lowerYFactorY = lower[1];
				// Both steps are zero when the bands touch the curve at the predicted x, so both
				// bounds equal the predicted x.
				if (stepTowardsZero == 0.0 && stepAwayFromZero == 0.0) {
					lowerPredictedXValue[i] = predictedXValue[i];
					upperPredictedXValue[i] = predictedXValue[i];
				} else {
					// The bisection stops within 0.1 percent of the target y, for example 0.2 for
					// a target of 200. A target of 0 uses an absolute 0.001 instead.
					const double tollerance = 0.001;
					double smallTollerance = Math.Abs(predictYValue * tollerance);
					if (smallTollerance == 0)
						smallTollerance = tollerance;
					count = 0;
					double finalKnownXValue = 0.0;
					double finalUnknownXValue = 0.0;
					// Walks from the predicted x in steps of stepTowardsZero, at most 10 times,
					// until the upper band is at or below the target. The last two x values
					// visited bracket the crossing.
					while (upperYFactorY > predictYValue && count < 10) {
						finalKnownXValue = predictedXValue[i] + count * stepTowardsZero;
						count++;
						finalUnknownXValue = predictedXValue[i] + count * stepTowardsZero;
						predictionIntervalCalculator.GetPredictionIntervals(new double[] { finalUnknownXValue }, out upper, out predicted, out lower);
						upperYFactorY = upper[0];
					}
					// Bisection runs only if the walk ended with a real value on or below the
					// target.
					if (!(double.IsNaN(upperYFactorY)) && (upperYFactorY <= predictYValue) && (count <= 10)) {
						// Do a binary chop between two values to home in on required prediction
						count = 0;
						double guessLow = Math.Min(finalUnknownXValue, finalKnownXValue);
						double guessHigh = Math.Max(finalUnknownXValue, finalKnownXValue);
						double diff = smallTollerance + 1;
						double guessMid = 0.0;
						// Halves the bracket up to 100 times until the upper band is within
						// tolerance of the target. The band's slope sign decides which end moves:
						// on a rising band, a value above the target means the crossing lies
						// lower, so the high end comes down. For a bracket of 40..48, the first
						// midpoint is 44.
						while ((Math.Abs(diff) > smallTollerance) && (count < 100)) {
							count++;
							guessMid = guessLow + (Math.Abs(guessHigh - guessLow) / 2.0);
							predictionIntervalCalculator.GetPredictionIntervals(new double[] { guessMid }, out upper, out predicted, out lower);
							diff = upper[0] - predictYValue;
							if (upperGradient >= 0) {
								if (diff > 0)
									guessHigh = guessMid;
								if (diff < 0)
									guessLow = guessMid;
							} else {
								if (diff > 0)
									guessLow = guessMid;
								if (diff < 0)
									guessHigh = guessMid;
							}
						}
						// A result is kept only if the bisection converged before its
						// 100-iteration cap. On a rising curve the upper band reaches the target
						// at a smaller x, so that crossing is the lower x bound; on a falling
						// curve it is the upper bound.
						if (count < 100) {
							if (predictedGradient > 0)
								lowerPredictedXValue[i] = guessMid;
							else
								upperPredictedXValue[i] = guessMid;
						}
					}
					count = 0;
					double finalKnown2XValue = 0.0;
					double finalUnknown2XValue = 0.0;
					// Mirror of the upper-band walk. It steps by stepAwayFromZero, at most 10
					// times, until the lower band is at or above the target.
					while (lowerYFactorY < predictYValue && count < 10) {
						finalKnown2XValue = predictedXValue[i] + count * stepAwayFromZero;
						count++;
						finalUnknown2XValue = predictedXValue[i] + count * stepAwayFromZero;
						predictionIntervalCalculator.GetPredictionIntervals(new double[] { finalUnknown2XValue }, out upper, out predicted, out lower);
						lowerYFactorY = lower[0];
					}
					if (!(double.IsNaN(lowerYFactorY)) && (lowerYFactorY >= predictYValue) && (count <= 10)) {
						// Do a binary chop between two values to home in on required prediction
						count = 0;
						double guessLow = Math.Min(finalUnknown2XValue, finalKnown2XValue);
						double guessHigh = Math.Max(finalUnknown2XValue, finalKnown2XValue);
						double diff = smallTollerance + 1;
						double guessMid = 0.0;
						// Same bisection as above, applied to the lower band and steered by the
						// lower band's slope sign.
						while ((Math.Abs(diff) > smallTollerance) && (count < 100)) {
							count++;
							guessMid = guessLow + (Math.Abs(guessHigh - guessLow) / 2.0);
							predictionIntervalCalculator.GetPredictionIntervals(new double[] { guessMid }, out upper, out predicted, out lower);
							diff = lower[0] - predictYValue;
							if (lowerGradient >= 0) {
								if (diff > 0)
									guessHigh = guessMid;
								if (diff < 0)
									guessLow = guessMid;
							} else {
								if (diff > 0)
									guessLow = guessMid;
								if (diff < 0)
									guessHigh = guessMid;
							}
						}
						// On a rising curve the lower band reaches the target at a larger x, so
						// this crossing is the upper x bound; on a falling curve it is the lower
						// bound.
						if (count < 100) {
							if (predictedGradient > 0)
								upperPredictedXValue[i] = guessMid;
							else
								lowerPredictedXValue[i] = guessMid;
						}
					}
				}
			}
			// The count equals the length of all three output arrays.
			return resultCount;
		}
		#endregion

		#region IndexOf(...), AnalyzeMultivariateData(...)
		/// <summary>
		/// A linear search that returns −1 when the value is absent. Null slots never compare equal
		/// to an int, so the unfilled tail of the index array is skipped.
		/// </summary>
		private int IndexOf(int?[] data, int value)
		{
			for (int i = 0; i < data.Length; i++)
				if (data[i] == value)
					return i;

			return -1;
		}
		/// <summary>
		/// Forward stepwise selection. Each round tries adding each remaining significantly
		/// correlated x to those already chosen and keeps the one with the largest R². A new
		/// variable is accepted only if a partial F test finds its R² gain significant, and the
		/// first rejection ends the search.
		/// </summary>
		private IPpcmMultivariateDataAnalysisResults AnalyzeMultivariateData(IPpcmMultivariateDataValues data,
			double requiredContributionProbability)
		{
			// The probability is checked before the try block, so an out-of-range value raises
			// ArgumentOutOfRangeException directly and is not wrapped.
			if ((requiredContributionProbability <= 0) | (requiredContributionProbability >= 1))
				throw new ArgumentOutOfRangeException("The probability must be between 0.0 and 1.0 (exclusive).");

			PpcmMultivariateDataAnalysisResults results = new PpcmMultivariateDataAnalysisResults();
			try {
				numberOfDataPoints = data.Count;
				PercentComplete = 0;

				double[] y;
				double[,] xs;
				data.GetValues(0, numberOfDataPoints, out y, out xs);
				PercentComplete = 5;

				// Rows of xs are the independent variables and columns are the data points.
				int xCount = QArray.Rows(xs);
				int dataPointCount = QArray.Columns(xs);

				bool[] xProducesSignificantCorrelation = new bool[xCount];
				// Each variable becomes its own one-dimensional array so it can be passed to the
				// Pearson routine.
				double[][] xs2 = QArray.RectangularArrayToJaggedArray(xs);
				double[] correlationProbabilityLimits = new double[xCount];

				// Get Prob0 for y-correlation with each contributing x
				for (int i = 0; i < xCount; i++) {
					correlationProbabilityLimits[i] = requiredContributionProbability;
				}
				PercentComplete = 10;
				// Screening step: only variables whose own correlation probability with y reaches
				// the required probability can be chosen later, each tested with its own
				// constraint's tail direction.
				for (int i = 0; i < xProducesSignificantCorrelation.Length; i++) {
					double correlationCoefficient = PearsonCorrelation.GetCorrelationCoefficient(xs2[i], y);
					PpcmCorrelationConstraint constraint = data.GetCorrelationConstraint(i);
					double correlationProbability = PearsonCorrelation.ProbabilityOfCorrelation(
														y.Length,
                                                        correlationCoefficient,
                                                        PpcmCommon.PpcmCorrelationConstraintToTailDirection(constraint));
					xProducesSignificantCorrelation[i] = correlationProbability >= requiredContributionProbability;
				}
				PercentComplete = 15;

				// Slot k holds the variable chosen in round k, and later slots stay null. IndexOf
				// relies on this to skip variables already chosen.
				int?[] coefficientIndexes = new int?[data.XDimensions];
				// Splits the remaining progress evenly over the rounds. After 15 percent with 3
				// variables, each share is 85/3 ≈ 28.3, which becomes 28 when added.
				double percentCompletePerX = (100.0 - PercentComplete) / data.XDimensions;
				// Repeat for size of order of fit
				for (int currentOrderOfFit = 0; currentOrderOfFit < data.XDimensions; currentOrderOfFit++) {
					// Stack up set of independant variables to test against
					double[,] xsToTest = new double[(currentOrderOfFit + 1), numberOfDataPoints];
					// Copies the variables chosen so far into the first rows. The last row is left
					// for each candidate in turn.
					for (int i = 0; i < currentOrderOfFit; i++) {
						for (int j = 0; j < dataPointCount; j++) {
							xsToTest[i, j] = xs[coefficientIndexes[i].Value, j];
						}
					}
					int? maxCorrelationCoefficientIndex = null;
					// NaN marks variables not tried this round, such as those already chosen or
					// those that failed screening.
					double[] cumulativeRSquared = new double[data.XDimensions];
					for (int i = 0; i < cumulativeRSquared.Length; i++) {
						cumulativeRSquared[i] = double.NaN;
					}
					// Each eligible candidate overwrites the last row, and the R² of y against all
					// rows so far is stored under its index.
					for (int i = 0; i < data.XDimensions; i++) {
						if (xProducesSignificantCorrelation[i]) {
							// Only try independant variable if it hasn't already been added
							if (IndexOf(coefficientIndexes, i) == -1) {
								// Add next independant variable
								for (int j = 0; j < dataPointCount; j++) {
									xsToTest[currentOrderOfFit, j] = xs[i, j];
								}
								// Get coefficient of determination
								try {
									double newRSquared =
										PearsonCorrelation.GetCoefficientOfDetermination(xsToTest, y);
									cumulativeRSquared[i] = newRSquared;
								} catch (Exception ex) {
									// Any failure in the R² calculation is rethrown with its full
									// text. The outer catch then converts it for the interface
									// caller.
									throw new ApplicationException(ex.ToString());
								}
								// Record index of independant variable that improves fit the most
								if (!maxCorrelationCoefficientIndex.HasValue)
									maxCorrelationCoefficientIndex = i;
								else {
									// Keeps the candidate whose R² beats the best so far. The
									// first candidate tried becomes the initial best.
									if (Math.Abs(cumulativeRSquared[i]) > cumulativeRSquared[maxCorrelationCoefficientIndex.Value])
										maxCorrelationCoefficientIndex = i;
								}
							}
						}
					}

					// If we found an independata variable that gave best fit then proceed
					if (maxCorrelationCoefficientIndex.HasValue) {
						// Records the winner first, so later rounds copy it into xsToTest and
						// IndexOf excludes it.
						coefficientIndexes[currentOrderOfFit] = maxCorrelationCoefficientIndex.Value;

						// Get the R squared determination for this latest independant variable
						double maxRSquared = cumulativeRSquared[maxCorrelationCoefficientIndex.Value];

						bool rSquaredDeemedToBeSignificant = true;
						// The first variable is accepted without a test. Later ones face F =
						// (R²new − R²prev)/((1 − R²new)/dof2) with dof2 = n − variables − 1. For
						// 20 points and a second variable moving R² from 0.6 to 0.7: dof2 = 17 and
						// F = 0.1/(0.3/17) ≈ 5.67, compared against the critical value for 1 and
						// 17 degrees of freedom.
						if (results.ResultCount > 0) {
							int dof1 = currentOrderOfFit + 1;
							int dof2 = numberOfDataPoints - dof1 - 1;
							double fStatistic = (maxRSquared - results.GetResult(dof1 - 2).CumulativeRSquared) / ((1 - maxRSquared) / dof2);
							int numeratorDegreesOfFreedom = 1;
							int denominatorDegreesOfFreedom = dof2;
							double criticalValue = FTest.GetCriticalValue(requiredContributionProbability, numeratorDegreesOfFreedom, denominatorDegreesOfFreedom);
							// An infinite or NaN critical value, which can come with too few
							// points for the degrees of freedom, is treated as an error rather
							// than a decision.
							if (double.IsInfinity(criticalValue) | double.IsNaN(criticalValue))
								throw new ApplicationException(String.Format("Unable to calculate the critical F value used to determine whether an independent variable is significant within a multivariate analysis.\ndf1 = {0} and df2 = {1}.", numeratorDegreesOfFreedom.ToString(), denominatorDegreesOfFreedom.ToString()));
							rSquaredDeemedToBeSignificant = (fStatistic >= criticalValue);
						}
						if (rSquaredDeemedToBeSignificant) {
							IPpcmMultivariateCorrelationResult result = new PpcmMultivariateCorrelationResult(maxCorrelationCoefficientIndex.Value, maxRSquared);
							results.AddResult(result);
						} else {
							// The first non-significant addition ends the selection, and the
							// variables accepted so far stay in the results.
							break;
						}

					} else {
						break;
					}
					// The progress share is added only for a round that accepted a variable,
					// because both break paths leave the loop first.
					PercentComplete += (int)percentCompletePerX;
				}
			} catch (Exception ex) {
				// Same cancellation and error handling as the univariate analysis.
				numberOfDataPoints = 0;
				if (ex as ThreadAbortException != null) {
					Thread.ResetAbort();
					results.AnalysisCancelled = true;
					return results;
				}
				throw PpcmExceptionHandler.CreateExceptionForInterfaceCaller(ex);
			}
            return results;
		}
		#endregion

		#region IsEquationBetterFitSignificant(...)
		/// <summary>
		/// Checks that both fits exist and that the better one has strictly higher goodness of fit.
		/// The comparison itself then uses only the two goodness-of-fit values.
		/// </summary>
		public bool IsEquationBetterFitSignificant(IPpcmEquation equationWithWorseFit, IPpcmEquation equationWithBetterFit, int numberOfDataPoints, double probability)
		{
			if (equationWithWorseFit == null)
				throw new ArgumentNullException("The equationWithWorseFit cannot be null.");
			if (equationWithBetterFit == null)
				throw new ArgumentNullException("The equationWithBetterFit cannot be null.");
			if (!equationWithWorseFit.CanModelData)
				throw new ArgumentException("The equationWithWorseFit equation does not fit the data it was modelled to.");
			if (!equationWithBetterFit.CanModelData)
				throw new ArgumentException("The equationWithBetterFit equation does not fit the data it was modelled to.");
			if (equationWithBetterFit.GoodnessOfFit <= equationWithWorseFit.GoodnessOfFit)
				throw new ArgumentException("The equationWithBetterFit equation is not a better fit than the equationWithWorseFit equation.");

			return IsEquationBetterFitSignificant(equationWithWorseFit.GoodnessOfFit, equationWithBetterFit.GoodnessOfFit, numberOfDataPoints, probability);
		}

		/// <summary>
		/// F test on the two R² values, taking the larger model to have two terms, so dof2 = n − 3
		/// and fewer than four points returns false. For 10 points with R² 0.80 and 0.90: dof2 = 7
		/// and F = 0.1/(0.1/7) = 7.0, compared against the critical value for 1 and 7 degrees of
		/// freedom.
		/// </summary>
		public bool IsEquationBetterFitSignificant(double goodnessOfFit1, double goodessOfFit2, int numberOfDataPoints, double probability)
		{
			double rSqSmall = Math.Min(goodnessOfFit1, goodessOfFit2);
			double rSqBig = Math.Max(goodnessOfFit1, goodessOfFit2);
			// Number of DoF (degree of freedom) is : points(n) - num of terms in the largest formula(p) - 1
			int numberOfTerms = 2; // num of terms in the largest formula
			int dof2 = numberOfDataPoints - numberOfTerms - 1;
			// This check comes before the probability range check, so with too few points false is
			// returned even for an out-of-range probability.
			if (dof2 < 1)
				return false;

			if ((probability <= 0) || (probability >= 1))
				throw new ArgumentOutOfRangeException("The probability value must reside between 0.0 and 1.0 (exclusive)");

			// A perfect larger fit would make the denominator zero, so a perfect fit against an
			// imperfect one counts as significant at once. Two perfect fits go on to give a NaN
			// ratio, and the comparison is false.
			if ((rSqBig == 1) && (rSqSmall < 1))
				return true;

			// Find the f ratio
			double fRatio = ((rSqBig - rSqSmall) / ((1 - rSqBig) / dof2));
			// Get f critical value from confidence
			double fCritical = FTest.GetCriticalValue(probability, 1, dof2);

			return (fRatio >= fCritical);
		}

		#endregion
		#region AnalyzeData(...) + FindEquation(...)
		/// <summary>
				/// AnalyzeData(...) by defalt uses the simplest equation type, Linear (y = ax + b)
		/// </summary>
		public bool AnalyzeData(	double confidence,
									double[] yValues, double[] xValues,
									PpcmCorrelationConstraint correlationConstraint,
									PpcmAnalyzeEquationTypes equationTypes,
									/* returns ->> */ out IPpcmEquation bestFitEquation,
									/* returns ->> */ out IPpcmDataAnalysisResults dataAnalysisResults,
									LorleFen.Ppcm.PpcmConsumer.IPpcmProgressHandler progressHandler)
		{
			// The default preferred list is the internal name of the Linear equation, supplied by
			// the equation helper.
			return AnalyzeData(confidence, yValues, xValues, correlationConstraint, equationTypes, ppcm.EquationHelper.HelperEquationInternalName(PpcmAnalyzeEquationTypes.Linear), out bestFitEquation, out dataAnalysisResults, progressHandler);
		}
		/// <summary>
		/// Creates the candidate equations from the type flags, runs the univariate analysis and
		/// picks the best fit. The return value says whether a usable result came out.
		/// </summary>
		public bool AnalyzeData(	double confidence,
									double[] yValues, double[] xValues,
									PpcmCorrelationConstraint correlationConstraint,
									PpcmAnalyzeEquationTypes equationTypes,
									string preferredEquationList,
									out IPpcmEquation bestFitEquation,
									out IPpcmDataAnalysisResults dataAnalysisResults,
									LorleFen.Ppcm.PpcmConsumer.IPpcmProgressHandler progressHandler)
		{
			IPpcmDataValues dataValues = CreateDataValues(yValues, xValues, correlationConstraint);

			// The handler stays on the instance after this call, so later analyses on the same
			// instance report to it as well.
			this.ProgressHandler = progressHandler;

			IPpcmEquation[] equations = ppcm.EquationHelper.CreateEquations(equationTypes);
			// Subscribers get the created equations before any analysis runs.
			if (onEquationsCreated != null) {
				AnalyzeDataEquationsCreatedEventArgs equationsCreatedEventData = new AnalyzeDataEquationsCreatedEventArgs();
				equationsCreatedEventData.EquationArray = equations;
				onEquationsCreated(this, equationsCreatedEventData);
			}

			// With no equation types selected, only the correlation step runs.
			if (equations.Length == 0) 
				dataAnalysisResults = AnalyzeUnivariateData(confidence, dataValues);
			else
				dataAnalysisResults = AnalyzeUnivariateData(dataValues, equations, confidence);
			// The results object picks the best fit from the preferred list and the ppcm's
			// equivalence confidence.
			bestFitEquation = dataAnalysisResults.GetBestFitEquation(preferredEquationList, ppcm.EquationEquivalenceConfidence);
			// Returns false on cancellation, or when equations were requested but none was chosen.
			// A correlation-only run that was not cancelled returns true.
			if (dataAnalysisResults.AnalysisCancelled || ((equations.Length > 0) && (bestFitEquation == null)))
				return false;
			else
				return true;
		}
        #endregion

		#region AnalyzeMultivariateData(...)
		/// <summary>
		/// Builds the multivariate data object from the arrays and constraints, then runs the
		/// stepwise analysis.
		/// </summary>
		IPpcmMultivariateDataAnalysisResults IPpcmDataAnalyzer.AnalyzeMultivariateData(double[] yValues, double[,] xValues,
																	PpcmCorrelationConstraint[] correlationConstraints,
																	double requiredContributionProbability)
		{
			IPpcmMultivariateDataValues dataValues = CreateMultivariateDataValues(yValues, xValues, correlationConstraints);
			return AnalyzeMultivariateData(dataValues, requiredContributionProbability);
		}
		#endregion
		
        #region Linear / Weighted regressions
        /// <summary>
        /// Perform linear regression in this subclass.
        /// Returns a LinearRegressionResults object with both the results
        /// and whether or not the regression analysis worked.
        /// </summary>
        IPpcmLinearRegressionResult IPpcmDataAnalyzer.LinearRegression(double[] dependantVariableValues, IIndependantVariableValues[] independantVariableValues)
        {
			// Gathers each variable's Values array into a jagged array for the regression class.
			double[][] independantValues = new double[independantVariableValues.Length][];
            for (int i = 0; i < independantVariableValues.Length; i++)
                independantValues[i] = independantVariableValues[i].Values;
            LinearRegression linearRegress = new LinearRegression(dependantVariableValues, independantValues);
            LinearRegression.LinearRegressionResults results = linearRegress.GetResults();

            // Copies the regression's status, message, intercept, coefficients and their standard
            // deviations into the interface result.
            IPpcmLinearRegressionResultPrivate result = new PpcmLinearRegressionResult();
            result.AnalyzedOk = results.ok;
            result.ErrorMessage = results.errorMsg;
            result.Initialize(results.intercept, results.interceptSd, results.coeff, results.coeffSd);
            return result;
        }

        /// <summary>
        /// Perform weighted linear regression in this subclass.
        /// </summary>
        IPpcmWeightedLinearRegressionResult IPpcmDataAnalyzer.WeightedLinearRegression(double[] yValues, double[] xValues, double[] weights)
        {
            // All three arrays must be non-null and equal in length before the design matrix is
            // built.
            if (yValues == null)
                throw new ArgumentNullException("yValues");
            if (xValues == null)
                throw new ArgumentNullException("xValues");
            if (weights == null)
                throw new ArgumentNullException("weights");
            if (!((yValues.Length == xValues.Length) && (yValues.Length == weights.Length)))
                throw new ArgumentException("The arrays passed to WeightedLinearRegression must all be the same length.");

            // Design matrix with a row of ones for the intercept term and a row of x values. The
            // result's Gradient is read from Coefficients(0) and its Intercept from the Intercept
            // property.
            double[,] independantValues = new double[2, xValues.Length];
			for (int i = 0; i < xValues.Length; i++)
			{
				independantValues[0, i] = 1.0;
				independantValues[1, i] = xValues[i];
			}

			WeightedLinearRegression weightedLinearRegression = new WeightedLinearRegression(); 
			WeightedLinearRegressionResult results = 
				weightedLinearRegression.GetResults(yValues, independantValues, weights);

            IPpcmWeightedLinearRegressionResultPrivate result = new PpcmWeightedLinearRegressionResult();
            result.AnalyzedOk = results.Ok;
            result.ErrorMessage = results.ErrorMsg;
            result.Intercept = results.Intercept;
            result.Gradient = results.Coefficients(0);
            return result;
        }
        #endregion

		/// <summary>
		/// Optionally customises the detector from a string of name=value pairs separated by
		/// semicolons. Each name is matched case-insensitively against the detector's non-public
		/// instance properties, and its value is converted to the property type. Names with no
		/// matching property are ignored. Any conversion or assignment failure is rethrown with the
		/// full settings string.
		/// </summary>
		public IPpcmTrendChangePoint FindLastChangePoint( double[] y, double[] x, PpcmAnalyzeEquationTypes equationTypes, LorleFen.Ppcm.PpcmConsumer.IPpcmChangePointDetectorEventHandler eventHandler, string changePointDetectorPropertyValues )
		{
			//CustomiseChangePointDetector
			PpcmChangePointDetector cpd = new PpcmChangePointDetector(this);
			if ((changePointDetectorPropertyValues != null) && (changePointDetectorPropertyValues != "")) {
				try {
					// RemoveEmptyEntries lets a trailing or doubled semicolon pass without
					// producing an empty pair.
					string[] parameters = changePointDetectorPropertyValues.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < parameters.Length; i++) {
						string propertyName = LorleFen.Shared.Common.QString.GetTextBeforeFirstToken(parameters[i], '=', "").Trim();
						string propertyValueText = LorleFen.Shared.Common.QString.GetTextAfterFirstToken(parameters[i], '=').Trim();
						System.Reflection.PropertyInfo pi = typeof(PpcmChangePointDetector).GetProperty(propertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase);
						if (pi != null) {
							object value = Convert.ChangeType(propertyValueText, pi.PropertyType, null);
							pi.SetValue(cpd, value, null);
						}
					}
				} catch (Exception ex) {
					throw new ApplicationException("Error while attempting to customise the properties of PpcmChangePointDetector during FindLastChangePoint()." + "\r\n" +
												  "Error is : " + ex.Message + "\r\n" +
												  "changePointDetectorPropertyValues string is : " + changePointDetectorPropertyValues, ex);
				}
			}
			// The detector was constructed with this analyzer, and it runs with the given equation
			// types and event handler.
			IPpcmTrendChangePoint cp = cpd.Execute(y, x, equationTypes, eventHandler);
			return cp;
		}

		/// <summary>
		/// Checks the input, has the simplifier reduce the curve within the allowed error using
		/// this analyzer, then checks the output. An empty or mismatched simplified curve therefore
		/// raises ApplicationException.
		/// </summary>
		public void GenerateSimplifictionOfCurve(
											double[] yValues, double[] xValues,
											double allowedError,
											out double[] simplifiedYValues, out double[] simplifiedXValues
										)
		{
			CheckArrays(yValues, xValues);
			PpcmCurveSimplifier.GenerateSimplifictionOfCurve(yValues, xValues, allowedError, this,
				out simplifiedYValues, out simplifiedXValues);
			CheckArrays(simplifiedYValues, simplifiedXValues);
		}
        #region IPpcmDataAnalyzerPrivate Members
        IPpcm IPpcmDataAnalyzerPrivate.Ppcm
        {
            get {
                return ppcm;
            }
        }

        /// <summary>
        /// Backing delegate for the equations-created event. Subscription goes only through the
        /// private interface, and AnalyzeData raises it after a null check.
        /// </summary>
        event AnalyzeDataEquationsCreated onEquationsCreated;
        event AnalyzeDataEquationsCreated IPpcmDataAnalyzerPrivate.OnEquationsCreated
        {
            add {
                onEquationsCreated += value;
            }
            remove {
                onEquationsCreated -= value;
            }
        }

        /// <summary>
        /// Backing delegate for the correlation event. Only the univariate analysis raises it,
        /// after the Pearson step.
        /// </summary>
        event AnalyzeDataCorrelationCalculated onCorrelationCalculated;
		event AnalyzeDataCorrelationCalculated IPpcmDataAnalyzerPrivate.OnCorrelationCalculated
        {
            add {
                onCorrelationCalculated += value;
            }
            remove {
                onCorrelationCalculated -= value;
            }
        }

        /// <summary>
        /// Backing delegate for the before-regression event. It is raised once per non-linear
        /// equation, after NlrInitialize and before Execute.
        /// </summary>
        event AnalyzeDataBeforeNlrExecute beforeNlrExecute;
		event AnalyzeDataBeforeNlrExecute IPpcmDataAnalyzerPrivate.BeforeNlrExecute
        {
            add {
                beforeNlrExecute += value;
            }
            remove {
                beforeNlrExecute -= value;
            }
        }
        #endregion
    }
}
