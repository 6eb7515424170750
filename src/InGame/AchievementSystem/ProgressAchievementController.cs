using System;
using UnityEngine;

namespace InGame.AchievementSystem
{
    /// <summary>The achievement progress shown to the player; the ads-watched achievement may count some watches in advance.</summary>
    public class ProgressAchievementController : MonoBehaviour
    {
        public SetAchievementCount setAchievementCount;
    }

    [Serializable]
    public class SetAchievementCount
    {
        public Achievement achievement = new Achievement();
    }

    [Serializable]
    public class Achievement
    {
        public int fakeProcess;

        public int GetFakeProcess() => fakeProcess;
    }
}
