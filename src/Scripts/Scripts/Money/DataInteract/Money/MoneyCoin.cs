using VelvaLin.SaveGameSystem;
using VelvaLin.RxSystem;
using UnityEngine;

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
            
        }

        protected override void UEHistory_MinusMoney(decimal amount)
        {
            
        }

        public void NotifyTransactionData(MoneyTransactionData transactionInfo, bool notifyWhenSuccess = false)
        {
            if (transactionInfo.result == MoneyTransactionResult.Success && !notifyWhenSuccess)
                return;

            onTransactionInternal?.Send(transactionInfo);
        }
    }
}
