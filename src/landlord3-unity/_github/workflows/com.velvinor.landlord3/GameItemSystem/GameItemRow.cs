using System;
using System.Reflection;
using UnityEngine;

namespace GameItemSystem
{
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
		public string Id => default;

		// item type
        public GameItemType Type => default;

		// item amount type
		public AmountType AmountType => default;

		// whether it is a singleton object
		public bool IsSingleton => default;

		// whether it is a nested node
		public bool IsNested => default;

		// the key name for saving to persistSGNode or shopSGNode
		public string KeyName => default;

		// icon cache
		[NonSerialized]
		private Sprite iconCached;

		// the icon link
		public Sprite Icon => null;

		// data handler
		[NonSerialized]
		private GameItemDataHandler dataHandler;

		private void GenerateDataHandler()
		{
		}

		// data handler
		public GameItemDataHandler DataHandler => default;
	}
}
