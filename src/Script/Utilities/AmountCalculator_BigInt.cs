/*
 * Performs amount arithmetic on BigInteger and converts to and from the boxed long, decimal or
 * BigInteger form that AmountType selects. The Obj overloads unbox their first argument with a
 * fixed AmountType, then apply the same operation as the typed overloads. Decimal multipliers and
 * divisors become an exact integer fraction through ToFraction. Every division, including
 * multiplication by a decimal, ends in DivideRounded, where RoundType decides what happens to a
 * remainder.
 */
using System.Numerics;

namespace GameItemSystem
{
    public static class AmountCalculator_BigInt
    {
        /// <summary>
        /// Int and Long both yield a boxed long. The explicit long and decimal casts throw
        /// OverflowException outside their range, and an unlisted type gives null.
        /// </summary>
        public static object Boxing(BigInteger input, AmountType outputType)
        {
            switch (outputType)
            {
                case AmountType.Int:
                case AmountType.Long: return (long)input;
                case AmountType.Decimal: return (decimal)input;
                case AmountType.BigInt: return input;
            }
            return null;
        }
        /// <summary>
        /// Convert.ToInt64 accepts a boxed int as well as a boxed long. The Decimal and BigInt
        /// cases are unbox casts that need exactly that boxed type. An unlisted type gives 0.
        /// </summary>
        public static BigInteger Unboxing(object input, AmountType inputType)
        {
            switch (inputType)
            {
                case AmountType.Int:
                case AmountType.Long: return new BigInteger(System.Convert.ToInt64(input));
                case AmountType.Decimal: return new BigInteger((decimal)input);
                case AmountType.BigInt: return (BigInteger)input;
            }
            return 0;
        }
        public static BigInteger Plus(BigInteger a, long b) => a + b;
        /// <summary>
        /// new BigInteger(decimal) drops the fraction toward zero, so adding 2.7m adds only 2.
        /// </summary>
        public static BigInteger Plus(BigInteger a, decimal b) => a + new BigInteger(b);
        public static BigInteger Plus(BigInteger a, BigInteger b) => a + b;
        public static BigInteger Minus(BigInteger a, long b) => a - b;
        public static BigInteger Minus(BigInteger a, decimal b) => a - new BigInteger(b);
        public static BigInteger Minus(BigInteger a, BigInteger b) => a - b;
        /// <summary>
        /// An integer product is exact, so roundType is unused.
        /// </summary>
        public static BigInteger Multi(BigInteger a, long multiplier, RoundType roundType = RoundType.Default) => a * multiplier;
        public static BigInteger Multi(BigInteger a, decimal multiplier, RoundType roundType = RoundType.Default)
        {
            // Multiplying by numerator over denominator keeps the decimal exact: 10 times 1.25m is
            // 1250 over 100, which is 12 remainder 50. Default rounds that to the even 12, while
            // UP gives 13.
            BigInteger numerator = ToFraction(multiplier, out BigInteger denominator);
            return DivideRounded(a * numerator, denominator, roundType);
        }
        public static BigInteger Multi(BigInteger a, BigInteger multiplier, RoundType roundType = RoundType.Default)
        {
            return a * multiplier;
        }
        public static BigInteger Divide(BigInteger a, long divisor, RoundType roundType = RoundType.Default) => DivideRounded(a, divisor, roundType);
        public static BigInteger Divide(BigInteger a, decimal divisor, RoundType roundType = RoundType.Default)
        {
            BigInteger numerator = ToFraction(divisor, out BigInteger denominator);
            // Dividing by n/d is multiplying by d and dividing by n, so 10 / 0.4m becomes 100 / 4
            // = 25. A zero divisor gives numerator 0, and DivRem throws DivideByZeroException.
            return DivideRounded(a * denominator, numerator, roundType);
        }
        public static BigInteger Divide(BigInteger a, BigInteger divisor, RoundType roundType = RoundType.Default)
        {
            return DivideRounded(a, divisor, roundType);
        }
        /// <summary>
        /// Each Obj overload unboxes aObj with the AmountType of its second argument. aObj must
        /// therefore be a boxed int or long, a boxed decimal, or a boxed BigInteger.
        /// </summary>
        public static BigInteger PlusObj(object aObj, long b)
        {
            BigInteger a = Unboxing(aObj, AmountType.Long);
            return a + b;
        }
        public static BigInteger PlusObj(object aObj, decimal b)
        {
            BigInteger a = Unboxing(aObj, AmountType.Decimal);
            return a + new BigInteger(b);
        }
        public static BigInteger PlusObj(object aObj, BigInteger value)
        {
            BigInteger a = Unboxing(aObj, AmountType.BigInt);
            return a + value;
        }
        public static BigInteger MinusObj(object aObj, long b)
        {
            BigInteger a = Unboxing(aObj, AmountType.Long);
            return a - b;
        }
        public static BigInteger MinusObj(object aObj, decimal b)
        {
            BigInteger a = Unboxing(aObj, AmountType.Decimal);
            return a - new BigInteger(b);
        }
        public static BigInteger MinusObj(object aObj, BigInteger b)
        {
            BigInteger a = Unboxing(aObj, AmountType.BigInt);
            return a - b;
        }
        public static BigInteger MultiObj(object aObj, long multiplier, RoundType roundType = RoundType.Default)
        {
            BigInteger a = Unboxing(aObj, AmountType.Long);
            return Multi(a, multiplier, roundType);
        }
        public static BigInteger MultiObj(object aObj, decimal multiplier, RoundType roundType = RoundType.Default)
        {
            BigInteger a = Unboxing(aObj, AmountType.Decimal);
            return Multi(a, multiplier, roundType);
        }
        public static BigInteger MultiObj(object aObj, BigInteger multiplier, RoundType roundType = RoundType.Default)
        {
            BigInteger a = Unboxing(aObj, AmountType.BigInt);
            return Multi(a, multiplier, roundType);
        }
        public static BigInteger DivideObj(object aObj, long divisor, RoundType roundType = RoundType.Default)
        {
            BigInteger a = Unboxing(aObj, AmountType.Long);
            return Divide(a, divisor, roundType);
        }
        public static BigInteger DivideObj(object aObj, decimal divisor, RoundType roundType = RoundType.Default)
        {
            BigInteger a = Unboxing(aObj, AmountType.Decimal);
            return Divide(a, divisor, roundType);
        }
        public static BigInteger DivideObj(object aObj, BigInteger divisor, RoundType roundType = RoundType.Default)
        {
            BigInteger a = Unboxing(aObj, AmountType.BigInt);
            return Divide(a, divisor, roundType);
        }

        /// <summary>
        /// decimal.GetBits holds the 96-bit unsigned integer in elements 0 to 2 and the scale in
        /// bits 16 to 23 of element 3. The value is that integer over 10 to the scale, so 1.25m
        /// gives 125 over 100.
        /// </summary>
        private static BigInteger ToFraction(decimal value, out BigInteger denominator)
        {
            int[] bits = decimal.GetBits(value);
            int scale = (bits[3] >> 16) & 0xFF;
            denominator = BigInteger.Pow(10, scale);
            // Each word is cast through uint so that a set top bit is not sign-extended when it is
            // shifted into place.
            BigInteger numerator = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
            return value < 0 ? -numerator : numerator;
        }

        private static BigInteger DivideRounded(BigInteger dividend, BigInteger divisor, RoundType roundType)
        {
            // A positive divisor keeps the remainder's sign equal to the sign of the exact
            // fraction and lets the half-way test compare against divisor directly.
            if (divisor.Sign < 0)
            {
                dividend = -dividend;
                divisor = -divisor;
            }
            BigInteger quotient = BigInteger.DivRem(dividend, divisor, out BigInteger remainder);
            if (remainder.IsZero)
                return quotient;
            switch (roundType)
            {
                case RoundType.UP:
                    // DivRem truncates toward zero, so a positive remainder means the exact result
                    // lies above the quotient and UP adds one. A negative remainder is already at
                    // the ceiling.
                    return remainder.Sign > 0 ? quotient + 1 : quotient;
                case RoundType.DONW:
                    // A negative remainder means the exact result lies below the quotient, so DONW
                    // steps down to the floor.
                    return remainder.Sign < 0 ? quotient - 1 : quotient;
                default:
                    // Default rounds half to even, moving by the remainder's sign. For -7 / 2, the
                    // quotient is -3 and the remainder -1; twice equals 2 and -3 is odd, so the
                    // result is -4. 5 / 2 stays 2.
                    BigInteger twice = BigInteger.Abs(remainder) * 2;
                    if (twice > divisor || (twice == divisor && !quotient.IsEven))
                        return quotient + remainder.Sign;
                    return quotient;
            }
        }
    }
}
