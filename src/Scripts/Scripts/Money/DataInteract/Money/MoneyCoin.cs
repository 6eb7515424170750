/*
 * Coin wallet stored under the "coin" id, which adds each successful Plus or Minus amount to
 * today's user event history and can resend an existing transaction record to its subject.
 */
using VelvaLin.SaveGameSystem;
using VelvaLin.RxSystem;
using UnityEngine;
using VelvaLin.UserEventHistorySystem;

namespace DataSystem.Money
{
    public class MoneyCoin : MoneyNormal
    {
        public MoneyCoin() : base() { }
        public MoneyCoin(Subject<MoneyTransactionData> onTransaction) : base(onTransaction) { }

        public override string Id { get { return "coin"; } }

        public override MoneyType MoneyType { get { return MoneyType.Coin; } }

        protected override void UEHistory_PlusMoney(decimal amount)
        {
            // The decimal-to-float cast can round large or finely fractional amounts.
            UEHistory.PlusAmountToday("money_plus", Id, (float)amount);
        }

        protected override void UEHistory_MinusMoney(decimal amount)
        {
            UEHistory.PlusAmountToday("money_minus", Id, (float)amount);
        }

        /// <summary>
        /// Resends a record without touching the balance; by default only non-Success results such
        /// as NotEnough or SetDefaultAmount go out, and Success ones go out only when
        /// notifyWhenSuccess is true.
        /// </summary>
        public void NotifyTransactionData(MoneyTransactionData transactionInfo, bool notifyWhenSuccess = false)
        {
            if (transactionInfo.result == MoneyTransactionResult.Success && !notifyWhenSuccess)
                return;

            onTransactionInternal?.Send(transactionInfo);
        }
    }
}
