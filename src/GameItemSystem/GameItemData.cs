/*
 * Holds one game item's id, nftId and amount, and does arithmetic on that amount. The amount lives
 * in a GameItemAmount that can be read as a long, a decimal or a BigInteger. Every Plus, Minus,
 * Multi and Divide overload hands three calculators to Calculate, which runs only the one matching
 * the stored type and replaces the amount with its result. GameItemDataHandler uses these methods
 * when it edits saved nodes.
 */
using System;
using System.Numerics;

namespace GameItemSystem
{
	public class GameItemData
	{
		// item identifier
		public string id;

		// item nft identifier
		public string nftId;

		// amount of item
		private object amountObj;

		// amount type of item
		private AmountType amountType;

		// amount of item, as saved
		public GameItemAmount amount = new GameItemAmount();

		// the permanent item (bundle) this one was unpacked into
		[NonSerialized]
		public GameItemData linkedPermanentData;

		/// <summary>
		/// Boxes the amount in its own type. An Int amount is read through the long view and
		/// narrowed to int, and any other unlisted type gives null.
		/// </summary>
		public object AmountObj => AmountType switch
		{
			AmountType.Int => (int)AmountLong,
			AmountType.Long => AmountLong,
			AmountType.Decimal => AmountDecimal,
			AmountType.BigInt => AmountBigInt,
			_ => null,
		};

		public AmountType AmountType => amount.type;

		public long AmountLong => amount.AsLong();

		public decimal AmountDecimal => amount.AsDecimal();

		public BigInteger AmountBigInt => amount.AsBigInt();

		public bool IsAmountUndefined() => AmountType == AmountType.Undefined;

		/// <summary>Takes in the amount of the item already owned, so that this one holds the whole.</summary>
		public void SetExistedData(GameItemData existedData)
		{
			// A null item leaves the amount unchanged.
			if (existedData == null)
				return;
			// A decimal amount is added as decimal; every other type, Undefined included, goes
			// through the BigInteger overload. The calculator is then chosen by this item's type,
			// not the other's: a Long item taking Decimal 2.5 runs AmountCalculator_Long.Plus with
			// 2.5.
			if (existedData.AmountType == AmountType.Decimal)
				PlusAmount(existedData.AmountDecimal);
			else
				PlusAmount(existedData.AmountBigInt);
		}

		public void SetAmount(long value) { amount = new GameItemAmount(value); }

		public void SetAmount(decimal value) { amount = new GameItemAmount(value); }

		public void SetAmount(BigInteger value) { amount = new GameItemAmount(value); }

		// applies the calculation of the amount's own type (an undefined amount counts as a long 0)
		private void Calculate(Func<long, long> onLong, Func<decimal, decimal> onDecimal, Func<BigInteger, BigInteger> onBigInt)
		{
			// Int and Undefined share the long branch with Long. SetAmount builds a new
			// GameItemAmount rather than changing the old one, so an amount object held elsewhere
			// keeps its old value.
			if (AmountType == AmountType.Decimal)
				SetAmount(onDecimal(AmountDecimal));
			else if (AmountType == AmountType.BigInt)
				SetAmount(onBigInt(AmountBigInt));
			else
				SetAmount(onLong(AmountLong));
		}

		/// <summary>
		/// The argument keeps its own type while the stored type picks the calculator: a BigInt
		/// item plus long 3 runs AmountCalculator_BigInt.Plus(current, 3).
		/// </summary>
		public virtual void PlusAmount(long value) { Calculate(a => AmountCalculator_Long.Plus(a, value), a => AmountCalculator_Decimal.Plus(a, value), a => AmountCalculator_BigInt.Plus(a, value)); }

		public virtual void PlusAmount(decimal value) { Calculate(a => AmountCalculator_Long.Plus(a, value), a => AmountCalculator_Decimal.Plus(a, value), a => AmountCalculator_BigInt.Plus(a, value)); }

		public virtual void PlusAmount(BigInteger value) { Calculate(a => AmountCalculator_Long.Plus(a, value), a => AmountCalculator_Decimal.Plus(a, value), a => AmountCalculator_BigInt.Plus(a, value)); }

		public virtual void MinusAmount(long value) { Calculate(a => AmountCalculator_Long.Minus(a, value), a => AmountCalculator_Decimal.Minus(a, value), a => AmountCalculator_BigInt.Minus(a, value)); }

		public virtual void MinusAmount(decimal value) { Calculate(a => AmountCalculator_Long.Minus(a, value), a => AmountCalculator_Decimal.Minus(a, value), a => AmountCalculator_BigInt.Minus(a, value)); }

		public virtual void MinusAmount(BigInteger value) { Calculate(a => AmountCalculator_Long.Minus(a, value), a => AmountCalculator_Decimal.Minus(a, value), a => AmountCalculator_BigInt.Minus(a, value)); }

		/// <summary>
		/// The round type goes unchanged to whichever calculator runs; RoundType.Default is used
		/// when none is given.
		/// </summary>
		public virtual void MultiAmount(long multiplier,
			RoundType roundType = RoundType.Default)
		{
			Calculate(a => AmountCalculator_Long.Multi(a, multiplier, roundType), a => AmountCalculator_Decimal.Multi(a, multiplier, roundType), a => AmountCalculator_BigInt.Multi(a, multiplier, roundType));
		}

		public virtual void MultiAmount(decimal multiplier,
			RoundType roundType = RoundType.Default)
		{
			Calculate(a => AmountCalculator_Long.Multi(a, multiplier, roundType), a => AmountCalculator_Decimal.Multi(a, multiplier, roundType), a => AmountCalculator_BigInt.Multi(a, multiplier, roundType));
		}

		public virtual void MultiAmount(BigInteger multiplier,
			RoundType roundType = RoundType.Default)
		{
			Calculate(a => AmountCalculator_Long.Multi(a, multiplier, roundType), a => AmountCalculator_Decimal.Multi(a, multiplier, roundType), a => AmountCalculator_BigInt.Multi(a, multiplier, roundType));
		}

		/// <summary>
		/// Routed like MultiAmount; the calculator for the stored type divides and applies the
		/// round type.
		/// </summary>
		public virtual void DivideAmount(long divisor,
			RoundType roundType = RoundType.Default)
		{
			Calculate(a => AmountCalculator_Long.Divide(a, divisor, roundType), a => AmountCalculator_Decimal.Divide(a, divisor, roundType), a => AmountCalculator_BigInt.Divide(a, divisor, roundType));
		}

		public virtual void DivideAmount(decimal divisor,
			RoundType roundType = RoundType.Default)
		{
			Calculate(a => AmountCalculator_Long.Divide(a, divisor, roundType), a => AmountCalculator_Decimal.Divide(a, divisor, roundType), a => AmountCalculator_BigInt.Divide(a, divisor, roundType));
		}

		public virtual void DivideAmount(BigInteger divisor,
			RoundType roundType = RoundType.Default)
		{
			Calculate(a => AmountCalculator_Long.Divide(a, divisor, roundType), a => AmountCalculator_Decimal.Divide(a, divisor, roundType), a => AmountCalculator_BigInt.Divide(a, divisor, roundType));
		}
	}
}
