using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public class OnAdsPaidData
    {
        public string adsServiceId;
        public string adsServiceName;
        public string adsNetworkName;
        public string adsUnit;
        public string adsFormat;
        public double revenue;
        public string currency;
    }
}
