/*
 * Exercises the top-level Ppcm object: what its factory yields, its version and nested-exception
 * helper, and how its GenerateSingularMatrixErrors setting reaches data analyzers. It also covers
 * how the equation helper creates, rebuilds and samples equations, and how analysis results print.
 * CreatePpcm is shared with the other test classes as their way to obtain a Ppcm through the
 * factory.
 */
using System;
using System.IO;
using LorleFen.Ppcm;
using Xunit;

namespace PpcmCOM.Tests
{
	/// <summary>
	/// The Ppcm object, its factory and its equation helper.
	/// </summary>
	public class PpcmTests
	{
		/// <summary>
		/// Goes through the factory interface, as a client of the library would.
		/// </summary>
		internal static IPpcm CreatePpcm()
		{
			IPpcmFactory factory = new PpcmFactory();
			return factory.CreatePpcm();
		}

		[Fact]
		public void FactoryCreatesPpcmAndGivesTheLoadedAssemblyFile()
		{
			IPpcmFactory factory = new PpcmFactory();

			Assert.NotNull(factory.CreatePpcm());
			// AssemblyFile returns a full path to the loaded library, checked by its file name and
			// by its existence on disk.
			Assert.Equal("PpcmCOM.dll", Path.GetFileName(factory.AssemblyFile()));
			Assert.True(File.Exists(factory.AssemblyFile()));
		}

		[Fact]
		public void GetVersionGivesTheAssemblyVersion()
		{
			Assert.Equal(typeof(IPpcm).Assembly.GetName().Version.ToString(), CreatePpcm().GetVersion());
		}

		[Fact]
		public void ThrowNestedExceptionThrowsAnExceptionWithTwoInnerExceptions()
		{
			ApplicationException ex = Assert.Throws<ApplicationException>(() => CreatePpcm().ThrowNestedException());

			Assert.NotNull(ex.InnerException);
			Assert.NotNull(ex.InnerException.InnerException);
		}

		[Fact]
		public void DataAnalyzerTakesOverGenerateSingularMatrixErrors()
		{
			IPpcm ppcm = CreatePpcm();
			Assert.False(ppcm.GetDataAnalyzer().GenerateSingularMatrixErrors);

			// An analyzer fetched after this assignment must report the new value.
			ppcm.GenerateSingularMatrixErrors = true;
			IPpcmDataAnalyzer analyzer = ppcm.GetDataAnalyzer();

			Assert.True(analyzer.GenerateSingularMatrixErrors);
			double probability, r;
			// With the setting on, a perfect line still yields r = 1.
			analyzer.GetCorrelation(new double[] { 1, 2, 3 }, new double[] { 1, 2, 3 }, PpcmCorrelationConstraint.Unknown, out probability, out r);
			Assert.Equal(1, r, 10);
		}

		[Fact]
		public void CreateEquationsGivesLinearExponentialLogarithmicInThatOrder()
		{
			IPpcmEquation[] equations = CreatePpcm().EquationHelper.CreateEquations(PpcmAnalyzeEquationTypes.All);

			Assert.Equal(3, equations.Length);
			// The order is fixed as linear, exponential, logarithmic. A single flag gives one
			// equation.
			Assert.True(equations[0].IsLinear());
			Assert.True(equations[1].IsExponential());
			Assert.True(equations[2].IsLogarithmic());
			Assert.Single(CreatePpcm().EquationHelper.CreateEquations(PpcmAnalyzeEquationTypes.Logarithmic));
		}

		[Fact]
		public void CreatePpcmEquationFromInternalNameRebuildsAnEquationAndRefusesBadInput()
		{
			IPpcmEquationHelper helper = CreatePpcm().EquationHelper;
			IPpcmEquation original = helper.CreateEquations(PpcmAnalyzeEquationTypes.Logarithmic)[0];
			// The logarithmic form has three coefficients, set here to 5, 3 and 2.
			original.GetCoefficient(0).Value = 5;
			original.GetCoefficient(1).Value = 3;
			original.GetCoefficient(2).Value = 2;

			// The upper-cased name still resolves, so name lookup ignores case. The rebuilt
			// equation must give the same y at x = 7.
			IPpcmEquation rebuilt = helper.CreatePpcmEquationFromInternalName(original.InternalName.ToUpper(), new double[] { 5, 3, 2 });

			Assert.Equal(original.InternalName, rebuilt.InternalName);
			Assert.Equal(original.CalculateY(7), rebuilt.CalculateY(7));
			// An unknown name is refused. So is a linear equation given three coefficients, one
			// more than the two it takes below.
			Assert.Throws<ApplicationException>(() => helper.CreatePpcmEquationFromInternalName("PpcmHelper.Cubic", new double[] { 1 }));
			Assert.Throws<ApplicationException>(() => helper.CreatePpcmEquationFromInternalName(
				helper.HelperEquationInternalName(PpcmAnalyzeEquationTypes.Linear), new double[] { 1, 2, 3 }));
		}

		[Fact]
		public void CalculateValuesSamplesAnEquationOverARange()
		{
			IPpcmEquationHelper helper = CreatePpcm().EquationHelper;
			IPpcmEquation line = helper.CreatePpcmEquationFromInternalName(
				helper.HelperEquationInternalName(PpcmAnalyzeEquationTypes.Linear), new double[] { 1, 2 });
			double[] x, y;

			// Coefficients {1, 2} give y = 1 + 2x. Five samples from 0 to 10 step by 2 and stop at
			// 8, so 10 itself is not sampled.
			helper.CalculateValues(line, 0, 10, 5, out x, out y);

			Assert.Equal(new double[] { 0, 2, 4, 6, 8 }, x);
			Assert.Equal(new double[] { 1, 5, 9, 13, 17 }, y);
		}

		[Fact]
		public void DataAnalysisResultsToStringListsPropertiesThenEquations()
		{
			IPpcmEquation equation;
			IPpcmDataAnalysisResults results;
			CreatePpcm().GetDataAnalyzer().AnalyzeData(0.95, new double[] { 5.1, 6.9, 9.2, 10.8, 13.1, 15.0 },
				new double[] { 1, 2, 3, 4, 5, 6 }, PpcmCorrelationConstraint.Unknown, PpcmAnalyzeEquationTypes.All,
				out equation, out results, null);

			string text = results.ToString();

			// Property lines start with one tab and end in CRLF.
			Assert.Contains("\tAnalysisCancelled: False\r\n", text);
			Assert.Contains("\tEquationCount: 3\r\n", text);
			// The Equations header stands alone on its line and comes after EquationCount, with
			// its items indented by two tabs.
			Assert.DoesNotContain("\tEquations: ", text);
			Assert.True(text.IndexOf("\tEquations:\r\n\t\t") > text.IndexOf("EquationCount"));
			Assert.Contains("CorrelationCoefficient: " + results.PpcmCorrelationResults.CorrelationCoefficient, text);
			Assert.Contains("ProbabilityOfCorrelation: " + results.PpcmCorrelationResults.ProbabilityOfCorrelation, text);
			for (int i = 0; i < results.EquationCount; i++)
			{
				// Each equation's ToString(0) text and its goodness of fit appear in the listing.
				Assert.Contains(results.GetEquation(i).ToString(0), text);
				Assert.Contains("GoodnessOfFit: " + results.GetEquation(i).GoodnessOfFit, text);
			}
		}
	}
}
