using System;
using LorleFen.Ppcm.Statistics;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Contains common methods used by Ppcm library.
	/// </summary>
	internal class PpcmCommon
	{
		/// <summary>
		/// Converts the given PpcmCorrelationConstraint to the corresponding TailDirection value.
		/// </summary>
		/// <param name="ppcmCorrelationConstraint">The correlation constraint.</param>
		/// <returns>The tail direction.</returns>
		public static TailDirection PpcmCorrelationConstraintToTailDirection(PpcmCorrelationConstraint ppcmCorrelationConstraint)
		{
			// Unknown maps to a two-tailed test, since no sign of correlation is assumed.
			switch (ppcmCorrelationConstraint)
			{
				case PpcmCorrelationConstraint.Negative:
					return TailDirection.NegativeTail;
				case PpcmCorrelationConstraint.Positive:
					return TailDirection.PositiveTail;
				case PpcmCorrelationConstraint.Unknown:
					return TailDirection.BothTails;
				// Any value outside the three known constraints throws rather than defaulting.
				default:
					throw new NotSupportedException("ppcmCorrelationConstraint value not supported : " + ppcmCorrelationConstraint.ToString());
			}
		}

	}
}
