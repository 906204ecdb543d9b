/*
 * Reads x,y pairs from the file named by the only argument, asks the library's data analyzer for
 * the best-fitting equation at 95% confidence, and prints the correlation figures. When a
 * significant correlation is found, it also prints the fitted equation with its shape and a 95%
 * prediction interval at the largest x. Control runs straight through Main: parse the file, build
 * the analyzer through the factory, analyze, then predict.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LorleFen.Ppcm;

namespace PpcmExample
{
	/// <summary>
	/// Reads lines "x,y" from a file, fits a trend to them and prints it.
	/// </summary>
	internal static class Program
	{
		private static int Main(string[] args)
		{
			// Any argument count other than one prints usage and exits with code 1; every other
			// path returns 0.
			if (args.Length != 1)
			{
				Console.Error.WriteLine("Usage: PpcmExample.exe FILE   (FILE holds one \"x,y\" pair a line)");
				return 1;
			}

			List<double> xValues = new List<double>();
			List<double> yValues = new List<double>();
			foreach (string line in File.ReadAllLines(args[0]))
			{
				// Lines that do not split into exactly two fields, such as blank lines or "1,2,3",
				// are skipped; a field that is not a number makes double.Parse throw.
				string[] parts = line.Split(',');
				if (parts.Length != 2)
					continue;
				// Invariant culture makes '.' the decimal separator whatever the machine's locale.
				xValues.Add(double.Parse(parts[0], CultureInfo.InvariantCulture));
				yValues.Add(double.Parse(parts[1], CultureInfo.InvariantCulture));
			}

			IPpcmFactory factory = new PpcmFactory();
			IPpcmDataAnalyzer analyzer = factory.CreatePpcm().GetDataAnalyzer();

			IPpcmEquation equation;
			IPpcmDataAnalysisResults results;
			// The analyzer takes y before x, here and in GetPredictionIntervals; the equation is
			// used only when this returns true.
			bool correlated = analyzer.AnalyzeData(0.95, yValues.ToArray(), xValues.ToArray(), PpcmCorrelationConstraint.Unknown,
				PpcmAnalyzeEquationTypes.All, out equation, out results, null);

			Console.WriteLine("Correlation coefficient:  {0:F4}", results.PpcmCorrelationResults.CorrelationCoefficient);
			Console.WriteLine("Probability of correlation: {0:F4}", results.PpcmCorrelationResults.ProbabilityOfCorrelation);
			if (!correlated)
			{
				Console.WriteLine("No significant correlation: no equation was fitted.");
				return 0;
			}

			Console.WriteLine("Best fit: {0}  ({1})", equation.ToString(4), equation.GetEquationShape());

			// The interval is asked for at the largest x read, the right-hand end of the data.
			double maxX = xValues[0];
			foreach (double x in xValues)
				maxX = Math.Max(maxX, x);
			double[] upper, predicted, lower;
			analyzer.GetPredictionIntervals(0.95, equation, yValues.ToArray(), xValues.ToArray(), new double[] { maxX },
				out upper, out predicted, out lower);
			Console.WriteLine("95% prediction interval at x = {0}: {1:F4} .. {2:F4} (predicted {3:F4})",
				maxX, lower[0], upper[0], predicted[0]);
			return 0;
		}
	}
}
