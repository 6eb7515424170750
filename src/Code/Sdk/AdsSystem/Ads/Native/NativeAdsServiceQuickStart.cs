/*
 * Keeps a placement list per platform and lazily creates one NativeAdsCell per placement name
 * through the subclass's CreateAdsCell. Load creates the cell on first use and calls its Load,
 * while IsReady and Show look the cell up and read AdsStatus.isLoaded. Show with
 * AdsDefine.AllPlacementName picks a random loaded placement, then runs a coroutine that shows the
 * cell and fills the returned WaitToken.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VelvaLin.CoroutineSystem;

namespace VelvaLin.AdsSystem
{
    public abstract class NativeAdsServiceQuickStart : NativeAdsService
    {
        public List<AdsPlacement> listPlacementAndroid;

        public List<AdsPlacement> listPlacementIos;

        /// <summary>
        /// Keyed by placementName. Entries are only added, in Load, so RemovePlacement and
        /// ClearListPlacement leave existing cells here.
        /// </summary>
        private readonly Dictionary<string, NativeAdsCell> dictAdsCell = new Dictionary<string, NativeAdsCell>();

        protected List<AdsPlacement> ListPlacement
        {
            get
            {
                // The iOS list is used only on IPhonePlayer, and the Android list on every other
                // platform, including the editor. Placement edits therefore change only the
                // current platform's list.
                return Application.platform == RuntimePlatform.IPhonePlayer ? listPlacementIos : listPlacementAndroid;
            }
        }

        protected abstract NativeAdsCell CreateAdsCell(AdsPlacement placement);



        public override List<AdsPlacement> GetListPlacement()
        {
            return ListPlacement;
        }

        /// <summary>
        /// Rejects an empty name, the reserved AllPlacementName (which stands for any placement
        /// elsewhere), an empty key, and a name already in the list. Each rejection logs an error
        /// and returns false.
        /// </summary>
        public override bool AddPlacement(string placementName, string placementKey)
        {
            if(string.IsNullOrEmpty(placementName))
            {
                AdsDebug.LogError($"[{Key}] Can't Add Placement: placementName IsNullOrEmpty");

                return false;
            }

            if(placementName == AdsDefine.AllPlacementName)
            {
                AdsDebug.LogError($"[{Key}] Can't Add Placement: placementName must difference with {AdsDefine.AllPlacementName}");

                return false;
            }

            if(string.IsNullOrEmpty(placementKey))
            {
                AdsDebug.LogError($"[{Key}] Can't Add Placement: placementKey IsNullOrEmpty");

                return false;
            }

            var placement = ListPlacement.FirstOrDefault(p => p.placementName == placementName);

            if(placement != null)
            {
                AdsDebug.LogError($"[{Key}] Can't Add Placement: placement is exist - placementName: {placementName}");

                return false;
            }

            placement = new AdsPlacement(placementName, placementKey);

            ListPlacement.Add(placement);

            return true;
        }

        public override bool RemovePlacement(string placementName)
        {
            var placement = ListPlacement.FirstOrDefault(p => p.placementName == placementName);

            if(placement == null)
            {
                AdsDebug.LogError($"[{Key}] Can't Remove Placement: placement is not exist - placementName: {placementName}");

                return false;
            }

            ListPlacement.Remove(placement);

            return true;
        }

        public override void ClearListPlacement()
        {
            ListPlacement.Clear();
        }

        //=====================================================

        public override bool IsReady(string placementName)
        {
            // With no placements, every query reports not ready.
            if(ListPlacement.Count <= 0)
            {
                AdsDebug.Log($"[{Key}]  IsReady - Don't have any placement - ListPlacement.Count = 0");

                return false;
            }

            if(placementName == AdsDefine.AllPlacementName)
            {
                // True as soon as any listed placement has a cell whose ad is loaded.
                return ListPlacement.Where(p =>
                {
                    return dictAdsCell.ContainsKey(p.placementName) && dictAdsCell[p.placementName].AdsStatus.isLoaded;
                }).Any();
            }
            else
            {
                // The name must be in the current list; a cell for an unlisted name does not
                // count.
                var placement = ListPlacement.FirstOrDefault(p => p.placementName == placementName);

                if(placement == null) return false;

                return dictAdsCell.ContainsKey(placementName) && dictAdsCell[placementName].AdsStatus.isLoaded;
            }
        }

        //=====================================================

        public override void Load(string placementName)
        {
            // With AllPlacementName, each placement without a cell or without a loaded ad is
            // loaded through the single-name branch below.
            if(placementName == AdsDefine.AllPlacementName)
            {
                foreach(var placement in ListPlacement)
                {
                    if(dictAdsCell.ContainsKey(placement.placementName) == false || dictAdsCell[placement.placementName].AdsStatus.isLoaded == false)
                    {
                        Load(placement.placementName);
                    }
                }
            }
            else
            {
                var placement = ListPlacement.FirstOrDefault(p => p.placementName == placementName);

                if(placement == null)
                {
                    AdsDebug.LogError($"[{Key}] - Can't Load Native - Reason: Placement is not exist - Placement: {placementName}");

                    return;
                }

                if(dictAdsCell.ContainsKey(placement.placementName) == false)
                {
                    // The cell is created on the first load of a placement and reused afterwards.
                    var adsCell = CreateAdsCell(placement);

                    dictAdsCell[placement.placementName] = adsCell;
                }

                // Load is called on the cell on every request, including when the cell already
                // exists.
                dictAdsCell[placement.placementName].Load();
            }
        }

        public override WaitToken<ShowNativeResult> Show(string placementName, NativeLayout layout, Dictionary<object, object> parameters)
        {
            var selectedName = placementName;

            if(placementName == AdsDefine.AllPlacementName)
            {
                // Returns null when nothing is ready, and the manager replaces that with a failed
                // token.
                if(IsAnyReady() == false) return null;

                var listIsReady = ListPlacement.Where((p) =>
                {
                    return dictAdsCell.ContainsKey(p.placementName) && dictAdsCell[p.placementName].AdsStatus.isLoaded;
                }).ToList();

                // Random.Range with int arguments excludes the upper bound, so with 3 ready
                // placements the index is 0, 1 or 2.
                var placement = listIsReady[Random.Range(0, listIsReady.Count)];

                selectedName = placement.placementName;
            }

            {
                // A missing placement, missing cell or unloaded ad each return null after logging
                // an error.
                var placement = ListPlacement.FirstOrDefault(p => p.placementName == selectedName);

                if(placement == null)
                {
                    AdsDebug.LogError($"[{Key}] - Can't Show Native - Reason: Placement is not exist - Placement: {placementName}");

                    return null;
                }

                if(dictAdsCell.ContainsKey(placement.placementName) == false)
                {
                    AdsDebug.LogError($"[{Key}] - Can't Show Native - Reason: Placement is not contain in dictAdsCell - Placement: {selectedName}");

                    return null;
                }

                var adsCell = dictAdsCell[placement.placementName];

                if(adsCell.AdsStatus.isLoaded == false)
                {
                    AdsDebug.LogError($"[{Key}] - Can't Show Native - Reason: Ads not loaded yet - Placement: {selectedName}");

                    return null;
                }

                // The token is returned at once, and ResultData is filled later by the coroutine.
                var waitToken = new WaitToken<ShowNativeResult>();

                waitToken.coroutine = CoroutineManager.StartCoroutine(_WaitToShowNativeAds());

                return waitToken;

                IEnumerator _WaitToShowNativeAds()
                {
                    while(true)
                    {
                        // The cell is shown inside the coroutine after this wait, not
                        // synchronously inside Show.
                        yield return new WaitUntil(() => adsCell.AdsStatus.isLoaded);

                        if(adsCell.AdsStatus.isLoaded)
                        {
                            adsCell.Show(layout);

                            waitToken.ResultData = new ShowNativeResult(true);

                            yield break;
                        }
                        else
                        {
                            waitToken.ResultData = new ShowNativeResult(false);

                            yield break;
                        }
                    }
                }
            }
        }
    }
}
