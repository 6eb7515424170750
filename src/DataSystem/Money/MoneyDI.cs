/*
 * A static front for the two currencies, coin and gem. Calls are routed to one wallet by id or
 * MoneyType. Both wallets are built in the static constructor around one shared transaction
 * subject, so a subscriber to onTransaction sees both currencies. Any id or type other than the
 * gem's goes to the coin wallet, so a wrong id changes coins instead of failing. IsMoneyId lets
 * callers check an id before routing.
 */
using VelvaLin.RxSystem;
using System.Collections.Generic;

namespace DataSystem.Money
{
	public static class MoneyDI
	{
		public static readonly Subject<MoneyTransactionData> onTransaction;

		public static MoneyCoin Coin;

		public static MoneyGem Gem;

		public static bool IsMoneyId(string id)
		{
			// Only the two wallet ids match; use this to tell money ids from other game item ids
			// before calling the add or remove methods.
			return id == Coin.Id || id == Gem.Id;
		}

		// the money of that id or type (coin unless it is the gem)
		private static MoneyNormal Money(string id) => id == Gem.Id ? Gem : Coin;

		private static MoneyNormal Money(MoneyType moneyType) => moneyType == MoneyType.Gem ? Gem : Coin;

		public static MoneyTransactionData PlusMoney(string gameItemID, decimal amount, Dictionary<object, object> parameters)
		{
			return Money(gameItemID).Plus(amount, parameters);
		}

		public static MoneyTransactionData PlusMoney(string gameItemID, decimal amount, string where, string reason)
		{
			return Money(gameItemID).Plus(amount, where, reason);
		}

		public static MoneyTransactionData PlusMoney(MoneyType moneyType, decimal amount, string where, string reason)
		{
			return Money(moneyType).Plus(amount, where, reason);
		}

		public static MoneyTransactionData PlusMoney(string gameItemID, decimal amount)
		{
			return Money(gameItemID).Plus(amount);
		}

		public static MoneyTransactionData MinusMoney(string gameItemID, decimal amount, Dictionary<object, object> parameters)
		{
			return Money(gameItemID).Minus(amount, parameters);
		}

		public static MoneyTransactionData MinusMoney(string gameItemID, decimal amount, string where, string reason)
		{
			return Money(gameItemID).Minus(amount, where, reason);
		}

		public static MoneyTransactionData MinusMoney(string gameItemID, decimal amount)
		{
			return Money(gameItemID).Minus(amount);
		}

		/// <summary>
		/// Routes by the transaction's own moneyType, not by an id, so the Gem wallet handles only
		/// gem data and the Coin wallet handles everything else.
		/// </summary>
		public static void NotifyMoneyTransactionData(MoneyTransactionData transactionInfo, bool notifyWhenSuccess = false)
		{
			if (transactionInfo.moneyType == MoneyType.Gem)
				Gem.NotifyTransactionData(transactionInfo, notifyWhenSuccess);
			else
				Coin.NotifyTransactionData(transactionInfo, notifyWhenSuccess);
		}

		public static decimal GetAmount(MoneyType moneyType)
		{
			return Money(moneyType).Amount;
		}

		static MoneyDI()
		{
			// The subject is created before the wallets so each wallet is given the same, already
			// existing instance.
			onTransaction = new Subject<MoneyTransactionData>();
			Coin = new MoneyCoin(onTransaction);
			Gem = new MoneyGem(onTransaction);
		}
	}
}
