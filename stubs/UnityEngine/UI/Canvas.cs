// Stand-in for UnityEngine.Canvas, RenderMode and CanvasGroup (Unity UI; not available off Unity): a root screen-space canvas covers the screen (no CanvasScaler: scale 1).
using System;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        RenderMode mode;
        Camera cam;
        public RenderMode renderMode { get => mode; set { mode = value; SyncRoot(); } }
        public Camera worldCamera { get => cam; set { cam = value; SyncRoot(); } }
        public float planeDistance { get; set; } = 100f;
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public bool isRootCanvas => Parent(this) == null;
        public Canvas rootCanvas { get { var c = this; for (var p = Parent(c); p != null; p = Parent(p)) c = p; return c; } }

        static Canvas Parent(Canvas c)
        {
            for (var t = c.transform.parent; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() is Canvas p && p.enabled) return p;
            return null;
        }

        internal static Canvas RootOf(Transform t, out Canvas sorting)
        {
            Canvas root = null;
            sorting = null;
            for (; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() is Canvas c && c.enabled)
                {
                    root = c;
                    if (sorting == null && c.overrideSorting) sorting = c;
                }
            if (sorting == null) sorting = root;
            return root;
        }

        internal static Camera EventCamera(Canvas root)
        {
            if (root == null || root.mode == RenderMode.ScreenSpaceOverlay) return null;
            if (root.mode == RenderMode.ScreenSpaceCamera) return root.cam;
            return root.cam != null ? root.cam : Camera.main;
        }

        void Awake() => SyncRoot();
        void OnEnable() => SyncRoot();
        void Update() => SyncRoot();
        void LateUpdate() => SyncRoot();

        internal void SyncRoot()
        {
            if (mode == RenderMode.WorldSpace || !(transform is RectTransform rt) || !isRootCanvas) return;
            float w = Screen.width, h = Screen.height;
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(w, h);
            var c = mode == RenderMode.ScreenSpaceCamera ? cam : null;
            if (c == null)
            {
                rt.rotation = Quaternion.identity;
                rt.localScale = Vector3.one;
                rt.position = new Vector3(w / 2f, h / 2f, 0f);
                return;
            }
            var center = c.ScreenToWorldPoint(new Vector3(w / 2f, h / 2f, planeDistance));
            var top = c.ScreenToWorldPoint(new Vector3(w / 2f, h, planeDistance));
            float s = (top - center).magnitude / (h / 2f);
            rt.rotation = c.transform.rotation;
            rt.localScale = new Vector3(s, s, s);
            rt.position = center;
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }

        internal static bool Allows(Transform t, Func<CanvasGroup, bool> flag)
        {
            for (; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !flag(g)) return false;
                    if (g.ignoreParentGroups) stop = true;
                }
                if (stop) return true;
            }
            return true;
        }
    }
}
