/*
 * Models y = A + B * ln(x + C) for the non-linear regression and exposes A, B and C as settable
 * properties over the stored coefficients. The fitter starts from GetNlrInitialCoefficientGuesses
 * and calls CalculateRegressionPoint at each point for the value and the partial derivatives. The
 * inverse, the text form and the shape then read the fitted coefficients.
 */
using System;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Provides equation modeling support for logarithmic equations (y = A + B * ln(x + C)).
	/// </summary>
	internal class PpcmEquationLogarithmic : PpcmEquationNonLinearBase, IPpcmLogarithmicEquation
	{
		#region Fields
		private const int A_COEFFICIENT = 0;

		private const int B_COEFFICIENT = 1;

		private const int C_COEFFICIENT = 2;
		#endregion Fields


		#region Constructor
		public PpcmEquationLogarithmic() : base(3)
		{
		}
		#endregion Constructor


		#region PpcmEquationBase Overrides
		public override double[] CalculateX(double y)
		{
			// x = e^((y - A) / B) - C, returned as a one-element array; B = 0 gives an infinity or
			// NaN. Example: A = 1, B = 2, C = 0, y = 3 gives e ≈ 2.718.
			return new double[] { Math.Exp((y - A) / B) - C };
		}

		public override string ToString(int decimalPrecision)
		{
			string numberFormat = NumberFormat(decimalPrecision);

			// C follows a literal "+", so a negative C prints as "+ -" and its digits.
			return string.Format("Y = {0} + {1} * Ln(X + {2})", A.ToString(numberFormat), B.ToString(numberFormat),
				C.ToString(numberFormat));
		}

		public override string InternalName
		{
			get { return PpcmEquationHelper.EquationTypeToInternalName(PpcmAnalyzeEquationTypes.Logarithmic); }
		}

		public override PpcmAnalysisEquationShape GetEquationShape()
		{
			// Only B's sign matters: while x + C > 0, the slope B / (x + C) keeps B's sign and
			// shrinks in size as x grows.
			if (B > 0)
				return PpcmAnalysisEquationShape.IncreasingAtADecreasingRate;
			else if (B < 0)
				return PpcmAnalysisEquationShape.DecreasingAtADecreasingRate;
			else
				return PpcmAnalysisEquationShape.Unknown;
		}
		#endregion


		#region PpcmEquationNonLinearBase Overrides
		public override void CalculateRegressionPoint(double x, double[] coefficientValues, out double y, ref double[] yFirstDerivitive)
		{
			// x + C must be positive for a finite value; 0 gives minus infinity and a negative sum
			// gives NaN, and the fitter rejects a trial step whose sum of squares is not finite.
			double logarithm = Math.Log(x + coefficientValues[C_COEFFICIENT]);

			y = coefficientValues[A_COEFFICIENT] + coefficientValues[B_COEFFICIENT] * logarithm;
			// dy/dA = 1, dy/dB = ln(x + C) and dy/dC = B / (x + C). Example: A = 1, B = 2, C = 1,
			// x = 0 gives y = 1 with derivatives 1, 0 and 2.
			yFirstDerivitive[A_COEFFICIENT] = 1.0;
			yFirstDerivitive[B_COEFFICIENT] = logarithm;
			yFirstDerivitive[C_COEFFICIENT] = coefficientValues[B_COEFFICIENT] / (x + coefficientValues[C_COEFFICIENT]);
		}

		/// <summary>
		/// C is 1 - min(x) when min(x) is 0 or less, else 0, so that every x + C is at least 1; A and B
		/// come from least squares of y on ln(x + C).
		/// </summary>
		public override void GetNlrInitialCoefficientGuesses(ref double[] nlrCoefficientValues,
			IPpcmCorrelationResults correlationResults, double[] x, double[] y)
		{
			// x must hold at least one value, because x[0] is read before the loop.
			double minX = x[0];
			for (int i = 1; i < x.Length; i++)
				minX = Math.Min(minX, x[i]);

			// Example: x = -2, 0, 3 has a minimum of -2, so C = 3 and x + C = 1, 3, 6. When every
			// x is positive, C = 0 and the logarithm of x itself is used.
			double c = (minX <= 0) ? 1 - minX : 0;
			double[] logXValues = new double[x.Length];
			for (int i = 0; i < x.Length; i++)
				logXValues[i] = Math.Log(x[i] + c);

			// The two out values are written straight into the A and B slots.
			PpcmDataAnalyzer.SumOfSquares(logXValues, y, out nlrCoefficientValues[A_COEFFICIENT], out nlrCoefficientValues[B_COEFFICIENT]);
			nlrCoefficientValues[C_COEFFICIENT] = c;
		}
		#endregion


		#region IPpcmLogarithmicEquation Members
		/// <summary>
		/// A, B and C read and write coefficients 0, 1 and 2 by index, the same slots that
		/// CalculateRegressionPoint uses in coefficientValues.
		/// </summary>
		public double A
		{
			get { return GetCoefficient(A_COEFFICIENT).Value; }
			set { GetCoefficient(A_COEFFICIENT).Value = value; }
		}

		public double B
		{
			get { return GetCoefficient(B_COEFFICIENT).Value; }
			set { GetCoefficient(B_COEFFICIENT).Value = value; }
		}

		public double C
		{
			get { return GetCoefficient(C_COEFFICIENT).Value; }
			set { GetCoefficient(C_COEFFICIENT).Value = value; }
		}
		#endregion
	}
}
