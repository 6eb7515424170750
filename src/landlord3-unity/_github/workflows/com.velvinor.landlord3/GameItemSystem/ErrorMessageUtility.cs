namespace GameItemSystem
{
    public static class ErrorMessageUtility
    {
        public static string AmountTypeIsUndefined()
        {
            return null;
        }

        public static string NotSupportAmountType(AmountType amountType)
        {
            return null;
        }

        public static string NotSupportRoundType(RoundType roundType)
        {
            return null;
        }
    }
}
