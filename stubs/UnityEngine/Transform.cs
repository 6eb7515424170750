// Stand-in for UnityEngine.Transform and RectTransform (Unity engine; not available off Unity): hierarchy, sibling order, positions, rotation, scale, anchors.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentValue;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] internal Vector3 localPos;
        [NonSerialized] internal Quaternion localRot = Quaternion.identity;
        [NonSerialized] internal Vector3 localScl = Vector3.one;

        public Transform parent { get => parentValue; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        /// <summary>
        /// No check stops a transform from being parented under one of its own descendants; Unity
        /// refuses such a parent.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentValue) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            if (parentValue != null) parentValue.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            if (p == null) { gameObject.sceneHandle = Engine.ActiveSceneHandle; Engine.AddRoot(gameObject); }
            else p.children.Add(this);
            parentValue = p;
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Engine.ActivationChanged(gameObject);
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Transform root { get { var t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Iterates a copy of the children taken when enumeration starts, so reparenting children
        /// inside a foreach still visits all of them; Unity's enumerator reads the live child list
        /// by index.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public int GetSiblingIndex() => parentValue != null ? parentValue.children.IndexOf(this) : Engine.RootIndex(gameObject);
        public void SetSiblingIndex(int index)
        {
            if (parentValue == null) { Engine.SetRootIndex(gameObject, index); return; }
            var list = parentValue.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentValue) if (t == p) return true; return false; }
        public Transform Find(string n)
        {
            var parts = n.Split('/', 2);
            foreach (var c in children)
                if (c.name == parts[0]) { if (parts.Length == 1) return c; var r = c.Find(parts[1]); if (r != null) return r; }
            return null;
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => parentValue == null ? localPos : parentValue.TransformPoint(localPos);
            set => localPos = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentValue == null ? localRot : parentValue.rotation * localRot;
            set => localRot = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentValue == null ? localScl : Vector3.Scale(parentValue.lossyScale, localScl);
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Vector3 TransformPoint(Vector3 p)
        {
            var l = localPos + localRot * Vector3.Scale(localScl, p);
            return parentValue == null ? l : parentValue.TransformPoint(l);
        }
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            var l = parentValue == null ? w : parentValue.InverseTransformPoint(w);
            var r = Quaternion.Inverse(localRot) * (l - localPos);
            return new Vector3(Div(r.x, localScl.x), Div(r.y, localScl.y), Div(r.z, localScl.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        [NonSerialized] Vector2 anchorMinValue = new Vector2(0.5f, 0.5f), anchorMaxValue = new Vector2(0.5f, 0.5f), pivotValue = new Vector2(0.5f, 0.5f);
        [NonSerialized] Vector2 sizeDeltaValue = new Vector2(100, 100);

        Vector2 ParentSize => parentValue is RectTransform p ? p.rect.size : Vector2.zero;
        Vector2 AnchorReference
        {
            get
            {
                if (parentValue is not RectTransform p) return Vector2.zero;
                var r = p.rect;
                var a = anchorMinValue + Vector2.Scale(anchorMaxValue - anchorMinValue, pivotValue);
                return new Vector2(r.x + a.x * r.width, r.y + a.y * r.height);
            }
        }
        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorReference;
            set { var r = AnchorReference; localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { var a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = value; localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }
        public Vector2 sizeDelta { get => sizeDeltaValue; set => sizeDeltaValue = value; }
        public Vector2 anchorMin { get => anchorMinValue; set { var a = anchoredPosition; anchorMinValue = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get => anchorMaxValue; set { var a = anchoredPosition; anchorMaxValue = value; anchoredPosition = a; } }
        public Vector2 pivot { get => pivotValue; set { var a = anchoredPosition; pivotValue = value; anchoredPosition = a; } }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDeltaValue, pivotValue);
            set { var d = value - offsetMin; sizeDeltaValue -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivotValue); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDeltaValue, Vector2.one - pivotValue);
            set { var d = value - offsetMax; sizeDeltaValue += d; anchoredPosition += Vector2.Scale(d, pivotValue); }
        }
        public Rect rect
        {
            get
            {
                var size = Vector2.Scale(anchorMaxValue - anchorMinValue, ParentSize) + sizeDeltaValue;
                return new Rect(-pivotValue.x * size.x, -pivotValue.y * size.y, size.x, size.y);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            var s = sizeDeltaValue;
            s[i] = size - (anchorMaxValue[i] - anchorMinValue[i]) * ParentSize[i];
            sizeDeltaValue = s;
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
    }
}
