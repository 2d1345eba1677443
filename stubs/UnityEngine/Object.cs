// Stand-in for the engine's base Object: names, null semantics of destroyed objects, Instantiate, Destroy and lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string objectName;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal bool dying;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && destroyed;
        }

        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Ordered())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static Object Instantiate(Object original) { return Clone(original, false, default, default); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, default, default); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, true, position, rotation);
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null)
            {
                // Here a plain Object is copied field by field, so its lists, arrays and other
                // references are shared with the original and its name gets no "(Clone)". Unity
                // copies the serialized data and appends "(Clone)" to the name.
                Object copy = (Object)original.MemberwiseClone();
                copy.dying = false;
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<Component[]>();
            var made = new List<GameObject>();
            GameObject top = CopyNode(root, null, map, pairs, made);
            top.name = root.name + "(Clone)";
            foreach (Component[] pair in pairs)
            {
                foreach (FieldInfo f in CopyableFields(pair[0].GetType()))
                    f.SetValue(pair[1], Remap(f.GetValue(pair[0]), map));
                pair[1].AfterCopy();
            }
            top.transform.localPosition = placed ? position : root.transform.position;
            top.transform.localRotation = placed ? rotation : root.transform.rotation;
            foreach (GameObject go in made)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) Engine.Sync(mb);
            return (Object)map[original];
        }

        static GameObject CopyNode(GameObject o, Transform parent, Dictionary<object, object> map, List<Component[]> pairs, List<GameObject> made)
        {
            GameObject c = new GameObject(o.name);
            made.Add(c);
            c.activeSelfFlag = o.activeSelfFlag;
            c.tag = o.tag;
            c.layer = o.layer;
            map[o] = c;
            map[o.transform] = c.transform;
            pairs.Add(new Component[] { o.transform, c.transform });
            if (parent != null)
            {
                c.transform.parentTransform = parent;
                parent.children.Add(c.transform);
            }
            foreach (Component oc in o.components)
            {
                if (oc is Transform) continue;
                Component nc = (Component)Activator.CreateInstance(oc.GetType(), true);
                nc.attached = c;
                c.components.Add(nc);
                map[oc] = nc;
                pairs.Add(new Component[] { oc, nc });
            }
            foreach (Transform child in o.transform.children)
                CopyNode(child.gameObject, c.transform, map, pairs, made);
            return c;
        }

        // Instance fields of every class level below Object, except those marked [NonSerialized].
        static FieldInfo[] CopyableFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            // This copies private fields too. Unity copies only serialized fields (public ones or
            // those marked [SerializeField]), so in Unity the clone's other private fields keep
            // their defaults.
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
            if (value is Array array)
            {
                Array clone = (Array)array.Clone();
                if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < clone.Length; i++) clone.SetValue(Remap(array.GetValue(i), map), i);
                return clone;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            // Objects of nested serializable classes reach this line and are shared by both copies
            // in this stub. Unity gives the clone its own copies of them.
            return value;
        }
    }

    public class ScriptableObject : Object
    {
    }
}
