using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public abstract class AdsSelector : MonoBehaviour
    {
        public abstract AdsReadyData SelectAdsReadyOrLoadIfNot();
        public abstract AdsReadyData SelectAdsReadyOrLoadIfNot(string placementName);
    }
}
