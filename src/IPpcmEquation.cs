using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Represents a general equation.
    /// </summary>
    /// <BookTitle>Process Performance Componentizer</BookTitle>
    /// <Assembly>PpcmCOM.dll</Assembly>
    /// <Namespace>LorleFen.Ppcm</Namespace>
    /// <QualityBand>Preview</QualityBand>
    [Guid("B4F75996-1504-4ac6-92AE-6159C397D9D7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPpcmEquation 
    {
        /// <summary>
        /// Indicates if the equation can model the eqaution being analyzed.
        /// </summary>
        /// <remarks>
        /// This is a helper variable used by an analysis algorithm to determine if an equation can or cannot model
        /// the equation being analyzed.
        /// </remarks>
        bool CanModelData { get; set; }

        /// <summary>
        /// Gets and sets the goodness of fit of the equation.
        /// </summary>
        double GoodnessOfFit { get; set; }

        
        /// <summary>
        /// This is writable like CanModelData and GoodnessOfFit, so analysis results can be
        /// recorded on the equation object itself. The interface is IUnknown-based, so its vtable
        /// follows declaration order. Inserting members above this one, or reordering
        /// CoefficientCount, GetCoefficient, CalculateY and CalculateX below it, breaks COM clients
        /// compiled against the current layout. The two CalculateY overloads are exported under
        /// decorated names, so their relative order also fixes which name each one gets.
        /// </summary>
        string DataFitError { get; set; }
        
        /// <summary>
        /// Gets the number of coefficients in the equations.
        /// </summary>
        /// <BookLink>true</BookLink>
        int CoefficientCount { get; }
        
        /// <summary>
        /// Gets a coefficient.
        /// </summary>
        /// <param name="index">
        /// The index of the coefficient. Ordinal based.
        /// </param>
        /// <returns>
        /// The <see cref="IPpcmEquationCoefficient"/>.
        /// </returns>
        /// <BookLink>true</BookLink>
        IPpcmEquationCoefficient GetCoefficient(int index);

        /// <summary>
        /// Calculates the value of y for x.
        /// </summary>
        /// <param name="x">
        /// The value of x.
        /// </param>
        /// <BookLink>true</BookLink>
        double CalculateY(double x);

        /// <summary>
        /// Calculates the value of an array for y of x.
        /// </summary>
        /// <param name="x">
        /// The input array.
        /// </param>
        /// <returns>
        /// An array of the same length as the input array x.
        /// </returns>
        /// <BookLink>true</BookLink>
        double[] CalculateY(double []x);
        
        /// <summary>
        /// Calculates the array of x's for the given value of y.
        /// </summary>
        /// <param name="y">
        /// The value of y.
        /// </param>
        /// <returns>
        /// The corresponding array of x's.
        /// </returns>
        /// <BookLink>true</BookLink>
        double[]  CalculateX(double y);
        
        /// <summary>
        /// Returns a formated string representing the equation.
        /// </summary>
        /// <param name="decimalPrecision">
        /// The decimal precision.
        /// </param>
        /// <returns>
        /// The formated string.
        /// </returns>
        /// <BookLink>true</BookLink>
        string ToString(int decimalPrecision);

        /// <summary>
        /// Gets the internal name.
        /// </summary>
        string InternalName { get; }

        /// <summary>
        /// Gets the equation shape.
        /// </summary>
        PpcmAnalysisEquationShape GetEquationShape();
        
        /// <summary>
        /// Indicates if the equation is linear or not.
        /// </summary>
        /// <BookLink>true</BookLink>
        bool IsLinear();

        /// <summary>
        /// Indicates if the equation is exponential or not.
        /// </summary>
        /// <BookLink>true</BookLink>
        bool IsExponential();

        /// <summary>
        /// Indicates if the equation is logarithmic or not.
        /// </summary>
        /// <BookLink>true</BookLink>
        bool IsLogarithmic();
        
    }
}
