/*
 * Declares an internal, COM-hidden source of multivariate data: y values with a two-dimensional
 * block of x values read by range, and correlation constraints looked up by index.
 */
namespace LorleFen.Ppcm
{
    using System.Runtime.InteropServices;

    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(false)]
    [Guid("32B2BE32-9D22-4304-B5F7-C1FFEC88CF63")]
    internal interface IPpcmMultivariateDataValues
    {
        int Count { get; }
        void GetValues(int startIndex, int count, out double[] yValues, out double[,] xValues);
        int XDimensions { get; }
        PpcmCorrelationConstraint GetCorrelationConstraint(int index);
    }
}
