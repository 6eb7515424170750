/*
 * Wraps a single success flag given to the constructor.
 */
namespace VelvaLin.AdsSystem
{
    public class ShowNativeResult
    {
        public bool isSuccess;

        public ShowNativeResult(bool isSuccess)
        {
            this.isSuccess = isSuccess;
        }
    }
}
