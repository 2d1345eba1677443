// Stand-in for the engine's GameObject: activation, components, tags, lookups and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfFlag = true;
        [NonSerialized] internal bool kept;
        [NonSerialized] internal bool assetRoot;
        [NonSerialized] internal bool deferred;
        [NonSerialized] readonly Transform transformComponent;

        public GameObject(string name)
        {
            objectName = name;
            transformComponent = new Transform();
            transformComponent.attached = this;
            components.Add(transformComponent);
            Engine.Register(this);
        }

        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when you assign a tag that is
        /// not defined in its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy { get { return !IsAsset && ActiveInTree; } }

        internal bool ActiveInTree
        {
            get
            {
                for (Transform t = transformComponent; t != null; t = t.parentTransform)
                    if (!t.attached.activeSelfFlag) return false;
                return true;
            }
        }

        internal bool IsAsset
        {
            get
            {
                for (Transform t = transformComponent; t != null; t = t.parentTransform)
                    if (t.attached.assetRoot) return true;
                return false;
            }
        }

        internal bool IsKept
        {
            get
            {
                Transform t = transformComponent;
                while (t.parentTransform != null) t = t.parentTransform;
                return t.attached.kept;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool before = ActiveInTree;
            activeSelfFlag = value;
            if (before != ActiveInTree) Engine.ActivationChanged(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transformComponent;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.attached = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.Sync(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            List<T> found = new List<T>();
            if (ActiveInTree) Collect(transformComponent, found, true);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (ActiveInTree) Collect(transformComponent, found, false);
            return found.ToArray();
        }

        // Depth first over the active part of the tree, this object first.
        static bool Collect<T>(Transform t, List<T> found, bool first)
        {
            if (!t.attached.activeSelfFlag) return false;
            foreach (Component c in t.attached.components)
            {
                if (!(c is T match)) continue;
                found.Add(match);
                if (first) return true;
            }
            foreach (Transform child in t.children)
                if (Collect(child, found, first)) return true;
            return false;
        }

        public static GameObject Find(string name)
        {
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.Ordered())
            {
                if (go.objectName != parts[0] || !go.activeInHierarchy) continue;
                if (rootOnly && go.transform.parent != null) continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.children.Find(c => c.attached.objectName == parts[i] && c.attached.activeSelfFlag);
                if (t != null) return t.attached;
            }
            return null;
        }

        /// <summary>
        /// An unknown tag gives an empty array in this stub, whereas Unity throws when the tag is
        /// not defined; as in Unity, only active objects are returned.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.Ordered())
                if (go.tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, value != null, options == SendMessageOptions.RequireReceiver); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
