using System;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Holds the equations of one analysis and picks the best fit among them; the analyzer is kept
	/// for the significance test used when preferences are given.
	/// </summary>
	internal class PpcmDataAnalysisResults : IPpcmDataAnalysisResults
	{
		#region Fields
		private EquationList equations;

		private IPpcmDataAnalyzer dataAnalyzer;

		// Encapsulates all the correlation results from the analysis.
		private PpcmCorrelationResults ppcmCorrelationResults;

		// Indicates whether an analysis has been cancelled during the analysis process
		// by the user
		private bool analysisCancelled;

		#endregion

		#region Constructor
		/// <summary>
		/// Construtor
		/// </summary>
		/// <param name="dataAnalyzer"></param>
		public PpcmDataAnalysisResults(IPpcmDataAnalyzer dataAnalyzer, IPpcmEquation[] equations)
		{
			this.equations = new EquationList();
			// Starts at zero so the correlation results are never null; SetCorrelationResults
			// overwrites both values later.
			this.ppcmCorrelationResults = new PpcmCorrelationResults(0, 0);
			this.dataAnalyzer = dataAnalyzer;

			// A null equation array leaves the list empty, which makes every best-fit lookup
			// return null.
			if (equations != null)
			{
				for (int index = 0; index < equations.Length; index++)
				{
					Equations.Add(equations[index]);
				}
			}

		}
		#endregion

		#region Helper properties
		/// <summary>
		/// Access to the list of equations this object encapsulates.
		/// </summary>
		internal EquationList Equations
		{
			get { return equations; }
		}

		#endregion

		#region IPPCMDataAnalysisResults properties and methods
		/// <summary>
		/// Returns a reference to the IPpcmCorrelationResults object which
		/// encapsulates all the correlation results for this analysis.
		/// </summary>
		public IPpcmCorrelationResults PpcmCorrelationResults
		{
			get { return ppcmCorrelationResults; }
		}

		/// <summary>
		/// Sets the various correlation results.  Should only be used by
		/// the data analysis logic
		/// </summary>
		/// <param name="correlationCoefficient"></param>
		/// <param name="probabilityOfCorrelation"></param>
		internal void SetCorrelationResults(double correlationCoefficient,
										  double probabilityOfCorrelation)
		{
			ppcmCorrelationResults.SetCorrelationCoefficient(correlationCoefficient);
			ppcmCorrelationResults.SetProbabilityOfCorrelation(probabilityOfCorrelation);
		}


		/// <summary>
		/// Flag indicating whether this analysis was cancelled by the user at any
		/// point in the process.
		/// </summary>
		public bool AnalysisCancelled
		{
			get { return analysisCancelled; }
			set { analysisCancelled = value; }
		}

		/// <summary>
		/// Returns the Equation of the specified type.  Returns null if the specifid type is not found.
		/// </summary>
		/// <param name="equationType">Equation type</param>
		/// <returns>Equation or null if the specified type is not fouind</returns>
		public IPpcmEquation GetEquationOfType(PpcmAnalyzeEquationTypes equationType)
		{
			// A new factory and Ppcm are built on each call only to reach the equation helper that
			// maps the type to its internal name.
			IPpcmFactory factory = new PpcmFactory();
			IPpcm ppcm = factory.CreatePpcm();

			return GetEquationByName(ppcm.EquationHelper.HelperEquationInternalName(equationType));
		}

		/// <summary>
		/// Returns the Equation having the given string as it's internal name.  Returns null
		/// if no equation by the given name is found.
		/// </summary>
		/// <param name="internalName">INternal name of equation being searched for</param>
		/// <returns>Equation object or null</returns>
		public IPpcmEquation GetEquationByName(string internalName)
		{
			for (int i = 0; i < equations.Count; i++)
			{
				// Names match without regard to case, so "ppcmhelper.linear" finds the linear
				// equation; the first match in list order wins.
				if (equations[i].InternalName.Equals(internalName, StringComparison.OrdinalIgnoreCase))
				{
					return equations[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the equation having the highest goodness of fit from the batch of
		/// analyzed equations.
		/// </summary>
		/// <returns></returns>
		public IPpcmEquation GetBestFitEquation()
		{
			IPpcmEquation highestEquation = null;
			IPpcmEquation currentEquation;

			for (int i = 0; i < EquationCount; i++)
			{
				currentEquation = GetEquation(i);

				// Only the equation that was not able to fit the data cannot be
				// considered.
				if (currentEquation.CanModelData)
				{
					// The strict greater-than keeps the earlier equation on a tie, so list order
					// decides equal fits; null is returned when no equation can model the data.
					if ((highestEquation == null) ||
						(currentEquation.GoodnessOfFit > highestEquation.GoodnessOfFit))
					{
						highestEquation = currentEquation;
					}
				}
			}
	
			return highestEquation;
		}

		/// <summary>
		/// Returns the equation having the highest goodness of fit from the batch of
		/// analyzed equations, taking into account whether the equations that are close
		/// in goodness of fit are within the given list of equations whose internal names
		/// match the items in a given comma deliminated list
		/// </summary>
		/// <returns></returns>
		public IPpcmEquation GetBestFitEquation(string preferredEquationList, double equationEquivalenceConfidence)
		{
			IPpcmEquation highestEquation = GetBestFitEquation();

			// An empty or null preference list, or no usable equation at all, returns the plain
			// best fit unchanged.
			if (highestEquation != null && preferredEquationList != null && preferredEquationList != string.Empty)
			{
				// Split the list in to an array
				char[] splitCharacters = ";,".ToCharArray();

				// Semicolons and commas both separate names, and empty entries such as those from
				// "a,,b" are dropped; names are not trimmed, so a leading space stops a match.
				string[] preferredEquationsArray = preferredEquationList.Split(splitCharacters, StringSplitOptions.RemoveEmptyEntries);

				IPpcmEquation preferredEquation;

				// We loop through the prefered equation list to find the highest one
				// in the list and compare it to the highestEquation found in GetBestFitEquation() search
				for (int i = 0; i < preferredEquationsArray.Length; i ++)
				{
					// Unknown names are skipped without error.
					preferredEquation = GetEquationByName(preferredEquationsArray[i]);
					if (preferredEquation != null)
					{
						// If the preferred equation is the highest equation we're done
						if (preferredEquation == highestEquation)
						{
							return highestEquation;
						}

						// If the preferred equation can model the data as good as the highest equation
						if (preferredEquation.CanModelData)
						{
							// If the data is equivalent in quality, then select the preferred one
							// from our list.  Otherwise we keep the fit equation as determined above
							if (!dataAnalyzer.IsEquationBetterFitSignificant(preferredEquation, highestEquation,
								dataAnalyzer.NumberOfDataPoints, equationEquivalenceConfidence))
							{
								highestEquation = preferredEquation;
								break;
							}
						}
					}
				}
			}

			return highestEquation;
		}

		/// <summary>
		/// Returns the equation having the highest goodness of fit from the batch of
		/// analyzed equations, taking into account whether the equations that are close
		/// in goodness of fit are within the given list of equations whose internal names
		/// match the items in a given comma deliminated list
		/// </summary>
		/// <returns></returns>
		public IPpcmEquation GetBestFitEquation(string preferredEquationList, double equationEquivalenceConfidence, 
			string ignoreEquationInternalName)
		{
			IPpcmEquation highestEquation = GetBestFitEquation(preferredEquationList, equationEquivalenceConfidence);

			// The name test here is case sensitive, unlike GetEquationByName.
			if (highestEquation != null && highestEquation.InternalName.Equals(ignoreEquationInternalName))
			{
				// We'll disable the fit of the highest equation, and re-run the best fit analysis to get the next best
				highestEquation.CanModelData = false;

				// CanModelData is switched off on the shared equation object while the search
				// reruns; the finally block turns it back on even if the rerun throws.
				try
				{
					return GetBestFitEquation(preferredEquationList, equationEquivalenceConfidence);
				}
				finally
				{
					highestEquation.CanModelData = true;
				}
			}
			else
			{
				return highestEquation;
			}
		}


		/// <summary>
		/// Returns the number of equations in this result object
		/// </summary>
		public int EquationCount
		{
			get { return equations.Count; }
		}

		/// <summary>
		/// Returns an equation from this result object.  Typically one would use
		/// <code>EquationCount</code> to determine the count of equations in this
		/// result object, and use that to Loop until <code>index</code> equals <see cref="EquationCount"/>.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public IPpcmEquation GetEquation(int index)
		{
			return equations[index];
		}

		/// <summary>
		/// Indicates whether any equations produced a Singular Matrix error
		/// </summary>
		public bool SingularMatrixErrorEncountered
		{
			get
			{
				for (int i = 0; i < EquationCount; i ++)
				{
					// DataFitError may be null for equations with no error, so it is tested before
					// the substring search.
					if (Equations[i].DataFitError != null && Equations[i].DataFitError.Contains(PpcmToolkitConstants.SingularMatrixError))
					{
						return true;
					}
				}
			
				return false;
			}
		}

		#endregion

		#region Object overrides

		/// <summary>
		/// Returns a string that is a printable copy of this objects members
		/// and state which is acesabile
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string message = GetType().FullName + "\r\n";

			// Equations is excluded from the reflected property dump and appended below with its
			// own indentation.
			message += LorleFen.Shared.Common.QReflector.GetPropertyValuesOfObject(this, true, new string[] { "Equations" });

			string equationsString = Equations.ToString();


			// Each line of the equation text is indented two tabs so it nests under the
			// "Equations:" heading.
			equationsString = equationsString.Replace("\r\n", "\r\n\t\t");
			message += "\r\n\tEquations:\r\n\t\t" + equationsString;					

			return message;
		}
		#endregion

	}

	/// <summary>
	/// List of all the equation objects created and analyzed for a given
	/// equation analysis.
	/// </summary>
	internal class EquationList : System.Collections.Generic.List<IPpcmEquation>
	{
		public override string ToString()
		{
			System.Text.StringBuilder message = new System.Text.StringBuilder();

			for (int c = 0; c < this.Count; c++)
			{
				message.AppendLine(this[c].ToString());
			}

			return message.ToString();
		}
	}

}
