// Stand-in for UnityEngine.JsonUtility (Unity engine; not available off Unity): Unity's field rules (public or [SerializeField], [Serializable] nested, arrays and lists).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
            => obj == null ? "" : Write(obj, 0)?.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint }) ?? "{}";
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            var obj = Engine.CreateInstance(type);
            Fill(obj, JsonNode.Parse(json) as JsonObject);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => Fill(objectToOverwrite, JsonNode.Parse(json) as JsonObject);

        /// <summary>
        /// Fields holding UnityEngine.Object references are left out both when writing and when
        /// reading. Unity's JsonUtility writes such fields as an instanceID object.
        /// </summary>
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(MonoBehaviour); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Engine.IsSerialized(f, false) && !typeof(Object).IsAssignableFrom(f.FieldType)) yield return f;
        }

        static JsonNode Write(object v, int depth)
        {
            switch (v)
            {
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt64(e));
                case float f: return JsonValue.Create(f);
                case double d: return JsonValue.Create(d);
                case IConvertible c when v.GetType().IsPrimitive: return JsonValue.Create(Convert.ToDecimal(c, CultureInfo.InvariantCulture));
                case IList list:
                    var arr = new JsonArray();
                    foreach (var x in list) arr.Add(Write(x, depth + 1));
                    return arr;
            }
            var o = new JsonObject();
            if (depth > 10) return o;
            foreach (var f in Fields(v.GetType())) o[f.Name] = Write(f.GetValue(v), depth + 1);
            return o;
        }

        static void Fill(object target, JsonObject json)
        {
            if (json == null) return;
            foreach (var f in Fields(target.GetType()))
                if (json.TryGetPropertyValue(f.Name, out var node)) f.SetValue(target, Read(node, f.FieldType, f.GetValue(target)));
        }
        static object Read(JsonNode node, Type type, object existing)
        {
            if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
            if (type == typeof(bool)) return node.GetValueKind() == JsonValueKind.True;
            if (type.IsEnum) return Enum.ToObject(type, node.GetValueKind() == JsonValueKind.String ? Enum.Parse(type, node.GetValue<string>()) : node.GetValue<long>());
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type, CultureInfo.InvariantCulture);
            if (type == typeof(decimal)) return node.GetValue<decimal>();
            if (type.IsArray)
            {
                var items = (JsonArray)node;
                var a = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(Read(items[i], type.GetElementType(), null), i);
                return a;
            }
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                var l = (IList)Activator.CreateInstance(type);
                foreach (var x in (JsonArray)node) l.Add(Read(x, type.GetGenericArguments()[0], null));
                return l;
            }
            var obj = existing ?? Engine.CreateInstance(type);
            Fill(obj, node as JsonObject);
            return obj;
        }
    }
}
