using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Represents the result of a linear regression.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("4621F41E-1D25-4fe0-B09D-F06F99B0545E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmLinearRegressionResult
    {
        /// <summary>
        /// Indicates if the type of regression analyzed OK.
        /// </summary>
        /// <remarks>
        /// Possible reasons for the regression not analyzing OK include the following:
        /// <para>
        /// 1. The data provided for the independent or dependent variables result in a problem during the calculation 
        /// of the SSE (Error Sum of Squares) or TSS (Total Sum of Squares). Floating point exceptions such as overflows 
        /// and underflows are the most common causes for this.
        /// </para>
        /// <para>
        /// 2. The variance-covariance matrix is calculated as the inverse of X<super>T</super>X. If the determinant of 
        /// X<super>T</super>X is zero, then it is singular and there are infinite model of the data. Normally this is 
        /// caused by bad data and may be caused by the XTranslate being to large or to small.
        /// </para>
        /// </remarks>
        bool AnalyzedOk { get; }

        /// <summary>
        /// Gets the error message if there was a analysis problem.
        /// </summary>
        string ErrorMessage { get; }
        
        /// <summary>
        /// Gets the intercept estimate.
        /// </summary>
        double Intercept { get; }

        /// <summary>
        /// Gets the standard error of the intercept estimate.
        /// </summary>
        double InterceptStandardError { get; }
    
        /// <summary> 
        /// Gets the number of parameters.
        /// </summary>
        int ParameterCount();
        
        /// <summary>
        /// Gets a parameter estimate.
        /// </summary>
        /// <param name="index">
        /// Specifies the parameter to retrieve.
        /// </param>
        /// <returns>
        /// The value of the parameter estimate.
        /// </returns>
        /// <BookLink>true</BookLink>
        double GetParameterEstimate(int index);

        /// <summary>
        /// Gets the standard error for a parameter.
        /// </summary>
        /// <param name="index">
        /// Specifies the parameter to retrieve.
        /// </param>
        /// <returns>
        /// The value of the standard error for the parameter.
        /// </returns>
        /// <BookLink>true</BookLink>
        double GetParameterEstimateStandardError(int index);
    }

    /// <summary>
    /// AnalyzedOk and ErrorMessage are redeclared here with setters only, which hides the inherited
    /// getters. Through a reference of this type they can only be assigned, so read them through
    /// IPpcmLinearRegressionResult instead. Without the new modifier the compiler warns about this
    /// hiding. The interface is internal and has no COM attributes, so only code in this assembly
    /// can fill a result, and COM callers see a read-only object. Initialize takes the intercept
    /// and its standard error separately from the parameter arrays.
    /// </summary>
    internal interface IPpcmLinearRegressionResultPrivate : IPpcmLinearRegressionResult
    {
        /// <summary>
        /// Sets whether the regression analyzed OK.
        /// </summary>
        bool AnalyzedOk { set; }

        /// <summary>
        /// Sets the error message if there was a analysis problem.
        /// </summary>
        string ErrorMessage { set; }

        /// <summary>
        /// Initializes the result with the estimates of the regression.
        /// </summary>
        /// <param name="intercept">
        /// The intercept estimate.
        /// </param>
        /// <param name="interceptStandardError">
        /// The standard error of the intercept estimate.
        /// </param>
        /// <param name="parameterEstimates">
        /// The parameter estimates.
        /// </param>
        /// <param name="parameterEstimatesStandardError">
        /// The standard errors of the parameter estimates.
        /// </param>
        void Initialize(double intercept, double interceptStandardError, double[] parameterEstimates,
            double[] parameterEstimatesStandardError);
    }
}
