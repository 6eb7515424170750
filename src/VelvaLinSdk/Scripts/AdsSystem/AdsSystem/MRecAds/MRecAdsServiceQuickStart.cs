/*
 * A base for MRec services that keep placements in listAdsPlacement. AddPlacement and
 * RemovePlacement validate names before changing that list. Show starts a coroutine on
 * AdsManager.Instance and returns its WaitToken at once. The coroutine picks a placement, loads it
 * if it is not ready, waits until the load completes, then shows the ad and passes the result to
 * the token. Hide with a blank name targets the first placement that reports it is showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public abstract class MRecAdsServiceQuickStart : MRecAdsService
    {
        public List<AdsPlacement> listPlacementAndroid;
        public List<AdsPlacement> listPlacementIos;

        private readonly Dictionary<string, MRecAdsCell> dictAdsCell = new Dictionary<string, MRecAdsCell>();

        protected abstract MRecAdsCell CreateAdsCell(AdsPlacement placement, MRecPosition position, MRecSize size);

        protected List<AdsPlacement> ListPlacement => listAdsPlacement;

        public override List<AdsPlacement> GetListPlacement()
        {
            return ListPlacement;
        }
        /// <summary>
        /// Fails on a blank name or key, and on a name already in the list (exact match). Otherwise
        /// it gets a new placement from AdsManager.Instance.ServiceBase.GetNewMRecPlacement, names
        /// it and appends it.
        /// </summary>
        public override bool AddPlacement(string placementName, string placementKey)
        {
            if (string.IsNullOrWhiteSpace(placementName) || string.IsNullOrWhiteSpace(placementKey))
            {
                AdsLogger.LogError($"placementName: {placementName} Or placementKey: {placementKey} is null");
                return false;
            }

            if (ListPlacement.Any(p => p.PlacementName == placementName))
            {
                AdsLogger.LogError($"placementName: {placementName} is exist");
                return false;
            }

            var mRecPlacement = AdsManager.Instance.ServiceBase.GetNewMRecPlacement();
            mRecPlacement.PlacementName = placementName;
            mRecPlacement.PlacementKey = placementKey;
            ListPlacement.Add(mRecPlacement);

            return true;
        }
        /// <summary>
        /// Removes only the first placement with a matching name. A blank or unknown name logs an
        /// error and returns false.
        /// </summary>
        public override bool RemovePlacement(string placementName)
        {
            if (string.IsNullOrWhiteSpace(placementName))
            {
                AdsLogger.LogError($"placementName: {placementName} is null");
                return false;
            }

            var placement = ListPlacement.Where(p => p.PlacementName == placementName).FirstOrDefault();
            if (placement == null)
            {
                AdsLogger.LogError($"placementName: {placementName} is not exist");
                return false;
            }

            ListPlacement.Remove(placement);
            return true;
        }

        public override void ClearListPlacement()
        {
            ListPlacement.Clear();
        }

        public override bool IsReady(string placementName)
        {
            return GetPlacement(placementName).IsReady();
        }

        public override WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position, MRecSize size, Dictionary<object, object> parameters)
        {
            WaitToken<ShowMRecResult> waitToken = new WaitToken<ShowMRecResult>();

            // The work runs as a coroutine, so this method returns the token before any placement
            // is chosen or loaded.
            _ = AdsManager.Instance.StartCoroutine(Action());

            IEnumerator Action()
            {
                // With no name, the first placement whose ready data reports IsEmptyTimeout is
                // chosen. If none does, the next loop takes the first with IsAnyReady. List order
                // decides ties in both loops.
                if (string.IsNullOrWhiteSpace(placementName))
                {
                    foreach (var item in ListPlacement)
                    {
                        var placementData = item.AdsReadyData.MRecAdsReadyData;
                        if (!placementData.IsEmptyTimeout())
                            continue;

                        placementName = item.PlacementName;
                        break;
                    }
                }

                if (string.IsNullOrWhiteSpace(placementName))
                {
                    foreach (var item in ListPlacement)
                    {
                        var placementData = item.AdsReadyData.MRecAdsReadyData;
                        if (!placementData.IsAnyReady())
                            continue;

                        placementName = item.PlacementName;
                        break;
                    }
                }

                // A name that is still blank or is not in the list completes the token with
                // ServiceDoesNotHaveThisPlacement.
                var placement = ListPlacement.Where(p => p.PlacementName == placementName).FirstOrDefault();
                if (placement == null)
                {
                    waitToken.Complete(ShowMRecResult.FailResult(ShowAdsFailedCause.ServiceDoesNotHaveThisPlacement));

                    yield break;
                }

                // A placement that is not ready is loaded with a null argument and checked once
                // per frame through WaitUntil. Any result code other than SUCCESS completes the
                // token with the load's Cause.
                if (!placement.IsReady())
                {
                    var load = placement.Load(null);

                    yield return new WaitUntil(() => (load.CheckCompleted()));


                    if (load.ResultCode != AdsResultCode.SUCCESS)
                    {
                        waitToken.Complete(ShowMRecResult.FailResult(load.Cause));
                        yield break;
                    }
                }

                var mRecAdsReadyData = placement.AdsReadyData.MRecAdsReadyData;
                var show = mRecAdsReadyData.ShowMRecAds(position, size, parameters);

                // The show result is passed to the caller's token unchanged.
                show.WhenComplete(showMRecResult =>
                {
                    waitToken.Complete(showMRecResult);
                });

                yield break;
            }

            return waitToken;
        }

        /// <summary>
        /// A blank name targets the first placement that is showing. If none is showing, or the
        /// placement is unknown or not ready, the method returns without doing anything.
        /// </summary>
        public override void Hide(string placementName)
        {
            if (string.IsNullOrWhiteSpace(placementName))
            {
                foreach (var item in ListPlacement)
                {
                    var placementData = item.AdsReadyData.MRecAdsReadyData;
                    if (!placementData.IsShowing())
                        continue;

                    placementName = item.PlacementName;
                    break;
                }
            }

            if (string.IsNullOrWhiteSpace(placementName))
            {
                return;
            }

            var placement = ListPlacement.Where(p => p.PlacementName == placementName).FirstOrDefault();
            if (placement == null)
            {
                return;
            }

            if (!placement.IsReady())
            {
                return;
            }

            var mRecAdsReadyData = placement.AdsReadyData.MRecAdsReadyData;

            mRecAdsReadyData.HideMRecAds(true);
        }
    }
}
