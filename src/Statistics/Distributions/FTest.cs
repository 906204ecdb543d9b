namespace LorleFen.Ppcm.Statistics.Distributions
{
	/// <summary>
	/// Fisher's F distribution, used by F tests.
	/// </summary>
	internal static class FTest
	{
		/// <summary>
		/// Returns the F value with P(F &lt;= f) = probability for the given degrees of freedom, or
		/// NaN when a degree of freedom is below 1.
		/// </summary>
		public static double GetCriticalValue(double probability, int df1, int df2)
		{
			if (df1 < 1 || df2 < 1)
				return double.NaN;

			// P(F <= f) = I_x(df1 / 2, df2 / 2) with x = df1 * f / (df1 * f + df2).
			double x = IncompleteBeta.Inverse(df1 / 2.0, df2 / 2.0, probability);

			return df2 * x / (df1 * (1 - x));
		}
	}
}
