/*
 * Stores each wallet's balance in the save-game "money" node under the subclass Id, so all
 * instances with the same Id share one balance. Plus and Minus build a Success record, change the
 * balance only when the request passes its check, call the subclass history hook on success, and
 * then send the record to the subject whether it succeeded or came back NotEnough.
 */
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.RxSystem;
using VelvaLin.SaveGameSystem;

namespace DataSystem.Money
{
    public abstract class MoneyNormal : MoneyBase
    {
        #region Constructors

        protected MoneyNormal() : base() { }

        /// <summary>
        /// The given subject is stored by reference, so wallets built with the same subject all
        /// publish to one stream.
        /// </summary>
        protected MoneyNormal(Subject<MoneyTransactionData> onTransaction) : base()
        {
            if (this.onTransactionInternal != onTransaction)
            {
                this.onTransactionInternal?.Dispose();
                this.onTransactionInternal = onTransaction;
            }
        }

        #endregion Constructors

        #region Properties

        public abstract MoneyType MoneyType { get; }

        /// <summary>
        /// Reads with 0m as the fallback, and the setter writes to the save node at once, so += and
        /// -= below read the node and then write it back.
        /// </summary>
        public override decimal Amount { get { return SG.GetNode("money").Get(Id, 0m); } protected set { SG.GetNode("money").Set(Id, value); } }

        #endregion // Properties

        #region Methods

        public override void SetDefaultAmount(decimal amount)
        {
            // Overwrites the balance without any check and skips the history hook; the sent record
            // carries amount 0, so listeners must read Amount to learn the new balance.
            Amount = amount;

            MoneyTransactionData transactionInfo = new MoneyTransactionData()
            {
                moneyType = this.MoneyType,
                transactionType = MoneyTransactionType.Plus,
                result = MoneyTransactionResult.SetDefaultAmount,
                amount = 0m,
                parameters = ParametersWhereReason.Create("Default", "Default"),
            };

            onTransactionInternal?.Send(transactionInfo);
        }

        public override MoneyTransactionData Plus(decimal amount, Dictionary<object, object> parameters)
        {
            MoneyTransactionData transactionInfo = new MoneyTransactionData()
            {
                moneyType = this.MoneyType,
                transactionType = MoneyTransactionType.Plus,
                result = MoneyTransactionResult.Success,
                amount = amount,
                parameters = parameters,
            };

            // A negative amount is rejected as NotEnough and leaves the balance alone; zero passes
            // and is still sent to history.
            if (amount < 0m)
            {
                transactionInfo.result = MoneyTransactionResult.NotEnough;
            }
            else
            {
                this.Amount += amount;
                
                // Report UE - history
                UEHistory_PlusMoney(amount);
            }

            // Sent after the balance write, so subscribers that read Amount see the updated value.
            onTransactionInternal?.Send(transactionInfo);
            return transactionInfo;
        }

        public override MoneyTransactionData Minus(decimal amount, Dictionary<object, object> parameters)
        {
            MoneyTransactionData transactionInfo = new MoneyTransactionData()
            {
                moneyType = this.MoneyType,
                transactionType = MoneyTransactionType.Minus,
                result = MoneyTransactionResult.Success,
                amount = amount,
                parameters = parameters,
            };

            // Example: with a balance of 50, Minus(50) leaves 0 and succeeds, while Minus(60)
            // returns NotEnough and the balance stays 50.
            if (this.Amount - amount >= 0m)
            {
                this.Amount -= amount;
                
                // Report UE - history
                UEHistory_MinusMoney(amount);
            }
            else
            {
                transactionInfo.result = MoneyTransactionResult.NotEnough;
            }

            onTransactionInternal?.Send(transactionInfo);
            return transactionInfo;
        }

        protected abstract void UEHistory_PlusMoney(decimal amount);
        protected abstract void UEHistory_MinusMoney(decimal amount);

        #endregion Methods
    }
}
