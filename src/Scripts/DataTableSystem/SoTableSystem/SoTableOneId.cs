/*
 * Loads one table asset per concrete table type from Resources on first access and keeps it in a
 * static field, which is separate for each closed generic type. A throwaway instance is created
 * only to read the subclass's MainPath; null there falls back to "DataTable/" plus the type name.
 * Rows are found by a linear search that compares each GetRowId result using the default equality
 * comparer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.DataTableSystem.SoTableSystem
{
    /// <summary>A table asset of rows with one id each, loaded once from Resources at MainPath (or DataTable/&lt;table name&gt;).</summary>
    public abstract class SoTableOneId<TTable, TRow, TId> : ScriptableObject where TTable : SoTableOneId<TTable, TRow, TId>
    {
        public const string GAME_SYSTEM_PATH = "VelvaLin_Assets/GameSystem/";

        private static TTable ins;

        [SerializeField] protected List<TRow> _gameRows = new List<TRow>();

        public static TTable Ins
        {
            get
            {
                if (ins == null)
                {
                    string path = CreateInstance<TTable>().MainPath ?? "DataTable/" + typeof(TTable).Name;
                    ins = Resources.Load<TTable>(path);
                }
                return ins;
            }
        }

        public static TTable instance => Ins;

        public static TTable Instance => Ins;

        protected abstract string MainPath { get; }

        protected abstract TId GetRowId(TRow row);

        public static TRow GetById(TId id) => Ins.GetRow(id);

        /// <summary>
        /// When ids repeat, the first matching row wins; a missing id gives default(TRow), which is
        /// null for class rows.
        /// </summary>
        public TRow GetRow(TId id) => _gameRows.Find(row => EqualityComparer<TId>.Default.Equals(GetRowId(row), id));

        public TRow[] GetTable(TId[] ids) => Array.ConvertAll(ids, GetRow);

        public void ForEach(Action<TRow> action) => _gameRows.ForEach(action);
    }
}
