namespace LorleFen.Ppcm
{
	/// <summary>
	/// Provides equation modeling support for linear equations (y = mx + b).
	/// </summary>
	internal class PpcmEquationLinear : PpcmEquationBase, IPpcmLinearEquation
	{
		#region Fields

		/// <summary>
		/// Coefficient 0 is the intercept and 1 the gradient; array positions passed to
		/// CreatePpcmEquationFromInternalName follow this order.
		/// </summary>
		private const int INTERCEPT_COEFFICIENT = 0;

		private const int GRADIENT_COEFFICIENT = 1;

		#endregion Fields


		#region Constructor

		public PpcmEquationLinear() : base(2)
		{
		}
		#endregion Constructor


		#region PpcmEquationBase Overrides

		/// <summary>
		/// Calculates the linear equation using the current
		/// slope and inputs.
		/// </summary>
		/// <param name="x">The value to use for x</param>
		/// <returns>The modeled result value, i.e. Y</returns>
		public override double CalculateY(double x)
		{
			return CalculateY(x, this.Intercept, this.Gradient);
		}

		public override double[] CalculateY(double[] x)
		{
			double[] result = new double[x.Length];

			for (int i = 0; i < x.Length; i ++)
			{
				result[i] = CalculateY(x[i]);
			}

			return result;
		}

		private double CalculateY(double x, double a, double b)
		{
			return a + b * x;
		}
		
		/// <summary>
		/// Returns the independet variable value(s) that correspond to the dependent
		/// variable value given as a parameter.
		/// </summary>
		/// <param name="y">The dependent variable so find the influencing independent variable value(s) of.</param>
		/// <returns></returns>
		public override double[] CalculateX(double y)
		{
			// Get the current coefficient values

			double a = this.Intercept;
			double b = this.Gradient;

			// Solve for x
			double x = (y - a) / b;

			double[] results = new double[1];
			results[0] = x;

			return results;
		}

		/// <summary>
		/// Returns a string representation of the equation based on the current
		/// coefficient values.
		/// </summary>
		/// <returns></returns>
		public override string ToString(int decimalPrecision)
		{
			// Get the current coefficient values
			double a = this.Intercept;
			double b = this.Gradient;

			// Format the number
			string numberFormat = "F";

			// Zero or a negative precision falls back to the default "F" format.
			if (decimalPrecision > 0)
				numberFormat += decimalPrecision.ToString();

			return string.Format("Y = {0} + {1} * X", a.ToString(numberFormat), b.ToString(numberFormat));
		}

		public override string InternalName
		{
			get
			{
				return LorleFen.Ppcm.PpcmEquationHelper.EquationTypeToInternalName(PpcmAnalyzeEquationTypes.Linear);
			}
		}

		public override PpcmAnalysisEquationShape GetEquationShape()
		{
			// A zero gradient has no direction and reports Unknown.
			if (this.Gradient > 0d)
				return PpcmAnalysisEquationShape.IncreasingAtAConstantRate;
			else if (this.Gradient < 0d)
				return PpcmAnalysisEquationShape.DecreasingAtAConstantRate;
			else
				return PpcmAnalysisEquationShape.Unknown;
		}

		#endregion

		#region IPpcmLinearEquation members

		public double Gradient
		{
			get { return GetCoefficient(GRADIENT_COEFFICIENT).Value; }
			set { GetCoefficient(GRADIENT_COEFFICIENT).Value = value; }
		}

		public double Intercept
		{
			get { return GetCoefficient(INTERCEPT_COEFFICIENT).Value; }
			set { GetCoefficient(INTERCEPT_COEFFICIENT).Value = value; }
		}

		#endregion

	}
}
