using VelvaLin.RxSystem;
using System.Collections.Generic;

namespace DataSystem.Money
{
	// Token: 0x02000324 RID: 804
	public static class MoneyDI
	{
		// Token: 0x04000A20 RID: 2592
		public static readonly Subject<MoneyTransactionData> onTransaction;

		// Token: 0x04000A21 RID: 2593
		public static MoneyCoin Coin;

		// Token: 0x04000A22 RID: 2594
		public static MoneyGem Gem;

		// Token: 0x060010F7 RID: 4343 RVA: 0x000798BA8 Offset: 0x798BA8 VA: 0x798BA8
		public static bool IsMoneyId(string id)
		{
			return id == Coin.Id || id == Gem.Id;
		}

		// the money of that id or type (coin unless it is the gem)
		private static MoneyNormal Money(string id) => id == Gem.Id ? Gem : Coin;

		private static MoneyNormal Money(MoneyType moneyType) => moneyType == MoneyType.Gem ? Gem : Coin;

		// Token: 0x060010F8 RID: 4344 RVA: 0x000798C88 Offset: 0x798C88 VA: 0x798C88
		public static MoneyTransactionData PlusMoney(string gameItemID, decimal amount, Dictionary<object, object> parameters)
		{
			return Money(gameItemID).Plus(amount, parameters);
		}

		// Token: 0x060010F9 RID: 4345 RVA: 0x000798E38 Offset: 0x798E38 VA: 0x798E38
		public static MoneyTransactionData PlusMoney(string gameItemID, decimal amount, string where, string reason)
		{
			return Money(gameItemID).Plus(amount, where, reason);
		}

		public static MoneyTransactionData PlusMoney(MoneyType moneyType, decimal amount, string where, string reason)
		{
			return Money(moneyType).Plus(amount, where, reason);
		}

		// Token: 0x060010FA RID: 4346 RVA: 0x000798F2C Offset: 0x798F2C VA: 0x798F2C
		public static MoneyTransactionData PlusMoney(string gameItemID, decimal amount)
		{
			return Money(gameItemID).Plus(amount);
		}

		// Token: 0x060010FB RID: 4347 RVA: 0x000798FA8 Offset: 0x798FA8 VA: 0x798FA8
		public static MoneyTransactionData MinusMoney(string gameItemID, decimal amount, Dictionary<object, object> parameters)
		{
			return Money(gameItemID).Minus(amount, parameters);
		}

		// Token: 0x060010FC RID: 4348 RVA: 0x000799158 Offset: 0x799158 VA: 0x799158
		public static MoneyTransactionData MinusMoney(string gameItemID, decimal amount, string where, string reason)
		{
			return Money(gameItemID).Minus(amount, where, reason);
		}

		// Token: 0x060010FD RID: 4349 RVA: 0x00079924C Offset: 0x79924C VA: 0x79924C
		public static MoneyTransactionData MinusMoney(string gameItemID, decimal amount)
		{
			return Money(gameItemID).Minus(amount);
		}

		// Token: 0x060010FE RID: 4350 RVA: 0x0007992C8 Offset: 0x7992C8 VA: 0x7992C8
		public static void NotifyMoneyTransactionData(MoneyTransactionData transactionInfo, bool notifyWhenSuccess = false)
		{
			if (transactionInfo.moneyType == MoneyType.Gem)
				Gem.NotifyTransactionData(transactionInfo, notifyWhenSuccess);
			else
				Coin.NotifyTransactionData(transactionInfo, notifyWhenSuccess);
		}

		// Token: 0x060010FF RID: 4351 RVA: 0x00078780C Offset: 0x78780C VA: 0x78780C
		public static decimal GetAmount(MoneyType moneyType)
		{
			return Money(moneyType).Amount;
		}

		// Token: 0x06001100 RID: 4352 RVA: 0x0007994C8 Offset: 0x7994C8 VA: 0x7994C8
		static MoneyDI()
		{
			onTransaction = new Subject<MoneyTransactionData>();
			Coin = new MoneyCoin(onTransaction);
			Gem = new MoneyGem(onTransaction);
		}
	}
}
