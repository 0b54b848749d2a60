// Stand-in for the Unity engine: GameObject
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tf;
        internal bool active = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AddComponentInternal(typeof(Transform));
            World.Register(this);
        }

        public Transform transform { get { return tf; } }

        public GameObject gameObject { get { return this; } }

        public int layer { get; set; }

        public string tag
        {
            get { return tagName; }
            set { tagName = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag) { return tagName == tag; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = tf; t != null; t = t.parentTf)
                    if (!t.owner.active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            active = value;
            World.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent rc = (RequireComponent)a;
                foreach (Type req in rc.required)
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            }
            Component c;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                c = ReplaceTransform(type);
            }
            else
            {
                c = AddComponentInternal(type);
            }
            World.Refresh(c);
            return c;
        }

        internal Component AddComponentInternal(Type type)
        {
            GameObject prev = Component.constructingFor;
            Component.constructingFor = this;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            finally
            {
                Component.constructingFor = prev;
            }
            c.owner = this;
            Cloner.EmptyCollections(c);
            if (c is Transform t && tf == null) tf = t;
            components.Add(c);
            return c;
        }

        internal Component ReplaceTransform(Type type)
        {
            if (tf != null && tf.GetType() == type) return tf;
            Transform old = tf;
            GameObject prev = Component.constructingFor;
            Component.constructingFor = this;
            Transform n;
            try { n = (Transform)Activator.CreateInstance(type, true); }
            finally { Component.constructingFor = prev; }
            n.owner = this;
            if (old != null)
            {
                n.CopyFrom(old);
                int i = components.IndexOf(old);
                components[i] = n;
                old.destroyed = true;
            }
            else components.Insert(0, n);
            tf = n;
            return n;
        }

        internal IEnumerable<Component> Live()
        {
            foreach (Component c in components.ToArray())
                if (!c.destroyed) yield return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject g in World.Tree(this))
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                T t = g.GetComponent<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            foreach (GameObject g in World.Tree(this))
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                list.AddRange(g.GetComponents<T>());
            }
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tf; t != null; t = t.parentTf)
            {
                T c = t.owner.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in Live())
                if (c is MonoBehaviour mb) Messages.Send(mb, methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in Live())
                if (c is MonoBehaviour mb) Messages.Send(mb, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return World.Find(name);
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject g in World.ActiveObjects())
                if (g.tagName == tag) return g;
            return null;
        }
    }
}
