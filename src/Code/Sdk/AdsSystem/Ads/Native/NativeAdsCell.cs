/*
 * Tracks one native ad's load state and wraps the load, show and destroy steps that subclasses
 * implement. Subclasses report the outcome through SetAdsLoaded or SetAdsLoadFailed, and the
 * service reads AdsStatus.isLoaded to decide readiness. Show starts capping before ExecuteShow and
 * stamps the manager's last-opened times after it.
 */
using System.Runtime.CompilerServices;

namespace VelvaLin.AdsSystem
{
    public abstract partial class NativeAdsCell : AdsCell
    {
        public NativeAdsCellStatus AdsStatus { get; private set; }

        protected void SetAdsLoaded()
        {
            // AdsStatus and StatusNative always receive the same value, so both stay in step.
            AdsStatus = new NativeAdsCellStatus(true);

            StatusNative = new NativeAdsCellStatus(true);

            // A success clears the recorded failures, so the error history only covers failures
            // since the last successful load.
            ListAdsErrorData.Clear();
        }

        protected void SetAdsLoadFailed(int? errorCode, string errorMessage)
        {
            AdsStatus = new NativeAdsCellStatus(false, errorCode, errorMessage);

            StatusNative = new NativeAdsCellStatus(false, errorCode, errorMessage);

            AdsErrorData adsErrorData = new AdsErrorData
            {
                error = errorMessage,
                loadTime = LoadTime,
            };

            // Each failure adds one entry stamped with LoadTime.
            ListAdsErrorData.Add(adsErrorData);
        }

        public void Load()
        {
            if(adsManager != null)
            {
                // The request is recorded on the manager before the load starts, when a manager is
                // attached.
                adsManager.SetFlagNumberRequestAdsOnDay();
            }

            Invoke(ExecuteLoad, false);

            OnLoad();
        }

        public void Show(NativeLayout layout)
        {
            if(adsManager != null)
            {
                // Capping starts before the ad is shown, so the next show is blocked from this
                // moment on.
                if(adsManager.GetIsUseCapping())
                {
                    adsManager.StartCapping();
                }
            }

            ExecuteShow(layout);

            if(adsManager != null)
            {
                adsManager.LastTimeOpennedAds = UnityEngine.Time.time;
                adsManager.LastTimeOpennedAdsUnbiased = UniTime.UtcNowUnix;
            }

            OnShow();
        }

        public void Destroy()
        {
            Invoke(ExecuteDestroy, false);

            OnDestroy();
        }

        protected abstract void ExecuteLoad();

        protected abstract void ExecuteShow(NativeLayout layout);

        protected abstract void ExecuteDestroy();
    }
}
