namespace LorleFen.Ppcm
{
	/// <summary>
	/// The statistics helper object that <see cref="IPpcm.PpcmStatistics"/> returns.
	/// </summary>
	internal class PpcmStatistics : IPpcmStatistics
	{
	}
}
