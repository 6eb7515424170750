/*
 * Performs amount arithmetic on long, with Boxing and Unboxing moving values between object and
 * the form that AmountType selects. Decimal or BigInteger operands are converted down to long
 * before adding or subtracting. Multiplying or dividing by them goes through decimal and is
 * rounded back to long by RoundType. Every Obj overload unboxes its first argument as Long,
 * whatever the second argument's type, then applies the same operation.
 */
using System;
using System.Numerics;

namespace GameItemSystem
{
    public static class AmountCalculator_Long
    {
        /// <summary>
        /// Int and Long both produce a boxed long, not an int. An unlisted type gives null.
        /// </summary>
        public static object Boxing(long input, AmountType outputType)
        {
            switch (outputType)
            {
                case AmountType.Int:
                case AmountType.Long: return input;
                case AmountType.Decimal: return (decimal)input;
                case AmountType.BigInt: return new BigInteger(input);
            }
            return null;
        }
        /// <summary>
        /// The Decimal case needs a boxed decimal and truncates toward zero. The BigInt case throws
        /// OverflowException outside the long range. An unlisted type gives 0.
        /// </summary>
        public static long Unboxing(object input, AmountType inputType)
        {
            switch (inputType)
            {
                case AmountType.Int:
                case AmountType.Long: return Convert.ToInt64(input);
                case AmountType.Decimal: return (long)(decimal)input;
                case AmountType.BigInt: return (long)(BigInteger)input;
            }
            return 0;
        }

        public static long Plus(long a, long b) => a + b;

        /// <summary>
        /// The decimal is truncated toward zero first, so 5 plus 2.7m is 7.
        /// </summary>
        public static long Plus(long a, decimal b) => a + (long)b;
        public static long Plus(long a, BigInteger b) => a + (long)b;

        public static long Minus(long a, long b) => a - b;
        public static long Minus(long a, decimal b) => a - (long)b;
        public static long Minus(long a, BigInteger b) => a - (long)b;
        /// <summary>
        /// An integer product needs no rounding, so roundType is unused.
        /// </summary>
        public static long Multi(long a, long multiplier, RoundType roundType = RoundType.Default) => a * multiplier;
        public static long Multi(long a, decimal multiplier, RoundType roundType = RoundType.Default)
        {
            // Math.Round without a mode rounds half to even. For 5 * 0.5m = 2.5, Default gives 2,
            // UP gives 3 and DONW gives 2. A result outside the long range throws
            // OverflowException on the cast.
            decimal result = a * multiplier;
            return roundType switch
            {
                RoundType.UP => (long)Math.Ceiling(result),
                RoundType.DONW => (long)Math.Floor(result),
                _ => (long)Math.Round(result),
            };
        }
        public static long Multi(long a, BigInteger multiplier, RoundType roundType = RoundType.Default)
        {
            // Converting the multiplier to decimal throws OverflowException beyond decimal's
            // range. The product is whole, so rounding changes nothing.
            return Multi(a, (decimal)multiplier, roundType);
        }
        public static long Divide(long a, long divisor, RoundType roundType = RoundType.Default)
        {
            // Casting a to decimal before dividing avoids integer truncation. For -7 / 2 = -3.5,
            // Default gives -4, UP gives -3 and DONW gives -4. A zero divisor throws
            // DivideByZeroException.
            decimal result = (decimal)a / divisor;
            return roundType switch
            {
                RoundType.UP => (long)Math.Ceiling(result),
                RoundType.DONW => (long)Math.Floor(result),
                _ => (long)Math.Round(result),
            };
        }
        public static long Divide(long a, decimal divisor, RoundType roundType = RoundType.Default)
        {
            decimal result = a / divisor;
            return roundType switch
            {
                RoundType.UP => (long)Math.Ceiling(result),
                RoundType.DONW => (long)Math.Floor(result),
                _ => (long)Math.Round(result),
            };
        }
        public static long Divide(long a, BigInteger divisor, RoundType roundType = RoundType.Default)
        {
            // The BigInteger divisor must fit in decimal for the conversion to succeed.
            decimal result = a / (decimal)divisor;
            return roundType switch
            {
                RoundType.UP => (long)Math.Ceiling(result),
                RoundType.DONW => (long)Math.Floor(result),
                _ => (long)Math.Round(result),
            };
        }
        /// <summary>
        /// aObj must be something Convert.ToInt64 accepts, since every Obj overload unboxes it as
        /// Long.
        /// </summary>
        public static long PlusObj(object aObj, long b)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return a + b;
        }
        public static long PlusObj(object aObj, decimal b)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return Plus(a, b);
        }
        public static long PlusObj(object aObj, BigInteger b)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return Plus(a, b);
        }

        public static long MinusObj(object aObj, long b)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return a - b;
        }
        public static long MinusObj(object aObj, decimal b)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return Minus(a, b);
        }
        public static long MinusObj(object aObj, BigInteger b)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return Minus(a, b);
        }
        public static long MultiObj(object aObj, long multiplier, RoundType roundType = RoundType.Default)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return Multi(a, multiplier, roundType);
        }
        public static long MultiObj(object aObj, decimal multiplier, RoundType roundType = RoundType.Default)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return Multi(a, multiplier, roundType);
        }
        public static long MultiObj(object aObj, BigInteger multiplier, RoundType roundType = RoundType.Default)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return Multi(a, multiplier, roundType);
        }
        public static long DivideObj(object aObj, long divisor, RoundType roundType = RoundType.Default)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return Divide(a, divisor, roundType);
        }
        public static long DivideObj(object aObj, decimal divisor, RoundType roundType = RoundType.Default)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return Divide(a, divisor, roundType);
        }
        public static long DivideObj(object aObj, BigInteger divisor, RoundType roundType = RoundType.Default)
        {
            long a = Unboxing(aObj, AmountType.Long);
            return Divide(a, divisor, roundType);
        }
    }
}
