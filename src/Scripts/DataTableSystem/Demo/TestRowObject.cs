/*
 * Defines a serializable enemy row type and a table asset type keyed by each row's string id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.DataTableSystem.SoTableSystem;

namespace VelvaLin.DataTableSystem.Demo
{
    [Serializable]
    public class TestRow
    {
        public string id;
        public EnemyType type;
        public int powerLevel;
        public Range range;
        public List<string> listReward;
        /// <summary>
        /// TextArea gives these strings a multi-line box in the Unity inspector.
        /// </summary>
        [TextArea] public string des1;
        [TextArea] public string des2;
    }

    public enum EnemyType { Monster, Boss }

    [Serializable]
    public class Range
    {
        public float min;
        public float max;
    }

    public class TestRowObject : SoTableOneId<TestRowObject, TestRow, string>
    {
        protected override string MainPath => "DataTable/TestRowObject";

        /// <summary>
        /// The table uses the row's own id field as its key.
        /// </summary>
        protected override string GetRowId(TestRow row) => row.id;
    }
}
