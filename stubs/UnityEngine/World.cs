// Stand-in for the Unity engine: the object registry, activation and destruction
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static void Clear()
        {
            foreach (GameObject g in objects.ToArray())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform c in root.tf.children.ToArray())
                foreach (GameObject g in Tree(c.owner)) yield return g;
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && !g.isAsset && g.activeInHierarchy) yield return g;
        }

        internal static IEnumerable<Object> FindActive(Type type)
        {
            foreach (GameObject g in ActiveObjects())
            {
                if (type.IsInstanceOfType(g)) { yield return g; continue; }
                foreach (Component c in g.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject Find(string name)
        {
            if (name == null) return null;
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            foreach (GameObject g in ActiveObjects())
            {
                if (g.name != parts[0]) continue;
                if (rootOnly && g.tf.parentTf != null) continue;
                Transform cur = g.tf;
                for (int i = 1; i < parts.Length && cur != null; i++) cur = cur.Find(parts[i]);
                if (cur != null && cur.owner.activeInHierarchy) return cur.owner;
            }
            return null;
        }

        internal static void SetAsset(GameObject root, bool asset)
        {
            foreach (GameObject g in Tree(root)) g.isAsset = asset;
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (GameObject g in Tree(root))
                foreach (Component c in g.components.ToArray())
                    Refresh(c);
        }

        internal static void Refresh(Component c)
        {
            if (c.destroyed) return;
            GameObject g = c.owner;
            if (g == null || g.destroyed) return;
            bool live = g.activeInHierarchy && !g.isAsset;
            if (live && !c.awakened)
            {
                c.awakened = true;
                if (c is MonoBehaviour mb0) Messages.Send(mb0, "Awake");
                if (c.destroyed || g.destroyed) return;
                live = g.activeInHierarchy && !g.isAsset;
            }
            Behaviour b = c as Behaviour;
            if (b == null) return;
            bool want = live && b.enabled;
            if (want && !b.enableSent)
            {
                b.enableSent = true;
                if (b is MonoBehaviour mb) Messages.Send(mb, "OnEnable");
            }
            else if (!want && b.enableSent)
            {
                b.enableSent = false;
                if (b is MonoBehaviour mb) Messages.Send(mb, "OnDisable");
            }
            if (!(g.activeInHierarchy) && b is MonoBehaviour m2) Scheduler.StopAll(m2);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            foreach (var p in pendingDestroy)
                if (ReferenceEquals(p.Key, obj) && p.Value <= Time.exactTime + delay) return;
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.exactTime + Math.Max(0f, delay) - 1e-5));
        }

        internal static void RunPendingDestroys()
        {
            if (pendingDestroy.Count == 0) return;
            List<Object> due = new List<Object>();
            for (int i = 0; i < pendingDestroy.Count; i++)
            {
                if (pendingDestroy[i].Value <= Time.exactTime)
                {
                    due.Add(pendingDestroy[i].Key);
                    pendingDestroy.RemoveAt(i);
                    i--;
                }
            }
            foreach (Object o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject g) DestroyGameObject(g);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject g)
        {
            if (g == null || g.destroyed) return;
            List<GameObject> tree = new List<GameObject>(Tree(g));
            foreach (GameObject x in tree)
                foreach (Component c in x.components.ToArray())
                    if (c is Behaviour b && b.enableSent)
                    {
                        b.enableSent = false;
                        if (b is MonoBehaviour mb) Messages.Send(mb, "OnDisable");
                    }
            foreach (GameObject x in tree)
                foreach (Component c in x.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awakened) Messages.Send(mb, "OnDestroy");
            if (g.tf.parentTf != null) g.tf.parentTf.children.Remove(g.tf);
            g.tf.parentTf = null;
            foreach (GameObject x in tree)
            {
                foreach (Component c in x.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) { Scheduler.StopAll(mb); Scheduler.CancelInvoke(mb, null); }
                }
                x.destroyed = true;
                objects.Remove(x);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.owner == null) { c.destroyed = true; return; }
            if (c is Behaviour b && b.enableSent)
            {
                b.enableSent = false;
                if (b is MonoBehaviour mb0) Messages.Send(mb0, "OnDisable");
            }
            if (c is MonoBehaviour mb && mb.awakened) Messages.Send(mb, "OnDestroy");
            c.destroyed = true;
            c.owner.components.Remove(c);
            if (c is MonoBehaviour m) { Scheduler.StopAll(m); Scheduler.CancelInvoke(m, null); }
        }

        internal static void UnloadScene()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || g.isAsset || g.keepOnLoad) continue;
                if (g.tf.parentTf != null) continue;
                DestroyGameObject(g);
            }
        }

        internal static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in ActiveObjects())
                foreach (Component c in g.components)
                    if (!c.destroyed && c is MonoBehaviour mb) list.Add(mb);
            return list;
        }
    }
}
