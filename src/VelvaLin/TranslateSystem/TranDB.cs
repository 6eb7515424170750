using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.TranslateSystem
{
    /// <summary>The texts shown to the player, one table per screen, read from Resources "Translate/NAME".</summary>
    public static class TranDB
    {
        public static TranTable Settings => Resources.Load<TranTable>("Translate/Settings");
    }

    public class TranTable : ScriptableObject
    {
        [SerializeField] private List<TranRow> rows;

        /// <summary>The text for the key; the key itself where the table has none.</summary>
        public string GetValue(string key)
        {
            TranRow row = rows.Find(r => r.key == key);
            return row != null ? row.value : key;
        }
    }

    [Serializable]
    public class TranRow
    {
        public string key;
        public string value;
    }
}
