/*
 * States of a rewarded ad cell: Failed is -1, and the rest run 0 to 5.
 */
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public enum RewardedAdsCellStatus
    {
        Failed = -1,
        WaitToLoad = 0,
        Loading = 1,
        WaitToShow = 2,
        Showing = 3,
        Skipped = 4,
        Finished = 5,
    }
}
