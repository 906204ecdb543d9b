using System;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Provides a set of helper methods for Exception handling.
	/// </summary>
	internal class PpcmExceptionHandler 
	{
		/// <summary>
		/// Create the ApplicationException for an interface caller
		/// </summary>
		/// <param name="ex"></param>
		/// <returns></returns>
		internal static ApplicationException CreateExceptionForInterfaceCaller(Exception ex)
		{
			// The stack trace is folded into the message so a COM caller, who may only see the
			// text, still gets it; the original is kept as the inner exception.
			return new ApplicationException(ex.Message + "\n\n" + ex.StackTrace.ToString(), ex);
		}



	}
}
