/*
 * The gem currency: a fixed id and MoneyType.Gem. Each added and removed amount is logged as
 * today's running total under the plus and minus keys for this id, and a finished transaction can
 * be re-sent to the shared subject.
 */
using VelvaLin.RxSystem;
using VelvaLin.UserEventHistorySystem;

namespace DataSystem.Money
{
	public class MoneyGem : MoneyNormal
	{
		public override string Id
		{
			get
			{
				return "gem";
			}
		}

		public override MoneyType MoneyType
		{
			get
			{
				return MoneyType.Gem;
			}
		}

		protected override void UEHistory_PlusMoney(decimal amount)
		{
			UEHistory.PlusAmountToday("money_plus", Id, (float)amount);
		}

		protected override void UEHistory_MinusMoney(decimal amount)
		{
			UEHistory.PlusAmountToday("money_minus", Id, (float)amount);
		}

		public void NotifyTransactionData(MoneyTransactionData transactionInfo, bool notifyWhenSuccess = false)
		{
			// Failed transactions are always sent. Successful ones are sent only when the caller
			// asks with notifyWhenSuccess.
			if (transactionInfo.result == MoneyTransactionResult.Success && !notifyWhenSuccess)
				return;

			// The null check skips sending when no subject is set.
			onTransactionInternal?.Send(transactionInfo);
		}

		public MoneyGem() : base()
		{
		}

		public MoneyGem(Subject<MoneyTransactionData> onTransaction) : base(onTransaction)
		{
		}
	}
}
