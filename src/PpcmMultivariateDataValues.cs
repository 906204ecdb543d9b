using System;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Stores a set of multi-dimension X values analagous to the <see cref="IPpcmDataValues"/> interface.
	/// </summary>
	internal class PpcmMultivariateDataValues : IPpcmMultivariateDataValues
	{
		/// <summary>the Y Values</summary>
		private double[] yValues;
		
		/// <summary>the X Values</summary>
		private double[,] xValues;

		/// <summary>the number of X dimensions - matches the Y dimension of xValues</summary>
		private int xDimensions;

		/// <summary>we maintain an array of constraints that the caller might set for each X value</summary>
		private PpcmCorrelationConstraint[] ppcmCorrelationConstraints;



		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="yValues"></param>
		/// <param name="xValues"></param>
		/// <param name="correlationConstraints">Must be the same length as the number of X variables</param>
		public PpcmMultivariateDataValues(double[] yValues, double[,] xValues, PpcmCorrelationConstraint[] correlationConstraints)
		{
			if (yValues == null)
				throw new ArgumentNullException("The yValues argument must not be null.");

			if (yValues.Length == 0)
				throw new ArgumentException("The yValues argument must not be empty.");

			if (xValues == null)
				throw new ArgumentNullException("The xValues argument must not be null.");

			if (xValues.Length == 0)
				throw new ArgumentNullException("The xValues argument must not be empty.");

			// Rows of xValues are the variables and columns the observations, so the column count
			// must equal the number of Y values.
			int xLength = Shared.Common.QArray.Columns<double>(xValues);
			if (yValues.Length != xLength)
				throw new ArgumentException("The X and Y values passed do not contain the same number of values.");

			int nXDimensions = Shared.Common.QArray.Rows<double>(xValues);
			// One constraint per X variable is required.
			if ((correlationConstraints == null) || (correlationConstraints.Length != nXDimensions))
				throw new ArgumentException("The correlation constriants array must be the same length as the number of X variables.");
			

			// now we make our copies of these values
			this.yValues = yValues.Clone() as double[];
			this.xValues = xValues.Clone() as double[,];
			this.ppcmCorrelationConstraints = correlationConstraints.Clone() as PpcmCorrelationConstraint[];

			this.xDimensions = Shared.Common.QArray.Rows<double>(xValues);
		}


		/// <summary>
		/// The number of observations in this set of data.
		/// </summary>
		public int Count
		{
			get
			{
				return this.yValues.Length;
			}
		}


		/// <summary>
		/// The number of X dimensions.
		/// </summary>
		public int XDimensions
		{
			get
			{
				return this.xDimensions;
			}
		}


		/// <summary>
		/// Fills the given yValues and xValues out paramters (after sizing them), according to the given startIndex and count arguments.
		/// </summary>
		/// <param name="startIndex"></param>
		/// <param name="count"></param>
		/// <param name="yValues"></param>
		/// <param name="xValues"></param>
		public void GetValues(int startIndex, int count, out double[] yValues, out double[,] xValues)
		{
			// Same bounds as the single-variable GetValues: start in 0..Count-1 and count no more
			// than the values left.
			if ((startIndex < 0) || (startIndex > this.Count - 1))
			{
				throw new ArgumentOutOfRangeException(
					string.Format("startIndex is {0}, but should be between 0 and {1} inclusive",
					startIndex.ToString(), (this.Count - 1).ToString()));
			}


			int copyLength = this.Count - startIndex;

			if ((count <= 0) || (count > copyLength))
			{
				throw new ArgumentOutOfRangeException(
					string.Format("count is {0}, but should not be between 1 and {1} inclusive",
					count.ToString(), copyLength.ToString()));
			}


			yValues = new double[count];
			xValues = new double[this.XDimensions, count];


			Array.ConstrainedCopy(this.yValues,
				startIndex,
				yValues,
				0,
				count);

			
			// The copy keeps every variable row and takes only the requested column window.
			for (int d = 0; d < this.XDimensions; d ++)
			{
				for (int i = startIndex; i < (startIndex + count); i ++)
				{
					xValues[d, i - startIndex] = this.xValues[d, i];
				}
			}
		}



		/// <summary>
		/// Returns the constraint for the given X dimension index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public PpcmCorrelationConstraint GetCorrelationConstraint(int index)
		{
			// The index is the X variable row; out of range indexes throw from the array.
			return ppcmCorrelationConstraints[index];
		}

	}
}
