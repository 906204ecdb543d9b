using System.Collections.Generic;

namespace LorleFen.Ppcm
{
	/// <summary>
	/// Holds the steps of a multivariate analysis in the order the variables were selected.
	/// </summary>
	internal class PpcmMultivariateDataAnalysisResults : IPpcmMultivariateDataAnalysisResults
	{
		private List<IPpcmMultivariateCorrelationResult> results = new List<IPpcmMultivariateCorrelationResult>();

		public int ResultCount
		{
			get { return results.Count; }
		}

		public IPpcmMultivariateCorrelationResult GetResult(int index)
		{
			return results[index];
		}

		public bool AnalysisCancelled { get; set; }

		internal void AddResult(IPpcmMultivariateCorrelationResult result)
		{
			results.Add(result);
		}
	}
}
