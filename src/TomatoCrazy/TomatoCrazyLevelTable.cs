/*
 * Serves level rows from a ScriptableObject table. GetRowId makes each row's Level its id, which
 * lookups such as GetById(level) in Gun.Init match against.
 */
using VelvaLin.DataTableSystem.SoTableSystem;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace TomatoCrazy
{
    [CreateAssetMenu(fileName = "TomatoCrazyLevel_DataTable", 
                        menuName = "VelvaLin_Assets/DataTable/Data/TomatoCrazyLevel_DataTable")]
    public class TomatoCrazyLevelTable : SoTableOneId<TomatoCrazyLevelTable, TomatoCrazyLevelRow, int>
    {
        protected override string MainPath => @"TomatoCrazyModeData/TomatoCrazyLevel_DataTable";

        protected override int GetRowId(TomatoCrazyLevelRow row)
        {
            return row.Level;
        }
    }
}
