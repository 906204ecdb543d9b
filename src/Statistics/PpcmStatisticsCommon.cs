using System;

namespace LorleFen.Ppcm.Statistics
{
	/// <summary>
	/// Common statistical and matrix methods used by the Ppcm library.
	/// </summary>
	internal static class PpcmStatisticsCommon
	{
		/// <summary>
		/// A pivot no larger than this fraction of the largest value in its column of the original
		/// matrix counts as zero, so a matrix that is singular but for rounding is reported as such.
		/// </summary>
		private const double SingularPivotTolerance = 1e-12;

		/// <summary>
		/// Returns the arithmetic mean of the values.
		/// </summary>
		public static double GetMean(double[] values)
		{
			double sum = 0.0;

			for (int i = 0; i < values.Length; i++)
			{
				sum += values[i];
			}

			return sum / values.Length;
		}

		/// <summary>
		/// Returns the coefficient of determination, 1 - SSE / TSS, of fitted values against the actual values.
		/// </summary>
		public static double GetCoefficientOfDetermination(double[] y, double[] yFit)
		{
			double mean = GetMean(y);
			double sse = 0.0;
			double tss = 0.0;

			for (int i = 0; i < y.Length; i++)
			{
				sse += Math.Pow(y[i] - yFit[i], 2);
				tss += Math.Pow(y[i] - mean, 2);
			}

			return 1 - sse / tss;
		}

		/// <summary>
		/// Builds the normal equations of a (weighted) least-squares fit: XᵀWX and XᵀWy, where
		/// rows[j] holds the values of variable j at each point.
		/// </summary>
		/// <param name="weights">The weight of each point, or null to weigh every point 1.</param>
		public static void GetNormalEquations(double[][] rows, double[] y, double[] weights,
			out double[,] xtwx, out double[] xtwy)
		{
			int count = rows.Length;
			xtwx = new double[count, count];
			xtwy = new double[count];

			for (int i = 0; i < y.Length; i++)
			{
				double weight = (weights == null) ? 1.0 : weights[i];

				for (int j = 0; j < count; j++)
				{
					xtwy[j] += weight * rows[j][i] * y[i];

					for (int k = 0; k < count; k++)
					{
						xtwx[j, k] += weight * rows[j][i] * rows[k][i];
					}
				}
			}
		}

		/// <summary>
		/// Inverts a square matrix by Gauss-Jordan elimination with partial pivoting.
		/// </summary>
		/// <returns>The inverse, or null when a pivot is zero (or not a number), that is when the matrix is singular.</returns>
		public static double[,] Invert(double[,] matrix)
		{
			int n = matrix.GetLength(0);
			double[,] a = (double[,])matrix.Clone();
			double[,] inverse = new double[n, n];
			double[] columnScale = new double[n];

			for (int i = 0; i < n; i++)
			{
				inverse[i, i] = 1.0;

				for (int j = 0; j < n; j++)
				{
					columnScale[j] = Math.Max(columnScale[j], Math.Abs(a[i, j]));
				}
			}

			for (int column = 0; column < n; column++)
			{
				int pivotRow = column;

				for (int row = column + 1; row < n; row++)
				{
					if (Math.Abs(a[row, column]) > Math.Abs(a[pivotRow, column]))
						pivotRow = row;
				}

				if (!(Math.Abs(a[pivotRow, column]) > SingularPivotTolerance * columnScale[column]))
					return null;

				double pivot = a[pivotRow, column];

				for (int j = 0; j < n; j++)
				{
					double swap = a[pivotRow, j];
					a[pivotRow, j] = a[column, j];
					a[column, j] = swap / pivot;

					swap = inverse[pivotRow, j];
					inverse[pivotRow, j] = inverse[column, j];
					inverse[column, j] = swap / pivot;
				}

				for (int row = 0; row < n; row++)
				{
					double factor = a[row, column];

					if (row == column || factor == 0)
						continue;

					for (int j = 0; j < n; j++)
					{
						a[row, j] -= factor * a[column, j];
						inverse[row, j] -= factor * inverse[column, j];
					}
				}
			}

			return inverse;
		}

		/// <summary>
		/// Multiplies a square matrix by a vector.
		/// </summary>
		public static double[] Multiply(double[,] matrix, double[] vector)
		{
			double[] result = new double[vector.Length];

			for (int i = 0; i < vector.Length; i++)
			{
				for (int j = 0; j < vector.Length; j++)
				{
					result[i] += matrix[i, j] * vector[j];
				}
			}

			return result;
		}
	}
}
