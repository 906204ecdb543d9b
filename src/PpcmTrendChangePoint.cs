namespace LorleFen.Ppcm
{
	/// <summary>
	/// A change point found by <see cref="PpcmChangePointDetector"/>.
	/// </summary>
	internal class PpcmTrendChangePoint : IPpcmTrendChangePoint
	{
		private int indexOfChangePoint;

		public PpcmTrendChangePoint(int indexOfChangePoint)
		{
			this.indexOfChangePoint = indexOfChangePoint;
		}

		public int IndexOfChangePoint
		{
			get { return indexOfChangePoint; }
		}
	}
}
