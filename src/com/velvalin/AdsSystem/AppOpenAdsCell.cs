using VelvaLin.RxSystem;

namespace VelvaLin.AdsSystem
{
    public abstract class AppOpenAdsCell : AdsCell
    {
        public AppOpenAdsCellStatus AdsStatus { get; private set; }
        
        protected abstract void ExecuteLoad();

        protected abstract void ExecuteShow();

        protected abstract void ExecuteDestroy();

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

        public void Load()
        {
        }

        public void Show()
        {
        }

        public void Destroy()
        {
        }
    }
}
