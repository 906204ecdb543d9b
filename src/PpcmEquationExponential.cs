/*
 * Models y = A * e^(B * x) for the non-linear regression. It gives the fitter the value and
 * partial derivatives at each point, and a starting guess from a straight-line fit of ln|y| on x.
 * Once A and B are set as coefficients, it also gives the inverse, the text form and the shape.
 */
using System;
using System.Collections.Generic;
using LorleFen.Ppcm.Statistics;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Provides equation modeling support for exponential equations (y = A * e^(B * x)).
	/// </summary>
	internal class PpcmEquationExponential : PpcmEquationNonLinearBase
	{
		#region Fields
		private const int A_COEFFICIENT = 0;

		private const int B_COEFFICIENT = 1;
		#endregion Fields


		#region Constructor
		public PpcmEquationExponential() : base(2)
		{
		}
		#endregion Constructor


		#region PpcmEquationBase Overrides
		public override double[] CalculateX(double y)
		{
			// x = ln(y / A) / B. When y / A is negative the result is NaN, when y is 0 it is
			// infinite, and B = 0 gives an infinity or NaN. Example: A = 2, B = 0.5, y = 2e gives
			// ln(e) / 0.5 = 2.
			return new double[] { Math.Log(y / A) / B };
		}

		public override string ToString(int decimalPrecision)
		{
			string numberFormat = NumberFormat(decimalPrecision);

			return string.Format("Y = {0} * e^({1} * X)", A.ToString(numberFormat), B.ToString(numberFormat));
		}

		public override string InternalName
		{
			get { return PpcmEquationHelper.EquationTypeToInternalName(PpcmAnalyzeEquationTypes.Exponential); }
		}

		public override PpcmAnalysisEquationShape GetEquationShape()
		{
			// The slope A * B * e^(B * x) has the sign of A * B and grows in size only when B > 0.
			// Example: A = -3, B = -1 rises ever more slowly. A zero or NaN coefficient gives
			// Unknown.
			if (A > 0 && B > 0)
				return PpcmAnalysisEquationShape.IncreasingAtAnIncreasingRate;
			else if (A > 0 && B < 0)
				return PpcmAnalysisEquationShape.DecreasingAtADecreasingRate;
			else if (A < 0 && B > 0)
				return PpcmAnalysisEquationShape.DecreasingAtAnIncreasingRate;
			else if (A < 0 && B < 0)
				return PpcmAnalysisEquationShape.IncreasingAtADecreasingRate;
			else
				return PpcmAnalysisEquationShape.Unknown;
		}
		#endregion


		#region PpcmEquationNonLinearBase Overrides
		public override void CalculateRegressionPoint(double x, double[] coefficientValues, out double y, ref double[] yFirstDerivitive)
		{
			// dy/dA = e^(B * x) and dy/dB = A * x * e^(B * x). Example: A = 2, B = 0.5, x = 2
			// gives y = 2e with derivatives e and 4e. yFirstDerivitive needs at least two
			// elements.
			double exponential = Math.Exp(coefficientValues[B_COEFFICIENT] * x);

			y = coefficientValues[A_COEFFICIENT] * exponential;
			yFirstDerivitive[A_COEFFICIENT] = exponential;
			yFirstDerivitive[B_COEFFICIENT] = coefficientValues[A_COEFFICIENT] * x * exponential;
		}

		/// <summary>
		/// B and ln(A) come from least squares of ln(abs(y)) on x over the points with y other than 0;
		/// A takes the sign of the mean of y.
		/// </summary>
		public override void GetNlrInitialCoefficientGuesses(ref double[] nlrCoefficientValues,
			IPpcmCorrelationResults correlationResults, double[] x, double[] y)
		{
			List<double> xValues = new List<double>();
			List<double> logYValues = new List<double>();

			for (int i = 0; i < y.Length; i++)
			{
				// Zeros are skipped because ln 0 is minus infinity; the absolute value lets
				// negative y in, and their sign is restored through the mean.
				if (y[i] != 0)
				{
					xValues.Add(x[i]);
					logYValues.Add(Math.Log(Math.Abs(y[i])));
				}
			}

			double logA, b;
			// The two out values are taken as ln(A) and B.
			PpcmDataAnalyzer.SumOfSquares(xValues.ToArray(), logYValues.ToArray(), out logA, out b);

			// A takes the sign of the mean of all y, zeros included. Example: y = -1, -2, -4 at x
			// = 0, 1, 2 gives ln|y| = 0, ln 2, ln 4, a line with intercept 0 and gradient ln 2,
			// and a negative mean, so A = -1 and B ≈ 0.693.
			nlrCoefficientValues[A_COEFFICIENT] = (PpcmStatisticsCommon.GetMean(y) < 0) ? -Math.Exp(logA) : Math.Exp(logA);
			nlrCoefficientValues[B_COEFFICIENT] = b;
		}
		#endregion


		private double A
		{
			get { return GetCoefficient(A_COEFFICIENT).Value; }
		}

		private double B
		{
			get { return GetCoefficient(B_COEFFICIENT).Value; }
		}
	}
}
