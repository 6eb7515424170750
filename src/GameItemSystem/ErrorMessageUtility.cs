/*
 * Builds the fixed error texts for an undefined amount, an unsupported AmountType or an
 * unsupported RoundType, putting the given enum value into the message.
 */
namespace GameItemSystem
{
    public static class ErrorMessageUtility
    {
        public static string AmountTypeIsUndefined()
        {
            return "The amount type is undefined.";
        }

        public static string NotSupportAmountType(AmountType amountType)
        {
            return $"The amount type {amountType} is not supported.";
        }

        public static string NotSupportRoundType(RoundType roundType)
        {
            return $"The round type {roundType} is not supported.";
        }
    }
}
