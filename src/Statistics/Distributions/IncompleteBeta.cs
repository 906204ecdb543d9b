using System;

namespace LorleFen.Ppcm.Statistics.Distributions
{
	/// <summary>
	/// The regularized incomplete beta function, on which the t and F distributions rest, with
	/// the log-gamma function it needs and its inverse.
	/// </summary>
	internal static class IncompleteBeta
	{
		/// <summary>
		/// Returns ln(Γ(x)) for x &gt; 0: the recurrence Γ(x) = Γ(x + 1) / x raises x to at least 7,
		/// where Stirling's series is accurate to double precision.
		/// </summary>
		public static double LogGamma(double x)
		{
			double shift = 0.0;

			while (x < 7.0)
			{
				shift -= Math.Log(x);
				x += 1.0;
			}

			double x2 = x * x;
			double series = (1.0 / 12 - (1.0 / 360 - (1.0 / 1260 - 1.0 / (1680 * x2)) / x2) / x2) / x;

			return shift + (x - 0.5) * Math.Log(x) - x + 0.5 * Math.Log(2 * Math.PI) + series;
		}

		/// <summary>
		/// Returns I_x(a, b), the regularized incomplete beta function.
		/// </summary>
		public static double Regularized(double a, double b, double x)
		{
			if (x <= 0)
				return 0.0;
			if (x >= 1)
				return 1.0;

			double front = Math.Exp(LogGamma(a + b) - LogGamma(a) - LogGamma(b) + a * Math.Log(x) + b * Math.Log(1 - x));

			// The continued fraction converges quickly only on this side of the mean; the symmetry
			// I_x(a, b) = 1 - I_(1-x)(b, a) covers the other side.
			if (x < (a + 1) / (a + b + 2))
				return front * ContinuedFraction(a, b, x) / a;
			else
				return 1 - front * ContinuedFraction(b, a, 1 - x) / b;
		}

		/// <summary>
		/// Returns the x in [0, 1] with I_x(a, b) = p, found by bisection.
		/// </summary>
		public static double Inverse(double a, double b, double p)
		{
			double low = 0.0;
			double high = 1.0;

			for (int i = 0; i < 100; i++)
			{
				double mid = (low + high) / 2;

				if (Regularized(a, b, mid) < p)
					low = mid;
				else
					high = mid;
			}

			return (low + high) / 2;
		}

		/// <summary>
		/// Evaluates the continued fraction of the incomplete beta function by Lentz's method.
		/// </summary>
		private static double ContinuedFraction(double a, double b, double x)
		{
			double c = 1.0;
			double d = 1.0 / NotZero(1 - (a + b) * x / (a + 1));
			double result = d;

			for (int m = 1; m <= 300; m++)
			{
				// Even step, then odd step, of the fraction's terms.
				double term = m * (b - m) * x / ((a + 2 * m - 1) * (a + 2 * m));
				d = 1.0 / NotZero(1 + term * d);
				c = NotZero(1 + term / c);
				result *= d * c;

				term = -(a + m) * (a + b + m) * x / ((a + 2 * m) * (a + 2 * m + 1));
				d = 1.0 / NotZero(1 + term * d);
				c = NotZero(1 + term / c);
				double delta = d * c;
				result *= delta;

				if (Math.Abs(delta - 1) < 1e-15)
					break;
			}

			return result;
		}

		private static double NotZero(double value)
		{
			return (Math.Abs(value) < 1e-300) ? 1e-300 : value;
		}
	}
}
