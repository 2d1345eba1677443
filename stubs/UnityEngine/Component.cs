// Stand-in for the engine's Component and Behaviour base classes.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject attached;

        public GameObject gameObject { get { return attached; } }
        public Transform transform { get { return attached.transform; } }

        public string tag
        {
            get { return attached.tag; }
            set { attached.tag = value; }
        }

        /// <summary>
        /// In Unity a component always takes its GameObject's name, but here a component that is
        /// not yet attached keeps its own name in objectName.
        /// </summary>
        internal override string GetName() { return attached != null ? attached.name : objectName; }

        internal override void SetName(string value)
        {
            if (attached != null) attached.name = value;
            else objectName = value;
        }

        public T GetComponent<T>() { return attached.GetComponent<T>(); }
        public Component GetComponent(Type type) { return attached.GetComponent(type); }
        public T GetComponentInChildren<T>() { return attached.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return attached.GetComponentsInChildren<T>(); }

        // Lets an engine component fix up its own state after Instantiate copied its fields.
        internal virtual void AfterCopy()
        {
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) Engine.Sync(mb);
            }
        }
    }
}
