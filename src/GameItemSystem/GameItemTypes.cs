namespace GameItemSystem
{
    public enum AmountType
    {
        Undefined,
        Int,
        Long,
        Decimal,
        BigInt,
    }

    public enum RoundType
    {
        Default,
        UP,
        DONW,
    }

    public enum GameItemType
    {
        Item,
        Currency,
        Bundle,
    }

    /// <summary>How an item's amount goes into its node: replace the node's amount, or add to it.</summary>
    public enum ExportAmountDataToNodeMode
    {
        Set,
        Plus,
    }
}
