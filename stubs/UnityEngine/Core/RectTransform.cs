// Stand-in for Unity's UnityEngine.RectTransform: anchors, pivot and size kept as data; the anchored
// position is the local position measured from the anchor point in the parent's rectangle.
using System;

namespace UnityEngine {
    public sealed class RectTransform : Transform {

        /// <summary>
        /// Unlike Unity, this stub has no public anchorMin or anchorMax, so the anchors stay at the
        /// centre (0.5, 0.5) unless CopyRectTo copies other values in.
        /// </summary>
        [NonSerialized] Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
        [NonSerialized] Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
        [NonSerialized] Vector2 pivotValue = new Vector2(0.5f, 0.5f);
        [NonSerialized] Vector2 sizeDeltaValue = new Vector2(100f, 100f);

        public Vector2 pivot { get { return pivotValue; } set { pivotValue = value; } }
        public Vector2 sizeDelta { get { return sizeDeltaValue; } set { sizeDeltaValue = value; } }

        RectTransform ParentRect {
            get { return parentTransform as RectTransform; }
        }

        Vector2 ParentSize {
            get { return ParentRect != null ? ParentRect.rect.size : Vector2.zero; }
        }

        Vector2 AnchorReference {
            get {
                RectTransform p = ParentRect;
                if (p == null) return Vector2.zero;
                Vector2 size = p.rect.size;
                Vector2 anchor = new Vector2(Mathf.Lerp(anchorMinValue.x, anchorMaxValue.x, pivotValue.x), Mathf.Lerp(anchorMinValue.y, anchorMaxValue.y, pivotValue.y));
                return Vector2.Scale(anchor - p.pivot, size);
            }
        }

        public Vector2 anchoredPosition {
            get { Vector3 l = localPosition; return new Vector2(l.x, l.y) - AnchorReference; }
            set { Vector2 p = value + AnchorReference; localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }

        public Rect rect {
            get {
                Vector2 size = sizeDeltaValue + Vector2.Scale(anchorMaxValue - anchorMinValue, ParentSize);
                return new Rect(-pivotValue.x * size.x, -pivotValue.y * size.y, size.x, size.y);
            }
        }

        public void GetLocalCorners(Vector3[] fourCornersArray) {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray) {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        internal void CopyRectTo(RectTransform other) {
            other.anchorMinValue = anchorMinValue;
            other.anchorMaxValue = anchorMaxValue;
            other.pivotValue = pivotValue;
            other.sizeDeltaValue = sizeDeltaValue;
        }
    }
}
