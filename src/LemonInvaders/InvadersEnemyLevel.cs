namespace LemonInvaders
{
    /// <summary>An invader's level: the hits it still takes (a level-3 enemy dies at the third hit); a boss's level sets its health.</summary>
    public enum InvadersEnemyLevel
    {
        Dead = 1,
        Level1,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6,
        Level7,
        Level8
    }
}
