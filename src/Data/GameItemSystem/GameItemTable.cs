/*
 * Static lookups over the item table: each helper fetches the row for an id and returns one of its
 * fields, or passes a field on to another service, the icon address to SpriteManager and the
 * handler class name to GameItemDataHandler. CreateDataInstance builds a data object through the
 * row's named handler and stamps it with the id, while the JSON variant hands the text straight to
 * the handler without consulting any row.
 */
using UnityEngine;
using VelvaLin.DataTableSystem.SoTableSystem;


namespace GameItemSystem
{
    [CreateAssetMenu(fileName = "GameItemTable", menuName = GAME_SYSTEM_PATH + "GameItemSystem/GameItemTable")]
    public class GameItemTable : SoTableOneId<GameItemTable, GameItemRow, string>
    {
        protected override string MainPath => null;
        /// <summary>
        /// Rows are keyed by their Id field, the same string every static helper below takes as its
        /// argument.
        /// </summary>
        protected override string GetRowId(GameItemRow row) => row.Id;

        public static GameItemType GetType(string id)
        {
            return GetById(id).Type;
        }

        public static AmountType GetAmountType(string id)
        {
            return GetById(id).AmountType;
        }

        public static bool IsSingleton(string id)
        {
            return GetById(id).IsSingleton;
        }

        public static bool IsNested(string id)
        {
            return GetById(id).IsNested;
        }

        public static Sprite GetIcon(string id)
        {
            string address = GetById(id).address_icon;

            return SpriteManager.GetSprite(address);
        }

        public static GameItemDataHandler GetDataHandler(string id)
        {
            string handlerName = GetById(id).DataHandlerClass;

            return GameItemDataHandler.GetDataHandler(handlerName);
        }

        public static GameItemData CreateDataInstance(string id)
        {
            string handlerName = GetById(id).DataHandlerClass;
            GameItemData data = GameItemDataHandler.CreateDataInstance(handlerName);
            // The handler is picked by class name alone, so the item id is filled in here after
            // the instance is created.
            data.id = id;

            return data;
        }

        public static GameItemData CreateDataInstanceFromJson(string json)
        {
            return GameItemDataHandler.CreateDataInstanceFromJson(json);
        }
    }
}
