// Stand-in for the Unity engine: Instantiate's copy of objects and their serialized fields
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly stubs = typeof(Object).Assembly;
        static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(object) };

        internal static Object Clone(Object original)
        {
            return Clone(original, false, default(Vector3), default(Quaternion));
        }

        internal static Object Clone(Object original, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject;
            if (srcRoot == null && original is Component comp) srcRoot = comp.gameObject;
            if (srcRoot == null) return original.CopyShell();

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = Build(srcRoot, null, map, pairs);
            copy.name = srcRoot.name + "(Clone)";
            copy.tf.localScale = srcRoot.tf.localScale;
            copy.tf.position = setPose ? position : srcRoot.tf.position;
            copy.tf.rotation = setPose ? rotation : srcRoot.tf.rotation;

            var seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map, seen);
            World.RefreshTree(copy);
            return map[original];
        }

        static GameObject Build(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject g = new GameObject(src.name);
            g.active = src.active;
            g.tag = src.tag;
            g.layer = src.layer;
            map[src] = g;
            foreach (Component c in src.components)
            {
                if (c.destroyed) continue;
                Component n;
                if (c is Transform t)
                {
                    if (t.GetType() != g.tf.GetType()) g.ReplaceTransform(t.GetType());
                    g.tf.CopyPose(t);
                    n = g.tf;
                }
                else n = g.AddComponentInternal(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).SetEnabledRaw(b.enabled);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            if (parent != null)
            {
                g.tf.parentTf = parent;
                parent.children.Add(g.tf);
            }
            foreach (Transform child in src.tf.children.ToArray())
                Build(child.owner, g.tf, map, pairs);
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Dictionary<object, object> seen)
        {
            for (Type t = src.GetType(); t != null && !coreTypes.Contains(t); t = t.BaseType)
            {
                bool all = t.Assembly == stubs;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsLiteral) continue;
                    if (!all && !Serialized(f)) continue;
                    f.SetValue(dst, CloneValue(f.GetValue(src), map, seen, 0));
                }
            }
        }

        // As the serializer does for a new script: serialized arrays and lists start empty, not null.
        internal static void EmptyCollections(Component c)
        {
            for (Type t = c.GetType(); t != null && !coreTypes.Contains(t) && t.Assembly != stubs; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsLiteral || !Serialized(f) || f.GetValue(c) != null) continue;
                    if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            // An array or List whose element type is itself an array or List passes this check and
            // gets copied, whereas Unity does not serialize nested collections and leaves such a
            // field out of the copy.
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (t.Assembly == stubs) return true;
            if (t.IsGenericType || t.IsAbstract || t.IsInterface) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, Dictionary<object, object> seen, int depth)
        {
            // A null field of a plain serializable class type stays null in the copy here; Unity's
            // serializer, without SerializeReference, gives the copy a fresh default instance
            // instead.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal || v is Delegate || v is Type) return v;
            if (depth > 12) return v;
            if (t.IsValueType)
            {
                if (t.Assembly == stubs || !HasReferences(t)) return v;
                object box = v;
                CopyStructFields(v, box, t, map, seen, depth);
                return box;
            }
            // An instance reached twice maps to one copy here, so fields that share an instance
            // still share it in the clone; Unity's serializer, without SerializeReference, gives
            // each such field its own separate copy.
            if (seen.TryGetValue(v, out object done)) return done;
            if (v is Array arr)
            {
                Array a = Array.CreateInstance(t.GetElementType(), arr.Length);
                seen[v] = a;
                for (int i = 0; i < arr.Length; i++) a.SetValue(CloneValue(arr.GetValue(i), map, seen, depth + 1), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                seen[v] = l;
                foreach (object e in (IList)v) l.Add(CloneValue(e, map, seen, depth + 1));
                return l;
            }
            bool stubType = t.Assembly == stubs;
            if (!stubType && !t.IsDefined(typeof(SerializableAttribute), false)) return v;
            if (t.IsGenericType && !stubType) return v;
            object n;
            try
            {
                n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true)
                    : RuntimeHelpers.GetUninitializedObject(t);
            }
            catch (Exception)
            {
                return v;
            }
            seen[v] = n;
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Fields))
                {
                    if (f.IsLiteral) continue;
                    if (!stubType && !Serialized(f)) continue;
                    f.SetValue(n, CloneValue(f.GetValue(v), map, seen, depth + 1));
                }
            return n;
        }

        static void CopyStructFields(object src, object box, Type t, Dictionary<Object, Object> map, Dictionary<object, object> seen, int depth)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                if (f.IsLiteral) continue;
                f.SetValue(box, CloneValue(f.GetValue(src), map, seen, depth + 1));
            }
        }

        static bool HasReferences(Type t)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
                if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && f.FieldType.Assembly != stubs) return true;
                else if (f.FieldType.Assembly == stubs && !f.FieldType.IsValueType) return true;
            return false;
        }
    }
}
