/*
 * Interstitial sub-manager. Show checks every condition, asks the selector for a ready service and
 * placement (which starts a load when none is ready), starts the service's show, hands the token
 * to AdsManager tracking, and clears IsShowing when the token completes. The readiness queries
 * scan every selector service, and the string overload folds where and reason into the show's
 * parameters.
 */
using System;
using System.Collections.Generic;

namespace VelvaLin.AdsSystem
{
    /// <summary>Shows an interstitial when every condition holds and a service has one ready; the token completes when it closes.</summary>
    [Serializable]
    public class InterstitialAdsManager : SubAdsManager
    {
        public AdsSelector adsSelector;
        public List<AdsCondition> listCondition;

        public bool IsShowing { get; protected set; }

        public override void LoadAllPlacementNotReady()
        {
            adsSelector.listService.ForEach(service => service.LoadAllPlacementNotReady());
        }

        public bool IsDefaultPlacement(string placementName) => adsSelector.listService.Exists(s => s.GetPlacement(placementName)?.IsDefault() == true);

        /// <summary>
        /// A null condition list allows showing, and so does an empty one, because TrueForAll on an
        /// empty list is true.
        /// </summary>
        public bool IsEnoughConditionShow() => listCondition == null || listCondition.TrueForAll(condition => condition.CanShow());

        public bool IsReady(string placementName) => adsSelector.listService.Exists(s => s.HasPlacement(placementName) && s.IsReady(placementName));

        public bool IsAnyReady() => adsSelector.listService.Exists(s => s.GetListPlacement()?.Exists(p => s.IsReady(p.placementName)) == true);

        public WaitToken<ShowInterstitialResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            // Conditions are checked before any service is asked, so a failed check never starts a
            // load.
            if (!IsEnoughConditionShow())
                return new WaitToken<ShowInterstitialResult>(ShowInterstitialResult.NotEnoughCondition);

            // A null result means no service had the placement ready, and the selector has already
            // asked one to load it.
            AdsReadyData adsReadyData = adsSelector.SelectAdsReadyOrLoadIfNot(placementName);
            if (adsReadyData == null)
                return new WaitToken<ShowInterstitialResult>(ShowInterstitialResult.NoAdsServiceReady);

            // IsShowing stays true until the service's token completes, whatever the result.
            IsShowing = true;
            WaitToken<ShowInterstitialResult> waitToken = ((InterstitialAdsService)adsReadyData.service).Show(adsReadyData.id, parameters);
            AdsManager.TrackInterstitial(adsReadyData, waitToken);
            waitToken.Done(result => IsShowing = false);
            return waitToken;
        }

        /// <summary>
        /// Empty or null where and reason values are left out of the parameters.
        /// </summary>
        public WaitToken<ShowInterstitialResult> Show(string placementName = null, string where = null, string reason = null)
        {
            return Show(placementName, Utils.MakeParameter(where, reason));
        }
    }
}
