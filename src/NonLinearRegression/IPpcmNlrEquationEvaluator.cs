namespace LorleFen.Ppcm.NonLinearRegression
{
    /// <summary>
    /// Gives the non-linear regression the points of the equation being fitted.
    /// </summary>
    internal interface IPpcmNlrEquationEvaluator
    {
        /// <summary>
        /// Calculates the value of the equation at x for the given coefficient values, and its
        /// partial derivative with respect to each coefficient.
        /// </summary>
        void CalculatePoint(double x, double[] coefficientValues, out double y, ref double[] yFirstDerivitive);
    }
}
