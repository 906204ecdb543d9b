namespace LorleFen.Ppcm
{
	/// <summary>
	/// Class to store both a variable coefficient model value and
	/// that value's standard error
	/// </summary>
	internal class PpcmEquationCoefficient : IPpcmEquationCoefficient
	{
		private double value;		
		
		private double stdError;

		/// <summary>
		/// The coefficient value.
		/// </summary>
		public double Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}

		/// <summary>
		/// The standard error of the coefficient value.
		/// </summary>
		public double StdError
		{
			get
			{
				return stdError;
			}
			set
			{
				this.stdError = value;
			}
		}
	}
}
