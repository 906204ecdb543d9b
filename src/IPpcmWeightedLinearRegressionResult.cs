namespace LorleFen.Ppcm
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// This is declared ahead of the public interface it extends, which C# allows within a file.
    /// Every member here is a setter that hides the getter of the same name on
    /// IPpcmWeightedLinearRegressionResult. A reference of this type can therefore write
    /// AnalyzedOk, ErrorMessage, Intercept and Gradient but not read them, so cast to the public
    /// interface to read. The interface is internal and has no COM attributes, which keeps the
    /// result read-only for COM clients.
    /// </summary>
    internal interface IPpcmWeightedLinearRegressionResultPrivate : IPpcmWeightedLinearRegressionResult 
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
        /// <BookLink>true</BookLink>
        bool AnalyzedOk { set; }

        /// <summary>
        /// Gets the error message if there was a analysis problem.
        /// </summary>
        /// <BookLink>true</BookLink>
        string ErrorMessage { set; }
        
        /// <summary>
        /// Sets the intercept estimate.
        /// </summary>
        /// <BookLink>true</BookLink>
        double Intercept { set; }


        /// <summary>
        /// Gets the gradient.
        /// </summary>
        /// <BookLink>true</BookLink>
        double Gradient { set; }

    }
    
    /// <summary>
    /// Represents the result of a weighted linear regression.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("05E668F7-2012-4e35-89F4-5BC6C3FE20A6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmWeightedLinearRegressionResult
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
        /// <BookLink>true</BookLink>
        bool AnalyzedOk { get; }

        /// <summary>
        /// Gets the error message if there was a analysis problem.
        /// </summary>
        /// <BookLink>true</BookLink>
        string ErrorMessage { get; }
        
        /// <summary>
        /// Gets the intercept estimate.
        /// </summary>
        /// <BookLink>true</BookLink>
        double Intercept { get; }

        /// <summary>
        /// Gets the gradient.
        /// </summary>
        /// <BookLink>true</BookLink>
        /// <QualityBand>Preview</QualityBand>
        double Gradient { get; }
        
    }
}
