using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Describes the shape of an equation based on underlying analysis.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("7D4E5A62-83E3-43fd-B8FD-D091C25DB274")]
    [ComVisible(true)]
    public enum PpcmAnalysisEquationShape
    {
        /// <summary>
        /// Shape of equation is unknown.
        /// </summary>
        /// <BookLink>true</BookLink>
        Unknown = 1,

        /// <summary>
        /// The equation indicates that the slope is increasing at an increasing rate.
        /// </summary>
        IncreasingAtAnIncreasingRate = 2,

        /// <summary>
        /// The equation indicates that the slope is increasing at a constant rate.
        /// </summary>
        IncreasingAtAConstantRate = 3,

        /// <summary>
        /// The equation indicates that the slope is increasing at a decreasing rate.
        /// </summary>
        IncreasingAtADecreasingRate = 4,

        /// <summary>
        /// The equation indicates that the slope is decreasing at a an increasing rate.
        /// </summary>
        DecreasingAtAnIncreasingRate = 5,

        /// <summary>
        /// The equation indicates that the slope is decreasing at a constant rate.
        /// </summary>
        DecreasingAtAConstantRate = 6,

        /// <summary>
        /// The equation indicates that the slope is decreasing at a decreasing rate.
        /// </summary>
        DecreasingAtADecreasingRate = 7,
    }

    /// <summary>
    /// Describs the types of equation types to look for when performing analysis of the data.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("9DCDA6E5-E0EF-48a6-B469-C1799772BEC6")]
    [System.Flags]
    [ComVisible(true)]
    public enum PpcmAnalyzeEquationTypes
    {
        /// <summary>
        /// There are no equation types being analyzed.
        /// </summary>
        /// <BookLink>true</BookLink>
        None = 0x00,

        /// <summary>
        /// The equation can be modelled using a linear equation.
        /// </summary>
        Linear = 0x01,
        
        /// <summary>
        /// The equation can be modelled using an exponential equation.
        /// </summary>
        Exponential = 0x02,
        
        /// <summary>
        /// The equation can be modelled using a logarithmic equation.
        /// </summary>
        /// <BookLink>true</BookLink>
        Logarithmic = 0x04,

        /// <summary>
        /// The equation can be modelled using any shape: Linear, Exponential or Logarithmic.
        /// </summary>
        /// <BookLink>true</BookLink>
        All = 0xffff
    }

    /// <summary>
    /// Used to represent an value for an correlation constraint.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    /// <BookLink>true</BookLink>
    [Guid("3404F012-A517-4da1-A16F-1C66593A7A8F")]
    [ComVisible(true)]
    public enum PpcmCorrelationConstraint
    {
        /// <summary>
        /// No constraint is defined.
        /// </summary>
        /// <BookLink>true</BookLink>
        Unknown = 0,

        /// <summary>
        /// There must be a positive correlation.
        /// </summary>
        /// <BookLink>true</BookLink>
        Positive = 1,

        /// <summary>
        /// There must be a negative correlation.
        /// </summary>
        /// <BookLink>true</BookLink>
        Negative = 2
    }
}
