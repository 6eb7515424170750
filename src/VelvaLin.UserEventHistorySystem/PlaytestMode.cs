namespace VelvaLin.UserEventHistorySystem
{
    /// <summary>While enabled (a play test), the event history also keeps a copy of each day's amounts marked "(Playtest)".</summary>
    public static class PlaytestMode
    {
        public enum Mode
        {
            Disable,
            Enable,
        }

        public static Mode mode = Mode.Disable;
    }
}
