// Stand-in for Unity's Transform and RectTransform: a parent chain where the world position is the
// parent's position plus the local one, rotation, scale, children found by name or path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        public Vector3 position
        {
            // World position is the parent's position plus the local one, with no parent rotation
            // or scale applied. In Unity a rotated or scaled parent also turns and stretches the
            // child's offset.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 lossyScale
        {
            get { var s = localScale; for (var p = parentT; p != null; p = p.parentT) s = Vector3.Scale(s, p.localScale); return s; }
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool before = gameObject.activeInHierarchy;
            var pos = position;
            var rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            else if (p != null) gameObject.scene = default;
            parentT = p;
            if (p != null) p.children.Add(this);
            else gameObject.scene = SceneManagement.SceneManager.GetActiveScene();
            if (worldPositionStays) { position = pos; rotation = rot; }
            bool after = gameObject.activeInHierarchy;
            if (!before && after) Host.Activate(gameObject);
            else if (before && !after) Host.Deactivate(gameObject);
        }

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }

        /// <summary>A child by name, or a path "a/b" below this one; inactive children too.</summary>
        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in cur.children) if (!c.gameObject.destroyed && c.name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Mathf.Clamp(index, 0, parentT.children.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Equal to localPosition here, with anchors ignored. Unity measures anchoredPosition from
        /// the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 anchorMin, anchorMax, pivot = new Vector2(0.5f, 0.5f);
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen point inside the rectangle from its position and sizeDelta (screen-space UI).</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            var p = rect.position;
            var s = Vector3.Scale(rect.sizeDelta, rect.lossyScale);
            // The camera argument and the pivot are ignored, and the position is taken as the
            // rectangle's centre. Unity uses the pivot and, for camera-space canvases, the camera.
            return Mathf.Abs(screenPoint.x - p.x) <= Mathf.Abs(s.x) / 2 && Mathf.Abs(screenPoint.y - p.y) <= Mathf.Abs(s.y) / 2;
        }
    }
}
