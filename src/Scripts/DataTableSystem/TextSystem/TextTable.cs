using System;
using VelvaLin.DataTableSystem.SoTableSystem;

namespace VelvaLin.DataTableSystem.TextSystem
{
    [Serializable]
    public class TextRow
    {
        public string id;
        public string text;
    }

    /// <summary>The game's texts by key; a key without a row reads as itself.</summary>
    public class TextTable : SoTableOneId<TextTable, TextRow, string>
    {
        protected override string MainPath => "DataTable/TextTable";

        protected override string GetRowId(TextRow row) => row.id;

        public string this[string key] => GetRow(key)?.text ?? key;
    }
}
