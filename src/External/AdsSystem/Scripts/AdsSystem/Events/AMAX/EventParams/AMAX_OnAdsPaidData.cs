/*
 * Holds one paid-ad revenue report: service, network, ad unit, format, placement, amount and
 * currency. MaxAdInfo returns this same instance, so x.MaxAdInfo.Revenue reads the revenue field.
 * Each alias only forwards a field. Source forwards adsServiceName, not adsServiceId, and
 * adsServiceId has no alias.
 */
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
        public string placement;

        // As the ads tracking reads it, in the names of MAX's ad info.
        public OnAdsPaidData MaxAdInfo => this;
        public string Source => adsServiceName;
        public string NetworkName => adsNetworkName;
        public string AdUnitId => adsUnit;
        public string AdFormat => adsFormat;
        public double Revenue => revenue;
        public string CurrencyCode => currency;
        public string Placement => placement;
    }
}
