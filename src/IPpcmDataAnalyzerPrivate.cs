using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    using Statistics;
    using NonLinearRegressionAnalyzer;
    using PpcmConsumer;

    /// <summary>
    /// Represents the key block of subfunctionality within the Ppcm.
    /// </summary>
    public interface IPpcmDataAnalyzerBase
    {

    }


    /// <summary>
    /// The events and the Ppcm accessor exist only here. This interface is internal and
    /// ComVisible(false), so COM clients cannot subscribe to these events. IPpcmDataAnalyzerBase is
    /// already inherited through IPpcmDataAnalyzer, so listing it again has no effect.
    /// </summary>
    [ComVisible(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("AAF289CA-E5DC-466e-9DD3-F554FA8C6D5B")]
    internal interface IPpcmDataAnalyzerPrivate : IPpcmDataAnalyzer, IPpcmDataAnalyzerBase
    {
        /// <summary>
        /// Only code in this assembly can reach this accessor.
        /// </summary>
        IPpcm Ppcm { get; }

        /// <summary>
        /// Represents a callback that will be invoked when the equations are created.
        /// </summary>
        event AnalyzeDataEquationsCreated OnEquationsCreated;

        /// <summary>
        /// Represents a callback that will be invoked when the correlation is calculated.
        /// </summary>
        /// <BookLink>true</BookLink>
        event AnalyzeDataCorrelationCalculated OnCorrelationCalculated;

        ///<summary>
        ///Represents a callback that will be invoked when just prior to the NLR process being executed. This is not 
        ///intended for general usage. This is provided for the purposes of logging the data prior to the NLR process   
        ///being executed so that the steps of the process can be replicated or analyzed. The contents of the 
        ///passed in arguments are defined by the implementation and are not intended for general usage.
        ///</summary>
        event AnalyzeDataBeforeNlrExecute BeforeNlrExecute;
    }
}
