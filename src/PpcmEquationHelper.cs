using System;
using System.Collections.Generic;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Provides methods to access equations without knowing which type
	/// to access ahead of time.
	/// </summary>
	internal class PpcmEquationHelper : IPpcmEquationHelper
	{
		#region IPpcmEquationHelper Members

		public void CalculateValues(IPpcmEquation equation, double minX, double maxX,
			int count, out double[] xValues, out double[] yValues)
		{
			if (count <= 0)
			{
				throw new ArgumentOutOfRangeException(
					"The count argument must be greater than 0");
			}

			if (maxX - minX <= 0)
			{
				throw new ArgumentOutOfRangeException(
					"maxX must be larger than minX");
			}

			xValues = new double[count];

			yValues = new double[count];

			// The step is the range over count, so maxX itself is never sampled: 0 to 10 with
			// count 5 gives 0, 2, 4, 6, 8.
			double spread = (maxX - minX) / count;

			double x = minX;

			// Fill the data points
			for (int i = 0; i < count; i ++, x += spread)
			{
				xValues[i] = x;

				yValues[i] = equation.CalculateY(x);
			}
		}


		/// <summary>
		/// Returns the internal name of the equation used by the helper object based on
		/// the equation analysis type specified as the <code>ppcmAnalyzeEquationType</code>
		/// argument.
		/// </summary>
		/// <param name="ppcmAnalyzeEquationType">Analysis type</param>
		/// <returns></returns>
		public string HelperEquationInternalName(PpcmAnalyzeEquationTypes ppcmAnalyzeEquationType)
		{
			return EquationTypeToInternalName(ppcmAnalyzeEquationType);
		}

		/// <summary>
		/// Returns the internal equation name given the PpcmAnalyzeEquationType
		/// </summary>
		/// <param name="ppcmAnalyzeEquationType"></param>
		/// <returns></returns>
		internal static string EquationTypeToInternalName(PpcmAnalyzeEquationTypes ppcmAnalyzeEquationType)
		{
			// Return the internal name of the equation object equivalent to the requested type.
			switch (ppcmAnalyzeEquationType)
			{
				case PpcmAnalyzeEquationTypes.Exponential:
					return "PpcmHelper.Exponential";
				case PpcmAnalyzeEquationTypes.Linear:
					return "PpcmHelper.Linear";
				case PpcmAnalyzeEquationTypes.Logarithmic:
					return "PpcmHelper.Logarithmic";
				default:
					throw new NotSupportedException("The PpcmAnalyzeEquationTypes passed is not supported.");
			}
		}

        /// <summary>
        /// Gets an equation instance for the specified type and sets is coefficient values.
        /// </summary>
        public IPpcmEquation CreatePpcmEquationFromInternalName(string ppcmEquationInternalName,
            double[] coefficientValues)
        {
            PpcmEquationBase ppcmEquationObject = null;

            // Based on the given internal name, create an object to return as the response.
            if (string.Compare(ppcmEquationInternalName, EquationTypeToInternalName(PpcmAnalyzeEquationTypes.Exponential), true) == 0)
            {
                ppcmEquationObject = new PpcmEquationExponential();
            }
            else if (string.Compare(ppcmEquationInternalName, EquationTypeToInternalName(PpcmAnalyzeEquationTypes.Linear), true) == 0)
            {
                ppcmEquationObject = new PpcmEquationLinear();
            }
            else if (string.Compare(ppcmEquationInternalName, EquationTypeToInternalName(PpcmAnalyzeEquationTypes.Logarithmic), true) == 0)
            {
                ppcmEquationObject = new PpcmEquationLogarithmic();
            }

            // Disallowed equation type
            if (ppcmEquationObject == null)
                throw new ApplicationException(string.Format("The internal equation name \"{0}\" is not supported.",
                    ppcmEquationInternalName));

            if (coefficientValues == null)
                throw new ApplicationException("No coefficient values have been supplied.");

            // The coefficient count must match the equation exactly; the linear form needs two.
            if (ppcmEquationObject.CoefficientCount != coefficientValues.Length)
                throw new ApplicationException(string.Format(
                    "The equation with the internal name \"{0}\" requires {1} coefficient values, however {2} coefficient values were supplied.", 
                    ppcmEquationInternalName, ppcmEquationObject.CoefficientCount, coefficientValues.Length));

            // Set the coefficient values
            for (int i = 0; i < ppcmEquationObject.CoefficientCount; i++)
            {
                ppcmEquationObject.GetCoefficient(i).Value = coefficientValues[i];
            }

            return ppcmEquationObject;
		}
	
        /// <summary>
        /// Gets the equation shape of the specified equation.
        /// </summary>
        protected virtual PpcmAnalysisEquationShape GetEquationShape()
        {
            return PpcmAnalysisEquationShape.Unknown;
        }
        
        #endregion

        #region IPpcmEquationHelper Members
        /// <summary>
        /// Create equations of the 
        /// specifid types.
        /// </summary>
        /// <param name="equationTypes">The requested equation types.  These types correspond to the
        /// internal names in the PpcmEquationHelper.</param>
        /// <returns>One or more equations</returns>
        IPpcmEquation[] IPpcmEquationHelper.CreateEquations(PpcmAnalyzeEquationTypes equationTypes)
        {
            List<IPpcmEquation> equationList = new List<IPpcmEquation>();

            // Flags are checked one by one, so a combined value builds several equations, always
            // in linear, exponential, logarithmic order.
            if ((equationTypes & PpcmAnalyzeEquationTypes.Linear) == PpcmAnalyzeEquationTypes.Linear)
            {
                PpcmEquationLinear equation = new PpcmEquationLinear();

                equationList.Add(equation);
            }

            if ((equationTypes & PpcmAnalyzeEquationTypes.Exponential) == PpcmAnalyzeEquationTypes.Exponential)
            {
                PpcmEquationExponential equation = new PpcmEquationExponential();

                equationList.Add(equation);
            }

            if ((equationTypes & PpcmAnalyzeEquationTypes.Logarithmic) == PpcmAnalyzeEquationTypes.Logarithmic)
            {
                PpcmEquationLogarithmic equation = new PpcmEquationLogarithmic();

                equationList.Add(equation);
            }

            return equationList.ToArray();
        }
        #endregion

	}
}
