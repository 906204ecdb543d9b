using System;
using System.Reflection;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// The Ppcm object that <see cref="IPpcmFactory.CreatePpcm"/> returns; it hands out the data
	/// analyzers and helpers of the library.
	/// </summary>
	internal class Ppcm : IPpcm
	{
		#region Fields
		private IPpcmEquationHelper equationHelper = new PpcmEquationHelper();

		private IPpcmStatistics ppcmStatistics = new PpcmStatistics();

		private double equationEquivalenceConfidence = 0.95;
		#endregion

		#region IPpcm Members
		public string GetVersion()
		{
			return Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		/// <summary>
		/// The new analyzer takes over the current GenerateSingularMatrixErrors setting.
		/// </summary>
		public IPpcmDataAnalyzer GetDataAnalyzer()
		{
			PpcmDataAnalyzer dataAnalyzer = new PpcmDataAnalyzer(this);
			dataAnalyzer.GenerateSingularMatrixErrors = GenerateSingularMatrixErrors;
			return dataAnalyzer;
		}

		public LorleFen.Ppcm.Trace.IPpcmTrace Trace { get; set; }

		public IPpcmStatistics PpcmStatistics
		{
			get { return ppcmStatistics; }
		}

		public IPpcmEquationHelper EquationHelper
		{
			get { return equationHelper; }
		}

		public double EquationEquivalenceConfidence
		{
			get { return equationEquivalenceConfidence; }
			set { equationEquivalenceConfidence = value; }
		}

		public bool GenerateSingularMatrixErrors { get; set; }

		/// <summary>
		/// Throws an exception with an inner exception, as the library hands exceptions to interface callers.
		/// </summary>
		public void ThrowNestedException()
		{
			try
			{
				try
				{
					throw new InvalidOperationException("Inner exception of the nested exception test.");
				}
				catch (Exception inner)
				{
					throw new ApplicationException("Outer exception of the nested exception test.", inner);
				}
			}
			catch (Exception ex)
			{
				throw PpcmExceptionHandler.CreateExceptionForInterfaceCaller(ex);
			}
		}
		#endregion
	}
}
