/*
 * Base of the format sub-managers, which reload their placements not ready.
 */
namespace VelvaLin.AdsSystem
{
    public abstract class SubAdsManager
    {
        public AdsManager AdsManager
        {
            get;
            set;
        }

        public abstract void LoadAllPlacementNotReady();

    }
}
