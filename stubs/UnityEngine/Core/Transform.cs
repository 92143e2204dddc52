// Stand-in for Unity's UnityEngine.Transform: the hierarchy, local and world position, rotation and
// scale, directions, point conversions and LookAt.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Vector3 localPositionValue = Vector3.zero;
        [NonSerialized] Quaternion localRotationValue = Quaternion.identity;
        [NonSerialized] Vector3 localScaleValue = Vector3.one;

        public bool hasChanged { get; set; }

        #region Local and world values
        public Vector3 localPosition {
            get { return localPositionValue; }
            set { localPositionValue = value; hasChanged = true; }
        }

        public Quaternion localRotation {
            get { return localRotationValue; }
            set { localRotationValue = value.normalized; hasChanged = true; }
        }

        public Vector3 localScale {
            get { return localScaleValue; }
            set { localScaleValue = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles {
            get { return localRotationValue.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position {
            get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation {
            get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale {
            get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
        }

        public Vector3 forward {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }
        #endregion

        #region Conversions
        public Vector3 TransformPoint(Vector3 point) {
            Vector3 p = localRotationValue * Vector3.Scale(localScaleValue, point) + localPositionValue;
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point) {
            Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            return DivideScale(Quaternion.Inverse(localRotationValue) * (p - localPositionValue), localScaleValue);
        }

        static Vector3 DivideScale(Vector3 v, Vector3 s) {
            return new Vector3(s.x != 0f ? v.x / s.x : 0f, s.y != 0f ? v.y / s.y : 0f, s.z != 0f ? v.z / s.z : 0f);
        }
        #endregion

        #region Movement
        public void LookAt(Transform target) {
            LookAt(target.position, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition) {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction, worldUp);
        }
        #endregion

        #region Hierarchy
        public Transform parent {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root {
            get {
                Transform t = this;
                while (t.parentTransform != null) t = t.parentTransform;
                return t;
            }
        }

        public void SetParent(Transform newParent, bool worldPositionStays) {
            if (newParent == parentTransform) return;
            Vector3 p = position;
            Quaternion r = rotation;
            Vector3 s = lossyScale;
            AttachTo(newParent);
            if (worldPositionStays) {
                position = p;
                rotation = r;
                Vector3 parentScale = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
                localScale = DivideScale(s, parentScale);
            }
            PlayerLoop.Refresh(gameObject);
        }

        /// Links this transform under a parent without keeping its world values or sending messages.
        internal void AttachTo(Transform newParent) {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        internal List<Transform> ChildList() {
            return new List<Transform>(children);
        }

        internal void CopyLocalTo(Transform other) {
            other.localPositionValue = localPositionValue;
            other.localRotationValue = localRotationValue;
            other.localScaleValue = localScaleValue;
            if (this is RectTransform from && other is RectTransform to) from.CopyRectTo(to);
        }

        /// Puts another transform in this one's place in the hierarchy (AddComponent<RectTransform>).
        internal void ReplaceWith(Transform other) {
            CopyLocalTo(other);
            if (parentTransform != null) {
                int index = parentTransform.children.IndexOf(this);
                parentTransform.children[index] = other;
                other.parentTransform = parentTransform;
            }
            foreach (Transform child in children) {
                child.parentTransform = other;
                other.children.Add(child);
            }
            children.Clear();
            isDestroyed = true;
        }

        public Transform Find(string path) {
            Transform t = this;
            foreach (string part in path.Split('/')) {
                Transform next = null;
                foreach (Transform child in t.children) {
                    if (child.gameObject.name == part) { next = child; break; }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public bool IsChildOf(Transform parent) {
            for (Transform t = this; t != null; t = t.parentTransform) {
                if (t == parent) return true;
            }
            return false;
        }

        public void SetSiblingIndex(int index) {
            if (parentTransform == null) return;
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetAsLastSibling() {
            if (parentTransform != null) SetSiblingIndex(parentTransform.children.Count);
        }

        /// <summary>
        /// This enumerates a copy of the child list, so reparenting or removing a child inside the
        /// loop still visits every original child; Unity's enumerator reads the live children by
        /// index.
        /// </summary>
        public IEnumerator GetEnumerator() {
            return ChildList().GetEnumerator();
        }
        #endregion
    }
}
