// Stand-in for the Unity engine's Component: a part of a GameObject, with the GameObject's lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Forwards every property and lookup to the GameObject in attachedTo; a component without one,
    /// which the engine never creates, gets null from gameObject and transform and keeps a name of
    /// its own, while the other members then throw a NullReferenceException.
    /// </summary>
    public class Component : Object
    {
        internal GameObject attachedTo;

        public GameObject gameObject { get { return attachedTo; } }

        public Transform transform { get { return attachedTo != null ? attachedTo.transform : null; } }

        public override string name
        {
            get { return attachedTo != null ? attachedTo.name : base.name; }
            set { if (attachedTo != null) attachedTo.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return attachedTo.tag; }
            set { attachedTo.tag = value; }
        }

        public bool CompareTag(string tag) { return attachedTo.CompareTag(tag); }

        public T GetComponent<T>() { return attachedTo.GetComponent<T>(); }

        public Component GetComponent(Type type) { return attachedTo.GetComponent(type); }

        public Component GetComponent(string type) { return attachedTo.GetComponent(type); }

        public bool TryGetComponent<T>(out T component) { return attachedTo.TryGetComponent(out component); }

        public T[] GetComponents<T>() { return attachedTo.GetComponents<T>(); }

        public void GetComponents<T>(List<T> results) { attachedTo.GetComponents(results); }

        public Component[] GetComponents(Type type) { return attachedTo.GetComponents(type); }

        public T GetComponentInChildren<T>() { return attachedTo.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return attachedTo.GetComponentInChildren<T>(includeInactive); }

        public Component GetComponentInChildren(Type type) { return attachedTo.GetComponentInChildren(type); }

        public Component GetComponentInChildren(Type type, bool includeInactive) { return attachedTo.GetComponentInChildren(type, includeInactive); }

        public T[] GetComponentsInChildren<T>() { return attachedTo.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return attachedTo.GetComponentsInChildren<T>(includeInactive); }

        public void GetComponentsInChildren<T>(List<T> results) { attachedTo.GetComponentsInChildren(results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { attachedTo.GetComponentsInChildren(includeInactive, results); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return attachedTo.GetComponentsInChildren(type, includeInactive); }

        public T GetComponentInParent<T>() { return attachedTo.GetComponentInParent<T>(); }

        public T GetComponentInParent<T>(bool includeInactive) { return attachedTo.GetComponentInParent<T>(includeInactive); }

        public Component GetComponentInParent(Type type) { return attachedTo.GetComponentInParent(type); }

        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return attachedTo.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { attachedTo.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { attachedTo.SendMessage(methodName, value); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { attachedTo.SendMessage(methodName, value, options); }

        public void SendMessage(string methodName, SendMessageOptions options) { attachedTo.SendMessage(methodName, options); }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            attachedTo.BroadcastMessage(methodName, parameter, options);
        }
    }
}
