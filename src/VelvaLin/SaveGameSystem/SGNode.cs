/*
 * Holds the in-memory save tree: each node has one loose value in data and an ordered list of
 * keyed children that path lookups create on demand. TryGet converts whatever is stored to the
 * requested type and parses pending RawJson on its first read. SGNode<T> wraps one node to read
 * and write it as T.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace VelvaLin.SaveGameSystem
{
    /// <summary>A node of the save tree: its own value (data) and named children, made when first asked for.</summary>
    public class SGNode
    {
        public object data;

        /// <summary>
        /// Null for nodes made with the public constructor, such as the root and the results of the
        /// conversions.
        /// </summary>
        internal readonly string key;
        internal readonly List<SGNode> childs = new List<SGNode>();

        public SGNode() { }

        internal SGNode(string key)
        {
            this.key = key;
        }

        public IEnumerable<SGNode> childsNode => childs;

        /// <summary>Get: the child (made if missing). Set: the child takes the assigned value.</summary>
        public SGNode this[string key]
        {
            get { return GetNode(key); }
            // Only the data is copied and the assigned node's children are dropped, so
            // tree["lives"] = 3 stores the int 3 in the child "lives".
            set { GetNode(key).data = value.data; }
        }

        public static implicit operator SGNode(int value) => new SGNode { data = value };
        public static implicit operator SGNode(bool value) => new SGNode { data = value };
        public static implicit operator SGNode(DateTime value) => new SGNode { data = value };
        /// <summary>
        /// Explicit casts go through Get, so a node with no value gives 0 or false rather than
        /// failing.
        /// </summary>
        public static explicit operator int(SGNode node) => node.Get<int>();
        public static explicit operator bool(SGNode node) => node.Get<bool>();
        public static implicit operator DateTime(SGNode node) => node.Get<DateTime>();

        #region Nodes

        /// <summary>The node at the path of keys under this one, made if missing.</summary>
        public SGNode GetNode(params string[] keys)
        {
            SGNode node = this;
            // Each key steps one level down: GetNode("audio", "music") makes audio and then music
            // where they are missing. With no keys, this node itself is returned.
            foreach (string k in keys)
            {
                SGNode child = node.FindChildNodeOrNull(k);
                if (child == null)
                {
                    child = new SGNode(k);
                    node.childs.Add(child);
                }
                node = child;
            }
            return node;
        }

        public SGNode GetSubNode(params string[] keys) => GetNode(keys);

        public SGNode GetChild(string key) => GetNode(key);

        public SGNode SetNode(string key) => GetNode(key);

        public SGNode[] GetChildList() => childs.ToArray();

        /// <summary>
        /// Linear search by exact key; gives null when there is no match and creates nothing.
        /// </summary>
        public SGNode FindChildNodeOrNull(string key) => childs.Find(c => c.key == key);

        public SGNode FindNodeOrNull(string key) => FindChildNodeOrNull(key);

        public SGNode FindChildNode(Func<SGNode, bool> match) => childs.FirstOrDefault(match);

        public IEnumerable<T> FindNode<T>(Func<SGNode, T> select) => childs.Select(select);

        public SGNode<T> GetOrAddNode<T>(string key, T defaultValue)
        {
            SGNode node = GetNode(key);
            // Only a missing value is replaced, so an existing saved value wins over defaultValue.
            if (node.data == null)
                node.data = defaultValue;
            return new SGNode<T>(node);
        }

        #endregion // Nodes

        #region Values

        /// <summary>This node's value as T; false (and default) if it has none.</summary>
        public bool TryGet<T>(out T value)
        {
            if (data == null)
            {
                value = default;
                return false;
            }
            // A saved object comes back as RawJson and is parsed into T on its first read. From
            // then on data holds the object, so later reads get that object, not the JSON.
            if (data is RawJson raw)
                data = JsonUtility.FromJson(raw.json, typeof(T));

            // Conversion order: the stored type itself, then an enum from its underlying number,
            // then Convert.ChangeType. A stored int 3 read as float gives 3f; a stored string that
            // does not parse throws.
            if (data is T t)
                value = t;
            else if (typeof(T).IsEnum)
                value = (T)Enum.ToObject(typeof(T), data);
            else
                value = (T)Convert.ChangeType(data, typeof(T), CultureInfo.InvariantCulture);
            return true;
        }

        public T Get<T>()
        {
            TryGet(out T value);
            return value;
        }

        /// <summary>
        /// Stores the value as is, with no conversion; it becomes text only when SaveGame writes
        /// the tree.
        /// </summary>
        public void Cache<T>(T value) => data = value;

        public double GetNumber(double defaultValue) => TryGet(out double value) ? value : defaultValue;

        /// <summary>The child's value, or defaultValue if the child is missing or has none.</summary>
        public T Get<T>(string key, T defaultValue)
        {
            SGNode child = FindChildNodeOrNull(key);
            // Unlike GetNode, this makes no child when the key is missing.
            return child != null && child.TryGet(out T value) ? value : defaultValue;
        }

        public void Set<T>(string key, T value) => GetNode(key).data = value;

        public void SetValue<T>(string key, T value) => Set(key, value);

        public void SetNodeValue<T>(string key, T value) => Set(key, value);

        public float GetNodeValue_float(string key, float defaultValue) => Get(key, defaultValue);

        public bool GetBool(string key, bool defaultValue) => Get(key, defaultValue);

        public void SetBool(string key, bool value) => Set(key, value);

        #endregion // Values
    }

    /// <summary>A typed view of one node's value (GetOrAddNode).</summary>
    public class SGNode<T>
    {
        private readonly SGNode node;

        internal SGNode(SGNode node)
        {
            this.node = node;
        }

        public T value
        {
            get { return node.Get<T>(); }
            set { node.Cache(value); }
        }
    }

    /// <summary>An object value read back from PlayerPrefs, turned into its type on the first Get.</summary>
    internal class RawJson
    {
        public readonly string json;

        public RawJson(string json)
        {
            this.json = json;
        }
    }
}
