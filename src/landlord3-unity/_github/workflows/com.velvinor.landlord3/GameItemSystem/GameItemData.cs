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
		public object AmountObj => default;

		public AmountType AmountType => default;

		public long AmountLong => default;

		public decimal AmountDecimal => default;

		public BigInteger AmountBigInt => default;

		public void SetAmount(long value) { }

		public void SetAmount(decimal value) { }

		public void SetAmount(BigInteger value) { }

		public virtual void PlusAmount(long value) { }

		public virtual void PlusAmount(decimal value) { }

		public virtual void PlusAmount(BigInteger value) { }

		public virtual void MinusAmount(long value) { }

		public virtual void MinusAmount(decimal value) { }

		public virtual void MinusAmount(BigInteger value) { }

		public virtual void MultiAmount(long multiplier,
			RoundType roundType = RoundType.Default)
		{
		}

		public virtual void MultiAmount(decimal multiplier,
			RoundType roundType = RoundType.Default)
		{
		}

		public virtual void MultiAmount(BigInteger multiplier,
			RoundType roundType = RoundType.Default)
		{
		}

		public virtual void DivideAmount(long divisor,
			RoundType roundType = RoundType.Default)
		{
		}

		public virtual void DivideAmount(decimal divisor,
			RoundType roundType = RoundType.Default)
		{
		}

		public virtual void DivideAmount(BigInteger divisor,
			RoundType roundType = RoundType.Default)
		{
		}
	}
}
