using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public abstract class RewardedAdsCell : AdsCell
    {
        public RewardedAdsCellStatus AdsStatus { get; private set; }

        private float timeStartShow;

        private bool isEarnedRewarded;

        protected void SetAdsLoaded()
        {
        }
        protected void SetAdsLoadFailed(int? errorCode, string errorMessage)
        {
        }

        protected void NotifyAdsDisplayed()
        {
        }
        
        protected void SetAdsDisplayFailed(int? errorCode, string errorMessage)
        {
        }

        protected void SetAdsClosed()
        {
        }

        protected void SetEarnedReward()
        {
        }

        private void EmitEvent_OnEarnedReward()
        {
        }

        private void EmitEvent_OnClosed()
        {
        }
        
        public void Load()
        {
        }

        public void Show()
        {
        }
        
        public void Destroy()
        {
        }

        protected abstract void ExecuteLoad();
        protected abstract void ExecuteShow();
        protected abstract void ExecuteDestroy();
    }
}
