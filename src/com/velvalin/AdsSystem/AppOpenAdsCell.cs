/*
 * Tracks one app-open ad through load, show and destroy, keeping AdsStatus current. The public
 * Load, Show and Destroy methods call the subclass's Execute hooks. Subclasses report outcomes
 * through the protected Set and Notify methods, each of which sets the status and then sends the
 * matching event on AdsManager.AppOpen.Events.
 */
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
            // The status changes before the event is sent, so listeners that read AdsStatus see
            // the new state.
            AdsStatus = AppOpenAdsCellStatus.WaitToShow;
            AdsManager.AppOpen.Events.OnLoaded.Send(EventData<OnAppOpenLoadedData>());
        }

        protected void SetAdsLoadFailed(int? errorCode, string errorMessage)
        {
            AdsStatus = AppOpenAdsCellStatus.Failed;
            AdsManager.AppOpen.Events.OnLoadFailed.Send(EventData<OnAppOpenLoadFailedData>());
        }

        protected void NotifyAdsDisplayed()
        {
            AdsStatus = AppOpenAdsCellStatus.Showing;
            AdsManager.AppOpen.Events.OnDisplayed.Send(EventData<OnAppOpenDisplayedData>());
        }

        protected void SetAdsDisplayFailed(int? errorCode, string errorMessage)
        {
            AdsStatus = AppOpenAdsCellStatus.Failed;
            AdsManager.AppOpen.Events.OnDisplayFailed.Send(EventData<OnAppOpenDisplayFailedData>());
        }

        protected void SetAdsClosed()
        {
            // Closing the ad counts as a successful show.
            AdsStatus = AppOpenAdsCellStatus.ShowSuccess;
            AdsManager.AppOpen.Events.OnClosed.Send(EventData<OnAppOpenClosedData>());
        }

        public void Load()
        {
            // Loading is set before ExecuteLoad, so a hook that reports synchronously overwrites
            // it with its own result.
            AdsStatus = AppOpenAdsCellStatus.Loading;
            ExecuteLoad();
        }

        public void Show()
        {
            ExecuteShow();
        }

        public void Destroy()
        {
            ExecuteDestroy();
            // The status is reset after teardown so the cell can be loaded again.
            AdsStatus = AppOpenAdsCellStatus.WaitToLoad;
        }
    }
}
