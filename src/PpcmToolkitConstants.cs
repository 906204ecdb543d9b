/*
 * Holds the marker text that SingularMatrixErrorEncountered looks for, as a substring, in each
 * equation's DataFitError.
 */
namespace LorleFen.Ppcm
{
    public class PpcmToolkitConstants
    {
        public const string SingularMatrixError = "****** SINGULAR MATRIX ERROR ******";
    }
}
