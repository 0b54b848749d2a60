// Stand-in for the Unity engine: calling script messages by name
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, object[] args)
        {
            int argc = args == null ? 0 : args.Length;
            var key = (type, name, argc);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo best = null;
            MethodInfo none = null;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == argc && best == null && Fits(ps, args)) best = m;
                    else if (ps.Length == 0 && none == null) none = m;
                }
                if (best != null) break;
            }
            found = best ?? none;
            cache[key] = found;
            return found;
        }

        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            for (int i = 0; i < ps.Length; i++)
            {
                object a = args[i];
                Type p = ps[i].ParameterType;
                if (a == null) { if (p.IsValueType && Nullable.GetUnderlyingType(p) == null) return false; }
                else if (!p.IsInstanceOfType(a)) return false;
            }
            return true;
        }

        internal static object Call(MonoBehaviour target, string name, params object[] args)
        {
            if (ReferenceEquals(target, null) || target.destroyed) return null;
            MethodInfo m = Find(target.GetType(), name, args);
            if (m == null) return null;
            object[] pass = m.GetParameters().Length == 0 ? null : args;
            try
            {
                return m.Invoke(target, pass);
            }
            catch (TargetInvocationException e)
            {
                Engine.ReportException(e.InnerException ?? e, target);
                return null;
            }
        }

        internal static void Send(MonoBehaviour target, string name, params object[] args)
        {
            object r = Call(target, name, args);
            if (r is IEnumerator e && !target.destroyed) Scheduler.Start(target, e, null);
        }
    }
}
