/*
 * Decides whether a native ad may be shown and, if so, picks a ready placement and asks the
 * service to show it. Show first checks serviceIsReady and IsEnoughConditionShow. Then
 * SelectAdsReadyOrLoadIfNot collects ready placements, starts loads for the rest, and lets
 * adsSelector choose one. Before showing, it sets the next-request wait time and raises the
 * before-show events. When the service's token finishes, a non-null result goes to
 * OnAfterShowNative and a null one raises the failed-show events. The other Show overloads only
 * build parameters, and some of them default the placement to AdsDefine.AllPlacementName.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    [System.Serializable]
    public partial class NativeAdsManager : SubAdsManager
    {
        public AdsSelector adsSelector;

        public List<AdsCondition> listCondition;

        public readonly NativePhaseEvents PhaseEvents = new NativePhaseEvents();

        public readonly NativeEvents Events = new NativeEvents();

        public override void LoadAllPlacementNotReady()
        {
            if(serviceIsReady)
                AdsService.LoadAllPlacementNotReady();
        }

        /// <summary>
        /// Checks run in order and the first one that fails returns false with a warning. The
        /// daily-request, capping and wait-time rejections push CanShowAgainTime to at least now
        /// plus NumberOfSecondsWaitingForEachRequest, and Mathf.Max keeps it from moving earlier.
        /// For example, with CanShowAgainTime 1000, now 990 and a wait of 30, it becomes 1020.
        /// </summary>
        public bool IsEnoughConditionShow()
        {
            if(CanShowAds == false)
            {
                AdsDebug.LogWarning($"[{Key}] - Can't show NativeAds - Reason: User can't get reward");

                return false;
            }

            if(FlagNumberRequestAdsOnDay >= MinNumberRequestAdsOnDay)
            {
                AdsDebug.LogWarning($"[{Key}] - Can't show NativeAds - Reason: Request ads enough for all day. Skip this ad");

                CanShowAgainTime = Mathf.Max(CanShowAgainTime, UniTime.UtcNowUnix + NumberOfSecondsWaitingForEachRequest);

                return false;
            }

            if(IsCapping)
            {
                // The remaining capping time is only used in the log message.
                var timeRemainCappingShowAds = TimeCappingShowAds - UniTime.UtcNowUnix;

                AdsDebug.LogWarning($"[{Key}] - Can't show NativeAds - Reason: Time between two ads is not enough - TimeCappingShowAds: {TimeCappingShowAds} - UniTime.UtcNowUnix: {UniTime.UtcNowUnix} - CurrentValue: {timeRemainCappingShowAds} s < TimeCappingShowAds: {CappingShowAds} s");

                CanShowAgainTime = Mathf.Max(CanShowAgainTime, UniTime.UtcNowUnix + NumberOfSecondsWaitingForEachRequest);

                return false;
            }

            // Show sets FlagTimeWaitingNextRequest, so a second show inside the wait window is
            // rejected here. For example, a show at 1000 with a wait of 30 sets the flag to 1030,
            // and a call at 1010 is refused with 20 s remaining.
            if(FlagTimeWaitingNextRequest > UniTime.UtcNowUnix)
            {
                var timeRemainWaitingNextRequest = FlagTimeWaitingNextRequest - UniTime.UtcNowUnix;

                AdsDebug.LogWarning($"[{Key}] - Can't show NativeAds - Reason: Time waiting next request every second - FlagTimeWaitingNextRequest: {FlagTimeWaitingNextRequest} - UniTime.UtcNowUnix: {UniTime.UtcNowUnix} - CurrentValue: {timeRemainWaitingNextRequest} s < NumberOfSecondsWaitingForEachRequest: {NumberOfSecondsWaitingForEachRequest} s");

                CanShowAgainTime = Mathf.Max(CanShowAgainTime, UniTime.UtcNowUnix + NumberOfSecondsWaitingForEachRequest);

                return false;
            }

            if(CheckConditionForCloseMode() == false)
            {
                AdsDebug.LogWarning($"[{Key}] - Can't show NativeAds - Reason: CheckConditionForCloseMode = false");

                return false;
            }

            // A null list counts as passing. Every condition is evaluated even after one fails,
            // because the loop has no break.
            if(listCondition != null)
            {
                var flagCondition = true;

                foreach(var condition in listCondition)
                {
                    if(condition.IsEnoughCondition() == false)
                    {
                        flagCondition = false;
                    }
                }

                if(flagCondition == false)
                {
                    AdsDebug.LogWarning($"[{Key}] - Can't show NativeAds - Reason: IsEnoughCondition = false. Skip this ad");

                    return false;
                }

                return true;
            }

            return true;
        }

        /// <summary>
        /// With AllPlacementName, every placement key is checked; otherwise only the named one is.
        /// Ready placements are collected, and those that are neither ready nor already loading get
        /// a Load call. The choice is left to adsSelector, and Show treats a null result as
        /// failure.
        /// </summary>
        protected AdsReadyData SelectAdsReadyOrLoadIfNot(string placementName)
        {
            var listAdsReadyData = new List<AdsReadyData>();

            if(placementName == AdsDefine.AllPlacementName)
            {
                foreach(var item in DictPlacementNameToAdsPlacement.Keys)
                {
                    if(AdsService.IsReady(item))
                    {
                        listAdsReadyData.Add(new AdsReadyData(this, item));
                    }
                    else
                    {
                        if(AdsService.IsLoad(item) == false)
                        {
                            Load(item);
                        }
                    }
                }
            }
            else
            {
                if(AdsService.IsReady(placementName))
                {
                    listAdsReadyData.Add(new AdsReadyData(this, placementName));
                }
                else
                {
                    if(AdsService.IsLoad(placementName) == false)
                    {
                        Load(placementName);
                    }
                }
            }

            // When nothing is ready, the selector receives an empty list.
            return adsSelector.GetAdsReadyData(listAdsReadyData);
        }

        public WaitToken<ShowNativeResult> Show(string placementName, NativeLayout layout, Dictionary<object, object> parameters)
        {
            // Rejections return a token that already holds FailResult rather than null.
            if(serviceIsReady == false || IsEnoughConditionShow() == false)
            {
                return new WaitToken<ShowNativeResult>(FailResult);
            }

            var adsReadyData = SelectAdsReadyOrLoadIfNot(placementName);

            if(adsReadyData == null)
            {
                return new WaitToken<ShowNativeResult>(FailResult);
            }

            // The wait window is set before the service is asked to show, so it applies even if
            // the show then fails.
            FlagTimeWaitingNextRequest = UniTime.UtcNowUnix + NumberOfSecondsWaitingForEachRequest;

            {
                var selectedPlacementName = adsReadyData.placementName;

                AdsDebug.Log($"[{Key}] - OnServingMainLoop - Show NativeAds - Placement: {selectedPlacementName} - OnBeforeShowNative: {gameObject.name}");

                PhaseEvents.OnBeforeShowNative?.Invoke(this, adsReadyData, parameters);

                Events.OnBeforeShowNative?.Invoke(selectedPlacementName, parameters);
            }

            {
                var onAfterShowNativeData = new OnAfterShowNativeData();

                // The service can return null, for example when the placement is missing or not
                // loaded. A FailResult token is substituted so that a non-null token can always be
                // returned and given the callback.
                var waitToken = AdsService.Show(adsReadyData.placementName, layout, parameters) ?? new WaitToken<ShowNativeResult>(FailResult);

                // The callback captures adsReadyData, parameters and onAfterShowNativeData, so the
                // after-show handling uses the placement chosen here.
                waitToken.SetOnFinishWork(tw =>
                {
                    var selectedPlacementName = adsReadyData.placementName;

                    if(tw.ResultData != null)
                    {
                        AdsDebug.Log($"[{Key}] - OnServingMainLoop - OnAfterShowNative - Placement: {selectedPlacementName} - OnAfterShowNative: {gameObject.name}");

                        OnAfterShowNative(adsReadyData, parameters, tw.ResultData, onAfterShowNativeData);
                    }
                    else
                    {
                        AdsDebug.Log($"[{Key}] - OnServingMainLoop - OnFailedShowNative - Placement: {selectedPlacementName} - OnAfterShowNative: {gameObject.name} - Result: null");

                        PhaseEvents.OnFailedShowNative?.Invoke(this, adsReadyData, parameters, "Result: null");

                        Events.OnFailedShowNative?.Invoke(selectedPlacementName, parameters, "Result: null");
                    }
                });

                return waitToken;
            }
        }

        //==================================================

        public bool IsReady(string placementName)
        {
            // Both readiness queries report false while the service is not ready, without asking
            // it.
            return serviceIsReady && AdsService.IsReady(placementName);
        }

        public bool IsAnyReady()
        {
            return serviceIsReady && AdsService.IsAnyReady();
        }

        public void Load(string placementName)
        {
            // Loads are silently skipped until the service is ready.
            if(serviceIsReady == false) return;

            AdsService.Load(placementName);
        }

        public WaitToken<ShowNativeResult> Show(string placementName, NativeLayout layout, string where, string reason)
        {
            var parameters = Utils.MakeParameter(where, reason);

            return Show(placementName, layout, parameters);
        }

        public WaitToken<ShowNativeResult> Show(string placementName, NativeLayout layout)
        {
            var parameters = Utils.MakeParameter();

            return Show(placementName, layout, parameters);
        }

        /// <summary>
        /// Overloads without a placement name use AllPlacementName, so any ready placement may be
        /// chosen.
        /// </summary>
        public WaitToken<ShowNativeResult> Show(NativeLayout layout, Dictionary<object, object> parameters)
        {
            return Show(AdsDefine.AllPlacementName, layout, parameters);
        }

        public WaitToken<ShowNativeResult> Show(NativeLayout layout, string where, string reason)
        {
            var parameters = Utils.MakeParameter(where, reason);

            return Show(AdsDefine.AllPlacementName, layout, parameters);
        }

        public WaitToken<ShowNativeResult> Show(NativeLayout layout)
        {
            var parameters = Utils.MakeParameter();

            return Show(AdsDefine.AllPlacementName, layout, parameters);
        }
    }
}
