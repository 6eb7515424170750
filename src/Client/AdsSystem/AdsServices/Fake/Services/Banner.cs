/*
 * Simulates a banner ad that can show one placement at a time, with a delay between the request
 * and the banner counting as shown. Show puts up the fake banner UI at once and sets a pending
 * flag. A delayed callback then either records the placement as showing or, if Hide cleared the
 * flag in the meantime, completes with Failed. Hide closes the UI and clears both the pending flag
 * and the showing placement. Unlike the app-open service, showing does not call Consume.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.AdsSystem.AdsAgents.Fake;
using VelvaLin.AdsSystem.AdsAgents.Fake.Analytics;

namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    [Serializable]
    public class FakeBannerAdsService : BannerAdsService
    {
        [SerializeField]
        private List<AdsPlacement> listBannerPlacement;

        /// <summary>
        /// True from the moment Show starts until its delayed callback runs; Hide resets it to
        /// cancel a pending show.
        /// </summary>
        private bool willShow;

        /// <summary>
        /// Holds a single name, so only one banner placement counts as showing; it is null after
        /// Hide.
        /// </summary>
        private string showingPlacementName;

        private FakeAdsService CastedAdsService => this.AdsServiceProvider as FakeAdsService;

        public override List<AdsPlacement> GetListPlacement()
        {
            if ( this.listBannerPlacement != null )
            {
                return this.listBannerPlacement;
            }

            return null;
        }

        public override bool AddPlacement(string placementName, string placementKey)
        {
            this.listBannerPlacement ??= new List<AdsPlacement>();
            this.listBannerPlacement.Add(new AdsPlacement(placementName, placementKey));
            return true;
        }

        public override bool RemovePlacement(string placementName)
        {
            if ( this.listBannerPlacement == null || this.listBannerPlacement.Count == 0 )
            {
                return false;
            }

            this.listBannerPlacement.RemoveAll(p => p.placementName == placementName);
            return true;
        }

        public override void ClearListPlacement()
        {
            if ( this.listBannerPlacement == null || this.listBannerPlacement.Count == 0 )
            {
                return;
            }

            this.listBannerPlacement.Clear();
        }

        public override bool IsReady(string placementName) => this.CastedAdsService.IsLoaded(this, placementName);

        /// <summary>
        /// Loading uses the banner delay, the same delay Show waits.
        /// </summary>
        public override void Load(string placementName) => this.CastedAdsService.Load(this, placementName, this.CastedAdsService.delayShowBanner);

        public override bool IsShowing(string placementName) => this.showingPlacementName == placementName;

        /// <summary>
        /// The pending flag is not tied to a placement, so while any show is pending this is true
        /// for every name.
        /// </summary>
        public override bool IsShowingOrWillShow(string placementName) => this.willShow || this.IsShowing(placementName);

        public override WaitToken<ShowBannerResult> Show(string placementName, BannerPosition position, BannerSize size, Dictionary<object, object> parameters)
        {
            // A second Show during a pending one, for any placement, is refused as NotReady.
            if ( this.willShow )
            {
                return this.WaitForPendingToken(ShowBannerResult.NotReady);
            }

            if ( this.IsReady(placementName) == false )
            {
                FakeAnalyticsAgent.NotReady();

                return this.WaitForPendingToken(ShowBannerResult.NotReady);
            }

            // Repeating Show for the banner already displayed reports Success without touching the
            // UI again.
            if ( this.IsShowing(placementName) )
            {
                return this.WaitForPendingToken(ShowBannerResult.Success);
            }

            this.willShow = true;

            // The UI appears immediately, while the result and the impression wait for the delay.
            this.CastedAdsService.FakeAdsBannerUI.ShowUI(position, size);

            WaitToken<ShowBannerResult> waitToken = new WaitToken<ShowBannerResult>();
            CoroutineHandler.Instance.DelayExecute(this.CastedAdsService.delayShowBanner, () =>
            {
                // For example, Show("A") followed by Hide("A") before the delay ends clears the
                // flag, so this callback completes with Failed and logs no impression.
                if ( this.willShow == false )
                {
                    waitToken.SetResult(ShowBannerResult.Failed);
                    return;
                }

                this.willShow = false;

                // This overwrites any previous showing name, so the newly shown placement replaces
                // the old one.
                this.showingPlacementName = placementName;
                FakeAnalyticsAgent.OnImpression(AdsCache.AdsUnits.BANNER);

                waitToken.SetResult(ShowBannerResult.Success);

            }).WrapErrors();

            return waitToken;
        }

        public override void Hide(string placementName)
        {
            // A pending show cancels even when the given name differs, because the pending flag is
            // not tied to a placement.
            if ( this.IsShowing(placementName) == false && this.willShow == false )
            {
                return;
            }

            this.willShow = false;
            this.CastedAdsService.FakeAdsBannerUI.Close();
            this.showingPlacementName = null;

            FakeAnalyticsAgent.OnClosed(AdsCache.AdsUnits.BANNER);
        }
    }
}
