/*
 * Outcome of an MRec show, with the service id and placement that showed it.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterShowMRecData : AdsEventDataBase
    {
        public ShowMRecResult showResult;
        public string adsServiceIdShowed;
        public string adsPlacementNameShowed;
    }
}
