/*
 * Defines the money kinds, the transaction enums and a transaction record, plus an abstract wallet
 * that subclasses give an Id, balance storage and a subject. Each convenience Plus and Minus
 * overload wraps its where/reason into a parameters dictionary, or passes null, and forwards to
 * the abstract overload taking that dictionary. The record keeps where and reason inside that same
 * dictionary and derives analytics-style views from the transaction type.
 */
using VelvaLin.RxSystem;
using System.Collections.Generic;

namespace DataSystem.Money
{
    public enum MoneyType
    {
        Coin,
        Gem,
    }

    public enum MoneyTransactionType
    {
        Plus,
        Minus,
    }

    public enum MoneyTransactionResult
    {
        SetDefaultAmount, // Set default amount (Ex: first time open game)
        Success,
        NotEnough, // Plus -> Over limit amount, Minus -> not enough amount
    }
    
    public class MoneyTransactionData
    {
        public MoneyType moneyType;
        public MoneyTransactionType transactionType;
        public MoneyTransactionResult result;
        public decimal amount;
        /// <summary>
        /// Returns "" when parameters is null or has no "where" key; the setter creates the
        /// dictionary on first use, so setting where also makes parameters non-null.
        /// </summary>
        public string where { get { return parameters != null && parameters.TryGetValue("where", out var walletWhere) ? (string)walletWhere : ""; } set { if (parameters == null) parameters = new Dictionary<object, object>(); parameters["where"] = value; } }
        public string reason { get { return parameters != null && parameters.TryGetValue("reason", out var walletReason) ? (string)walletReason : ""; } set { if (parameters == null) parameters = new Dictionary<object, object>(); parameters["reason"] = value; } }
        /// <summary>
        /// May be null; whatever dictionary the caller passes to Plus or Minus is stored as is, so
        /// the where and reason setters write into that caller's dictionary.
        /// </summary>
        public Dictionary<object, object> parameters;

        // As the analytics read a transaction: earned money comes from OUTSIDE to the PLAYER, spent money leaves the player for the game (NONE).
        [System.Flags]
        public enum Destination { NONE = 0, PLAYER = 1, OUTSIDE = 2, SHOP_ITEM = 4 }
        public MoneyType type => moneyType;
        public decimal count => amount;
        /// <summary>
        /// where can still be null when the dictionary holds null under "where", for example from
        /// ParametersWhereReason.Create(null, ...); the ?? turns that into "".
        /// </summary>
        public string objectGo => where ?? "";
        public string tag => reason;
        /// <summary>
        /// Plus reads as from OUTSIDE to PLAYER, and Minus as from PLAYER to NONE.
        /// </summary>
        public Destination from => transactionType == MoneyTransactionType.Plus ? Destination.OUTSIDE : Destination.PLAYER;
        public Destination to => transactionType == MoneyTransactionType.Plus ? Destination.PLAYER : Destination.NONE;
        /// <summary>
        /// Tests only the to side: a Minus has to == NONE, so it gives false for every destination,
        /// and passing NONE (0) always gives false.
        /// </summary>
        public bool HasFlag(Destination destination) => (to & destination) != 0;
    }

    public static class ParametersWhereReason
    {
        /// <summary>
        /// Both keys are always added, even when their values are null.
        /// </summary>
        public static Dictionary<object, object> Create(string where, string reason)
        {
            return new Dictionary<object, object>() { { "where", where }, { "reason", reason } };
        }
    }

    public abstract class MoneyBase
    {
        #region Properties

        public abstract string Id { get; }

        public abstract decimal Amount { get; protected set; }

        #endregion // Properties

        #region Members

        /// <summary>
        /// Stays null unless a subclass assigns it, in which case onTransaction returns null and
        /// sends are skipped by the ?. calls.
        /// </summary>
        protected Subject<MoneyTransactionData> onTransactionInternal = null;

        #endregion // Members

        #region Events

        public Observable<MoneyTransactionData> onTransaction { get { return onTransactionInternal; } }

        #endregion // Events

        #region Methods

        public abstract void SetDefaultAmount(decimal amount);

        public abstract MoneyTransactionData Plus(decimal amount, Dictionary<object, object> parameters);

        public MoneyTransactionData Plus(decimal amount, string where, string reason)
        {
            Dictionary<object, object> parameters = ParametersWhereReason.Create(where, reason);
            return Plus(amount, parameters);
        }

        public MoneyTransactionData Plus(decimal amount)
        {
            // Null parameters make where and reason read as "" on the returned record.
            return Plus(amount, null);
        }

        public abstract MoneyTransactionData Minus(decimal amount, Dictionary<object, object> parameters);

        public MoneyTransactionData Minus(decimal amount, string where, string reason)
        {
            Dictionary<object, object> parameters = ParametersWhereReason.Create(where, reason);
            return Minus(amount, parameters);
        }

        public MoneyTransactionData Minus(decimal amount)
        {
            return Minus(amount, null);
        }

        /// <summary>
        /// Example: with Amount 10, asking for 10 leaves 0 and gives true, while 11 leaves -1 and
        /// gives false; this is the same test Minus applies.
        /// </summary>
        public bool IsEnoughAmount(decimal amount)
        {
            decimal remaining = Amount - amount;
            return remaining >= 0m;
        }

        #endregion // Methods
    }
}
