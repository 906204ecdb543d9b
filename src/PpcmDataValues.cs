using System;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// PpcmDataValues class
	/// </summary>
	internal class PpcmDataValues : IPpcmDataValues
	{
		#region Fields
		// All the Y values.
		private double[]	yValues;

		// All the X values.
		private double[]	xValues;

		// The minimum X value found in this data.
		private double?		minX;

		// The maximum X value found in this data.
		private double?		maxX;

		// The object stores any correlation constraint set on the PpcmDataValues class.
		private PpcmCorrelationConstraint ppcmCorrelationConstraint;

		#endregion

		#region Constructor
		/// <summary>
		/// Both arrays are kept by reference, so later changes by the caller show through; the
		/// cached X range is not refreshed when that happens.
		/// </summary>
		public PpcmDataValues(double[] yValues, double[] xValues,
							  PpcmCorrelationConstraint correlationConstraint)
		{
			// Rejects null, empty or unequal arrays, so Count is always at least one and GetXRange
			// can read index zero.
			if (yValues == null || xValues == null || yValues.Length == 0 || xValues.Length == 0 ||
				yValues.Length != xValues.Length)
			{
				throw new ArgumentException("Either yValues or xValues is null, empty, or " +
					"yValues and xValues are not the same length.");
			}

			this.yValues = yValues;
			this.xValues = xValues;
			this.ppcmCorrelationConstraint = correlationConstraint;
		}
		#endregion

		#region IPPCMDataValues Members

		/// <summary>
		/// Returns the number of Y/X value pairs.
		/// </summary>
		public int Count
		{
			get
			{
				return yValues.Length;
			}
		}

		/// <summary>
		/// Returns the Y and X value arrays from each X/Y pair.  The values out values are
		/// typed as an array of double in order to conform the the interface.  There must
		/// be at least Count pairs between startIndex and the end of the X/Y value arrays.
		/// </summary>
		/// <param name="startIndex">Start copy talking place at this index, which must be greater than 0, and 
		/// less than the lenth of X/Y value arrays</param>
		/// <param name="count">Copy this many values, and it must be greater than 0, and must
		/// be startIndex + length of X/Y value arrays.
		/// <param name="yValues">Out variable for the Y value array</param>
		/// <param name="xValues">Out variable for the X value array</param>
		public void GetValues(int startIndex, int count, out double[] yValues, out double[] xValues)
		{
			// Valid start indexes run from 0 to Count - 1.
			if ((startIndex < 0) || (startIndex > Count - 1))
			{
				throw new ArgumentOutOfRangeException(
					string.Format("startIndex is {0}, but should be between 0 and {1} inclusive",
					startIndex.ToString(), (Count - 1).ToString()));
			}


			int copyLength = (this.Count - startIndex);

			// Count may not run past the end; with 10 values and start 7, count must be 1 to 3.
			if ((count <= 0) || (count > copyLength))
			{
				throw new ArgumentOutOfRangeException(
					string.Format("count is {0}, but should not be between 1 and {1} inclusive",
					count.ToString(), copyLength.ToString()));
			}

			// Allocate our out parmater arrays
			yValues = new double[count];
			xValues = new double[count];

			
			// Copy the specific values from our x/y arrays
			Array.ConstrainedCopy(this.yValues,
				startIndex,
				yValues,
				0,
				count);
			
			Array.ConstrainedCopy(this.xValues,
				startIndex,
				xValues,
				0,
				count);
		}

		/// <summary>
		/// The X range of this data, where minX is the lower bound,
		/// and maxX is the upper bound.  If there are no values in this
		/// PpcmData object, the returned results are undefined
		/// </summary>
		/// <param name="minX"></param>
		/// <param name="maxX"></param>
		public void GetXRange(out double minX, out double maxX)
		{
			// If this is the first time we've been called, calculate and hold onto
			// the min/max x values.  It's reasonable to assume that this data
			// does not change between repeated calls to GetXRange, becasue this is
			// intendend to be run by the client before and AnalyzeData call.
			if (!this.minX.HasValue)
			{
				this.minX = xValues[0];
				this.maxX = xValues[0];

				for (int i = 1; i < this.Count; i ++)
				{
					this.minX = Math.Min(xValues[i], this.minX.Value);
					this.maxX = Math.Max(xValues[i], this.maxX.Value);
				}
			}

			minX = this.minX.Value;
			maxX = this.maxX.Value;
		}

		#endregion


		#region Custom Properties

		/// <summary>
		/// The constraint that can be applied to the correlation coefficient calculated
		/// during the analyze data phase.
		/// </summary>
		public PpcmCorrelationConstraint CorrelationConstraint
		{
			get
			{
				return this.ppcmCorrelationConstraint;
			}
			set
			{
				this.ppcmCorrelationConstraint = value;
			}
		}
		#endregion
	}
}
