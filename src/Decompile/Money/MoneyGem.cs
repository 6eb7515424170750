using VelvaLin.RxSystem;
using VelvaLin.UserEventHistorySystem;

namespace DataSystem.Money
{
	// Token: 0x02000326 RID: 806
	public class MoneyGem : MoneyNormal
	{
		// Token: 0x1700021A RID: 538
		// (get) Token: 0x06001104 RID: 4356 RVA: 0x00079AF08 Offset: 0x79AF08 VA: 0x79AF08 Slot: 4
		public override string Id
		{
			get
			{
				return "gem";
			}
		}

		// Token: 0x1700021B RID: 539
		// (get) Token: 0x06001105 RID: 4357 RVA: 0x00079AF4C Offset: 0x79AF4C VA: 0x79AF4C Slot: 10
		public override MoneyType MoneyType
		{
			get
			{
				return MoneyType.Gem;
			}
		}

		// Token: 0x06001106 RID: 4358 RVA: 0x00079AF54 Offset: 0x79AF54 VA: 0x79AF54 Slot: 11
		protected override void UEHistory_PlusMoney(decimal amount)
		{
			UEHistory.PlusAmountToday("money_plus", Id, (float)amount);
		}

		// Token: 0x06001107 RID: 4359 RVA: 0x00079B008 Offset: 0x79B008 VA: 0x79B008 Slot: 12
		protected override void UEHistory_MinusMoney(decimal amount)
		{
			UEHistory.PlusAmountToday("money_minus", Id, (float)amount);
		}

		// Token: 0x06001108 RID: 4360 RVA: 0x000799454 Offset: 0x799454 VA: 0x799454
		public void NotifyTransactionData(MoneyTransactionData transactionInfo, bool notifyWhenSuccess = false)
		{
			if (transactionInfo.result == MoneyTransactionResult.Success && !notifyWhenSuccess)
				return;

			onTransactionInternal?.Send(transactionInfo);
		}

		// Token: 0x06001102 RID: 4354 RVA: 0x00079AF04 Offset: 0x79AF04 VA: 0x79AF04
		public MoneyGem() : base(default(Subject<MoneyTransactionData>))
		{
		}

		// Token: 0x06001103 RID: 4355 RVA: 0x0007995EC Offset: 0x7995EC VA: 0x7995EC
		public MoneyGem(Subject<MoneyTransactionData> onTransaction) : base(onTransaction)
		{
		}
	}
}
