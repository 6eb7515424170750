/*
 * Persists the SGNode tree as a single JSON string in PlayerPrefs. Save flattens the tree in
 * preorder, each entry pointing at its parent's index, and runs on Application.quitting. Init
 * rebuilds the nodes from that list. The root is created on first access, so the first read of any
 * node loads the save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace VelvaLin.SaveGameSystem
{
    /// <summary>The one save tree, kept in PlayerPrefs under one key: read at Init, written when the application quits.</summary>
    public static class SaveGame
    {
        private const string save_key = "SaveGame";

        private static SGNode root;
        private static bool listening;
        internal static bool isFirstPlay;

        public static SGNode GetRoot
        {
            get
            {
                if (root == null)
                    Init();
                return root;
            }
        }

        public static SGNode GetNode(params string[] keys) => GetRoot.GetNode(keys);

        /// <summary>Reads the tree back from PlayerPrefs (a new start).</summary>
        public static void Init()
        {
            // The quitting handler is hooked only once. Calling Init again throws away the
            // in-memory tree and reloads the saved one.
            if (!listening)
            {
                Application.quitting += Save;
                listening = true;
            }

            root = new SGNode();
            isFirstPlay = !PlayerPrefs.HasKey(save_key);
            if (isFirstPlay)
                return;

            List<SGNode> nodes = new List<SGNode>();
            foreach (Entry entry in JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString(save_key)).nodes)
            {
                // This works because entries are in preorder: a parent's index is lower than its
                // children's, so nodes[entry.parent] already exists.
                SGNode node = (entry.parent < 0 ? root : nodes[entry.parent]).GetNode(entry.key);
                node.data = Read(entry);
                nodes.Add(node);
            }
        }

        /// <summary>Writes the tree into PlayerPrefs.</summary>
        public static void Save()
        {
            if (root == null)
                return;

            SaveData save = new SaveData();
            // -1 marks children of the root; the root's own data is not written.
            Write(root, -1, save.nodes);
            PlayerPrefs.SetString(save_key, JsonUtility.ToJson(save));
        }

        private static void Write(SGNode node, int parent, List<Entry> entries)
        {
            foreach (SGNode child in node.childs)
            {
                object data = child.data;
                // The TypeCode picks the text form: primitives and strings in invariant culture,
                // DateTime in round-trip "o" form, other objects through JsonUtility, and unread
                // RawJson as its original text.
                TypeCode type = data == null ? TypeCode.Empty : Type.GetTypeCode(data.GetType());
                string value = data == null ? null
                    : data is RawJson raw ? raw.json
                    : type == TypeCode.Object ? JsonUtility.ToJson(data)
                    : type == TypeCode.DateTime ? ((DateTime)data).ToString("o", CultureInfo.InvariantCulture)
                    : Convert.ToString(Convert.ChangeType(data, type, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

                entries.Add(new Entry { parent = parent, key = child.key, type = (int)type, value = value });
                // Recursing right after Add keeps preorder, and Count - 1 is this child's index
                // for its own children.
                Write(child, entries.Count - 1, entries);
            }
        }

        private static object Read(Entry entry)
        {
            TypeCode type = (TypeCode)entry.type;
            if (type == TypeCode.Empty)
                return null;
            // Kept as RawJson because the target type is unknown until SGNode.TryGet is called
            // with it.
            if (type == TypeCode.Object)
                return new RawJson(entry.value);
            if (type == TypeCode.DateTime)
                return DateTime.Parse(entry.value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return Convert.ChangeType(entry.value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>The tree in preorder; each entry names its parent's index (-1: the root).</summary>
        [Serializable]
        private class SaveData
        {
            public List<Entry> nodes = new List<Entry>();
        }

        [Serializable]
        private class Entry
        {
            public int parent;
            public string key;
            public int type;
            public string value;
        }
    }
}
