using System;
using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Interface for the Ppcm class.
	/// </summary>
	[Guid("74292A49-949F-4ba5-9E48-BC3F6EAAE037")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPpcm
	{
		/// <summary>
		/// Returns the major/minor version #, as well as the internal/build version #.
		/// </summary>
		/// <returns></returns>
		string GetVersion();

		/// <summary>
		/// Returns a new data analyzer to use in the data anlaysis process.
		/// </summary>
		/// <returns></returns>
		IPpcmDataAnalyzer GetDataAnalyzer();

		/// <summary>
		/// Assign a PpcmTrace ojbect to intercept trace messages.
		/// </summary>
		LorleFen.Ppcm.Trace.IPpcmTrace Trace { get; set; }

		/// <summary>
		/// Access the helper object to access equation statistics
		/// </summary>
		IPpcmStatistics PpcmStatistics { get; }

		/// <summary>
		/// Returns an object that can be used to access helper equations.
		/// </summary>
		IPpcmEquationHelper EquationHelper { get; }

		/// <summary>
		/// This value determines whether one analysis cycle will be used over another one when
		/// a statistical R squared measure is less than a given confidence
		/// </summary>
		double EquationEquivalenceConfidence { get; set; }

		/// <summary>
		/// Indicates whether to generate a "Singular Matrix" error.  This error is 
		/// received any time the data includes at least one value 0.  The statistical
		/// calculations aren't able to be effectively performed on such values, so this
		/// was an exception to the rule.  This indicates that we should simply provide
		/// a value so that the caller knows to alert the user to remove or deal with
		/// the bad data.
		/// </summary>
		bool GenerateSingularMatrixErrors { get; set; }


		/// <summary>
		/// Test support for nested exception handling
		/// </summary>
		void ThrowNestedException();

	}
}
