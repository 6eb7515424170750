using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    /// <summary>A banner ad of one placement: loaded (ready), shown at a position and size, hidden.</summary>
    public abstract class BannerAdsCell : AdsCell
    {
        public bool isReady;
        public bool isLoadError;
        public AdsShowStatus status;
        public AdsCellState adsCellState;

        public AdsPlacement placement => AdsPlacement;
        public bool isShowing => adsCellState == AdsCellState.Showing;
        public bool isShowSuccess => status == AdsShowStatus.Success;
        public bool isShowFailed => status == AdsShowStatus.Failed;

        public void Show(BannerPosition position, BannerSize size) => ExecuteShow(position, size);

        public void Hide()
        {
            adsCellState = AdsCellState.Hidden;
            ExecuteHide();
        }

        public void DestroyBecauseError()
        {
            isReady = false;
            isLoadError = true;
            ExecuteDestroy();
        }

        protected abstract void ExecuteShow(BannerPosition position, BannerSize size);
        protected abstract void ExecuteHide();
        protected abstract void ExecuteDestroy();
    }

    public abstract class MRecAdsCell : AdsCell
    {
    }

    public class AdsErrorData
    {
        public string error;
        public float loadTime;
    }

    public abstract partial class NativeAdsCell
    {
        public NativeAdsCellStatus StatusNative { get => AdsStatus; set => AdsStatus = value; }

        public List<AdsErrorData> ListAdsErrorData { get; } = new List<AdsErrorData>();

        /// <summary>Game time of the last load request.</summary>
        public float LoadTime { get; private set; }

        protected NativeAdsManager adsManager => AdsManager.Native;

        /// <summary>Runs the network's action; if it throws, the error is logged and, unless rethrown, the ad counts as failed to load.</summary>
        private void Invoke(Action action, bool rethrow)
        {
            try
            {
                action();
            }
            catch (Exception e) when (!rethrow)
            {
                Debug.LogException(e);
                SetAdsLoadFailed(null, e.Message);
            }
        }

        private void OnLoad() => LoadTime = Time.time;

        /// <summary>A native ad shows once: it must load again.</summary>
        private void OnShow() => AdsStatus = new NativeAdsCellStatus(false);

        private void OnDestroy() => AdsStatus = new NativeAdsCellStatus(false);
    }
}
