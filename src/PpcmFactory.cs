using System;
using LorleFen.Ppcm;
using System.Reflection;
using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// One should use the factory to get a handle to one of the Ppcm library objects.
	/// </summary>
	[Guid("853B32CD-8038-432b-AC29-5B39DE20357F")]
	[ComVisible(true)]
	[ComSourceInterfaces(typeof(IPpcmFactory))]
	public class PpcmFactory : IPpcmFactory, IPpcmFactoryPrivate
	{
		/// <summary>
		/// Creates and returns a Ppcm object.
		/// </summary>
		/// <returns></returns>
		IPpcm IPpcmFactory.CreatePpcm()
		{
			return new Ppcm();
		}

		/// <summary>
		/// Returns the file specification for the assembly containing this
		/// type.
		/// </summary>
		string IPpcmFactory.AssemblyFile()
		{
			// Gives the path of the loaded library so a caller can find the file in use.
			return Assembly.GetExecutingAssembly().Location;
		}


		#region IPpcmFactoryPrivate
		IPpcmCorrelationResults IPpcmFactoryPrivate.CreateCorrelationResults(double correlationCoefficient, double probabilityOfCorrelation)
		{
			return new PpcmCorrelationResults(correlationCoefficient, probabilityOfCorrelation);
		}
		#endregion
	}
}
