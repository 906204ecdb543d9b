using System;

namespace LorleFen.Ppcm.Statistics.Distributions
{
	/// <summary>
	/// Student's t distribution.
	/// </summary>
	internal static class Student
	{
		/// <summary>
		/// Returns the t value with P(T &gt; t) = tailProbability for the given degrees of freedom.
		/// </summary>
		public static double GetTValue(double tailProbability, int df)
		{
			if (tailProbability > 0.5)
				return -GetTValue(1 - tailProbability, df);

			// For t >= 0, P(T > t) = I_z(df / 2, 1 / 2) / 2 with z = df / (df + t²).
			double z = IncompleteBeta.Inverse(df / 2.0, 0.5, 2 * tailProbability);

			return Math.Sqrt(df * (1 - z) / z);
		}

		/// <summary>
		/// Returns P(T &gt; t) for the given degrees of freedom.
		/// </summary>
		public static double GetUpperTailProbability(double t, int df)
		{
			if (t < 0)
				return 1 - GetUpperTailProbability(-t, df);

			return 0.5 * IncompleteBeta.Regularized(df / 2.0, 0.5, df / (df + t * t));
		}
	}
}
