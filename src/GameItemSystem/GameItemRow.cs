using System;
using System.Reflection;
using UnityEngine;

namespace GameItemSystem
{
	/// <summary>
	/// One serialized row of the item table. The icon and the data handler are built on first use
	/// and marked NonSerialized, so they are never saved with the row.
	/// </summary>
	[Serializable]
	public class GameItemRow
	{
		// item identifier
		[SerializeField]
		private string id;

		// item type
		[SerializeField]
		private GameItemType type;

		// item amount type
		[SerializeField]
		private AmountType amountType;

		// whether it is a singleton object
		[SerializeField]
		private bool isSingleton;

		// whether it is a nested node
		[SerializeField]
		private bool isNested;

		// the key name for saving to persistSGNode or shopSGNode
		[SerializeField]
		private string keyName;

		// the parent icon link
		[SerializeField]
		private string parentLinkIcon;

		// the icon link
		[SerializeField]
		private string linkIcon;

		// the full class name for GameItemDataHandler
		[SerializeField]
		private string dataHandlerClass;

		// the ids of the items it unpacks into, separated by commas
		public string unpackId;

		// default namespace
        private const string defaultNameSpace = "GameItemSystem";

		// default dataHandler class name
		private const string defaultDataHandlerClassName =
			defaultNameSpace + "." + nameof(GameItemDataHandler);

		// current assembly
		private static readonly Assembly assembly = typeof(GameItemRow)
			.Assembly;

		// default data handler class type
		private static Type defaultDataHandlerClassType;

		// default parent link icon
		private const string defaultParentLinkIcon = "Database/Game Item/Icon";

		// item identifier
		public string Id => id;

		// item type
        public GameItemType Type => type;

		// item amount type
		public AmountType AmountType => amountType;

		// whether it is a singleton object
		public bool IsSingleton => isSingleton;

		// whether it is a nested node
		public bool IsNested => isNested;

		// the key name for saving to persistSGNode or shopSGNode
		public string KeyName => keyName;

		// the icon's address
		public string address_icon => (string.IsNullOrEmpty(parentLinkIcon) ? defaultParentLinkIcon : parentLinkIcon) + "/" + linkIcon;

		// the full class name for GameItemDataHandler
		public string DataHandlerClass => dataHandlerClass;

		// icon cache
		[NonSerialized]
		private Sprite iconCached;

		// the icon link
		public Sprite Icon => iconCached != null ? iconCached : iconCached = SpriteManager.GetSprite(address_icon);

		// data handler
		[NonSerialized]
		private GameItemDataHandler dataHandler;

		/// <summary>
		/// The default handler type is looked up once and kept in a static shared by every row. A
		/// non-empty dataHandlerClass must be a full type name inside this same assembly, because
		/// Assembly.GetType searches only this assembly.
		/// </summary>
		private void GenerateDataHandler()
		{
			if (defaultDataHandlerClassType == null)
				defaultDataHandlerClassType = assembly.GetType(defaultDataHandlerClassName);

			// If the name is not found, handlerType is null and Activator.CreateInstance throws,
			// so the item has no handler.
			Type handlerType = string.IsNullOrEmpty(dataHandlerClass) ? defaultDataHandlerClassType : assembly.GetType(dataHandlerClass);
			dataHandler = (GameItemDataHandler)Activator.CreateInstance(handlerType);
			// The handler learns the amount type and id before any caller can reach it.
			GameItemDataHandler.SetInfoToHandle(dataHandler, amountType, id);
		}

		// data handler
		public GameItemDataHandler DataHandler
		{
			get
			{
				// The handler is built lazily. A deserialized row has a null handler and rebuilds
				// it here on first access.
				if (dataHandler == null)
					GenerateDataHandler();
				return dataHandler;
			}
		}
	}
}
