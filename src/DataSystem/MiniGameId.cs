namespace DataSystem
{
    /// <summary>The six mini-games, as tracked by TrackingDI.</summary>
    public enum MiniGameId
    {
        LemonIQTest,
        LemonTrap,
        LemonInvaders,
        TomatoFeeding,
        TomatoCrazy,
        TomatoJigsaw,
    }
}
