/*
 * Picks and shows app-open ads across the list of services held by adsSelector. Show first checks
 * every AdsCondition, then asks the selector for a ready ad and hands the chosen service's token
 * back to the caller. Around that call it keeps IsShowing and real-time stamps of the start, the
 * end and the last successful end, which other code can read. The shorter Show overloads all
 * funnel into the placement-plus-parameters one, filling in AdsPlacement.defaultName or
 * Utils.MakeParameter.
 */
using System;
using System.Collections.Generic;
using VelvaLin.FsmSystem;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    [Serializable]
    public class AppOpenAdsManager : SubAdsManager
    {
        public AdsSelector adsSelector;
        public bool IsShowing { get; protected set; }
        
        public List<AdsCondition> listCondition;

        public readonly AppOpenPhaseEvents PhaseEvents = new AppOpenPhaseEvents();
        public readonly AppOpenEvents Events = new AppOpenEvents();

        public float LastRealTimeStartShow { get; private set; }
        public float LastRealTimeEndShow { get; private set; }
        public float LastRealTimeEndShowSuccess { get; private set; }

        public override void LoadAllPlacementNotReady()
        {
            adsSelector.listService.ForEach(service => service.LoadAllPlacementNotReady());
        }

        public bool IsEnoughConditionShow()
        {
            // A null list and an empty list both allow showing.
            return listCondition == null || listCondition.TrueForAll(condition => condition.CanShow());
        }

        protected AdsReadyData SelectAdsReadyOrLoadIfNot(string placementName)
        {
            return adsSelector.SelectAdsReadyOrLoadIfNot(placementName);
        }

        public WaitToken<ShowAppOpenResult> Show(
            string placementName, Dictionary<object, object> parameters)
        {
            // Unmet conditions return a token already holding a failed result, without touching
            // the selector, IsShowing or the timestamps.
            if (IsEnoughConditionShow() == false)
                return new WaitToken<ShowAppOpenResult>(new ShowAppOpenResult { cause = ShowAdsFailedCause.CannotSatisfyEnoughCondition });

            var adsReadyData = SelectAdsReadyOrLoadIfNot(placementName);
            // A null selection returns a token that already holds NotReady.
            if (adsReadyData == null)
                return new WaitToken<ShowAppOpenResult>(ShowAppOpenResult.NotReady);

            IsShowing = true;
            LastRealTimeStartShow = Time.realtimeSinceStartup;
            // The cast assumes the selected service is an AppOpenAdsService; any other type throws
            // InvalidCastException.
            var waitToken = ((AppOpenAdsService)adsReadyData.service).Show(adsReadyData.id, parameters);
            waitToken.Done(result =>
            {
                // Whatever result the token delivers, IsShowing clears and the end time is
                // stamped; only Success also updates LastRealTimeEndShowSuccess.
                IsShowing = false;
                LastRealTimeEndShow = Time.realtimeSinceStartup;
                if (result.result == ShowAdsResult.Success)
                    LastRealTimeEndShowSuccess = LastRealTimeEndShow;
            });
            return waitToken;
        }

        public bool IsReady(string placementName)
        {
            return adsSelector.listService.Exists(service => service.HasPlacement(placementName) && service.IsReady(placementName));
        }

        public bool IsAnyReady()
        {
            return adsSelector.listService.Exists(service => ((AppOpenAdsService)service).IsAnyReady());
        }

        public void Load(string placementName)
        {
            // If several services hold the placement, the last one in the list loads it; if none
            // does, nothing happens.
            adsSelector.listService.FindLast(service => service.HasPlacement(placementName))?.Load(placementName);
        }

        public WaitToken<ShowAppOpenResult> Show(string placementName, string where, string reason)
        {
            return Show(placementName, Utils.MakeParameter(where, reason));
        }

        public WaitToken<ShowAppOpenResult> Show(string placementName)
        {
            return Show(placementName, (Dictionary<object, object>) null);
        }

        public WaitToken<ShowAppOpenResult> Show(Dictionary<object, object> parameters)
        {
            return Show(AdsPlacement.defaultName, parameters);
        }

        public WaitToken<ShowAppOpenResult> Show(string where, string reason)
        {
            return Show(Utils.MakeParameter(where, reason));
        }

        public WaitToken<ShowAppOpenResult> Show()
        {
            return Show(AdsPlacement.defaultName, (Dictionary<object, object>) null);
        }
    }
}
