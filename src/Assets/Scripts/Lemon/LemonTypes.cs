namespace Lemon
{
    /// <summary>The state of a Lemon round, or of one of its enemies or traps.</summary>
    public enum LemonState
    {
        NONE,
        PLAY,
        WIN,
        LOSE,
        HEAL_TARGET
    }

    /// <summary>The three Lemon mini-games.</summary>
    public enum LemonGameType
    {
        IQTest,
        Trap,
        Invaders
    }

    /// <summary>The skins of LemonSpineAnimation.</summary>
    public enum LemonSkin
    {
        Default,
        Glass,
        Knife,
        Purple
    }

    /// <summary>The animations of LemonSpineAnimation.</summary>
    public enum LemonAnimation
    {
        Idle,
        Talk,
        Eat,
        Cough,
        JumpScare,
        Die
    }
}
