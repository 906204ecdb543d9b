namespace LorleFen.Ppcm.Statistics
{
	/// <summary>
	/// The tail, or tails, of a distribution that a test of significance looks at.
	/// </summary>
	internal enum TailDirection
	{
		/// <summary>
		/// Tests for a negative effect, such as a negative correlation.
		/// </summary>
		NegativeTail,

		/// <summary>
		/// Tests for a positive effect, such as a positive correlation.
		/// </summary>
		PositiveTail,

		/// <summary>
		/// Tests for an effect of either sign.
		/// </summary>
		BothTails
	}
}
