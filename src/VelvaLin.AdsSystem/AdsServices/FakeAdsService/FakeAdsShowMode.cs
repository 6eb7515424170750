/*
 * Lists two show modes: Normal and Silent.
 */
namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    public enum FakeAdsShowMode
    {
        Normal,
        Silent
    }
}
