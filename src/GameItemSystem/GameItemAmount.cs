/*
 * Stores an amount as a kind tag plus its number written in invariant-culture text, so every kind
 * serializes as the same two fields. The As methods parse the text back according to the tag, and
 * Undefined reads as zero.
 */
using System;
using System.Globalization;
using System.Numerics;

namespace GameItemSystem
{
    /// <summary>An item's amount: its type and its number, kept as invariant text so that every type saves alike.</summary>
    [Serializable]
    public class GameItemAmount
    {
        public AmountType type;
        public string value;

        public GameItemAmount() { }

        public GameItemAmount(long value) : this(AmountType.Long, value.ToString(CultureInfo.InvariantCulture)) { }

        public GameItemAmount(decimal value) : this(AmountType.Decimal, value.ToString(CultureInfo.InvariantCulture)) { }

        public GameItemAmount(BigInteger value) : this(AmountType.BigInt, value.ToString(CultureInfo.InvariantCulture)) { }

        private GameItemAmount(AmountType type, string value)
        {
            this.type = type;
            this.value = value;
        }

        /// <summary>
        /// Decimals are compared as decimals, so 0.5 counts as positive even though AsBigInt would
        /// truncate it to 0. Undefined reads as zero and so is never positive.
        /// </summary>
        public bool IsPositive() => type == AmountType.Decimal ? AsDecimal() > 0m : AsBigInt().Sign > 0;

        public decimal AsDecimal() => type == AmountType.Undefined ? 0m : decimal.Parse(value, CultureInfo.InvariantCulture);

        public BigInteger AsBigInt()
        {
            if (type == AmountType.Undefined)
                return BigInteger.Zero;
            return type == AmountType.Decimal ? new BigInteger(AsDecimal()) : BigInteger.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The explicit BigInteger-to-long cast throws OverflowException when the amount lies
        /// outside the long range.
        /// </summary>
        public long AsLong() => (long)AsBigInt();
    }
}
