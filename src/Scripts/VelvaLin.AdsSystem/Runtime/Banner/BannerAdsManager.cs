/*
 * Coordinates banner ads between callers and a BannerAdsService. Every Show overload ends in
 * Show(placementName, position, size, parameters). That method runs its work through a named
 * system lock, picks a ready placement or starts a load, and forwards the show to the service. It
 * completes its WaitToken from a one-shot OnAfterShowBanner listener. Hide and HideAll clear the
 * tracked single-banner name, delegate to the service and trigger reloads through
 * LoadAllButShowing. The readiness and showing queries pass straight through to the service, and
 * IsEnoughConditionShow evaluates the configured conditions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.AnalyticsSystem;

namespace VelvaLin.AdsSystem
{
    /// <inheritdoc />
    [Serializable]
    public partial class BannerAdsManager : SubAdsManager
    {
        /// <summary>
        /// Static with a private setter, so one value is shared by every manager instance and only
        /// this class can change it.
        /// </summary>
        public static float LastRealTimeStartShowSuccess { get; private set; }
        /// <summary>
        /// Phase-level hooks: load attempts and failed show starts are reported here, and the
        /// quick-start service reads it for its showing-or-will-show and done checks.
        /// </summary>
        public readonly BannerPhaseEvents PhaseEvents = new BannerPhaseEvents();
        /// <summary>
        /// The quick-start service raises OnBannerAdsShowing here just before it asks a cell to
        /// show.
        /// </summary>
        public readonly BannerEvents Events = new BannerEvents();

        /// <summary>
        /// Allow show multiple placement at a time
        /// </summary>
        public bool allowMultiple;

        /// <summary>
        /// The position default
        /// </summary>
        public BannerPosition defaultPosition;

        /// <summary>
        /// The size default
        /// </summary>
        public BannerSize defaultSize;

        public AdsSelector adsSelector;

        /// <summary>
        /// Read by IsEnoughConditionShow; a null list means no restriction.
        /// </summary>
        public List<AdsCondition> listCondition;

        /// <summary>
        /// Name of a banner tracked as showing alone; Hide and HideAll clear it before triggering
        /// reloads.
        /// </summary>
        private string singleBannerPlacementNameShowing;

        #region Load

        /// <inheritdoc />
        public override void LoadAllPlacementNotReady()
        {
            // For each placement the service reports as not ready, asks AdsService to search and
            // load, and passes whatever that search returns to the phase events.
            var list = BannerAdsService.GetListPlacement();

            foreach (var placement in list)
            {
                if (!BannerAdsService.IsReady(placement.placementName))
                {
                    PhaseEvents.OnBannerLoadPlacement(AdsService.SearchPlacementNotReadyAndLoad(placement.placementName));
                }
            }
        }

        #endregion

        #region Show

        /// <summary>
        /// Is enough condition show.
        /// </summary>
        /// <returns>The enough condition show.</returns>
        public bool IsEnoughConditionShow()
        {
            if (listCondition == null) return true;

            // One satisfied condition is enough for a true result, unless an unsatisfied
            // AllCondition entry is reached first, which returns false at once even after
            // satisfied entries.
            int count = 0;
            foreach (var condition in listCondition)
            {
                if (condition.IsSatisfied())
                {
                    count++;
                    continue;
                }

                if (condition.logic == AdsConditionLogic.AllCondition) return false;

                // An unsatisfied OneCondition whose show count has reached its cap is disabled by
                // zeroing maximumShow. That also stops the loop, so later entries are not checked
                // and this cap test cannot fire again for it.
                if (condition.logic == AdsConditionLogic.OneCondition
                    && condition.maximumShow > 0
                    && condition.totalShowBannerAds >= condition.maximumShow)
                {
                    condition.maximumShow = 0;
                    break;
                }
            }

            if (count > 0) return true;

            // With nothing satisfied, the last entry decides: two unsatisfied OneCondition entries
            // give false, and an empty list gives true.
            if (listCondition.Count > 0 && listCondition[^1].logic == AdsConditionLogic.OneCondition)
                return false;
            return true;
        }

        /// <summary>
        /// Gets the placement ready and load if not.
        /// </summary>
        /// <returns>The placement ready and load if not.</returns>
        /// <param name="placementName">Placement name.</param>
        protected AdsReadyData SelectBannerReadyOrLoadIfNot(string placementName)
        {
            // Prefers a placement that is already ready. Otherwise the search-and-load result is
            // returned as it is, and its isSuccess decides whether Show goes on to the service.
            AdsReadyData adsReadyData = AdsService.SearchPlacementReady(placementName);
            if (adsReadyData.isSuccess) return adsReadyData;

            return AdsService.SearchPlacementNotReadyAndLoad(placementName);
        }

        #endregion

        public WaitToken<ShowBannerResult> Show(string placementName, BannerPosition position, BannerSize size,
            Dictionary<object, object> parameters)
        {
            WaitToken<ShowBannerResult> wtShowBannerAds = new();

            // The work is handed to SystemLock.RunWhenIsFree under the fixed key BannerAdsShow,
            // shared by every call of this method; the token is returned right after handing it
            // over.
            SystemLock.RunWhenIsFree("BannerAdsShow", () =>
            {
                // Declared as null first so the lambda can refer to itself and unsubscribe on its
                // first call, making it a one-shot listener.
                Action<OnAfterShowBannerData> onAfterShowBannerData = null;
                onAfterShowBannerData = eventData =>
                {
                    OnAfterShowBanner -= onAfterShowBannerData;

                    // Caller parameters are merged without overwriting: the event's dictionary is
                    // copied first, and TryAdd keeps the event's value on a key clash. If only the
                    // event's dictionary is null, the caller's dictionary is used as it is.
                    if (parameters != null && eventData.parameters != null)
                    {
                        eventData.parameters = new Dictionary<object, object>(eventData.parameters);
                        foreach (var pKeyValue in parameters)
                        {
                            eventData.parameters.TryAdd(pKeyValue.Key, pKeyValue.Value);
                        }
                    }
                    else if (eventData.parameters == null)
                        eventData.parameters = parameters;

                    // The token is completed only here, so it stays pending until
                    // OnAfterShowBanner is raised.
                    wtShowBannerAds.isDone = true;
                    wtShowBannerAds.value = eventData.isShowSuccess
                        ? ShowBannerResult.BannerAdsShowed
                        : ShowBannerResult.BannerAdsShowFailed;
                };

                OnAfterShowBanner += onAfterShowBannerData;

                AdsReadyData adsReadyData = SelectBannerReadyOrLoadIfNot(placementName);
                if (adsReadyData.isSuccess)
                {
                    // The service gets the name found in adsReadyData, which can differ from the
                    // requested one, and NotifyAfterShowBanner gets that same name once the
                    // service token is done.
                    BannerAdsService.Show(adsReadyData.placementName, position, size, parameters).Done(result => NotifyAfterShowBanner(adsReadyData.placementName, result, parameters));
                }
                else
                {
                    // No placement was ready or loadable, so the failure goes to the phase events
                    // as a failed start-phase entry with the caller's parameters.
                    PhaseEvents.OnBannerShowPlacement(new AdsReadyData
                    {
                        placement = adsReadyData.placement,
                        eventType = BannerEventType.OnBannerPhaseStart,
                        status = AdsShowStatus.Failed
                    }, parameters);
                }
            });

            return wtShowBannerAds;
        }

        public void Hide(string placementName)
        {
            //Hide myself
            if (placementName == singleBannerPlacementNameShowing)
                singleBannerPlacementNameShowing = null;

            BannerAdsService.Hide(placementName);

            // LoadAllButShowing runs after every hide, whether or not the name matched the tracked
            // one.
            LoadAllButShowing();
        }

        /// <summary>
        /// Hides all.
        /// </summary>
        public void HideAll()
        {
            // Reloading is triggered only when a single banner name was recorded, and it runs
            // before the service hides everything.
            if (singleBannerPlacementNameShowing != null)
            {
                singleBannerPlacementNameShowing = null;
                LoadAllButShowing();
            }

            BannerAdsService.HideAll();
        }

        /// <summary>
        /// Determines whether is ready the specified placementName.
        /// </summary>
        /// <returns><c>true</c> if is ready the specified placementName; otherwise, <c>false</c>.</returns>
        /// <param name="placementName">Placement name.</param>
        public bool IsReady(string placementName)
        {
            return BannerAdsService.IsReady(placementName);
        }

        /// <summary>
        /// Determines whether is any ready.
        /// </summary>
        /// <returns><c>true</c> if is any ready; otherwise, <c>false</c>.</returns>
        public bool IsAnyReady()
        {
            return BannerAdsService.IsAnyReady();
        }

        /// <summary>
        /// Determines whether is showing the specified placementName.
        /// </summary>
        /// <returns><c>true</c> if is showing the specified placementName; otherwise, <c>false</c>.</returns>
        /// <param name="placementName">Placement name.</param>
        public bool IsShowing(string placementName)
        {
            return BannerAdsService.IsShowing(placementName);
        }

        /// <summary>
        /// Determines whether is any showing.
        /// </summary>
        /// <returns><c>true</c> if is any showing; otherwise, <c>false</c>.</returns>
        public bool IsAnyShowing()
        {
            return BannerAdsService.IsAnyShowing();
        }

        /// <summary>
        /// Determines whether is showing or will show the specified placementName.
        /// </summary>
        /// <returns><c>true</c> if is showing or will show the specified placementName; otherwise, <c>false</c>.</returns>
        /// <param name="placementName">Placement name.</param>
        public bool IsShowingOrWillShow(string placementName)
        {
            return BannerAdsService.IsShowingOrWillShow(placementName);
        }

        /// <summary>
        /// Determines whether is any showing or will show.
        /// </summary>
        /// <returns><c>true</c> if is any showing or will show; otherwise, <c>false</c>.</returns>
        public bool IsAnyShowingOrWillShow()
        {
            return BannerAdsService.IsAnyShowingOrWillShow();
        }

        public WaitToken<ShowBannerResult> Show(string placementName, BannerPosition position, BannerSize size,
            string where, string reason)
        {
            // Packs the placement name, where and reason under their analytics keys into a new
            // dictionary for the main overload.
            return new WaitToken<ShowBannerResult>
                (Show(placementName, position, size, new Dictionary<object, object>
                {
                    { AnalyticsParameter.SHOW_PLACEMENT, placementName },
                    { AnalyticsParameter.WHERE_SHOW_ADS, where },
                    { AnalyticsParameter.REASON_TO_SHOW_ADS, reason }
                }));
        }

        public WaitToken<ShowBannerResult> Show(string placementName, BannerPosition position, BannerSize size)
        {
            return Show(placementName, position, size, null);
        }

        public WaitToken<ShowBannerResult> Show(BannerPosition position, BannerSize size,
            Dictionary<object, object> parameters)
        {
            return Show(null, position, size, parameters);
        }

        public WaitToken<ShowBannerResult> Show(BannerPosition position, BannerSize size, string where, string reason)
        {
            // Same as the named variant but without SHOW_PLACEMENT, since no placement name is
            // given.
            return new WaitToken<ShowBannerResult>
                (Show(null, position, size, new Dictionary<object, object>
                {
                    { AnalyticsParameter.WHERE_SHOW_ADS, where },
                    { AnalyticsParameter.REASON_TO_SHOW_ADS, reason }
                }));
        }

        public WaitToken<ShowBannerResult> Show(BannerPosition position, BannerSize size)
        {
            return Show(null, position, size, null);
        }

        public WaitToken<ShowBannerResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            // BannerPosition.None and BannerSize.None are passed, which the quick-start service
            // replaces with each placement's own defaults.
            return Show(placementName, BannerPosition.None, BannerSize.None, parameters);
        }

        public WaitToken<ShowBannerResult> Show(string placementName, string where, string reason)
        {
            return new WaitToken<ShowBannerResult>
            (Show(placementName, BannerPosition.None, BannerSize.None, new Dictionary<object, object>
            {
                { AnalyticsParameter.SHOW_PLACEMENT, placementName },
                { AnalyticsParameter.WHERE_SHOW_ADS, where },
                { AnalyticsParameter.REASON_TO_SHOW_ADS, reason }
            }));
        }
        
        public WaitToken<ShowBannerResult> Show(string placementName)
        {
            return Show(placementName, BannerPosition.None, BannerSize.None,null);
        }

        public WaitToken<ShowBannerResult> Show(Dictionary<object, object> parameters)
        {
            return Show(null, parameters);
        }

        public WaitToken<ShowBannerResult> Show(string where, string reason)
        {
            return new WaitToken<ShowBannerResult>
            (Show(null, new Dictionary<object, object>
            {
                { AnalyticsParameter.WHERE_SHOW_ADS, where },
                { AnalyticsParameter.REASON_TO_SHOW_ADS, reason }
            }));
        }
        
        public WaitToken<ShowBannerResult> Show()
        {
            // The cast picks the Show(string) overload; a bare null would be ambiguous between
            // Show(string) and Show(Dictionary).
            return Show((string)null);
        }
    }
}
