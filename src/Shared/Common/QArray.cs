// Part of the maker's shared helper library (LorleFen.Shared.Common), which is not available here:
// written for this library with only the members it calls.
namespace LorleFen.Shared.Common
{
	/// <summary>
	/// Helper methods for rectangular arrays.
	/// </summary>
	internal static class QArray
	{
		/// <summary>
		/// Returns the number of rows (the first dimension) of the array.
		/// </summary>
		public static int Rows<T>(T[,] array)
		{
			return array.GetLength(0);
		}

		/// <summary>
		/// Returns the number of columns (the second dimension) of the array.
		/// </summary>
		public static int Columns<T>(T[,] array)
		{
			return array.GetLength(1);
		}

		/// <summary>
		/// Copies each row of a rectangular array into its own array.
		/// </summary>
		public static T[][] RectangularArrayToJaggedArray<T>(T[,] array)
		{
			T[][] result = new T[Rows(array)][];

			for (int row = 0; row < result.Length; row++)
			{
				result[row] = new T[Columns(array)];

				for (int column = 0; column < result[row].Length; column++)
				{
					result[row][column] = array[row, column];
				}
			}

			return result;
		}
	}
}
