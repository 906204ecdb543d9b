using System;
using System.Collections.Generic;
using LorleFen.Ppcm.PpcmConsumer;
using LorleFen.Ppcm.Statistics.Distributions;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Finds the last change point in a trend: the last index at which splitting the points in two,
	/// each fitted on its own, fits significantly better than one fit of them all.
	/// </summary>
	internal class PpcmChangePointDetector
	{
		#region Fields
		private PpcmDataAnalyzer analyzer;
		#endregion Fields


		#region Constructor
		public PpcmChangePointDetector(PpcmDataAnalyzer analyzer)
		{
			this.analyzer = analyzer;
			MinimumSegmentLength = 4;
			Confidence = 0.95;
		}
		#endregion Constructor


		#region Properties set through FindLastChangePoint
		/// <summary>
		/// The fewest points on either side of a change point.
		/// </summary>
		private int MinimumSegmentLength { get; set; }

		/// <summary>
		/// The confidence of the F test that a split fits significantly better.
		/// </summary>
		private double Confidence { get; set; }
		#endregion


		/// <summary>
		/// Searches the points for a change point, then the points after it, and so on, until a range
		/// has none.
		/// </summary>
		/// <returns>The last change point accepted, or null when there is none.</returns>
		public IPpcmTrendChangePoint Execute(double[] y, double[] x, PpcmAnalyzeEquationTypes equationTypes,
			IPpcmChangePointDetectorEventHandler eventHandler)
		{
			IPpcmTrendChangePoint lastChangePoint = null;
			int? index = FindChangePoint(y, x, 0, equationTypes, eventHandler);

			while (index.HasValue)
			{
				lastChangePoint = new PpcmTrendChangePoint(index.Value);
				index = FindChangePoint(y, x, index.Value + 1, equationTypes, eventHandler);
			}

			return lastChangePoint;
		}

		/// <summary>
		/// Finds the change point of the points from start on: the significant split offered first,
		/// best first, and accepted by the event handler, if there is one.
		/// </summary>
		private int? FindChangePoint(double[] y, double[] x, int start, PpcmAnalyzeEquationTypes equationTypes,
			IPpcmChangePointDetectorEventHandler eventHandler)
		{
			int m = y.Length - start;
			IPpcmEquation bestFitEquation;
			double sseWhole = GetSumOfSquaredResiduals(y, x, start, m, equationTypes, out bestFitEquation);

			if (bestFitEquation == null || bestFitEquation.GoodnessOfFit == 1)
				return null;

			int k = bestFitEquation.CoefficientCount;
			double criticalValue = FTest.GetCriticalValue(Confidence, k, m - 2 * k);
			List<KeyValuePair<double, int>> candidates = new List<KeyValuePair<double, int>>();

			for (int i = start + MinimumSegmentLength - 1; i < y.Length - MinimumSegmentLength; i++)
			{
				double sseSplit = GetSumOfSquaredResiduals(y, x, start, i - start + 1, equationTypes, out bestFitEquation) +
					GetSumOfSquaredResiduals(y, x, i + 1, y.Length - i - 1, equationTypes, out bestFitEquation);
				double f = ((sseWhole - sseSplit) / k) / (sseSplit / (m - 2 * k));

				if (f >= criticalValue || (sseSplit == 0 && sseWhole != 0))
					candidates.Add(new KeyValuePair<double, int>(sseSplit, i));
			}

			candidates.Sort(delegate(KeyValuePair<double, int> a, KeyValuePair<double, int> b) { return a.Key.CompareTo(b.Key); });

			foreach (KeyValuePair<double, int> candidate in candidates)
			{
				bool acceptChangePoint = true;
				string vetoReason;

				if (eventHandler != null)
					eventHandler.OnPotentialChangePointDetected(y, x, candidate.Value, out acceptChangePoint, out vetoReason);

				if (acceptChangePoint)
					return candidate.Value;
			}

			return null;
		}

		/// <summary>
		/// Fits count points from start with the analyzer and returns the sum of squared residuals of
		/// the best fit, or NaN, with a null equation, when nothing fits.
		/// </summary>
		private double GetSumOfSquaredResiduals(double[] y, double[] x, int start, int count,
			PpcmAnalyzeEquationTypes equationTypes, out IPpcmEquation bestFitEquation)
		{
			double[] yValues, xValues;
			new PpcmDataValues(y, x, PpcmCorrelationConstraint.Unknown).GetValues(start, count, out yValues, out xValues);

			IPpcmDataAnalysisResults results;
			if (!analyzer.AnalyzeData(0, yValues, xValues, PpcmCorrelationConstraint.Unknown, equationTypes,
				out bestFitEquation, out results, null))
				return double.NaN;

			double sse = 0.0;
			foreach (double deviance in analyzer.GetYDeviancesFromEquation(bestFitEquation, yValues, xValues))
			{
				sse += deviance * deviance;
			}
			return sse;
		}
	}
}
