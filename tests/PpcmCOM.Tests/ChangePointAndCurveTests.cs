/*
 * Checks that the data analyzer reports the last break in a piecewise-linear series, and that it
 * simplifies curves. Trend builds a series with breaks at chosen indices and Find runs
 * FindLastChangePoint with a linear fit. ChangePointRecorder logs each candidate it is offered and
 * refuses one chosen index, so a test can see that a refused candidate is not returned.
 */
using System;
using System.Collections.Generic;
using LorleFen.Ppcm;
using LorleFen.Ppcm.PpcmConsumer;
using Xunit;

namespace PpcmCOM.Tests
{
	/// <summary>
	/// FindLastChangePoint and GenerateSimplifictionOfCurve.
	/// </summary>
	public class ChangePointAndCurveTests
	{
		private class ChangePointRecorder : IPpcmChangePointDetectorEventHandler
		{
			public List<int> Offered = new List<int>();
			/// <summary>
			/// Index the handler refuses. The default -1 matches only a negative index.
			/// </summary>
			public int Vetoed = -1;
			public double[] YValues;

			public void OnPotentialChangePointDetected(double[] yValues, double[] xValues, int indexOfChangePoint,
				out bool acceptChangePoint, out string vetoReason)
			{
				// Keeps the array it was given so a test can compare it by reference.
				YValues = yValues;
				Offered.Add(indexOfChangePoint);
				acceptChangePoint = indexOfChangePoint != Vetoed;
				vetoReason = acceptChangePoint ? null : "vetoed by the test";
			}
		}

		/// <summary>
		/// Points on the line y = x up to each break, then on a line of another slope and level.
		/// </summary>
		private static void Trend(int count, int[] breaks, out double[] y, out double[] x)
		{
			y = new double[count];
			x = new double[count];
			for (int i = 0; i < count; i++)
			{
				// Only breaks strictly below i count, so a break's own index ends the earlier
				// line. With breaks {9}, index 9 has y = 9 and index 10 starts the next line at 40
				// - 2 * 10 = 20.
				int segment = Array.FindAll(breaks, b => b < i).Length;
				x[i] = i;
				y[i] = (segment % 2 == 0) ? i + 10 * segment : 40 - 2 * i;
			}
		}

		private static IPpcmTrendChangePoint Find(double[] y, double[] x, IPpcmChangePointDetectorEventHandler handler, string properties)
		{
			return PpcmTests.CreatePpcm().GetDataAnalyzer().FindLastChangePoint(y, x, PpcmAnalyzeEquationTypes.Linear, handler, properties);
		}

		[Fact]
		public void FindLastChangePointGivesTheLastBreakOrNull()
		{
			double[] y, x;

			Trend(20, new[] { 9 }, out y, out x);
			Assert.Equal(9, Find(y, x, null, null).IndexOfChangePoint);

			Trend(24, new[] { 7, 15 }, out y, out x);
			// With two breaks only the later one is reported, and an empty property string acts
			// like null.
			Assert.Equal(15, Find(y, x, null, "").IndexOfChangePoint);

			Trend(20, new int[0], out y, out x);
			Assert.Null(Find(y, x, null, null));
		}

		[Fact]
		public void EventHandlerIsOfferedEachCandidateAndCanVetoIt()
		{
			double[] y, x;
			Trend(20, new[] { 9 }, out y, out x);
			ChangePointRecorder handler = new ChangePointRecorder { Vetoed = 9 };

			IPpcmTrendChangePoint changePoint = Find(y, x, handler, null);

			// The handler receives the caller's own y array, not a copy.
			Assert.Same(y, handler.YValues);
			Assert.Equal(9, handler.Offered[0]);
			Assert.True(handler.Offered.Count > 1);
			// Once 9 is refused, the result is some other candidate that the handler accepted.
			Assert.NotEqual(9, changePoint.IndexOfChangePoint);
			Assert.Contains(changePoint.IndexOfChangePoint, handler.Offered);
		}

		[Fact]
		public void DetectorPropertiesAreSetFromTheString()
		{
			double[] y, x;
			Trend(20, new[] { 3 }, out y, out x);
			Assert.Equal(3, Find(y, x, null, null).IndexOfChangePoint);

			IPpcmTrendChangePoint changePoint = Find(y, x, null, "MinimumSegmentLength=6;confidence=0.99;Unknown=1");

			// A minimum segment length of 6 rules out the break at 3, so either no result or a
			// later index is accepted. The unknown key raises no error.
			Assert.True(changePoint == null || changePoint.IndexOfChangePoint >= 5);
			// A value that cannot be parsed surfaces as an ApplicationException wrapping the
			// FormatException.
			ApplicationException ex = Assert.Throws<ApplicationException>(() => Find(y, x, null, "MinimumSegmentLength=six"));
			Assert.IsType<FormatException>(ex.InnerException);
		}

		[Fact]
		public void CurveSimplificationKeepsEndsAndPointsBeyondTheAllowedError()
		{
			IPpcmDataAnalyzer analyzer = PpcmTests.CreatePpcm().GetDataAnalyzer();
			double[] simplifiedY, simplifiedX;

			analyzer.GenerateSimplifictionOfCurve(new double[] { 1, 3, 5, 7, 9 }, new double[] { 0, 1, 2, 3, 4 }, 0.1, out simplifiedY, out simplifiedX);
			// All five points lie on y = 2x + 1, so only the two ends remain.
			Assert.Equal(new double[] { 1, 9 }, simplifiedY);
			Assert.Equal(new double[] { 0, 4 }, simplifiedX);

			// A bump of 2 at x = 1 and one of 0.5 at x = 3 on the line y = 0.
			analyzer.GenerateSimplifictionOfCurve(new double[] { 0, 2, 0, 0.5, 0, 0 }, new double[] { 0, 1, 2, 3, 4, 5 }, 1, out simplifiedY, out simplifiedX);
			// x = 2 stays as well. The chord from (1, 2) to (5, 0) passes 1.5 above it, beyond the
			// allowed 1. Against the flat chord from (2, 0) to (5, 0), the 0.5 at x = 3 stays
			// within the limit.
			Assert.Equal(new double[] { 0, 2, 0, 0 }, simplifiedY);
			Assert.Equal(new double[] { 0, 1, 2, 5 }, simplifiedX);

			// Empty input and x and y arrays of different lengths are both refused.
			Assert.Throws<ApplicationException>(() => analyzer.GenerateSimplifictionOfCurve(new double[0], new double[0], 1, out simplifiedY, out simplifiedX));
			Assert.Throws<ApplicationException>(() => analyzer.GenerateSimplifictionOfCurve(new double[] { 1, 2 }, new double[] { 1 }, 1, out simplifiedY, out simplifiedX));
		}
	}
}
