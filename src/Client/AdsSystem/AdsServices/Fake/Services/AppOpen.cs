/*
 * Runs a simulated app-open ad: it keeps a serialized list of placements, reports readiness and
 * loading through the shared FakeAdsService, and shows the ad either silently or through an
 * on-screen fake UI. Show first checks readiness, then calls Consume for the placement, then
 * either returns success at once (silent mode) or opens the UI. After delayShowAds it wires the
 * UI's success and failed callbacks, which close the UI and complete the token returned to the
 * caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.AdsSystem.AdsAgents.Fake;
using VelvaLin.AdsSystem.AdsAgents.Fake.Analytics;

namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    [Serializable]
    public class FakeAppOpenAdsService : AppOpenAdsService
    {
        [SerializeField]
        private List<AdsPlacement> listAppOpenPlacement;

        /// <summary>
        /// Every readiness, load and show call goes through this cast, so the provider is expected
        /// to be a FakeAdsService.
        /// </summary>
        private FakeAdsService CastedAdsService => this.AdsServiceProvider as FakeAdsService;

        /// <summary>
        /// Returns the stored list itself, not a copy, so callers that change it change this
        /// service's placements; it is null until a placement is added.
        /// </summary>
        public override List<AdsPlacement> GetListPlacement()
        {
            if ( this.listAppOpenPlacement != null )
            {
                return this.listAppOpenPlacement;
            }

            return null;
        }

        /// <summary>
        /// Duplicates are not checked: adding the same name twice gives two entries, and
        /// RemovePlacement then removes both.
        /// </summary>
        public override bool AddPlacement(string placementName, string placementKey)
        {
            this.listAppOpenPlacement ??= new List<AdsPlacement>();
            this.listAppOpenPlacement.Add(new AdsPlacement(placementName, placementKey));
            return true;
        }

        /// <summary>
        /// Returns false only when there is nothing to remove; a name that matches no entry still
        /// returns true.
        /// </summary>
        public override bool RemovePlacement(string placementName)
        {
            if ( this.listAppOpenPlacement == null || this.listAppOpenPlacement.Count == 0 )
            {
                return false;
            }

            this.listAppOpenPlacement.RemoveAll(p => p.placementName == placementName);
            return true;
        }

        public override void ClearListPlacement()
        {
            if ( this.listAppOpenPlacement == null || this.listAppOpenPlacement.Count == 0 )
            {
                return;
            }

            this.listAppOpenPlacement.Clear();
        }

        public override bool IsReady(string placementName) => this.CastedAdsService.IsLoaded(this, placementName);

        /// <summary>
        /// The simulated load delay reuses the show delay.
        /// </summary>
        public override void Load(string placementName) => this.CastedAdsService.Load(this, placementName, this.CastedAdsService.delayShowAds);

        public override WaitToken<ShowAppOpenResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            if ( this.IsReady(placementName) == false )
            {
                FakeAnalyticsAgent.NotReady();

                return this.WaitForPendingToken(ShowAppOpenResult.NotReady);
            }

            FakeAdsService service = this.CastedAdsService;
            // The placement is consumed before any UI appears, including in silent mode.
            service.Consume(this, placementName);
            // Silent mode skips the UI, the delay and the impression event entirely.
            if ( service.ShowMode == FakeAdsShowMode.Silent )
            {
                return this.WaitForPendingToken(new ShowAppOpenResult { result = ShowAdsResult.Success });
            }

            FakeAdsAppOpenUI appOpenUI = service.FakeAdsAppOpenUI;
            appOpenUI.Open();

            WaitToken<ShowAppOpenResult> waitToken = new WaitToken<ShowAppOpenResult>();
            // The result callbacks are attached and the impression is logged only once the delay
            // has elapsed.
            CoroutineHandler.Instance.DelayExecute(this.CastedAdsService.delayShowAds, () =>
            {
                // A failed close hands back this struct untouched, so its result keeps the default
                // enum value rather than Success.
                ShowAppOpenResult showResult = default;
                appOpenUI.success = () =>
                         {
                             showResult.result = ShowAdsResult.Success;
                             appOpenUI.Close();
                             FakeAnalyticsAgent.OnClosed();

                             waitToken.SetResult(showResult);
                         };
                appOpenUI.failed = () =>
                         {
                             appOpenUI.Close();
                             waitToken.SetResult(showResult);
                         };

                FakeAnalyticsAgent.OnImpression();

            }).WrapErrors();

            // The token goes back at once and is completed later by one of the UI callbacks.
            return waitToken;
        }
    }
}
