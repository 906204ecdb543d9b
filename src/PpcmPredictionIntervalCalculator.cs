using System;
using LorleFen.Ppcm.Statistics.Distributions;

namespace LorleFen.Ppcm
{
	/// <summary>
	///     Calculates predictions on equations.
	/// </summary>
	/// <remarks>
	///     This class implements a Hybrid Confidence / Prediction Interval method.
	/// </remarks>
	internal class PpcmPredictionIntervalCalculator
	{
		/// <summary>The equation having prediction intervals calculated.</summary>
		private IPpcmEquation equation;

		/// <summary>The probability of the value falling within the interval.</summary>
		private double probability;

		/// <summary>The variance times the T-value.</summary>
		private double ts;

		/// <summary>An n-value used when calculating theintervals.</summary>
		private double n1;

		/// <summary>The mean of x.</summary>
		private double meanX;

		/// <summary>The sum of x variance squared.</summary>
		private double sumXVarSquared;

		/// <summary>If processing xValues as percentages, must limit values to 0% - 100%.</summary>
		private bool calculatePIAsPercentage;

		/// <summary>Stores the maximum percetn of produciton for the PI calculations.</summary>
		private double maxPIPercentage;

		/// <summary>Stores the scale factor to apply to the PI calculations.</summary>
		private double piPercentageScaleFactor;

		
		/// <summary>Stores the minimum percentage effort residual so we can use it to curb the PI values from growing without bounds.</summary>
		private double minPiResidualPercentage;


		/// <summary>
		/// 
		/// </summary>
		/// <param name="probability">The probability of the value falling within</param>
		/// <param name="equation"></param>
		/// <param name="actualYValues"></param>
		/// <param name="actualXValues"></param>
		public PpcmPredictionIntervalCalculator(double probability,
												IPpcmEquation equation,
												double[] actualYValues,
												double[] actualXValues,
												bool calculatePIAsPercentage,
												double maxPIPercentage,
												double piPercentageScaleFactor)
		{
			this.probability = probability;
			this.equation = equation;
			this.calculatePIAsPercentage = calculatePIAsPercentage;
			this.maxPIPercentage = maxPIPercentage;
			this.piPercentageScaleFactor = piPercentageScaleFactor;


			#region Define variable first used for use in FOR loop

			int n = actualYValues.Length;

			int valueIterator;

			double newValue;

			double[] predictedYValues;

			int df;

			#endregion Define variable first used for use in FOR loop

			// Ensure the sample size will be large enough.
			ValidateSampleSizeIsSufficient(n, out df);

			#region Calcuate Standard Error

			#region Calculate Variance Value

			predictedYValues = equation.CalculateY(actualXValues);

			double diff;

			// For prediction intervals, we need to find the special case to
			// handle top use of these where the predicted value was NaN (say due to
			// trying to calculate Math.Log(0).
			int totalValues = 0;

			// Sum the values of each observation's data
			double valueTotal= 0.0;

			// Sum the X values of the usable points, for their mean
			double usableXTotal = 0.0;

			for (int i = 0; i < n; i ++)
			{
				// Points whose prediction is NaN or infinite are left out of the residual sum and
				// the point count.
				if (double.IsNaN(predictedYValues[i]) ||
					double.IsInfinity(predictedYValues[i]))
				{
					continue;
				}

				totalValues ++;

				usableXTotal += actualXValues[i];

				diff = Math.Abs(actualYValues[i] - predictedYValues[i]);
				
				valueTotal+= Math.Pow(diff, 2);
			}

			#endregion Calculate Variance Value

			#region Calculate Quotient of Values

			// This finishes the process of calcuating the variance measurement.

			n = totalValues;

			// Ensure the sample size will be large enough.
			ValidateSampleSizeIsSufficient(n, out df);

			// Root mean squared residual over the usable points only.
			double quotient = Math.Sqrt(valueTotal / n);

			#endregion Calculate Quotient of Values

			#region Calculate t Value

			// Two-sided t value: a probability of 0.95 asks for the upper 0.025 tail with n - 2
			// degrees of freedom, n being the usable points.
			double tValue = Student.GetTValue((1 - probability) / 2, df);

			#endregion Calculate t Value

			#region Set Credibility Region

			ts = tValue * quotient;

			#endregion Set Credibility Region

			#endregion Standard Error

			#region Calculate

			#region Calculate sum of x val squared.

			meanX = usableXTotal / n;

			sumXVarSquared = 0;

			// Only the X values of the usable points enter the sum, as they do the mean.
			for (valueIterator = 0; valueIterator < actualXValues.Length; valueIterator++)
			{
				if (double.IsNaN(predictedYValues[valueIterator]) ||
					double.IsInfinity(predictedYValues[valueIterator]))
				{
					continue;
				}

				newValue = Math.Pow(actualXValues[valueIterator] - meanX, 2);

				// Add the new value to the sum
				sumXVarSquared += newValue;
			}

			#endregion Calculate sum of x val squared.

			#region Create factors

			// The 1 is the spread of a single new observation; 1/n adds the uncertainty of the
			// fitted mean.
			n1 = 1 + (1.0 / n);

			#endregion Create factors

			#region Calculate minimum PI percentage

			// NaN marks that no minimum width applies; GetPredictionIntervals tests for it.
			minPiResidualPercentage = double.NaN;

			if (calculatePIAsPercentage)
			{
				double[] upper, predictedY, lower;

				// Using the actual X values, calculate the PI values
				GetPredictionIntervals(actualXValues, out upper, out predictedY, out lower);
				
				double minimum = double.NaN;

				for (int i = 0; i < predictedY.Length; i ++)
				{
					double d = Math.Abs(upper[i] - predictedY[i]);

					if (double.IsNaN(minimum) || d < minimum)
					{
						minimum = d;

						if (predictedY[i] == 0)
							minPiResidualPercentage = maxPIPercentage;
						else
							minPiResidualPercentage = (predictedY[i] + d) / predictedY[i];
					}
				}
			}

			#endregion Calculate minimum PI percentage

			#endregion Calculate
		}

		/// <summary>
		/// Determines whether the number of samples in the series is a sufficient sample.
		/// </summary>
		/// <param name="n">The number of samples in the series.</param>
		/// <param name="df">The degrees of freedom.</param>
		private static void ValidateSampleSizeIsSufficient(int n, out int df)
		{
			// Two degrees of freedom go to the fitted parameters, so three points give df 1, the
			// least accepted.
			df = n - 2;
			if (df < 1)
			{
				throw new ArgumentException("At least 3 data-points are required in order to calculate a " +
					"Prediction Interval.");
			}
		}

		public void GetPredictionIntervals(double[] predictXValues,
					out double[] upperPredictedYValues,
					out double[] predictedYValues,
					out double[] lowerPredictedYValues)
		{
			#region Define variables first used in FOR loop

			int numValues = predictXValues.Length;

			#endregion Define variables first used in FOR loop

			#region Init out params

			upperPredictedYValues = new double[numValues];

			lowerPredictedYValues = new double[numValues];

			#endregion Init out params

			double intervalHalfWidth;

			// Call equation method... get Y values for all the values in x
			predictedYValues = equation.CalculateY(predictXValues);

			// Calculate the range each value
			for (int i = 0; i < numValues; i ++)
			{
				// Width grows with the squared distance of x from the mean of the fitted X values.
				intervalHalfWidth = ts * 

				Math.Sqrt(n1 + (Math.Pow(predictXValues[i] - meanX, 2) / sumXVarSquared));


				// Check only for process flows, because the data will be in terms
				// of percentage of production.
				if (calculatePIAsPercentage && !double.IsNaN(minPiResidualPercentage))
				{
					// Keeps the width at least at the scaled ratio minus one times the prediction:
					// ratio 1.1, factor 1 and prediction 100 give at least 10.
					intervalHalfWidth = Math.Max(intervalHalfWidth, piPercentageScaleFactor * minPiResidualPercentage * predictedYValues[i] - predictedYValues[i]);
				}


				upperPredictedYValues[i] = predictedYValues[i] + intervalHalfWidth;

				lowerPredictedYValues[i] = predictedYValues[i] - intervalHalfWidth;
			}
		}
	}
}
