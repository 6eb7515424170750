/*
 * Lists three activity modes: Off, On and OnlyOnEditor.
 */
namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    public enum FakeAdsActiveMode
    {
        Off,
        On,
        OnlyOnEditor
    }
}
