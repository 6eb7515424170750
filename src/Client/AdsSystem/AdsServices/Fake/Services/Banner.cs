using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.AdsSystem.AdsAgents.Fake;
using VelvaLin.AdsSystem.AdsAgents.Fake.Analytics;
using VelvaLin.AdsSystem.AdsServices.Fake.UIs;

namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    [Serializable]
    public class FakeBannerAdsService : BannerAdsService
    {
        [SerializeField]
        private List<AdsPlacement> listBannerPlacement;

        private bool willShow;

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
            AdsPlacement bannerPlacement = new AdsPlacement(placementName, placementKey);
            this.listBannerPlacement ??= new List<AdsPlacement>();
            this.listBannerPlacement.Add(bannerPlacement);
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

        public override bool IsReady(string placementName) => false;

        public override bool IsShowing(string placementName) => false;

        public override bool IsShowingOrWillShow(string placementName) => false;

        public override WaitToken<ShowBannerResult> Show(string placementName, BannerPosition position, BannerSize size, Dictionary<object, object> parameters)
        {
            if ( this.willShow )
            {
                return this.WaitForPendingToken(ShowBannerResult.NotReady);
            }

            if ( this.IsReady(placementName) == false )
            {
                FakeAnalyticsAgent.NotReady();

                return this.WaitForPendingToken(ShowBannerResult.NotReady);
            }

            if ( this.IsShowing(placementName) )
            {
                return this.WaitForPendingToken(ShowBannerResult.Success);
            }

            this.willShow = true;

            FakeAdsService service = this.CastedAdsService;
            FakeAdsBannerUI bannerUI = service.FakeAdsBannerUI;
            bannerUI.ShowUI(position, size);

            WaitToken<ShowBannerResult> waitToken = new WaitToken<ShowBannerResult>();
            CoroutineHandler.Instance.DelayExecute(this.CastedAdsService.delayShowBanner, () =>
            {
                this.willShow = false;

                ShowBannerResult showResult = default;
                FakeAnalyticsAgent.OnImpression(AdsCache.AdsUnits.BANNER);

                waitToken.SetResult(showResult);

            }).WrapErrors();

            return waitToken;
        }

        public override void Hide(string placementName)
        {
            if ( this.IsShowing(placementName) == false )
            {
                return;
            }

            this.willShow = false;
            FakeAdsService service = this.CastedAdsService;
            FakeAdsBannerUI bannerUI = service.FakeAdsBannerUI;
            bannerUI.HideUI();

            FakeAnalyticsAgent.OnClosed(AdsCache.AdsUnits.BANNER);
        }
    }
}
