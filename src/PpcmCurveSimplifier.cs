using System;
using System.Collections.Generic;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Simplifies a curve by the Ramer–Douglas–Peucker method, with distances measured along y.
	/// </summary>
	internal static class PpcmCurveSimplifier
	{
		/// <summary>
		/// Keeps the first and last points and, between two kept points, the point farthest from the
		/// straight line through them when that distance exceeds allowedError, and so on for both
		/// halves. The kept points come back in their original order.
		/// </summary>
		public static void GenerateSimplifictionOfCurve(double[] yValues, double[] xValues, double allowedError,
			IPpcmDataAnalyzer analyzer, out double[] simplifiedYValues, out double[] simplifiedXValues)
		{
			bool[] keep = new bool[yValues.Length];
			keep[0] = true;
			keep[yValues.Length - 1] = true;
			KeepFarthestPoints(yValues, xValues, allowedError, 0, yValues.Length - 1, keep);

			List<double> keptYValues = new List<double>();
			List<double> keptXValues = new List<double>();
			for (int i = 0; i < keep.Length; i++)
			{
				if (keep[i])
				{
					keptYValues.Add(yValues[i]);
					keptXValues.Add(xValues[i]);
				}
			}

			simplifiedYValues = keptYValues.ToArray();
			simplifiedXValues = keptXValues.ToArray();
		}

		private static void KeepFarthestPoints(double[] yValues, double[] xValues, double allowedError, int first, int last,
			bool[] keep)
		{
			int farthest = -1;
			double farthestDistance = allowedError;
			double gradient = (yValues[last] - yValues[first]) / (xValues[last] - xValues[first]);

			for (int i = first + 1; i < last; i++)
			{
				double distance = Math.Abs(yValues[i] - (yValues[first] + gradient * (xValues[i] - xValues[first])));

				if (distance > farthestDistance)
				{
					farthest = i;
					farthestDistance = distance;
				}
			}

			if (farthest >= 0)
			{
				keep[farthest] = true;
				KeepFarthestPoints(yValues, xValues, allowedError, first, farthest, keep);
				KeepFarthestPoints(yValues, xValues, allowedError, farthest, last, keep);
			}
		}
	}
}
