using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    using PpcmConsumer;

    /// <summary>
    /// Interface that provides data analysis functionality.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("27B1D721-B121-4278-B141-A75EE913F2EE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmDataAnalyzer : IPpcmDataAnalyzerBase
    {

        /// <summary>
        /// Returns the probabilty that the y and x values are correlated.
        /// </summary>
        /// <param name="yValues">
        /// The y values.
        /// </param>
        /// <param name="xValues">
        /// The x values.
        /// </param>
        /// <param name="constraint">
        /// The constraints on the correlation.
        /// </param>
        /// <param name="probabilityOfCorrelation">
        /// When this method returns, this value contains the probability of correlation.
        /// </param>
        /// <param name="correlationCoefficient">
        /// When this method returns, this value contains the correlation coefficient
        /// </param>
        /// <BookLink>true</BookLink>
        void GetCorrelation(double[] yValues, double[] xValues, PpcmCorrelationConstraint constraint, 
            out double probabilityOfCorrelation, out double correlationCoefficient);

       /// <summary>
       /// Analyzes the data.
       /// </summary>
       /// <param name="confidence">
       /// The required confidence.
       /// </param>
       /// <param name="yValues">
       /// The values of the y variable.
       /// </param>
       /// <param name="xValues">
       /// The values of the x variable.
       /// </param>
       /// <param name="correlationConstraint">
       /// The required constraint on the correlation coefficient.
       /// </param>
       /// <param name="equationTypes">
       /// Specifies which types of equations will be considered during the analysis.
       /// </param>
       /// <param name="bestFitEquation">
       /// When this method returns, this value contains the best fit equation.
       /// </param>
       /// <param name="dataAnalysisResults">
       /// When this method returns, this value contains information about the results of the analysis.
       /// </param>
       /// <param name="progressHandler">
       /// An object that implements <see cref="IPpcmProgressHandler"/> that will receive progress notification. May 
       /// be null.
       /// </param>
       /// <returns>
       /// True if the data have correlation, false if the data do not have correleation.
       /// </returns>
       /// <BookLink>true</BookLink>
        bool AnalyzeData(double confidence, double[] yValues, double[] xValues, 
            PpcmCorrelationConstraint correlationConstraint,
            PpcmAnalyzeEquationTypes equationTypes,
            out IPpcmEquation bestFitEquation, out IPpcmDataAnalysisResults dataAnalysisResults,
            IPpcmProgressHandler progressHandler);
        /// <summary>
        /// Analyzes the Data.
        /// </summary>
        /// <param name="confidence">
        /// The required confidence.
        /// </param>
        /// <param name="yValues">
        /// The values of the y variable.
        /// </param>
        /// <param name="xValues">
        /// The values of the x variable.
        /// </param>
        /// <param name="correlationConstraint">
        /// The required constraint on the correlation coefficient.
        /// </param>
        /// <param name="equationTypes">
        /// Specifies which types of equations will be considered during the analysis.
        /// </param>
        /// <param name="preferredEquationList">
        /// A comma separated list of general equation types to be considered in the order of preference. This list 
        /// may be empty or null if there is no preferred ordering to the equations.
        /// </param>
        /// <param name="bestFitEquation">
        /// When this method returns, this value contains the best fit equation.
        /// </param>
        /// <param name="dataAnalysisResults">
        /// When this method returns, this value contains information about the results of the analysis.
        /// </param>
        /// <param name="progressHandler">
        /// An object that implements <see cref="IPpcmProgressHandler"/> that will receive progress notification. May 
        /// be null.
        /// </param>
        /// <returns>
        /// True if the data have correlation, false if the data do not have correlation.
        /// </returns>
        /// <remarks>
        /// When analyzing the data, it is possible for more than one equation to provide the best equation. The 
        /// <paramref name="preferredEquationList"/> is used to establish a preference ordering of the equations. In 
        /// this case, the best fit equation will be the first equation in the list that has the best fit.
        /// </remarks>
        /// <BookLink>true</BookLink>

        bool AnalyzeData(double confidence, double[] yValues, double[] xValues, 
            PpcmCorrelationConstraint correlationConstraint,
            PpcmAnalyzeEquationTypes equationTypes,
            string preferredEquationList,
            out IPpcmEquation bestFitEquation, out IPpcmDataAnalysisResults dataAnalysisResults,
            IPpcmProgressHandler progressHandler);

        /// <summary>
        /// Results come back as the return value rather than through out parameters, and there is
        /// no progress handler argument. XIndex on IPpcmMultivariateCorrelationResult indexes into
        /// the two-dimensional x array passed here. This interface uses an IUnknown vtable, so
        /// members must keep their declared order. Inserting or moving one shifts every later slot
        /// for COM clients already compiled against it.
        /// </summary>
        IPpcmMultivariateDataAnalysisResults AnalyzeMultivariateData(double[] yValues, double[,] xValues, PpcmCorrelationConstraint[] correlationConstraints, double requiredContributionProbability);
        
        
        /// <summary>
        /// Finds the last change point in the y and x values.
        /// </summary>
        /// <param name="y">
        /// The y values.
        /// </param>
        /// <param name="x">
        /// The x values.
        /// </param>
        /// <param name="equationTypes">
        /// Specifies which types of equations will be considered during the analysis.
        /// </param>
        /// <param name="eventHandler">
        /// The object that implements <see cref="IPpcmChangePointDetectorEventHandler"/> that will  receive events. 
        /// May be null.
        /// </param>
        /// <param name="changePointDetectorPropertyValues">
        /// Specifies the values of the change point detector properties.
        /// </param>
        /// <returns>
        /// The <see cref="IPpcmTrendChangePoint"/> that was found.
        /// </returns>
        /// <remarks>
        /// The <paramref name="changePointDetectorPropertyValues"/> specifies property values of both <see 
        /// cref="PpcmAnalyzeEquationTypes"/> and <see cref="PpcmChangePointDetector"/>.
        /// The format of the string is param1=value1,param2=value2 with no spaces in between. 
        /// Valid property names are described in the section 
        /// <see_book_title_id>Using PCM>Finding the last change point in a trend</see_book_title_id> in the 
        /// <bookref/>.
        /// </remarks>
        /// <BookLink>true</BookLink>
        IPpcmTrendChangePoint FindLastChangePoint(double[] y, double[] x,
            PpcmAnalyzeEquationTypes equationTypes, 
            IPpcmChangePointDetectorEventHandler eventHandler,
            string changePointDetectorPropertyValues);

        /// <summary>
        /// COM has no overloading, so the type library exporter gives later overloads decorated
        /// names such as GetPredictionIntervals_2. Keep this pair in this order. The out arrays run
        /// upper, predicted, lower, and both overloads must keep that order.
        /// </summary>
        void GetPredictionIntervals(double probability, IPpcmEquation equation, double[] actualYValues,
            double[] actualXValues,double[] predictXValues, out double[] upperPredictedYValues, 
            out double[] predictedYValues, out double[] lowerPredictedYValues);
        
        /// <summary>
        /// The three trailing arguments only extend the first overload. The out arrays keep the
        /// upper, predicted, lower order.
        /// </summary>
        void GetPredictionIntervals(double probability, IPpcmEquation equation, double[] actualYValues,
            double[] actualXValues,double[] predictXValues, out double[] upperPredictedYValues, 
            out double[] predictedYValues, out double[] lowerPredictedYValues, bool calculatePIAsPercentage,
            double maxPIPercentage, double piPercentageScaleFactor);

        /// <summary>
        /// The results are arrays because IPpcmEquation.CalculateX can return more than one x for a
        /// single y. The outputs follow the same upper, predicted, lower order as
        /// GetPredictionIntervals.
        /// </summary>
        int GetXValuesForYValue(double probability, IPpcmEquation equation, double[] actualYValues,
            double[] actualXValues, double predictYValue, out double[] upperPredictedXValue,
            out double[] predictedXValue, out double[] lowerPredictedXValue);

        /// <summary>
        /// The trailing percentage arguments match those of the second GetPredictionIntervals
        /// overload.
        /// </summary>
        int GetXValuesForYValue(double probability, IPpcmEquation equation, double[] actualYValues,
            double[] actualXValues, double predictYValue, out double[] upperPredictedXValue,
            out double[] predictedXValue, out double[] lowerPredictedXValue, 
            bool calculatePIAsPercentage, double maxPIPercentage, double piPercentageScaleFactor);

        /// <summary>
        /// AnalyzeData also takes a handler as an argument. This property is a separate setting
        /// held on the analyzer.
        /// </summary>
        IPpcmProgressHandler ProgressHandler { get; set; }
        
    
        /// <summary>
        /// The worse fit comes first. numberOfDataPoints is passed in because IPpcmEquation carries
        /// no count of data points.
        /// </summary>
        bool IsEquationBetterFitSignificant(IPpcmEquation equationWithWorseFit,
            IPpcmEquation equationWithBetterFit, int numberOfDataPoints, double probability);

        /// <summary>
        /// Takes goodness-of-fit values directly, for callers that hold numbers rather than
        /// equations.
        /// </summary>
        bool IsEquationBetterFitSignificant(double goodnessOfFit1, double goodessOfFit2, int numberOfDataPoints,
            double probability);

        int NumberOfDataPoints { get; }
        bool GenerateSingularMatrixErrors { get; set; }

        /// <summary>
        /// Check AnalyzedOk on the result before reading the estimates. Its remarks list overflow,
        /// underflow and a singular XᵀX as causes of failure.
        /// </summary>
        IPpcmLinearRegressionResult LinearRegression(double[] dependantVariableValues,
            IIndependantVariableValues[] independantVariableValues);

        /// <summary>
        /// yValues, xValues and weights are parallel arrays. The result carries only an intercept
        /// and a gradient, so this fits a single x variable.
        /// </summary>
        IPpcmWeightedLinearRegressionResult WeightedLinearRegression(double[] yValues, double[] xValues, double[] weights);

        /// <summary>
        /// The simplified points come back in new out arrays, y before x, matching the order of the
        /// inputs.
        /// </summary>
        void GenerateSimplifictionOfCurve(double[] yValues, double[] xValues, 
            double allowedError, out double[] simplifiedYValues, out double[] simplifiedXValues);
    }
}
