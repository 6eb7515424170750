/*
 * Decimal arithmetic for amounts that are held as boxed objects tagged with an AmountType. Boxing
 * turns a decimal into the runtime type named by the tag, and Unboxing reads one back as decimal.
 * The Obj overloads unbox their first operand with the tag that matches the type of their second
 * operand; MultiObj and DivideObj then hand off to Multi and Divide, while PlusObj and MinusObj
 * compute inline. Multiplication and division round to a whole number according to RoundType, but
 * addition and subtraction keep any fraction.
 */
using System;
using System.Numerics;

namespace GameItemSystem
{
    public static class AmountCalculator_Decimal
    {
        /// <summary>
        /// Int and Long casts truncate toward zero (2.7 becomes 2) and throw OverflowException when
        /// out of range; an AmountType not listed falls through to null.
        /// </summary>
        public static object Boxing(decimal input, AmountType outputType)
        {
            switch (outputType)
            {
                case AmountType.Int: return (int)input;
                case AmountType.Long: return (long)input;
                case AmountType.Decimal: return input;
                case AmountType.BigInt: return new BigInteger(input);
            }
            return null;
        }
        /// <summary>
        /// The boxed value must fit the tag: Int and Long go through Convert.ToDecimal, which
        /// accepts any convertible number, but Decimal and BigInt cast the object directly and
        /// throw InvalidCastException for any other boxed type; an unlisted tag yields 0.
        /// </summary>
        public static decimal Unboxing(object input, AmountType inputType)
        {
            switch (inputType)
            {
                case AmountType.Int:
                case AmountType.Long: return Convert.ToDecimal(input);
                case AmountType.Decimal: return (decimal)input;
                case AmountType.BigInt: return (decimal)(BigInteger)input;
            }
            return 0;
        }
        public static decimal Plus(decimal a, long b) => a + b;
        public static decimal Plus(decimal a, decimal b) => a + b;
        /// <summary>
        /// Casting the BigInteger throws OverflowException when it lies outside the decimal range
        /// of about ±7.9e28.
        /// </summary>
        public static decimal Plus(decimal a, BigInteger b) => a + (decimal)b;
        public static decimal Minus(decimal a, long b) => a - b;
        public static decimal Minus(decimal a, decimal b) => a - b;
        public static decimal Minus(decimal a, BigInteger b) => a - (decimal)b;
        /// <summary>
        /// Rounds the product to a whole number: UP takes the ceiling, DONW the floor, and any
        /// other value uses Math.Round, which sends midpoints to the even neighbour; 10.5 × 3 =
        /// 31.5 gives 32, 31 and 32 respectively.
        /// </summary>
        public static decimal Multi(decimal a, long multiplier, RoundType roundType = RoundType.Default)
        {
            decimal result = a * multiplier;
            return roundType switch
            {
                RoundType.UP => Math.Ceiling(result),
                RoundType.DONW => Math.Floor(result),
                _ => Math.Round(result),
            };
        }
        public static decimal Multi(decimal a, decimal multiplier, RoundType roundType = RoundType.Default)
        {
            decimal result = a * multiplier;
            return roundType switch
            {
                RoundType.UP => Math.Ceiling(result),
                RoundType.DONW => Math.Floor(result),
                _ => Math.Round(result),
            };
        }
        public static decimal Multi(decimal a, BigInteger multiplier, RoundType roundType = RoundType.Default)
        {
            // The multiplier is converted to decimal before multiplying, so one beyond decimal
            // range throws before any rounding.
            decimal result = a * (decimal)multiplier;
            return roundType switch
            {
                RoundType.UP => Math.Ceiling(result),
                RoundType.DONW => Math.Floor(result),
                _ => Math.Round(result),
            };
        }
        /// <summary>
        /// A zero divisor throws DivideByZeroException. For 5 / 2 = 2.5, UP gives 3, DONW gives 2,
        /// and the default also gives 2 because 2 is the even neighbour.
        /// </summary>
        public static decimal Divide(decimal a, long divisor, RoundType roundType = RoundType.Default)
        {
            decimal result = a / divisor;
            return roundType switch
            {
                RoundType.UP => Math.Ceiling(result),
                RoundType.DONW => Math.Floor(result),
                _ => Math.Round(result),
            };
        }
        public static decimal Divide(decimal a, decimal divisor, RoundType roundType = RoundType.Default)
        {
            decimal result = a / divisor;
            return roundType switch
            {
                RoundType.UP => Math.Ceiling(result),
                RoundType.DONW => Math.Floor(result),
                _ => Math.Round(result),
            };
        }
        public static decimal Divide(decimal a, BigInteger divisor, RoundType roundType = RoundType.Default)
        {
            decimal result = a / (decimal)divisor;
            return roundType switch
            {
                RoundType.UP => Math.Ceiling(result),
                RoundType.DONW => Math.Floor(result),
                _ => Math.Round(result),
            };
        }
        /// <summary>
        /// aObj is unboxed with the tag matching value's type, so the long overload accepts a boxed
        /// int, long or other convertible number, while the decimal and BigInteger overloads need
        /// exactly that boxed type.
        /// </summary>
        public static decimal PlusObj(object aObj, long value)
        {
            decimal a = Unboxing(aObj, AmountType.Long);
            return a + value;
        }
        public static decimal PlusObj(object aObj, decimal value)
        {
            decimal a = Unboxing(aObj, AmountType.Decimal);
            return a + value;
        }
        public static decimal PlusObj(object aObj, BigInteger value)
        {
            decimal a = Unboxing(aObj, AmountType.BigInt);
            return a + (decimal)value;
        }
        public static decimal MinusObj(object aObj, long value)
        {
            decimal a = Unboxing(aObj, AmountType.Long);
            return a - value;
        }
        public static decimal MinusObj(object aObj, decimal value)
        {
            decimal a = Unboxing(aObj, AmountType.Decimal);
            return a - value;
        }
        public static decimal MinusObj(object aObj, BigInteger value)
        {
            decimal a = Unboxing(aObj, AmountType.BigInt);
            return a - (decimal)value;
        }
        public static decimal MultiObj(object aObj, long multiplier, RoundType roundType = RoundType.Default)
        {
            decimal a = Unboxing(aObj, AmountType.Long);
            return Multi(a, multiplier, roundType);
        }
        public static decimal MultiObj(object aObj, decimal multiplier, RoundType roundType = RoundType.Default)
        {
            decimal a = Unboxing(aObj, AmountType.Decimal);
            return Multi(a, multiplier, roundType);
        }
        public static decimal MultiObj(object aObj, BigInteger multiplier, RoundType roundType = RoundType.Default)
        {
            decimal a = Unboxing(aObj, AmountType.BigInt);
            return Multi(a, multiplier, roundType);
        }
        /// <summary>
        /// Same unboxing rule as PlusObj, after which Divide applies the rounding.
        /// </summary>
        public static decimal DivideObj(object aObj, long divisor, RoundType roundType = RoundType.Default)
        {
            decimal a = Unboxing(aObj, AmountType.Long);
            return Divide(a, divisor, roundType);
        }
        public static decimal DivideObj(object aObj, decimal divisor, RoundType roundType = RoundType.Default)
        {
            decimal a = Unboxing(aObj, AmountType.Decimal);
            return Divide(a, divisor, roundType);
        }
        public static decimal DivideObj(object aObj, BigInteger divisor, RoundType roundType = RoundType.Default)
        {
            decimal a = Unboxing(aObj, AmountType.BigInt);
            return Divide(a, divisor, roundType);
        }
    }
}
