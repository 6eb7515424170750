using UnityEngine;

namespace Lemon
{
    /// <summary>The part of the day a round is played in (it tints the background).</summary>
    public enum TimePartOfDay
    {
        Sun,
        Rain,
        Night
    }

    /// <summary>The round's settings that the Invaders boosters and guide line use.</summary>
    public abstract partial class LemonManager
    {
        /// <summary>
        /// This is static, so every LemonManager shares the part of the day and it outlives the
        /// instance, carrying over between rounds.
        /// </summary>
        private static TimePartOfDay timePartOfDay;

        /// <summary>The round's play time in seconds; a booster's effect lasts a quarter of it.</summary>
        public float timePlay = 20f;

        /// <summary>The guide line's colour, and the colour it takes while the find-way booster shows the whole path.</summary>
        public Color lineColor = Color.white;
        /// <summary>
        /// Opaque green.
        /// </summary>
        public Color pathLineColor = new Color(0f, 1f, 0f, 1f);

        /// <summary>True while the guide line shows the whole path, bounces included (the find-way booster); else it stops at the first wall.</summary>
        [HideInInspector] public bool IsSpawnLineCreator;

        /// <summary>The part of the day, kept from one round to the next.</summary>
        public TimePartOfDay TimePartOfDay
        {
            get { return timePartOfDay; }
            set { timePartOfDay = value; }
        }

        /// <summary>Moves on to the next part of the day (Sun, Rain, Night, then Sun again).</summary>
        public void NextTimePartOfDay()
        {
            // The 3 is the member count of TimePartOfDay. For example, Night (2) + 1 = 3, and 3 %
            // 3 = 0 gives Sun. A new member must change this number.
            TimePartOfDay = (TimePartOfDay)(((int)TimePartOfDay + 1) % 3);
        }
    }
}
