/*
 * Keeps the player's inventory in a save-game node tree: under "inventory" sit a "singleton" node
 * and a "nonSingleton" node, whose children are keyed by item id and hold GameItemData values. The
 * private node properties call SetNode for those children whenever SG.IsFirstPlay is true, and
 * every read or write below goes through them. Add files data under the right node and publishes
 * the id on OnGameItemChanged; the amount overloads first build a fresh instance from the table,
 * and the unpack methods add a pack's contents linked to the pack's own data. Singleton reads and
 * writes one stored value per id, while NonSingleton sums amounts across every child of an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using UnityEngine;
using VelvaLin.RxSystem;
using VelvaLin.SaveGameSystem;


namespace GameItemSystem
{
    public static class InventoryDI
    {
        /// <summary>
        /// Receives the item id after every Add, every Singleton.SetAmount and every successful
        /// Singleton.MinusAmount; reads never publish.
        /// </summary>
        public static Subject<string> OnGameItemChanged = new Subject<string>();

        // ==================================================================================== \\

        private const string inventory_key = "inventory";
        /// <summary>
        /// Child keys under the inventory node; singleton and non-singleton items are stored in
        /// separate subtrees.
        /// </summary>
        private const string singleton_key = "singleton";
        private const string nonSingleton_key = "nonSingleton";

        // ==================================================================================== \\

        private static SGNode GameItemNode
        {
            get 
            {
                SGNode node = SG.GetNode(inventory_key);

                if (SG.IsFirstPlay)
                {
                    node.SetNode(singleton_key);
                    node.SetNode(nonSingleton_key);
                }

                return node;
            }
        }

        private static SGNode SingletonNode
        {
            get 
            { 
                SGNode node = SG.GetNode(inventory_key, singleton_key);

                if (SG.IsFirstPlay)
                {
                    // This runs on every access while IsFirstPlay is true, not once, calling
                    // SetNode for every singleton row in the table.
                    GameItemTable.instance.ForEach((row) =>
                    {
                        if (row.IsSingleton)
                            node.SetNode(row.Id);
                    });
                }

                return node;
            }
        }

        private static SGNode NonSingletonNode
        {
            get
            {
                SGNode node = SG.GetNode(inventory_key, nonSingleton_key);

                if (SG.IsFirstPlay)
                {
                    // Mirrors the singleton case for rows whose IsSingleton is false, so each
                    // non-singleton id gets its own child node.
                    GameItemTable.instance.ForEach((row) =>
                    {
                        if (row.IsSingleton == false)
                            node.SetNode(row.Id);
                    });
                }

                return node;
            }
        }

        // ==================================================================================== \\

        public static void Add(GameItemData data)
        {
            // Picks the node the data is written into: the singleton node itself, the
            // non-singleton node for the id, or the child under a linked item's id that holds the
            // linked data.
            SGNode idNode;
            
            if (GameItemTable.IsSingleton(data.id))
                idNode = SingletonNode;
            else
            {
                if (data.linkedPermanentData is null)
                { 
                    idNode = NonSingletonNode.GetNode(data.id);
                }
                else
                {
                    GameItemData linkedData = data.linkedPermanentData;
                    SGNode linkedDataIdNode = NonSingletonNode.GetNode(linkedData.id);

                    idNode = linkedDataIdNode.FindChildNode((childNode) =>
                    {
                        GameItemData checkData = childNode.Get<GameItemData>();

                        // Identity, not value equality, so when several pack instances of the same
                        // id exist the contents land under the exact one they came from.
                        if (ReferenceEquals(checkData, linkedData))
                            return true;

                        return false;
                    });
                }
            }

            // Stored under its own id, so a plain non-singleton "x" ends up at nonSingleton/x/x,
            // the path the amount overloads read back with GetNode(id, id).
            idNode.Set(data.id, data);

            OnGameItemChanged.OnNext(data.id);
        }
        //----------------------------------------------------------------------------------------\\

        public static void Add(string id) => Add(id, 1);
        //----------------------------------------------------------------------------------------\\

        public static GameItemData Add(string id, long amount)
        {
            // The existing entry is fetched only when the summed amount is positive; the total
            // uses checked long arithmetic and can throw OverflowException. The new instance gets
            // the amount and the existing data before Add stores it at the same nonSingleton/id/id
            // key.
            GameItemData existedData = NonSingleton.GetTotalAmountLong(id) > 0
                ? NonSingletonNode.GetNode(id, id).Get<GameItemData>()
                : null;

            GameItemData newData = GameItemTable.CreateDataInstance(id);
            newData.SetAmount(amount);
            newData.SetExistedData(existedData);

            Add(newData);

            return newData;
        }
        //----------------------------------------------------------------------------------------\\

        public static GameItemData Add(string id, decimal amount)
        {
            GameItemData existedData = NonSingleton.GetTotalAmountDecimal(id) > 0
                ? NonSingletonNode.GetNode(id, id).Get<GameItemData>()
                : null;

            GameItemData newData = GameItemTable.CreateDataInstance(id);
            newData.SetAmount(amount);
            newData.SetExistedData(existedData);

            Add(newData);

            return newData;
        }
        //----------------------------------------------------------------------------------------\\

        public static GameItemData Add(string id, BigInteger amount)
        {
            GameItemData existedData = NonSingleton.GetTotalAmountBigInt(id) > BigInteger.Zero
                ? NonSingletonNode.GetNode(id, id).Get<GameItemData>()
                : null;

            GameItemData newData = GameItemTable.CreateDataInstance(id);
            newData.SetAmount(amount);
            newData.SetExistedData(existedData);

            Add(newData);

            return newData;
        }
        //----------------------------------------------------------------------------------------\\

        public static List<GameItemData> AddUnpack(GameItemData data)
        {
            // An empty unpackId returns null, which AddUnpackComplete takes as "not a pack" and
            // stops.
            string unpackId = GameItemTable.GetById(data.id).unpackId;

            if (unpackId.IsEmpty())
                return null;

            // The unpack field lists contained item ids; each one is added as a separate entry,
            // duplicates included.
            List<string> idList = VelvaLin.UtilitySystem.StringUtility.Split(unpackId);
            List<GameItemData> result = new();

            foreach (string id in idList)
            {
                // The total is only checked for non-singletons; singleton contents never get
                // existing data. No amount is set here, so each entry keeps whatever
                // CreateDataInstance gave it.
                GameItemData existedData = GameItemTable.IsSingleton(id) == false
                    && NonSingleton.GetTotalAmountLong(id) > 0
                    ? NonSingletonNode.GetNode(id, id).Get<GameItemData>()
                    : null;

                GameItemData newData = GameItemTable.CreateDataInstance(id);
                newData.SetExistedData(existedData);

                // Linking makes Add file this entry under the pack's own child node rather than
                // the default id/id entry.
                newData.linkedPermanentData = data;

                Add(newData);

                result.Add(newData);
            }

            return result;
        }
        //----------------------------------------------------------------------------------------\\

        public static List<GameItemData> AddUnpackComplete(GameItemData data)
        {
            List<GameItemData> list = new List<GameItemData>();

            // Both paths end in break, so the body runs once: one pack of data.id is added, then
            // its contents if it has any. Only data's id is used; the contents link to the newly
            // added instance, not to data.
            while (true)
            {
                GameItemData result = Add(data.id, 1);
                list.Add(result);

                List<GameItemData> unpacked = AddUnpack(result);

                if(unpacked is null)
                    break;

                list.AddRange(unpacked);


                break;
            }

            return list;
        }
        //----------------------------------------------------------------------------------------\\

        public static bool HasInInventory(string id)
        {
            // Missing node or data falls through the null-conditionals to false, as does a zero or
            // negative amount.
            if(GameItemTable.IsSingleton(id))
                return SingletonNode.FindNodeOrNull(id)?.Get<GameItemData>()?.amount.IsPositive() == true;

            // No node for the id means the item was never registered, so it is reported as absent.
            SGNode existedNode = NonSingletonNode.FindChildNodeOrNull(id);

            if (existedNode is null)
                return false;
            

            // True if any child under the id holds a positive amount, whether the default entry or
            // one added from an unpack.
            return existedNode.FindChildNode((childNode) =>
            {
                GameItemData data = childNode.Get<GameItemData>();

                return data.amount.IsPositive();
            }) != null;
        }
        //----------------------------------------------------------------------------------------\\

        public static long GetAmount(string id) => GetAmountLong(id);
        /// <summary>
        /// Dispatches on the table's singleton flag; for non-singletons this is the checked sum
        /// over all entries and can throw OverflowException.
        /// </summary>
        public static long GetAmountLong(string id)
        {
            if (GameItemTable.IsSingleton(id))
                return Singleton.GetAmountLong(id);
            else
                return NonSingleton.GetTotalAmountLong(id);
        }
        //----------------------------------------------------------------------------------------\\

        public static decimal GetAmountDecimal(string id)
        {
            if (GameItemTable.IsSingleton(id))
                return Singleton.GetAmountDecimal(id);
            else
                return NonSingleton.GetTotalAmountDecimal(id);
        }
        //----------------------------------------------------------------------------------------\\

        public static BigInteger GetAmountBigInt(string id)
        {
            if (GameItemTable.IsSingleton(id))
                return Singleton.GetAmountBigInt(id);
            else
                return NonSingleton.GetTotalAmountBigInt(id);
        }
        //----------------------------------------------------------------------------------------\\


        public static class Singleton
        {
            /// <summary>
            /// Reads the single entry stored directly under the id in the singleton node.
            /// </summary>
            public static bool IsAmountUndefined(string id)
            {
                GameItemData data = SingletonNode.GetNode(id).Get<GameItemData>();

                return data.IsAmountUndefined();
            }
            //------------------------------------------------------------------------------------\\

            public static long GetAmount(string id) => GetAmountLong(id);
            public static long GetAmountLong(string id)
            {
                GameItemData data = SingletonNode.GetNode(id).Get<GameItemData>();

                return data.amount.AsLong();
            }
            //------------------------------------------------------------------------------------\\

            public static decimal GetAmountDecimal(string id)
            {
                GameItemData data = SingletonNode.GetNode(id).Get<GameItemData>();

                return data.amount.AsDecimal();
            }
            //------------------------------------------------------------------------------------\\

            public static BigInteger GetAmountBigInt(string id)
            {
                GameItemData data = SingletonNode.GetNode(id).Get<GameItemData>();

                return data.amount.AsBigInt();
            }
            //------------------------------------------------------------------------------------\\

            public static void SetAmount(string id, long amount)
            {
                // Replaces the amount with a new GameItemAmount and publishes the id even when the
                // value is unchanged.
                GameItemData data = SingletonNode.GetNode(id).Get<GameItemData>();
                data.amount = new GameItemAmount(amount);

                OnGameItemChanged.OnNext(id);
            }
            //------------------------------------------------------------------------------------\\

            public static void SetAmount(string id, decimal amount)
            {
                GameItemData data = SingletonNode.GetNode(id).Get<GameItemData>();
                data.amount = new GameItemAmount(amount);

                OnGameItemChanged.OnNext(id);
            }
            //------------------------------------------------------------------------------------\\

            public static void SetAmount(string id, BigInteger amount)
            {
                GameItemData data = SingletonNode.GetNode(id).Get<GameItemData>();
                data.amount = new GameItemAmount(amount);

                OnGameItemChanged.OnNext(id);
            }
            //------------------------------------------------------------------------------------\\

            public static bool MinusAmount(string id, long value)
            {
                // Zero or negative values are refused, so this can never raise an amount.
                if (value <= 0)
                    return false;

                GameItemData data = SingletonNode.GetNode(id).Get<GameItemData>();
                long current = data.amount.AsLong();

                // Refuses to go below zero: with 5 stored, minus 3 stores 2 and returns true,
                // minus 6 returns false and leaves 5 with no event.
                if (current < value)
                    return false;

                current -= value;
                data.amount = new GameItemAmount(current);

                OnGameItemChanged.OnNext(id);

                return true;
			}
            //------------------------------------------------------------------------------------\\

            public static bool MinusAmount(string id, decimal value)
            {
                // Same rules as the long overload, applied in decimal: non-positive values and
                // amounts larger than the current one are refused without change.
                if (value <= 0)
                    return false;

                GameItemData data = SingletonNode.GetNode(id).Get<GameItemData>();
                decimal current = data.amount.AsDecimal();

                if (current < value)
                    return false;

                current -= value;
                data.amount = new GameItemAmount(current);

                OnGameItemChanged.OnNext(id);

                return true;
			}
			//------------------------------------------------------------------------------------\\

			public static bool MinusAmount(string id, BigInteger value)
            {
                // Same rules in BigInteger, where the subtraction itself cannot overflow.
                if (value <= 0)
                    return false;

                GameItemData data = SingletonNode.GetNode(id).Get<GameItemData>();
                BigInteger current = data.amount.AsBigInt();

                if (current < value)
                    return false;

                current -= value;
                data.amount = new GameItemAmount(current);

                OnGameItemChanged.OnNext(id);

                return true;
            }
            //------------------------------------------------------------------------------------\\
        }


        /// <summary>
        /// Totals run over every child under an id's node, so entries created by unpacking count
        /// toward the same item's amount; an id with no children totals zero.
        /// </summary>
        public static class NonSingleton
        {
            /// <exception cref="System.OverflowException"/>
            public static long GetTotalAmountLong(string id)
            {
                SGNode defaultDataNode = NonSingletonNode.GetNode(id);

                // Enumerable.Sum over long throws OverflowException once the running total leaves
                // the long range.
                return checked (defaultDataNode.FindNode((childNode) => childNode
                    .Get<GameItemData>()
                    .amount
                    .AsLong()).Sum());
            }

            /// <exception cref="System.OverflowException"/>
            public static decimal GetTotalAmountDecimal(string id)
            {
                SGNode defaultDataNode = NonSingletonNode.GetNode(id);

                // Decimal sums throw OverflowException past decimal's range rather than losing
                // precision silently.
                return checked (defaultDataNode.FindNode((childNode) => childNode
                    .Get<GameItemData>()
                    .amount
                    .AsDecimal()).Sum());
            }

            public static BigInteger GetTotalAmountBigInt(string id)
            {
                SGNode defaultDataNode = NonSingletonNode.GetNode(id);

                IEnumerable<BigInteger> amountEnumerable = defaultDataNode.FindNode((childNode) => childNode
                    .Get<GameItemData>()
                    .amount.AsBigInt());

                // Summed by hand because LINQ has no BigInteger Sum; the value is unbounded, so no
                // overflow exception applies.
                BigInteger sum = BigInteger.Zero;

                foreach (BigInteger amount in amountEnumerable) 
                    sum += amount;

                return sum;
            }
        }
    }
}
