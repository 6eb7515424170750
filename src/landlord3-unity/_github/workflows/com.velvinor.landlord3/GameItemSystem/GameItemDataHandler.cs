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
		public AmountType AmountTypeToHandle => default;

		// id
		public string IdToHandle => default;

		public static void SetInfoToHandle(GameItemDataHandler dataHandler,
			AmountType amountType,
			String id) { }

		private void ExportAmountDataToNode(GameItemData data,
			SGNode amountNode) { }

		private void ExportAmountNodeToData(SGNode amountNode,
			GameItemData data) { }

		private void ExportAmountDataToJsonObj(GameItemData data,
			SGJsonNode amountJsonObj) { }

		private void ExportAmountJsonObjToData(SGJsonNode amountJsonObj,
			GameItemData data) { }

		public void SetAmountNode(SGNode amountNode, long value) { }

		public void SetAmountNode(SGNode amountNode, decimal value) { }

		public void SetAmountNode(SGNode amountNode, BigInteger value) { }

		public void PlusAmountNode(SGNode amountNode, GameItemData data) { }

		public void PlusAmountNode(SGNode amountNode, long value) { }

		public void PlusAmountNode(SGNode amountNode, decimal value) { }

		public void PlusAmountNode(SGNode amountNode, BigInteger value) { }

		public void MinusAmountNode(SGNode amountNode, long value) { }

		public void MinusAmountNode(SGNode amountNode, decimal value) { }

		public void MinusAmountNode(SGNode amountNode, BigInteger value) { }

		public bool IsAmountNodeGreaterOrEqual(SGNode amountNode, long amount)
		{
			return default;
		}

		public bool IsAmountNodeGreaterOrEqual(SGNode amountNode,
			decimal amount)
		{
			return default;
		}

		public bool IsAmountNodeGreaterOrEqual(SGNode amountNode,
			BigInteger amount)
		{
			return default;
		}

		public void ExportDataToNode(GameItemData data, SGNode itemNode,
			ExportAmountDataToNodeMode exportAmountDataToNodeMode)
		{
		}

		public void ExportNodeToData(SGNode itemNode, GameItemData data) { }

		public void ExportDataToJsonObj(GameItemData data, SGJsonNode jsonObj) { }

		public void ExportJsonObjToData(SGJsonNode jsonObj, GameItemData data) { }

		public List<GameItemData> Unpack(GameItemData data)
		{
			return default;
		}

		public virtual GameItemData CreateDataInstance()
		{
			return default;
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
			return default;
		}

		protected virtual void OnItemNodeChanged(VelvaLin.SaveGameSystem
			.SGNode itemNode)
		{
		}

		public GameItemData ExportJsonObjToData(SGJsonNode jsonObj)
		{
			return default;
		}

		public void ExportJsonToData(String json, GameItemData data) { }

		public GameItemData ExportJsonToData(string json)
		{
			return default;
		}

		public List<GameItemData> Unpack(List<GameItemData> listData)
		{
			return default;
		}

		public List<GameItemData> UnpackComplete(GameItemData data)
		{
			return default;
		}
	}
}
