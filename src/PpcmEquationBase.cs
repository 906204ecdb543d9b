/*
 * Gives every equation type its shared storage: a coefficient array sized by the subclass
 * constructor, plus fit state that is set from outside. Subclasses supply the value at one x, the
 * inverse, the text form, the internal name and the shape. The array form of CalculateY and the
 * type tests are built on those. IsLinear, IsExponential and IsLogarithmic compare InternalName
 * with the helper's name for each type, so a subclass's InternalName decides which test it passes.
 */
namespace LorleFen.Ppcm
{
	/// <summary>
	/// The base of every equation: it holds the coefficients and the fit state that the analysis
	/// records on the equation.
	/// </summary>
	internal abstract class PpcmEquationBase : IPpcmEquation
	{
		#region Fields
		/// <summary>
		/// Its length is fixed in the constructor and is what CoefficientCount reports.
		/// </summary>
		private PpcmEquationCoefficient[] coefficients;
		#endregion Fields


		#region Constructor
		protected PpcmEquationBase(int coefficientCount)
		{
			coefficients = new PpcmEquationCoefficient[coefficientCount];

			for (int i = 0; i < coefficientCount; i++)
			{
				// Every slot is filled, so GetCoefficient never returns null for an index from 0
				// to CoefficientCount - 1; any other index throws IndexOutOfRangeException.
				coefficients[i] = new PpcmEquationCoefficient();
			}
		}
		#endregion Constructor


		#region IPpcmEquation Members
		public bool CanModelData { get; set; }

		public double GoodnessOfFit { get; set; }

		public string DataFitError { get; set; }

		public int CoefficientCount
		{
			get { return coefficients.Length; }
		}

		public IPpcmEquationCoefficient GetCoefficient(int index)
		{
			return coefficients[index];
		}

		public abstract double CalculateY(double x);

		/// <summary>
		/// Evaluates each x through the single-point overload, so results keep the order of x; an
		/// empty array gives an empty result.
		/// </summary>
		public virtual double[] CalculateY(double[] x)
		{
			double[] result = new double[x.Length];

			for (int i = 0; i < x.Length; i++)
			{
				result[i] = CalculateY(x[i]);
			}

			return result;
		}

		public abstract double[] CalculateX(double y);

		public abstract string ToString(int decimalPrecision);

		public abstract string InternalName { get; }

		public abstract PpcmAnalysisEquationShape GetEquationShape();

		public bool IsLinear()
		{
			return IsOfType(PpcmAnalyzeEquationTypes.Linear);
		}

		public bool IsExponential()
		{
			return IsOfType(PpcmAnalyzeEquationTypes.Exponential);
		}

		public bool IsLogarithmic()
		{
			return IsOfType(PpcmAnalyzeEquationTypes.Logarithmic);
		}
		#endregion


		#region Object overrides
		/// <summary>
		/// Returns the equation's formula at the default precision, then its fit state.
		/// </summary>
		public override string ToString()
		{
			// Fields after the formula go on their own lines, each indented by a tab.
			return string.Format("{0}\r\n\tInternalName: {1}\r\n\tCanModelData: {2}\r\n\tGoodnessOfFit: {3}\r\n\tDataFitError: {4}",
				ToString(0), InternalName, CanModelData, GoodnessOfFit, DataFitError);
		}
		#endregion


		private bool IsOfType(PpcmAnalyzeEquationTypes equationType)
		{
			// This is a string comparison, so any subclass whose InternalName matches passes the
			// test.
			return InternalName == PpcmEquationHelper.EquationTypeToInternalName(equationType);
		}
	}
}
