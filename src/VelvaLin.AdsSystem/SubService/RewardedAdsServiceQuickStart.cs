using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

namespace VelvaLin.AdsSystem
{
    public abstract class RewardedAdsServiceQuickStart : RewardedAdsService
    {
        public List<AdsPlacement> listPlacementAndroid = new List<AdsPlacement>();
        public List<AdsPlacement> listPlacementIos = new List<AdsPlacement>();

        private readonly Dictionary<string, RewardedAdsCell> dictAdsCell = new Dictionary<string, RewardedAdsCell>();

        protected List<AdsPlacement> ListPlacement
        {
            get
            {

#if UNITY_ANDROID
                if (listPlacementAndroid == null || listPlacementAndroid.Count == 0)
                {
                    return this.listPlacement;
                }

                return listPlacementAndroid;
#endif

#if UNITY_IOS
                if (listPlacementIos == null || listPlacementIos.Count == 0)
                {
                    return this.listPlacement;
                }

                return listPlacementIos;
#endif
                return listPlacement;
            }
        }

        public override List<AdsPlacement> GetListPlacement()
        {
            return ListPlacement;
        }

        public override bool AddPlacement(string placementName, string placementKey)
        {
            if (ListPlacement.Any(p => p.placementName == placementName))
            {
                Debug.LogWarning($"AddPlacement: placementName {placementName} exists already");
                return false;
            }

            ListPlacement.Add(new AdsPlacement(placementName, placementKey));
            return true;
        }

        public override bool RemovePlacement(string placementName)
        {
            dictAdsCell.Remove(placementName);
            return ListPlacement.RemoveAll(p => p.placementName == placementName) > 0;
        }

        public override void ClearListPlacement()
        {
            ListPlacement.Clear();
            dictAdsCell.Clear();
        }

        public override bool IsReady(string placementName)
        {
            if (dictAdsCell.TryGetValue(placementName, out var adsCell) == false)
            {
                var adsPlacement = ListPlacement.FirstOrDefault(p => p.placementName == placementName);
                if (adsPlacement == null)
                    return false;
                adsCell = CreateAdsCell(adsPlacement);
                dictAdsCell.Add(placementName, adsCell);
            }

            return adsCell.IsReady();
        }

        public override void Load(string placementName)
        {
            if (dictAdsCell.TryGetValue(placementName, out var adsCell) == false)
            {
                var adsPlacement = ListPlacement.FirstOrDefault(p => p.placementName == placementName);
                if (adsPlacement == null)
                    return;
                adsCell = CreateAdsCell(adsPlacement);
                dictAdsCell.Add(placementName, adsCell);
            }

            if (adsCell.IsReady())
                return;
            if (adsCell.IsLoading())
                return;
            adsCell.Load();
        }

        protected abstract RewardedAdsCell CreateAdsCell(AdsPlacement placement);

        public override WaitToken<ShowRewardedResult> Show(string placementName,
            Dictionary<object, object> parameters)
        {
            if (dictAdsCell.TryGetValue(placementName, out var adsCell) == false)
            {
                var adsPlacement = ListPlacement.FirstOrDefault(p => p.placementName == placementName);
                if (adsPlacement == null)
                    return null;
                adsCell = CreateAdsCell(adsPlacement);
                dictAdsCell.Add(placementName, adsCell);
            }

            WaitToken<ShowRewardedResult> waitToken = new WaitToken<ShowRewardedResult>();

            IEnumerator ShowProcess()
            {
                adsCell.Show(parameters, waitToken);
                yield break;
            }

            GetMonoManager().RunCoroutine(ShowProcess());

            return waitToken;
        }
    }
}
