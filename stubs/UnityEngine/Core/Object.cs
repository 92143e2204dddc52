// Stand-in for Unity's UnityEngine.Object: name, instance id, destruction at the end of the frame,
// cloning of GameObjects with their children and components, and lookup of active objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    public class Object {
        static int nextInstanceId;
        readonly int instanceId = --nextInstanceId;
        string objectName = "";
        [NonSerialized] internal bool isDestroyed;

        public virtual string name {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID() {
            return instanceId;
        }

        public override bool Equals(object other) {
            return other is Object o ? this == o : (other == null && isDestroyed);
        }

        public override int GetHashCode() {
            return instanceId;
        }

        public override string ToString() {
            // Only the short type name is shown, as in "Cube (GameObject)"; Unity's text uses the
            // full name, such as UnityEngine.GameObject.
            return name + " (" + GetType().Name + ")";
        }

        static bool IsNull(Object o) {
            return ReferenceEquals(o, null) || o.isDestroyed;
        }

        public static bool operator ==(Object a, Object b) {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static implicit operator bool(Object o) {
            return !IsNull(o);
        }

        #region Destruction
        public static void Destroy(Object obj) {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t) {
            if (IsNull(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, Time.time + Mathf.Max(0f, t));
        }

        public static void DestroyImmediate(Object obj) {
            if (IsNull(obj)) return;
            PlayerLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }
        #endregion

        #region Lookup
        public static T FindObjectOfType<T>() where T : Object {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type) {
            foreach (Object o in PlayerLoop.FindActive(type)) return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            var found = new List<T>();
            foreach (Object o in PlayerLoop.FindActive(typeof(T))) found.Add((T)o);
            return found.ToArray();
        }

        /// The array is of the type asked for, as Unity's is.
        public static Object[] FindObjectsOfType(Type type) {
            var found = new List<Object>(PlayerLoop.FindActive(type));
            var typed = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(typed);
            return typed;
        }
        #endregion

        #region Instantiate

        /// <summary>
        /// Unity also has Instantiate overloads without a position and rotation, such as
        /// Instantiate(original) and Instantiate(original, parent); only these two exist here.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            return (T)Clone(original, null, position, rotation, false);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
            return (T)Clone(original, parent, position, rotation, false);
        }

        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace) {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) {
                if (original is Material material) return new Material(material);
                var map = new Dictionary<Object, Object>();
                Object copy = (Object)CreateInstance(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var remap = new Dictionary<Object, Object>();
            PlayerLoop.BeginBuild();
            GameObject clone;
            try {
                clone = CloneHierarchy(source, remap);
                foreach (var pair in remap) {
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(pair.Key, pair.Value, remap, 0);
                }
                clone.name = source.name + "(Clone)";
                Transform t = clone.transform;
                if (parent != null) t.SetParent(parent, worldSpace);
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
            }
            finally {
                PlayerLoop.EndBuild();
            }
            return original is Component ? remap[original] : clone;
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> remap) {
            bool rect = source.transform is RectTransform;
            var go = rect ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfValue = source.activeSelf;
            remap[source] = go;
            remap[source.transform] = go.transform;
            source.transform.CopyLocalTo(go.transform);
            foreach (Component c in source.components) {
                if (c is Transform) continue;
                Component copy = (Component)CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).enabledValue = b.enabled;
                go.Attach(copy);
                remap[c] = copy;
            }
            foreach (Transform child in source.transform.ChildList()) {
                GameObject childCopy = CloneHierarchy(child.gameObject, remap);
                childCopy.transform.AttachTo(go.transform);
            }
            return go;
        }

        internal static object CreateInstance(Type type) {
            try {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException) {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        /// Copies what Unity would serialize: for the game's types the public and [SerializeField]
        /// fields, for the engine's own types every field not marked [NonSerialized].
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> remap, int depth) {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
                if (t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engine && !IsSerializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), remap, depth));
                }
            }
        }

        /// As Unity's serializer does for a new component: serialized fields of array, list and
        /// [Serializable] class types that are null get an empty or default-constructed value.
        internal static void FillSerializedFields(object target, int depth) {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
                if (t.Assembly == typeof(Object).Assembly) return;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.IsNotSerialized || f.IsInitOnly || f.GetValue(target) != null) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    Type ft = f.FieldType;
                    if (!IsSerializable(ft) || typeof(Object).IsAssignableFrom(ft) || ft == typeof(string) || ft.IsValueType) continue;
                    if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (!ft.IsAbstract && depth < 7) {
                        object value = CreateInstance(ft);
                        FillSerializedFields(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
            }
        }

        static bool IsSerializable(Type type) {
            // Arrays and lists whose elements are arrays or lists count as serializable here, so
            // they are copied and filled; Unity's serializer skips such nested collections.
            if (type.IsArray) return IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(type.GetGenericArguments()[0]);
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsGenericType) return false;
            return type.Assembly != typeof(object).Assembly && (type.IsValueType || type.GetCustomAttribute<SerializableAttribute>() != null);
        }

        static object CopyValue(object value, Dictionary<Object, Object> remap, int depth) {
            if (value == null) return null;
            if (value is Object o) return remap.TryGetValue(o, out Object mapped) ? mapped : o;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || depth > 7) return value;
            if (value is Array array) {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), remap, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, remap, depth + 1));
                return copy;
            }
            if (type.IsValueType) {
                if (type.Assembly == typeof(Object).Assembly) return value;
                object boxed = value;
                CopyFields(value, boxed, remap, depth + 1);
                return boxed;
            }
            if (type.Assembly != typeof(object).Assembly && (type.GetCustomAttribute<SerializableAttribute>() != null || type.Assembly == typeof(Object).Assembly)) {
                object copy = CreateInstance(type);
                CopyFields(value, copy, remap, depth + 1);
                return copy;
            }
            return value;
        }
        #endregion
    }
}
