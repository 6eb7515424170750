namespace LemonTrap
{
    /// <summary>How a trap's body acts once its warning is over.</summary>
    public enum TrapMoveType
    {
        Stay,
        MoveToWard
    }

    public enum TrapClass
    {
        Knife,
        Meteorite,
        Saw,
        Fire,
        Laser
    }

    /// <summary>The trap pools: each name is a pool whose prefab is at Resources "Pool/&lt;name&gt;".</summary>
    public enum PoolItemType
    {
        TrapKnife1Item,
        Trap_meteorite_itemItem,
        TrapRawItem,
        TrapFireItem,
        TrapLaserItem
    }

    public enum ThemeGame
    {
        Wind,
        Land,
        Fire,
        Rock,
        Water
    }
}
