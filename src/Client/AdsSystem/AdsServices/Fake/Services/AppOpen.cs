using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.AdsSystem.AdsAgents.Fake;
using VelvaLin.AdsSystem.AdsAgents.Fake.Analytics;
using VelvaLin.AdsSystem.AdsServices.Fake.UIs;
using VelvaLin.FsmSystem.Structs;

namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    [Serializable]
    public class FakeAppOpenAdsService : AppOpenAdsService
    {
        [SerializeField]
        private List<AdsPlacement> listAppOpenPlacement;

        private FakeAdsService CastedAdsService => this.AdsServiceProvider as FakeAdsService;

        public override List<AdsPlacement> GetListPlacement()
        {
            if ( this.listAppOpenPlacement != null )
            {
                return this.listAppOpenPlacement;
            }

            return null;
        }

        public override bool AddPlacement(string placementName, string placementKey)
        {
            AdsPlacement appOpenPlacement = new AdsPlacement(placementName, placementKey);
            this.listAppOpenPlacement ??= new List<AdsPlacement>();
            this.listAppOpenPlacement.Add(appOpenPlacement);
            return true;
        }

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

        public override bool IsReady(string placementName) => false;

        public override void Load(string placementName) { }

        public override WaitToken<ShowAppOpenResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            if ( this.IsReady(placementName) == false )
            {
                FakeAnalyticsAgent.NotReady();

                return this.WaitForPendingToken(ShowAppOpenResult.NotReady);
            }

            FakeAdsService service = this.CastedAdsService;
            FakeAdsAppOpenUI appOpenUI = service.FakeAdsAppOpenUI;
            appOpenUI.Show();

            WaitToken<ShowAppOpenResult> waitToken = new WaitToken<ShowAppOpenResult>();
            CoroutineHandler.Instance.DelayExecute(this.CastedAdsService.delayShowAds, () =>
            {
                ShowAppOpenResult showResult = default;
                appOpenUI.ContinueGame
                         .Clear()
                         .Bind(() =>
                         {
                             showResult.result = ShowAdsResult.Success;
                             appOpenUI.Hide();
                             FakeAnalyticsAgent.OnClosed();

                             waitToken.SetResult(showResult);
                         });

                FakeAnalyticsAgent.OnImpression();

            }).WrapErrors();

            return waitToken;
        }
    }
}
