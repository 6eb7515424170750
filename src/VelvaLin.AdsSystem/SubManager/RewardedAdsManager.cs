/*
 * Picks which rewarded-ad service should serve a placement and wraps showing it in a token the
 * caller can wait on. Services come from adsSelector.listService, and the ready checks scan it
 * from the last entry backwards, so a later entry wins when several can serve the same placement.
 * Show asks SelectAdsReadyOrLoadIfNot for a ready service; if there is none, the token resolves at
 * once with a default ShowRewardedResult. Otherwise it stamps the start time, sets IsShowing,
 * raises PhaseEvents, and hands the real service call to HelperCoroutine, forwarding the service's
 * result into the caller's token. Every overload funnels into Show(string, Dictionary).
 */
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace VelvaLin.AdsSystem
{
    [Serializable]
    public partial class RewardedAdsManager : SubAdsManager
    {
        public AdsSelector adsSelector;
        public List<AdsCondition> listCondition;
        public bool IsShowing { get; protected set; }

        /// <summary>
        /// Taken from realtimeSinceStartup when a show actually starts, so it does not depend on
        /// Time.timeScale.
        /// </summary>
        public float LastRealTimeStartShow { get; private set; }
        public float LastRealTimeEndShow { get; private set; }
        public float LastRealTimeEndShowSuccess { get; private set; }

        public readonly RewardedPhaseEvents PhaseEvents = new RewardedPhaseEvents();
        public readonly RewardedEvents Events = new RewardedEvents();

        /// <summary>
        /// Requests a load for each placement of each rewarded service that is not blocked, not
        /// already loading and not ready; list entries that are not RewardedAdsService are skipped.
        /// </summary>
        public override void LoadAllPlacementNotReady()
        {
            var listService = adsSelector.listService;
            AdsDebug.Log($"RewardedAdsManager LoadAllPlacementNotReady listService.Count {listService.Count}");
            for (int indexService = listService.Count - 1; indexService >= 0; indexService--)
            {
                var rewardedAdsService = listService[indexService] as RewardedAdsService;
                if( rewardedAdsService == null )
                    continue;
                
                var listPlacementName = rewardedAdsService.GetListPlacementName();
                // loadingPlacementBits keeps one bit per registered placement index: index 3 tests
                // the mask 1 << 3 = 8, and a set bit means a load is already running, so no second
                // load is issued.
                foreach (var placementName in listPlacementName)
                {
                    // Nếu không bị block loading
                    if (rewardedAdsService.IsBlockLoading == false)
                    {
                        // Nếu chưa loading và chưa sẵn sàng
                        if ( (rewardedAdsService.loadingPlacementBits & (1 << rewardedAdsService.GetRegisteredIndexByName(placementName))) == 0
                             && rewardedAdsService.IsReady(placementName) == false)
                        {
                            rewardedAdsService.Load(placementName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops at the first condition that refuses; a null or empty listCondition allows the
        /// show.
        /// </summary>
        public bool IsEnoughConditionShow()
        {
            if (listCondition != null)
            {
                foreach (var condition in listCondition)
                {
                    if (condition.CanShow() == false)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the ready service for the placement, searching from the end of the list. If no
        /// service is ready, it asks a service that lists the placement to load it and returns
        /// null, so this call gets nothing but a later call may find the ad ready.
        /// </summary>
        protected AdsReadyData SelectAdsReadyOrLoadIfNot(string placementName)
        {
            var listService = adsSelector.listService;
            for (int i = listService.Count - 1; i >= 0; i--)
            {
                var rewardedAdsService = listService[i] as RewardedAdsService;
                if (rewardedAdsService == null) 
                    continue;
                if( rewardedAdsService.HasPlacement(placementName) == false ) 
                    continue;
                
                if (rewardedAdsService.IsReady(placementName))
                {
                    AdsDebug.Log($"[RewardedAdsManager] {placementName} is ready, select {rewardedAdsService.name}");
                    return new AdsReadyData(rewardedAdsService, placementName);
                }
            }

            // This pass runs front to back, unlike the ready search, so the load goes to the
            // earliest service listing the placement and only one service is asked.
            foreach (var service in listService)
            {
                var rewardedAdsService = service as RewardedAdsService;
                if (rewardedAdsService == null) 
                    continue;

                var listPlacementName = rewardedAdsService.GetListPlacementName();
                foreach (var placementNameInList in listPlacementName)
                {
                    if (placementNameInList != placementName) continue;
                    rewardedAdsService.Load(placementName);
                    return null;
                }
            }

            return null;
        }

        public WaitToken<ShowRewardedResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            var adsReadyData = SelectAdsReadyOrLoadIfNot(placementName);
            var waitToken = new WaitToken<ShowRewardedResult>();
            if (adsReadyData != null)
            {
                LastRealTimeStartShow = UnityEngine.Time.realtimeSinceStartup;
                IsShowing = true;
                PhaseEvents.StartShow(placementName);
                // The service call goes through HelperCoroutine.Wait with zero delay instead of
                // being made inline, so StartShow has already fired before the service's Show
                // runs.
                HelperCoroutine.Wait(0f, () =>
                {
                    var waitAdsToken = ((RewardedAdsService)adsReadyData.service).Show(adsReadyData.id, parameters);
                    AdsManager.TrackRewarded(adsReadyData, waitAdsToken);
                    // EndShow fires as soon as the service's Show returns its token, not when the
                    // ad finishes; completion reaches the caller only through waitToken.
                    PhaseEvents.EndShow(placementName);
                    // Copies the resolve-mode callbacks onto the service token so the caller's
                    // token resolves the same way as the service's.
                    waitAdsToken.SetOnResolveSkipProcessCoroutine(waitToken.ResolveSkipProcessCoroutine);
                    waitAdsToken.SetOnResolveRunImmediate(waitToken.ResolveRunImmediateCoroutine);
                    waitAdsToken.Done(result =>
                    {
                        waitToken.Resolve(result);
                        // IsShowing is cleared only here, once the service token completes.
                        IsShowing = false;
                    });
                });
            }
            else
            {
                // When no ready service is found, the selector has already requested a load, and
                // the caller gets a default result immediately.
                waitToken.Resolve(new ShowRewardedResult());
            }

            return waitToken;
        }

        /// <summary>
        /// True if any rewarded service that has the placement reports it ready; unlike the
        /// selector, this triggers no load.
        /// </summary>
        public bool IsReady(string placementName)
        {
            var listService = adsSelector.listService;
            for (int i = listService.Count - 1; i >= 0; i--)
            {
                var rewardedAdsService = listService[i] as RewardedAdsService;
                if (rewardedAdsService == null) continue;
                if (rewardedAdsService.HasPlacement(placementName) == false) continue;
                if (rewardedAdsService.IsReady(placementName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks every placement of every rewarded service, not just one name.
        /// </summary>
        public bool IsAnyReady()
        {
            var listService = adsSelector.listService;
            for (int i = listService.Count - 1; i >= 0; i--)
            {
                var rewardedAdsService = listService[i] as RewardedAdsService;
                if (rewardedAdsService == null) continue;
                var listPlacementName = rewardedAdsService.GetListPlacementName();
                foreach (var placementName in listPlacementName)
                {
                    if (rewardedAdsService.IsReady(placementName))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only the last service in the list that has the placement is asked to load; earlier
        /// services are left alone.
        /// </summary>
        public void Load(string placementName)
        {
            var listService = adsSelector.listService;
            for (int i = listService.Count - 1; i >= 0; i--)
            {
                var rewardedAdsService = listService[i] as RewardedAdsService;
                if (rewardedAdsService == null) continue;
                if (rewardedAdsService.HasPlacement(placementName) == false) continue;
                rewardedAdsService.Load(placementName);
                return;
            }
        }

        /// <summary>
        /// Only non-empty where and reason values are stored, so a missing key means the value was
        /// not given.
        /// </summary>
        public WaitToken<ShowRewardedResult> Show(string placementName, string where, string reason)
        {
            Dictionary<object, object> parameters = new Dictionary<object, object>();
            if (string.IsNullOrEmpty(where) == false)
            {
                parameters[AdsDefine.keyWhere] = where;
            }

            if (string.IsNullOrEmpty(reason) == false)
            {
                parameters[AdsDefine.keyReason] = reason;
            }

            return Show(placementName, parameters);
        }

        public WaitToken<ShowRewardedResult> Show(string placementName)
        {
            return Show(placementName, new Dictionary<object, object>());
        }

        /// <summary>
        /// The placement name is read under keyPlacementName; a missing or non-string value falls
        /// back to "CheckAvailable". The same dictionary is passed on, placement key included.
        /// </summary>
        public WaitToken<ShowRewardedResult> Show(Dictionary<object, object> parameters)
        {
            string placementName = "CheckAvailable";
            parameters.TryGetValue(AdsDefine.keyPlacementName, out var placementNameRaw);
            if (placementNameRaw is string placementNameString)
            {
                placementName = placementNameString;
            }

            return Show(placementName, parameters);
        }

        /// <summary>
        /// Uses the "CheckAvailable" placement with the given where and reason.
        /// </summary>
        public WaitToken<ShowRewardedResult> Show(string where, string reason)
        {
            return Show("CheckAvailable", where, reason);
        }

        public WaitToken<ShowRewardedResult> Show()
        {
            return Show("CheckAvailable");
        }
    }
}
