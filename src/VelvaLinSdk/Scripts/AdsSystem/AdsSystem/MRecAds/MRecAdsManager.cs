/*
 * Shows, hides and queries MRec ads across the placements in listAdsPlacement, gating each show on
 * configured conditions and an optional one-at-a-time rule. The core Show overload dispatches
 * OnBeforeShowMRec, checks listCondition, and picks ready data through SelectMRecReadyOrLoadIfNot.
 * It then calls ShowMRecAds and, when that finishes, maps the result to an after-show event and
 * completes the caller's WaitToken. singleMRecPlacementNameShowing is the state shared by Show,
 * Hide and HideAll: Show sets it on success and clears it on some failures, and the hide methods
 * clear it. While it holds a name and allowMultiple is false, Show refuses new requests. Each
 * other Show overload only fills in a null placement name, defaultPosition, defaultSize, or a
 * parameters dictionary holding where/reason entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelvaLin.AdsSystem
{
    [Serializable]
    public partial class MRecAdsManager : SubAdsManager
    {
        /// <summary>
        /// When false, Show fails at once with AllowOneMRecService while
        /// singleMRecPlacementNameShowing holds a non-blank name.
        /// </summary>
        public bool allowMultiple;
        /// <summary>
        /// Position used by the Show overloads that take no position argument.
        /// </summary>
        public MRecPosition defaultPosition;
        /// <summary>
        /// Size used by the Show overloads that take no size argument.
        /// </summary>
        public MRecSize defaultSize;
        /// <summary>
        /// If selectAllReady is false, SelectMRecReadyOrLoadIfNot hands the whole choice to this
        /// selector. Otherwise the selector is only asked to pick from the ready list when no
        /// placement name is given.
        /// </summary>
        public AdsSelector adsSelector;
        /// <summary>
        /// A null list counts as no conditions, so IsEnoughConditionShow returns true.
        /// </summary>
        public List<AdsCondition> listCondition;

        public readonly MRecPhaseEvents PhaseEvents = new MRecPhaseEvents();
        public readonly MRecEvents Events = new MRecEvents();

        /// <summary>
        /// Static, so it is shared by every manager instance. After each completed show it holds
        /// the realtimeSinceStartup value captured just before the show call if the result was
        /// Success, and -1 for any other result.
        /// </summary>
        public static float LastRealTimeStartShowSuccess { get; private set; }
        /// <summary>
        /// Name of the placement from the last successful show. Null or blank means nothing is
        /// tracked, which lets Show proceed when allowMultiple is false.
        /// </summary>
        private string singleMRecPlacementNameShowing = null;

        /// <summary>
        /// Every condition must report IsSatisfied. The loop stops at the first one that does not,
        /// and an empty list returns true.
        /// </summary>
        public bool IsEnoughConditionShow()
        {
            if (listCondition == null)
                return true;

            foreach (var condition in listCondition)
            {
                if (!condition.IsSatisfied())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns ready data for a show, or null. Example with selectAllReady true, placements A
        /// (ready) and B (not ready): a blank name lets adsSelector choose from [A's data], "A"
        /// returns A's data, and "B" returns null and only logs.
        /// </summary>
        protected AdsReadyData SelectMRecReadyOrLoadIfNot(string placementName)
        {
            List<AdsReadyData> listAdsReady;
            if (!adsSelector.selectAllReady)
            {
                return adsSelector.SelectAdsReadyOrLoadIfNot(placementName);
            }
            else
            {
                // Collects the AdsReadyData of each placement whose IsReady is true, in list
                // order.
                listAdsReady = new List<AdsReadyData>();
                foreach (var placement in listAdsPlacement)
                {
                    if (placement.IsReady())
                        listAdsReady.Add(placement.AdsReadyData);
                }
            }

            AdsReadyData selectedReady;
            // No name given: the selector picks among all ready entries, and an empty list yields
            // null.
            if (string.IsNullOrWhiteSpace(placementName))
            {
                if (listAdsReady != null && listAdsReady.Count > 0)
                {
                    selectedReady = adsSelector.SelectAdsReady(listAdsReady);
                    AdsLogger.Log($"GetAdsReadyBaseOnSelectReady: {selectedReady} from list.");
                    return selectedReady;
                }
                else
                {
                    selectedReady = null;
                }
            }
            else
            {
                // A name was given: takes the first ready entry whose placement name matches
                // exactly (ordinal ==), or null if none matches.
                selectedReady = listAdsReady != null && listAdsReady.Count > 0
                    ? (from p in listAdsReady where p.ReadyPlacement.PlacementName == placementName select p)
                    .FirstOrDefault()
                    : null;
            }

            if (selectedReady == null)
            {
                AdsLogger.Log(
                    $"GetAdsReadyBaseOnSelectReady: {selectedReady} placementName: {placementName}. Select new placement and load.");
            }

            return selectedReady;
        }

        /// <summary>
        /// Show MRec quảng cáo. Nếu <paramref name="placementName"/> là empty hoặc null thì chọn placement theo cơ chế mặc định
        /// <c>AdsSelector</c>. Nếu không thì chọn placement theo <paramref name="placementName"/>
        /// </summary>
        /// <param name="placementName"></param>
        /// <param name="position"></param>
        /// <param name="size"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position, MRecSize size,
            Dictionary<object, object> parameters)
        {
            // Completed synchronously on the three early failure paths; otherwise it is completed
            // later from the show callback.
            WaitToken<ShowMRecResult> wtShowMRecAds = new WaitToken<ShowMRecResult>();
            // This guard runs before OnBeforeShowMRec, so a blocked call emits only
            // OnAfterShowMRecFailed.
            if (!allowMultiple && !string.IsNullOrWhiteSpace(singleMRecPlacementNameShowing))
            {
                ShowMRecResult showMRecResult = new ShowMRecResult(ShowAdsResult.Failed, ShowAdsFailedCause.AllowOneMRecService, null, null);
                OnAfterShowAds onAfterShowAds = new OnAfterShowAds(ShowAdsType.MRec, showMRecResult);
                DispatchAdsEvent(AdsEvent.OnAfterShowMRecFailed, onAfterShowAds);
                wtShowMRecAds.Complete(showMRecResult);
                return wtShowMRecAds;
            }
            else
            {
                OnBeforeShowAdsData onBeforeShowMRecData = new OnBeforeShowAdsData(ShowAdsType.MRec, placementName, position, size, null, parameters);

                DispatchAdsEvent(AdsEvent.OnBeforeShowMRec, onBeforeShowMRecData);
                // Conditions are checked after the before-show event, so listeners see the attempt
                // even when it is then rejected.
                if (!IsEnoughConditionShow())
                {
                    ShowMRecResult showMRecResult = new ShowMRecResult(ShowAdsResult.Failed, ShowAdsFailedCause.CannotSatisfyEnoughCondition, null, null);
                    OnAfterShowAds onAfterShowAds = new OnAfterShowAds(ShowAdsType.MRec, showMRecResult);
                    DispatchAdsEvent(AdsEvent.OnAfterShowMRecFailed, onAfterShowAds);
                    wtShowMRecAds.Complete(showMRecResult);
                    return wtShowMRecAds;
                }

                // Null here means no ready data was found for this request, so the show fails with
                // AdsIsNotReady.
                var adsReadyData = SelectMRecReadyOrLoadIfNot(placementName);
                if (adsReadyData == null)
                {
                    string notReadyText =
                        $"No MRec ads is ready to show placementName: \"{placementName}\" - position: {position}, size: {size}";
                    AdsLogger.LogWarning($"ShowMRecAds - {notReadyText}");

                    ShowMRecResult showMRecResult = new ShowMRecResult(ShowAdsResult.Failed, ShowAdsFailedCause.AdsIsNotReady);
                    OnAfterShowAds onAfterShowAds = new OnAfterShowAds(ShowAdsType.MRec, showMRecResult);
                    DispatchAdsEvent(AdsEvent.OnAfterShowMRecFailed, onAfterShowAds);
                    wtShowMRecAds.Complete(showMRecResult);
                    return wtShowMRecAds;
                }
                else
                {
                    AdsLogger.Log($"ShowMRecAds - Showing MRec placementName: \"{placementName}\"...");
                }
                // Captured before the show call, so LastRealTimeStartShowSuccess records when
                // showing began, not when the result arrived.
                var timeStartShow = UnityEngine.Time.realtimeSinceStartup;

                var showMRecAds = adsReadyData.ShowMRecAds(position, size, parameters);
                showMRecAds.WhenComplete(showMRecResult =>
                {
                    OnAfterShowAds onAfterShowAds = new OnAfterShowAds(ShowAdsType.MRec, showMRecResult);
                    // Timeout and Removed share the Failed event. Any other enum value throws
                    // inside this callback before the token is completed.
                    DispatchAdsEvent(showMRecResult.Result switch
                    {
                        ShowAdsResult.Success => AdsEvent.OnAfterShowMRecSuccess,
                        ShowAdsResult.Error => AdsEvent.OnAfterShowMRecError,
                        ShowAdsResult.Failed => AdsEvent.OnAfterShowMRecFailed,
                        ShowAdsResult.Timeout => AdsEvent.OnAfterShowMRecFailed,
                        ShowAdsResult.Removed => AdsEvent.OnAfterShowMRecFailed,
                        _ => throw new ArgumentOutOfRangeException(nameof(showMRecResult), showMRecResult,
                            $"ShowMRecAds not support this ShowAdsResult: {showMRecResult.Result}"),
                    }, onAfterShowAds);
                    LastRealTimeStartShowSuccess = showMRecResult.Result == ShowAdsResult.Success ? timeStartShow : -1;
  
                    // Recording the shown placement is what blocks later shows when allowMultiple
                    // is false.
                    if (showMRecResult.Result == ShowAdsResult.Success)
                    {
                        singleMRecPlacementNameShowing = showMRecResult.UsingPlacement.PlacementName;
                    }
                    else
                    {
                        // A failure clears tracking only if its cause is not AllowOneMRecService
                        // and it used the tracked placement. For example, with "A" tracked, a
                        // failure on "B" leaves "A" tracked.
                        if (showMRecResult.Cause != ShowAdsFailedCause.AllowOneMRecService && showMRecResult.UsingPlacement != null && string.Equals(singleMRecPlacementNameShowing, showMRecResult.UsingPlacement.PlacementName))
                            singleMRecPlacementNameShowing = null;
                    }

                    wtShowMRecAds.Complete(showMRecResult);
                });

                return wtShowMRecAds;
            }
        }

        /// <summary>
        /// The name must be non-blank and resolve through GetPlacement, or the method only logs an
        /// error. OnBeforeHideMRec is always dispatched, but OnAfterHideMRec only if the placement
        /// is ready. The cast assumes its ready data is MRecAdsReadyData.
        /// </summary>
        public void Hide(string placementName)
        {
            if (string.IsNullOrWhiteSpace(placementName))
            {
                AdsLogger.LogError($"HideAds: placementName is empty. Add new placement to run code");
                return;
            }

            AdsPlacement placement = GetPlacement(placementName);
            if (placement == null)
            {
                AdsLogger.LogError($"HideAds: placementName:{placementName} not found");
                return;
            }

            OnBeforeHideAdsData onBeforeHideAdsData = new OnBeforeHideAdsData(ShowAdsType.MRec, placementName);

            DispatchAdsEvent(AdsEvent.OnBeforeHideMRec, onBeforeHideAdsData);
            if (placement.IsReady())
            {
                var mRecAdsReadyData = (MRecAdsReadyData)placement.AdsReadyData;
                mRecAdsReadyData.HideMRecAds(true);

                OnAfterHideAds onAfterHideAds = new OnAfterHideAds(ShowAdsType.MRec, placementName);
                DispatchAdsEvent(AdsEvent.OnAfterHideMRec, onAfterHideAds);
            }

            // Tracking is cleared whenever the names match, even if the placement was not ready
            // and nothing was hidden.
            if (string.Equals(singleMRecPlacementNameShowing, placementName))
                singleMRecPlacementNameShowing = null;
        }

        /// <summary>
        /// Runs the same before-hide, hide and after-hide sequence as Hide for each placement, then
        /// clears tracking unconditionally.
        /// </summary>
        public void HideAll()
        {
            foreach (var placement in listAdsPlacement)
            {
                OnBeforeHideAdsData onBeforeHideAdsData = new OnBeforeHideAdsData(ShowAdsType.MRec, placement.PlacementName);

                DispatchAdsEvent(AdsEvent.OnBeforeHideMRec, onBeforeHideAdsData);
                if (placement.IsReady())
                {
                    var mRecAdsReadyData = (MRecAdsReadyData)placement.AdsReadyData;
                    mRecAdsReadyData.HideMRecAds(true);

                    OnAfterHideAds onAfterHideAds = new OnAfterHideAds(ShowAdsType.MRec, placement.PlacementName);
                    DispatchAdsEvent(AdsEvent.OnAfterHideMRec, onAfterHideAds);
                }
            }

            singleMRecPlacementNameShowing = null;
        }

        /// <summary>
        /// Blank or unknown names log an error and return false instead of throwing.
        /// </summary>
        public bool IsReady(string placementName)
        {
            if (string.IsNullOrWhiteSpace(placementName))
            {
                AdsLogger.LogError($"IsReady: placementName is empty. Add new placement to run code");
                return false;
            }

            AdsPlacement placement = GetPlacement(placementName);
            if (placement == null)
            {
                AdsLogger.LogError($"IsReady: placementName:{placementName} not found");
                return false;
            }

            return placement.IsReady();
        }

        /// <summary>
        /// True as soon as one placement is ready; false for an empty list.
        /// </summary>
        public bool IsAnyReady()
        {
            foreach (var placement in listAdsPlacement)
            {
                if (placement.IsReady())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// where and reason are stored under Ads.WhereKeyName and Ads.ReasonKeyName in a new
        /// parameters dictionary.
        /// </summary>
        public WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position, MRecSize size, string where, string reason)
        {
            return Show(placementName, position, size, new Dictionary<object, object>() { { Ads.WhereKeyName, where }, { Ads.ReasonKeyName, reason } });
        }

        public WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position, MRecSize size)
        {
            return Show(placementName, position, size, new Dictionary<object, object>());
        }
        public WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position, Dictionary<object, object> parameters)
        {
            return Show(placementName, position, defaultSize, parameters);
        }

        public WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position, string where, string reason)
        {
            return Show(placementName, position, new Dictionary<object, object>() { { Ads.WhereKeyName, where }, { Ads.ReasonKeyName, reason } });
        }

        public WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position)
        {
            return Show(placementName, position, new Dictionary<object, object>());
        }

        public WaitToken<ShowMRecResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            return Show(placementName, defaultPosition, defaultSize, parameters);
        }

        public WaitToken<ShowMRecResult> Show(string placementName, string where, string reason)
        {
            return Show(placementName, defaultPosition, defaultSize, new Dictionary<object, object>() { { Ads.WhereKeyName, where }, { Ads.ReasonKeyName, reason } });
        }

        public WaitToken<ShowMRecResult> Show(string placementName)

        {
            return Show(placementName, new Dictionary<object, object>());
        }

        /// <summary>
        /// A null placement name makes the core Show let the selector choose the placement.
        /// </summary>
        public WaitToken<ShowMRecResult> Show(MRecPosition position, MRecSize size, Dictionary<object, object> parameters)
        {
            return Show(null, position, size, parameters);
        }

        public WaitToken<ShowMRecResult> Show(MRecPosition position, MRecSize size, string where, string reason)
        {
            return Show(null, position, size, new Dictionary<object, object>() { { Ads.WhereKeyName, where }, { Ads.ReasonKeyName, reason } });
        }

        public WaitToken<ShowMRecResult> Show(MRecPosition position, MRecSize size)
        {
            return Show(null, position, size, new Dictionary<object, object>());
        }
        public WaitToken<ShowMRecResult> Show(MRecPosition position, Dictionary<object, object> parameters)
        {
            return Show(null, position, defaultSize, parameters);
        }

        public WaitToken<ShowMRecResult> Show(MRecPosition position, string where, string reason)
        {
            return Show(null, position, new Dictionary<object, object>() { { Ads.WhereKeyName, where }, { Ads.ReasonKeyName, reason } });
        }

        public WaitToken<ShowMRecResult> Show(MRecPosition position)
        {
            return Show(null, position, new Dictionary<object, object>());
        }

        public WaitToken<ShowMRecResult> Show(Dictionary<object, object> parameters)
        {
            return Show(null, defaultPosition, defaultSize, parameters);
        }

        public WaitToken<ShowMRecResult> Show(string where, string reason)
        {
            return Show(null, defaultPosition, defaultSize, new Dictionary<object, object>() { { Ads.WhereKeyName, where }, { Ads.ReasonKeyName, reason } });
        }

        public WaitToken<ShowMRecResult> Show()
        {
            return Show(null, defaultPosition, defaultSize, new Dictionary<object, object>());
        }
    }
}
