/*
 * Banner service base that keeps one placement list per platform and a dictionary of ad cells
 * keyed by placement name. Show runs a coroutine on AdsManager that enforces exclusivity and waits
 * for the manager's phase events. It then shows the main cell and afterwards each ready split
 * banner from showBehind, one at a time. Hide walks the same split list. Several members cast
 * AdsManager to BannerAdsManager to reach its PhaseEvents and Events, so the owner must be of that
 * type. Subclasses provide CreateAdsCell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.AnalyticsSystem;

namespace VelvaLin.AdsSystem
{
    public abstract class BannerAdsServiceQuickStart : BannerAdsService
    {
        public List<AdsPlacement> listPlacementAndroid;
        public List<AdsPlacement> listPlacementIos;

        /// <summary>
        /// A placement name with no cell counts as neither ready nor showing, and Show reports
        /// PlacementNotFound for it.
        /// </summary>
        private readonly Dictionary<string, BannerAdsCell> dictAdsCell = new();

        /// <summary>
        /// The iPhone player uses the iOS list; every other platform, the editor included, uses the
        /// Android list.
        /// </summary>
        protected List<AdsPlacement> ListPlacement =>
            Application.platform == RuntimePlatform.IPhonePlayer
                ? listPlacementIos
                : listPlacementAndroid;

        /// <inheritdoc />
        public override List<AdsPlacement> GetListPlacement()
        {
            return ListPlacement;
        }

        /// <inheritdoc />
        public override bool AddPlacement(string placementName, string placementKey)
        {
            // Adds to the current platform's list only and rejects duplicate names; no cell is
            // created here.
            var list = GetListPlacement();
            if (list.Exists(p => p.placementName == placementName))
                return false;

            list.Add(new AdsPlacement
            {
                placementKey = placementKey,
                placementName = placementName,
            });

            return true;
        }

        /// <inheritdoc />
        public override bool RemovePlacement(string placementName)
        {
            var list = GetListPlacement();

            // Drops both the list entry and its cell, keeping the two in step.
            var item = list.Find(p => p.placementName == placementName);
            if (item == null) return false;

            list.Remove(item);
            dictAdsCell.Remove(placementName);

            return true;
        }

        /// <inheritdoc />
        public override void ClearListPlacement()
        {
            var list = GetListPlacement();

            list.Clear();
            dictAdsCell.Clear();
        }

        /// <inheritdoc />
        public override bool IsReady(string placementName)
        {
            // The placement must be listed and have a cell. With ignoreIfLoadError set, a cell
            // flagged with a load error reads as not ready even if its isReady is true.
            var list = GetListPlacement();

            var placement = list.Find(p => p.placementName == placementName);
            if (placement == null) return false;

            if (!dictAdsCell.ContainsKey(placementName)) return false;
            var adsCell = dictAdsCell[placementName];

            if (placement.ignoreIfLoadError && adsCell.isLoadError) return false;

            return adsCell.isReady;
        }

        /// <inheritdoc />
        public override bool IsShowing(string placementName)
        {
            if (!dictAdsCell.ContainsKey(placementName)) return false;
            var adsCell = dictAdsCell[placementName];

            return adsCell.isShowing;
        }

        /// <inheritdoc />
        public override bool IsShowingOrWillShow(string placementName)
        {
            if (!dictAdsCell.ContainsKey(placementName)) return false;
            var adsCell = dictAdsCell[placementName];

            // Also true while the manager's phase events still expect this placement to show.
            return adsCell.isShowing || ((BannerAdsManager) AdsManager).PhaseEvents.CheckIsShowingOrWillShow(placementName);
        }

        /// <inheritdoc />
        public override WaitToken<ShowBannerResult> Show(string placementName, BannerPosition position,
            BannerSize size, Dictionary<object, object> parameters)
        {
            WaitToken<ShowBannerResult> waitToken = new WaitToken<ShowBannerResult>();

            // Without a cell the result is set at once and no coroutine starts.
            if (!dictAdsCell.ContainsKey(placementName))
            {
                waitToken.value = ShowBannerResult.PlacementNotFound;
                return waitToken;
            }

            // Runs as a coroutine on AdsManager, so the token is returned before any result is
            // set.
            AdsManager.StartCoroutine(Show());
            return waitToken;

            IEnumerator Show()
            {
                var adsCell = dictAdsCell[placementName];
                if (adsCell.isShowing)
                {
                    waitToken.value = ShowBannerResult.BannerAdsShowed;
                    yield break;
                }

                var list = GetListPlacement();
                var idx = list.FindIndex(p => p.placementName == placementName);
                var placement = list[idx];

                // A placement without manualHide fails if any cell is showing. One with manualHide
                // fails if any listed placement is showing or will show, a check that also
                // consults the phase events.
                if (!placement.manualHide)
                {
                    foreach (var cell in dictAdsCell.Values)
                    {
                        if (cell.isShowing)
                        {
                            waitToken.value = ShowBannerResult.BannerAdsShowFailed;
                            yield break;
                        }
                    }
                }
                else if (IsAnyShowingOrWillShow())
                {
                    waitToken.value = ShowBannerResult.BannerAdsShowFailed;
                    yield break;
                }
                
                // Waits until the manager's phase events report something done.
                yield return new WaitUntil(()=> ((BannerAdsManager) AdsManager).PhaseEvents.IsAnyDone());

                //Start show
                ((BannerAdsManager)AdsManager).Events.OnBannerAdsShowing();
                // Built before the show call; waiting resumes once the cell reports either success
                // or failure.
                var depend = new WaitUntil(() => adsCell.isShowSuccess || adsCell.isShowFailed);

                // A None position or size falls back to the placement's defaultPosition or
                // defaultSize.
                BannerPosition goodPosition = position.IsNone() ? placement.defaultPosition : position;
                var goodSize = size.IsNone() ? placement.defaultSize : size;

                // A cell that is not ready is marked Failed and reloaded instead of being shown.
                if (!adsCell.isReady)
                {
                    Debug.LogWarning($"{AdsConst.TAG} Banner Placement {placementName} => is not ready");
                    adsCell.status = AdsShowStatus.Failed;

                    LoadPlacement(adsCell.placement.placementName);
                }
                else
                {
                    adsCell.status = AdsShowStatus.Waiting;
                    adsCell.adsCellState = AdsCellState.Showing;

                    adsCell.Show(goodPosition, goodSize);
                }

                yield return depend;

                // On failure, a cell still holding a ready ad is destroyed before the reload. On
                // success the ad counts as used: isReady is cleared and the status reset.
                if (adsCell.status == AdsShowStatus.Failed)
                {
                    if (adsCell.isReady) adsCell.DestroyBecauseError();

                    LoadPlacement(adsCell.placement.placementName);
                    waitToken.value = ShowBannerResult.BannerAdsShowFailed;
                    yield break;
                }
                else
                {
                    adsCell.isReady = false;
                    adsCell.status = AdsShowStatus.None;
                }

                NotifyEventsAndCreateDataForMAX(adsCell);

                List<AdsPlacement> listAdsPlacementShow;
                bool imFirst;

                // With no showBehind the list holds only the main placement. Because its isReady
                // was just cleared, the loop skips it, so nothing more is shown.
                if (placement.showBehind == null)
                {
                    listAdsPlacementShow = new List<AdsPlacement>();
                    imFirst = true;
                }
                else
                {
                    listAdsPlacementShow = new List<AdsPlacement>(placement.showBehind);
                    imFirst = placement.imFirstShowBehind;
                }

                if (imFirst) listAdsPlacementShow.Insert(0, placement);

                Debug.Log($"Start call show ads split: {listAdsPlacementShow.ToStringPro()}");
                foreach (var placementShow in listAdsPlacementShow)
                {
                    if (!dictAdsCell.ContainsKey(placementShow.placementName)) continue;
                    var showAdsCell = dictAdsCell[placementShow.placementName];

                    if (!showAdsCell.isReady) continue;

                    // A position or size given by the caller applies to every split banner;
                    // otherwise each uses its own defaults.
                    goodPosition = position.IsNone() ? placementShow.defaultPosition : position;
                    goodSize = size.IsNone() ? placementShow.defaultSize : size;

                    Debug.Log($"Start show ads split => {showAdsCell.placement.placementName}");
                    showAdsCell.status = AdsShowStatus.Waiting;
                    // Each split banner is awaited in turn until its status leaves Waiting, then
                    // it is marked used and notified whatever that status was.
                    depend = new WaitUntil(()=> showAdsCell.status != AdsShowStatus.Waiting);

                    showAdsCell.adsCellState = AdsCellState.Showing;
                    showAdsCell.Show(goodPosition, goodSize);

                    yield return depend;

                    showAdsCell.isReady = false;
                    showAdsCell.status = AdsShowStatus.None;

                    NotifyEventsAndCreateDataForMAX(showAdsCell);
                }

                // Showed is reported even when split banners were skipped.
                waitToken.value = ShowBannerResult.BannerAdsShowed;
                yield break;
            }
        }

        /// <inheritdoc />
        public override void Hide(string placementName)
        {
            if (!dictAdsCell.ContainsKey(placementName)) return;

            var adsCell = dictAdsCell[placementName];

            // Hidden only if showing or shown successfully; its premium flag in the phase events
            // is cancelled either way.
            if (adsCell.isShowing || adsCell.isShowSuccess) adsCell.Hide();

            ((BannerAdsManager) AdsManager).PhaseEvents.CancelBannerPremiumJustShowed(placementName);

            //Hide split
            var placement = adsCell.placement;
            List<AdsPlacement> listAdsPlacementHide;
            bool imFirst;

            if (placement.showBehind == null)
            {
                listAdsPlacementHide = new List<AdsPlacement>();
                imFirst = true;
            }
            else
            {
                listAdsPlacementHide = new List<AdsPlacement>(placement.showBehind);
                imFirst = placement.imFirstShowBehind;
            }

            // Built the same way as in Show. With imFirst the main placement is visited again, and
            // the showing check decides whether it is hidden a second time.
            if (imFirst) listAdsPlacementHide.Insert(0, placement);

            Debug.Log($"Start call hide ads split: {listAdsPlacementHide.ToStringPro()}");
            foreach (var placementHide in listAdsPlacementHide)
            {
                if (!dictAdsCell.ContainsKey(placementHide.placementName)) continue;
                var hideAdsCell = dictAdsCell[placementHide.placementName];

                if (!hideAdsCell.isShowing && !hideAdsCell.isShowSuccess) continue;

                Debug.Log($"Start hide banner ads split => {hideAdsCell.placement.placementName}");
                hideAdsCell.Hide();

                ((BannerAdsManager) AdsManager).PhaseEvents.CancelBannerPremiumJustShowed(placementHide.placementName);
            }
        }

        /// <summary>
        /// Creates the ads cell.
        /// </summary>
        /// <returns>The ads cell.</returns>
        /// <param name="placement">Placement.</param>
        /// <param name="position">Position.</param>
        /// <param name="size">Size.</param>
        protected abstract BannerAdsCell CreateAdsCell(AdsPlacement placement, BannerPosition position,
            BannerSize size);
    }
}
