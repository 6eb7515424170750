// Stand-in for the Unity player loop (Unity engine; not available off Unity): scenes of objects, messages in Unity's order, the 1/60 s frame, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        const double Frame = 1.0 / 60.0;
        internal const int DontDestroyScene = -1;
        internal static int ActiveSceneHandle = 1;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly List<(MonoBehaviour owner, string method, double at, float repeat)> invokes = new List<(MonoBehaviour, string, double, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int deferDepth;
        /// <summary>Set while the host builds prefabs: new root objects are assets (outside any scene, never updated).</summary>
        public static bool BuildingAsset;

        // ---- objects ----
        internal static void AddRoot(GameObject go) => roots.Add(go);
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);
        internal static int RootIndex(GameObject go) => roots.Where(r => r.sceneHandle == go.sceneHandle).ToList().IndexOf(go);
        internal static void SetRootIndex(GameObject go, int index)
        {
            var same = roots.Where(r => r.sceneHandle == go.sceneHandle && r != go).ToList();
            roots.Remove(go);
            index = Math.Clamp(index, 0, same.Count);
            roots.Insert(index < same.Count ? roots.IndexOf(same[index]) : (same.Count > 0 ? roots.IndexOf(same[^1]) + 1 : roots.Count), go);
        }
        /// <summary>Root objects of the loaded scenes (DontDestroyOnLoad first), in order.</summary>
        public static List<GameObject> Roots => roots.Where(r => !r.isAsset && !r.destroyed).OrderBy(r => r.sceneHandle == DontDestroyScene ? 0 : 1).ToList();
        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var r in Roots) foreach (var g in Walk(r.transform)) yield return g;
        }
        static IEnumerable<GameObject> Walk(Transform t)
        {
            yield return t.gameObject;
            foreach (var c in t.children.ToArray()) foreach (var g in Walk(c)) yield return g;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (c is Behaviour b) behaviours.Add(b);
        }
        internal static Transform UpgradeToRect(GameObject go)
        {
            var old = go.transform;
            var rt = new RectTransform { go = go, parentValue = old.parentValue, localPos = old.localPos, localRot = old.localRot, localScl = old.localScl };
            rt.children.AddRange(old.children);
            foreach (var c in old.children) c.parentValue = rt;
            if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = rt;
            go.components[0] = rt;
            old.destroyed = true;
            return rt;
        }
        internal static void ComponentAdded(Component c) { if (deferDepth == 0) Refresh(c.gameObject, false); }
        internal static void ActivationChanged(GameObject go) { if (deferDepth == 0) Refresh(go, true); }
        internal static void EnabledChanged(Behaviour b) { if (deferDepth == 0 && b.go != null) Refresh(b.go, false); }

        /// <summary>Brings Awake/OnEnable/OnDisable up to date for an object (and its children) after a change.</summary>
        static void Refresh(GameObject go, bool deep)
        {
            foreach (var g in deep ? Walk(go.transform).ToList() : new List<GameObject> { go })
                foreach (var c in g.components.ToArray())
                {
                    if (c.destroyed || g.destroyed) continue;
                    bool active = g.activeInHierarchy;
                    if (active && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
                    bool on = g.activeInHierarchy && !c.destroyed && (c is not Behaviour b || b.enabled);
                    if (on && !c.enabledNow) { c.enabledNow = true; Call(c, "OnEnable"); }
                    else if (!on && c.enabledNow)
                    {
                        c.enabledNow = false;
                        Call(c, "OnDisable");
                        if (!g.activeInHierarchy && c is MonoBehaviour mb) foreach (var co in mb.coroutines.ToArray()) co.Stop();
                    }
                }
        }

        /// <summary>Runs code with messages held back, then sends Awake/OnEnable in hierarchy order (as a scene load or Instantiate does).</summary>
        public static void Build(Action build)
        {
            deferDepth++;
            bool wasAsset = BuildingAsset;
            try { build(); }
            finally { deferDepth--; BuildingAsset = wasAsset; }
            if (deferDepth == 0) foreach (var r in Roots) Refresh(r, true);
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.timeExact + t));
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = Walk(go.transform).ToList();
                foreach (var g in all) foreach (var c in g.components) if (c.enabledNow) { c.enabledNow = false; Call(c, "OnDisable"); }
                foreach (var g in all) foreach (var c in g.components.ToArray()) DestroyComponent(c);
                foreach (var g in all) g.destroyed = true;
                if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c.enabledNow) { c.enabledNow = false; Call(c, "OnDisable"); }
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else { obj.destroyed = true; Call(obj, "OnDestroy"); }
        }
        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb) foreach (var co in mb.coroutines.ToArray()) co.Stop();
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            if (c is Behaviour b) behaviours.Remove(b);
            invokes.RemoveAll(i => i.owner == (object)c);
        }

        // ---- messages ----
        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
            return methods[(type, name, args)] = m;
        }
        internal static object CallMethod(object target, string name, object arg)
        {
            var m = Find(target.GetType(), name, arg == null ? 0 : 1) ?? Find(target.GetType(), name, 1);
            if (m == null) return null;
            return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
        /// <summary>Sends a message as Unity does: an exception is logged and the loop goes on.</summary>
        public static void Call(object target, string name, object arg = null)
        {
            var m = Find(target.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return;
            try
            {
                var r = m.Invoke(target, arg == null ? null : new[] { arg });
                // Any message whose method returns an IEnumerator is started as a coroutine here,
                // Awake and Update included, whereas Unity does not run Awake or the Update
                // messages as coroutines.
                if (r is IEnumerator e && target is MonoBehaviour mb && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException, target as Object); }
        }
        internal static void SendMessage(GameObject go, string name, object arg)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour) Call(c, name, arg);
        }
        /// <summary>Sends a message to every active and enabled behaviour (OnApplicationQuit, OnApplicationPause...).</summary>
        public static void Broadcast(string name, object arg = null)
        {
            foreach (var b in behaviours.ToArray()) if (b.enabledNow && !b.destroyed) Call(b, name, arg);
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            owner.coroutines.Add(co);
            co.Resume();
            if (!co.done) coroutines.Add(co);
            return co;
        }
        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) => invokes.Add((owner, method, Time.timeExact + time, repeat));
        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == owner && i.method == method);

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.endOfFrame == endOfFrame && co.Ready()) co.Resume();
            coroutines.RemoveAll(c => c.done);
        }

        // ---- the frame ----
        /// <summary>Runs one frame of 1/60 s game time.</summary>
        public static void Step()
        {
            // Each frame lasts exactly 1/60 s and runs FixedUpdate and the 2D physics step once,
            // whereas Unity's frames vary in length and run FixedUpdate zero or more times per
            // frame at the fixed timestep.
            Time.Advance(Frame);
            foreach (var b in behaviours.ToArray())
                if (b.enabledNow && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours.ToArray()) if (b.enabledNow && !b.destroyed) Call(b, "FixedUpdate");
            Physics2D.Simulate(Time.deltaTime);
            foreach (var b in behaviours.ToArray()) if (b.enabledNow && b.started && !b.destroyed) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.at <= Time.timeExact + 1e-6).ToList())
            {
                invokes.Remove(i);
                if (i.repeat >= 0) invokes.Add((i.owner, i.method, i.at + Math.Max(i.repeat, FrameTime), i.repeat));
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
            RunCoroutines(false);
            try { DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime); }
            catch (Exception e) { Debug.LogException(e); }
            foreach (var b in behaviours.ToArray()) if (b.enabledNow && b.started && !b.destroyed) Call(b, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in destroys.Where(d => d.at <= Time.timeExact + 1e-6).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
            SceneManagement.SceneManager.ProcessPending();
            Input.EndFrame();
        }
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }
        /// <summary>Ends play: OnApplicationQuit for every behaviour, then PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            Application.RaiseQuitting();
            PlayerPrefs.Save();
        }

        /// <summary>Unloads every scene object not kept by DontDestroyOnLoad, as loading a single scene does.</summary>
        internal static void UnloadScene(int handle)
        {
            foreach (var r in roots.Where(r => !r.isAsset && (handle == 0 ? r.sceneHandle != DontDestroyScene : r.sceneHandle == handle)).ToList()) DestroyNow(r);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace = false)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is not GameObject && original is not Component)
            {
                var copy = (Object)CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(), 0);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) { Call(copy, "Awake"); Call(copy, "OnEnable"); }
                return copy;
            }
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = null;
            deferDepth++;
            var wasAsset = BuildingAsset;
            BuildingAsset = false;
            try
            {
                clone = CloneTree(srcGo.transform, map);
                clone.name = srcGo.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component sc && pair.Key is not Transform) CopyFields(sc, pair.Value, map, 0);
                if (parent != null) clone.transform.SetParent(parent, worldSpace);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            }
            finally { deferDepth--; BuildingAsset = wasAsset; }
            if (deferDepth == 0) Refresh(clone, true);
            return (Object)map[original];
        }
        static GameObject CloneTree(Transform src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = src.gameObject.tag; go.layer = src.gameObject.layer; go.activeSelfValue = src.gameObject.activeSelfValue;
            var t = go.transform;
            map[src.gameObject] = go; map[src] = t;
            if (src is RectTransform sr) CopyFields(sr, t, map, 0, true);
            t.localPos = src.localPos; t.localRot = src.localRot; t.localScl = src.localScl;
            foreach (var c in src.gameObject.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledSilently(b.enabled);
                Attach(go, nc);
                map[c] = nc;
            }
            foreach (var ch in src.children)
            {
                var cg = CloneTree(ch, map);
                RemoveRoot(cg);
                cg.transform.parentValue = t;
                t.children.Add(cg.transform);
            }
            return go;
        }

        /// <summary>Gives null serialized fields of a game type the values Unity's serializer gives them ("" strings, empty lists, new [Serializable] objects).</summary>
        internal static void InitSerialized(object o, int depth = 0)
        {
            if (depth > 7 || IsStubType(o.GetType())) return;
            for (var t = o.GetType(); t != null && t != typeof(Object) && t != typeof(object) && !IsStubType(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f, false) || f.GetValue(o) != null) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                    else if (!ft.IsValueType && !typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && (ft.IsSerializable || IsStubType(ft)) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var v = Activator.CreateInstance(ft);
                        InitSerialized(v, depth + 1);
                        f.SetValue(o, v);
                    }
                }
        }

        internal static object CreateInstance(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }
        static bool IsStubType(Type t) => t.Assembly == typeof(Engine).Assembly;
        internal static bool IsSerialized(FieldInfo f, bool stub)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (!stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) return false;
            return stub ? !typeof(Delegate).IsAssignableFrom(f.FieldType) : SerializableType(f.FieldType);
        }
        static bool SerializableType(Type t)
        {
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsStubType(t)
                || (!t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t));
        }
        /// <summary>Copies the serialized fields of one object onto another, pointing references inside the clone at the clone's objects.</summary>
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth, bool all = false)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool stub = all || IsStubType(t);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f, stub)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }
        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || v is string || depth > 10 || (type.IsValueType && IsStubType(type))) return v;
            if (v is Array arr)
            {
                var na = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (v is IList list && type.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var x in list) nl.Add(CopyValue(x, map, depth + 1));
                return nl;
            }
            if (!type.IsValueType && !type.IsSerializable && !IsStubType(type)) return v;
            var copy = CreateInstance(type);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
