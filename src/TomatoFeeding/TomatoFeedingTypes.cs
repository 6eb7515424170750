namespace TomatoFeeding
{
    /// <summary>The kind of a level's missions; on a food, NONE marks the food the tomato asks for.</summary>
    public enum MissionType
    {
        NONE,
        REGULAR,
        MAGIC,
    }

    public enum TomatoFoodType
    {
        Normal,
        Mixed,
    }

    /// <summary>The events on which the mission items' balance is checked.</summary>
    public enum ItemUsage
    {
        TomatoWinEvent,
    }
}
