/*
 * Allows interstitials once total mini-game wins reach the stored minimum, which is floored at 2:
 * a stored 1 gives 2, and a stored 5 gives 5.
 */
using DataSystem;
using UnityEngine;
using VelvaLin.AdsSystem;

namespace AdsSystem.AdsConditions 
{
    public class InterConditionNumberFinishMiniGame : AdsCondition
    {
        public override bool CanShow()
        {
            return TrackingDI.GetTotalMiniGameNumberWin() >= Mathf.Max(PlayerPrefs.GetInt(AdsConstants.KEY_ADS_MIN_WIN_MINI_GAME, 2), 2);
        }
    }
}
