/*
 * Converts between money-type strings and MoneyType, and formats amounts as one-decimal text, with
 * or without a rich-text sprite tag for the type's icon placed before or after the number.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DataSystem.Money
{
    public static class MoneyExtension
    {
        private static Dictionary<string, MoneyType> dictStringToType = new Dictionary<string, MoneyType>()
        {
            { "coin", MoneyType.Coin },
            { "gem", MoneyType.Gem },
        };

        public static MoneyType FromString(string moneyType)
        {
            // Lookup is case-sensitive and any unknown key falls back to Coin, so "Gem" yields
            // Coin.
            if (dictStringToType.TryGetValue(moneyType, out var moneyTypeValue))
                return moneyTypeValue;

            return MoneyType.Coin;
        }

        public static string GetTextIcon(this MoneyType moneyType)
        {
            // Uses the lower-cased enum name, so Gem gives <sprite name=gem>.
            return $"<sprite name={moneyType.ToString().ToLower()}>";
        }

        private static string StringFormat(string format, params object[] args)
        {
            return string.Format(System.Threading.Thread.CurrentThread.CurrentCulture, format, args);
        }

        public static string ToString(MoneyType moneyType, decimal amount, bool thousandsSeparator = true)
        {
            // Default decimal rounding goes to the even digit: 2.25 becomes 2.2 and 1234.56
            // becomes 1234.6, which shows as "1,234.6" with N1 in an en-US culture or as "1234.6"
            // with 0.0.
            amount = decimal.Round(amount, 1);

            string formatNumber = thousandsSeparator ? "N1" : "0.0";
            return StringFormat("{0}", amount.ToString(formatNumber));
        }
        
        public static string ToStringWithIcon(MoneyType moneyType, decimal amount, bool thousandsSeparator = true)
        {
            return moneyType.GetTextIcon() + ToString(moneyType, amount, thousandsSeparator);
        }

        public static string ToStringWithIconReverse(MoneyType moneyType, decimal amount, bool thousandsSeparator = true)
        {
            return ToString(moneyType, amount, thousandsSeparator) + moneyType.GetTextIcon();
        }
    }
}
