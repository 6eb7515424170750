/*
 * Typed event payloads, one empty subclass of AdsEventDataBase per ad format and step (loaded,
 * load failed, displayed, display failed, closed, earned reward). Each carries only the base's
 * service id, placement name and parameters, so the type alone tells a listener which step
 * happened.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAppOpenLoadedData : AdsEventDataBase { }
    public class OnAppOpenLoadFailedData : AdsEventDataBase { }
    public class OnAppOpenDisplayedData : AdsEventDataBase { }
    public class OnAppOpenDisplayFailedData : AdsEventDataBase { }
    public class OnAppOpenClosedData : AdsEventDataBase { }
    public class OnBannerLoadedData : AdsEventDataBase { }
    public class OnBannerLoadFailedData : AdsEventDataBase { }
    public class OnBannerDisplayedData : AdsEventDataBase { }
    public class OnBannerClosedData : AdsEventDataBase { }
    /// <summary>
    /// AdsManager.NotifyLoaded and TrackInterstitial build these interstitial types through its
    /// Data helper.
    /// </summary>
    public class OnInterstitialLoadedData : AdsEventDataBase { }
    public class OnInterstitialLoadFailedData : AdsEventDataBase { }
    public class OnInterstitialDisplayedData : AdsEventDataBase { }
    public class OnInterstitialDisplayFailedData : AdsEventDataBase { }
    public class OnInterstitialClosedData : AdsEventDataBase { }
    public class OnMRecLoadedData : AdsEventDataBase { }
    public class OnMRecLoadFailedData : AdsEventDataBase { }
    public class OnMRecDisplayedData : AdsEventDataBase { }
    public class OnMRecClosedData : AdsEventDataBase { }
    /// <summary>
    /// Native ads have only load events here; no displayed or closed type is declared for them.
    /// </summary>
    public class OnNativeLoadedData : AdsEventDataBase { }
    public class OnNativeLoadFailedData : AdsEventDataBase { }
    public class OnRewardedLoadedData : AdsEventDataBase { }
    public class OnRewardedLoadFailedData : AdsEventDataBase { }
    public class OnRewardedDisplayedData : AdsEventDataBase { }
    public class OnRewardedDisplayFailedData : AdsEventDataBase { }
    public class OnRewardedClosedData : AdsEventDataBase { }
    public class OnEarnedRewardData : AdsEventDataBase { }
}
