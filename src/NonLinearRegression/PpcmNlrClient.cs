using LorleFen.Ppcm.NonLinearRegressionAnalyzer;
using LorleFen.Ppcm.Statistics;

namespace LorleFen.Ppcm.NonLinearRegression
{
	/// <summary>
	/// Fits the coefficients of an equation to data by non-linear regression; the points come from
	/// an <see cref="IPpcmNlrEquationEvaluator"/>.
	/// </summary>
	internal class PpcmNlrClient
	{
		#region Fields
		private IPpcmNlrEquationEvaluator evaluator;

		private double[] yValues;

		private double[] xValues;

		private double[] coefficients;
		#endregion

		public PpcmNlrClient(IPpcmNlrEquationEvaluator evaluator)
		{
			this.evaluator = evaluator;
		}

		#region Properties
		public int CoefficientCount { get; set; }

		/// <summary>
		/// Whether a zero pivot throws a <see cref="SingularMatrixException"/> rather than a plain <see cref="ENlrException"/>.
		/// </summary>
		public bool GenerateSingularMatrixErrors { get; set; }

		/// <summary>
		/// The most iterations that Execute runs.
		/// </summary>
		public int IterationLimit
		{
			get { return 100; }
		}

		/// <summary>
		/// The iterations that the last Execute used.
		/// </summary>
		public int Iterations { get; private set; }
		#endregion

		/// <summary>
		/// Fits the coefficients, starting from initialCoefficients.
		/// </summary>
		/// <param name="weights">The weight of each point, or null to weigh every point 1.</param>
		/// <exception cref="ENlrException">The equation cannot be fitted to the data.</exception>
		public void Execute(double[] yValues, double[] xValues, double[] weights, double[] initialCoefficients)
		{
			int iterations;
			this.yValues = yValues;
			this.xValues = xValues;
			coefficients = LevenbergMarquardt.Fit(evaluator, CoefficientCount, yValues, xValues, weights,
				initialCoefficients, IterationLimit, GenerateSingularMatrixErrors, out iterations);
			Iterations = iterations;
		}

		public double[] GetCoefficients()
		{
			return (double[])coefficients.Clone();
		}

		/// <summary>
		/// Returns the coefficient of determination of the fit that Execute found.
		/// </summary>
		public double GetCoefficientOfDetermination()
		{
			double[] yFit;
			double[][] derivatives;
			LevenbergMarquardt.Evaluate(evaluator, CoefficientCount, xValues, coefficients, out yFit, out derivatives);
			return GetCoefficientOfDetermination(yValues, yFit);
		}

		/// <summary>
		/// Returns the coefficient of determination, 1 - SSE / TSS, of fitted values against the actual values.
		/// </summary>
		public static double GetCoefficientOfDetermination(double[] yValues, double[] yFit)
		{
			return PpcmStatisticsCommon.GetCoefficientOfDetermination(yValues, yFit);
		}
	}
}
