/*
 * Moves a game item's fields between GameItemData and save nodes, JSON nodes and raw JSON, and
 * edits stored amounts in place. Each amount operation on a node reads the amount into a fresh
 * item, applies a GameItemData method and writes the amount back. Subclasses change behaviour
 * through the virtual CreateDataInstance, the Execute* hooks and OnItemNodeChanged, which run
 * after the shared id, nftId and amount work. Unpacking asks GameItemTable for each item's row and
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using VelvaLin.SaveGameSystem;

namespace GameItemSystem
{
	public class GameItemDataHandler
	{
		// amount type
		private AmountType amountTypeToHandle;

        // id
        private string idToHandle;

		// whether to allow calling OnItemNodeChanged()
		private bool allowCallOnItemNodeChanged;

		// amount type
		public AmountType AmountTypeToHandle => amountTypeToHandle;

		// id
		public string IdToHandle => idToHandle;

		// one shared handler per class name, for the table's lookups
		private static readonly Dictionary<string, GameItemDataHandler> handlers = new Dictionary<string, GameItemDataHandler>();

		/// <summary>
		/// Without this call, CreateDataInstance stamps a null id and ExportDataToNode never calls
		/// OnItemNodeChanged.
		/// </summary>
		public static void SetInfoToHandle(GameItemDataHandler dataHandler,
			AmountType amountType,
			String id)
		{
			dataHandler.amountTypeToHandle = amountType;
			dataHandler.idToHandle = id;
			dataHandler.allowCallOnItemNodeChanged = true;
		}

		/// <summary>The shared handler of the class named (GameItemDataHandler when the name is empty).</summary>
		public static GameItemDataHandler GetDataHandler(string handlerName)
		{
			// The name must be a full type name in this assembly. An unknown name makes GetType
			// return null and CreateInstance throw.
			if (string.IsNullOrEmpty(handlerName))
				handlerName = typeof(GameItemDataHandler).FullName;

			if (!handlers.TryGetValue(handlerName, out GameItemDataHandler handler))
			{
				// Handlers made here skip SetInfoToHandle, so their id is null and
				// OnItemNodeChanged stays off. Later calls with the same name get this same
				// instance.
				handler = (GameItemDataHandler)Activator.CreateInstance(typeof(GameItemDataHandler).Assembly.GetType(handlerName));
				handlers.Add(handlerName, handler);
			}
			return handler;
		}

		public static GameItemData CreateDataInstance(string handlerName) => GetDataHandler(handlerName).CreateDataInstance();

		/// <summary>The item written in the JSON, made by the handler of its id.</summary>
		public static GameItemData CreateDataInstanceFromJson(string json)
		{
			// Deserializes once only to read the id, so that the handler GameItemTable gives for
			// that id builds and fills the instance.
			string id = JsonUtility.FromJson<GameItemData>(json).id;
			GameItemData data = GameItemTable.GetDataHandler(id).ExportJsonToData(json);
			data.id = id;
			return data;
		}

		private void ExportAmountDataToNode(GameItemData data,
			SGNode amountNode) { amountNode.Cache(data.amount); }

		/// <summary>
		/// When Get returns null, a new empty GameItemAmount is used, so data.amount is never left
		/// null.
		/// </summary>
		private void ExportAmountNodeToData(SGNode amountNode,
			GameItemData data) { data.amount = amountNode.Get<GameItemAmount>() ?? new GameItemAmount(); }

		private void ExportAmountDataToJsonObj(GameItemData data,
			SGJsonNode amountJsonObj) { ExportAmountDataToNode(data, amountJsonObj); }

		private void ExportAmountJsonObjToData(SGJsonNode amountJsonObj,
			GameItemData data) { ExportAmountNodeToData(amountJsonObj, data); }

		// reads the node's amount into an item, changes it, and writes it back
		private GameItemData ChangeAmountNode(SGNode amountNode, Action<GameItemData> change)
		{
			// The temporary item comes from this handler's CreateDataInstance. A null change reads
			// the amount and writes it back as it was, which the comparisons below rely on.
			GameItemData data = CreateDataInstance();
			ExportAmountNodeToData(amountNode, data);
			change?.Invoke(data);
			ExportAmountDataToNode(data, amountNode);
			return data;
		}

		public void SetAmountNode(SGNode amountNode, long value) { ChangeAmountNode(amountNode, d => d.SetAmount(value)); }

		public void SetAmountNode(SGNode amountNode, decimal value) { ChangeAmountNode(amountNode, d => d.SetAmount(value)); }

		public void SetAmountNode(SGNode amountNode, BigInteger value) { ChangeAmountNode(amountNode, d => d.SetAmount(value)); }

		/// <summary>
		/// A null item leaves the stored amount as it was, but it is still written back.
		/// </summary>
		public void PlusAmountNode(SGNode amountNode, GameItemData data) { ChangeAmountNode(amountNode, d => d.SetExistedData(data)); }

		public void PlusAmountNode(SGNode amountNode, long value) { ChangeAmountNode(amountNode, d => d.PlusAmount(value)); }

		public void PlusAmountNode(SGNode amountNode, decimal value) { ChangeAmountNode(amountNode, d => d.PlusAmount(value)); }

		public void PlusAmountNode(SGNode amountNode, BigInteger value) { ChangeAmountNode(amountNode, d => d.PlusAmount(value)); }

		public void MinusAmountNode(SGNode amountNode, long value) { ChangeAmountNode(amountNode, d => d.MinusAmount(value)); }

		public void MinusAmountNode(SGNode amountNode, decimal value) { ChangeAmountNode(amountNode, d => d.MinusAmount(value)); }

		public void MinusAmountNode(SGNode amountNode, BigInteger value) { ChangeAmountNode(amountNode, d => d.MinusAmount(value)); }

		public bool IsAmountNodeGreaterOrEqual(SGNode amountNode, long amount)
		{
			// A long bound is compared against the BigInteger view, so a large stored amount is
			// not cut to a long.
			return ChangeAmountNode(amountNode, null).AmountBigInt >= amount;
		}

		public bool IsAmountNodeGreaterOrEqual(SGNode amountNode,
			decimal amount)
		{
			return ChangeAmountNode(amountNode, null).AmountDecimal >= amount;
		}

		public bool IsAmountNodeGreaterOrEqual(SGNode amountNode,
			BigInteger amount)
		{
			return ChangeAmountNode(amountNode, null).AmountBigInt >= amount;
		}

		public void ExportDataToNode(GameItemData data, SGNode itemNode,
			ExportAmountDataToNodeMode exportAmountDataToNodeMode)
		{
			itemNode.Set("id", data.id);
			itemNode.Set("nftId", data.nftId);

			// In Plus mode the item's amount is added to what the node holds, so stored 10 plus
			// item 3 leaves 13. Otherwise the item's amount replaces the node's amount.
			SGNode amountNode = itemNode.GetNode("amount");
			if (exportAmountDataToNodeMode == ExportAmountDataToNodeMode.Plus)
				PlusAmountNode(amountNode, data);
			else
				ExportAmountDataToNode(data, amountNode);

			// The hook runs after id, nftId and amount are written, and OnItemNodeChanged runs
			// after that, so both see a complete node.
			ExecuteExportDataToNode(data, itemNode);

			if (allowCallOnItemNodeChanged)
				OnItemNodeChanged(itemNode);
		}

		public void ExportNodeToData(SGNode itemNode, GameItemData data)
		{
			// A node without an id keeps the item's current id, while a missing nftId becomes
			// null.
			data.id = itemNode.Get<string>("id", data.id);
			data.nftId = itemNode.Get<string>("nftId", null);
			ExportAmountNodeToData(itemNode.GetNode("amount"), data);
			ExecuteExportNodeToData(itemNode, data);
		}

		public void ExportDataToJsonObj(GameItemData data, SGJsonNode jsonObj)
		{
			jsonObj.Set("id", data.id);
			jsonObj.Set("nftId", data.nftId);
			ExportAmountDataToJsonObj(data, jsonObj.GetJsonNode("amount"));
			ExecuteExportDataToJsonObj(data, jsonObj);
		}

		public void ExportJsonObjToData(SGJsonNode jsonObj, GameItemData data)
		{
			data.id = jsonObj.Get<string>("id", data.id);
			data.nftId = jsonObj.Get<string>("nftId", null);
			ExportAmountJsonObjToData(jsonObj.GetJsonNode("amount"), data);
			ExecuteExportJsonObjToData(jsonObj, data);
		}

		public List<GameItemData> Unpack(GameItemData data)
		{
			// A null from the hook becomes an empty list, so callers can AddRange directly.
			return ExecuteUnpack(data) ?? new List<GameItemData>();
		}

		public virtual GameItemData CreateDataInstance()
		{
			return new GameItemData { id = idToHandle };
		}

		protected virtual void ExecuteExportDataToNode(GameItemData data,
			SGNode itemNode)
		{
		}

		protected virtual void ExecuteExportNodeToData(SGNode itemNode,
			GameItemData data)
		{
		}

		protected virtual void ExecuteExportDataToJsonObj(GameItemData data,
			SGJsonNode jsonObj)
		{
		}

		protected virtual void ExecuteExportJsonObjToData(SGJsonNode jsonObj,
			GameItemData data)
		{
		}

		protected virtual List<GameItemData> ExecuteUnpack(GameItemData data)
		{
			// An empty unpackId means nothing to unpack; otherwise each listed id becomes a new
			// instance through GameItemTable.CreateDataInstance.
			string unpackId = GameItemTable.GetById(data.id).unpackId;

			if (unpackId.IsEmpty())
				return null;

			return VelvaLin.UtilitySystem.StringUtility.Split(unpackId).ConvertAll(GameItemTable.CreateDataInstance);
		}

		protected virtual void OnItemNodeChanged(SGNode itemNode)
		{
		}

		public GameItemData ExportJsonObjToData(SGJsonNode jsonObj)
		{
			GameItemData data = CreateDataInstance();
			ExportJsonObjToData(jsonObj, data);
			return data;
		}

		/// <summary>
		/// Only fields JsonUtility handles are overwritten, so [NonSerialized] ones such as
		/// linkedPermanentData keep their values.
		/// </summary>
		public void ExportJsonToData(String json, GameItemData data) { JsonUtility.FromJsonOverwrite(json, data); }

		public GameItemData ExportJsonToData(string json)
		{
			GameItemData data = CreateDataInstance();
			ExportJsonToData(json, data);
			return data;
		}

		public List<GameItemData> Unpack(List<GameItemData> listData)
		{
			List<GameItemData> result = new List<GameItemData>();
			// Flattens one level only, using this handler's hooks for every item.
			foreach (GameItemData data in listData)
				result.AddRange(Unpack(data));
			return result;
		}

		/// <summary>The data and everything it unpacks into, down to items that unpack no further.</summary>
		public List<GameItemData> UnpackComplete(GameItemData data)
		{
			// Starts with the item itself, then adds each child's full unpacking depth-first
			// through that child's own handler. If A unpacks to B and C, and B unpacks to D, the
			// result is A, B, D, C.
			List<GameItemData> result = new List<GameItemData> { data };
			foreach (GameItemData item in Unpack(data))
				result.AddRange(GameItemTable.GetDataHandler(item.id).UnpackComplete(item));
			return result;
		}
	}
}
