namespace LorleFen.Ppcm
{
	/// <summary>
	/// Gives the analyzer the evaluator through which a non-linear equation is fitted.
	/// </summary>
	internal interface IPpcmEquationNonLinearBasePrivate
	{
		IPpcmEquationEvaluator GetEvaluator();
	}

	/// <summary>
	/// The base of the equations fitted by non-linear regression: each is its own evaluator, and
	/// the coefficients of the regression are those of the equation.
	/// </summary>
	internal abstract class PpcmEquationNonLinearBase : PpcmEquationBase, IPpcmEquationNonLinearBasePrivate,
		IPpcmEquationEvaluator, IPpcmEquationNlrInfoPrivate
	{
		#region Constructor
		protected PpcmEquationNonLinearBase(int coefficientCount) : base(coefficientCount)
		{
		}
		#endregion Constructor


		#region PpcmEquationBase Overrides
		public override double CalculateY(double x)
		{
			double y;
			double[] coefficientValues = new double[CoefficientCount];
			double[] yFirstDerivitive = new double[CoefficientCount];

			for (int i = 0; i < CoefficientCount; i++)
			{
				coefficientValues[i] = GetCoefficient(i).Value;
			}

			CalculateRegressionPoint(x, coefficientValues, out y, ref yFirstDerivitive);
			return y;
		}
		#endregion


		#region IPpcmEquationNonLinearBasePrivate Members
		public IPpcmEquationEvaluator GetEvaluator()
		{
			return this;
		}
		#endregion


		#region IPpcmEquationEvaluator Members
		public abstract void CalculateRegressionPoint(double x, double[] coefficientValues, out double y, ref double[] yFirstDerivitive);

		/// <summary>
		/// The regression points need nothing from the x range.
		/// </summary>
		public void NlrInitialize(double minX, double maxX)
		{
		}

		public int NlrCoefficientCount
		{
			get { return CoefficientCount; }
		}

		public void SetNlrCoefficientValues(double[] nlrCoefficientValues)
		{
			for (int i = 0; i < CoefficientCount; i++)
			{
				GetCoefficient(i).Value = nlrCoefficientValues[i];
			}
		}

		public abstract void GetNlrInitialCoefficientGuesses(ref double[] nlrCoefficientValues,
			IPpcmCorrelationResults correlationResults, double[] x, double[] y);
		#endregion


		#region IPpcmEquationNlrInfo Members
		public int NlrIterationLimit { get; set; }

		public int NlrIterationsUsed { get; set; }

		public int NlrTimeMs { get; set; }
		#endregion


		/// <summary>
		/// The number format of ToString, as PpcmEquationLinear uses it: "F" followed by the
		/// precision when that is positive.
		/// </summary>
		protected static string NumberFormat(int decimalPrecision)
		{
			return (decimalPrecision > 0) ? "F" + decimalPrecision.ToString() : "F";
		}
	}
}
