using System;

namespace LorleFen.Ppcm.NonLinearRegression
{
	/// <summary>
	/// Thrown when the non-linear regression cannot fit an equation to the data.
	/// </summary>
	internal class ENlrException : ApplicationException
	{
		public ENlrException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Thrown when the normal equations of the non-linear regression meet a zero pivot, and
	/// singular matrix errors are asked for.
	/// </summary>
	internal class SingularMatrixException : ENlrException
	{
		public SingularMatrixException(string message) : base(message)
		{
		}
	}
}
