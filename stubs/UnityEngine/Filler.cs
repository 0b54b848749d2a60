// Stand-in for the Unity engine: blank objects for a component's unset scene references
using System;
using System.Reflection;

namespace UnityEngine
{
    internal static class Filler
    {
        internal static void Fill(Component component)
        {
            if (!component) return;
            for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    Type ft = f.FieldType;
                    bool isGo = ft == typeof(GameObject);
                    bool isComp = typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract;
                    if (!isGo && !isComp) continue;
                    if (f.GetValue(component) is Object cur && cur) continue;
                    GameObject g = new GameObject(f.Name);
                    if (component.gameObject != null) g.tf.SetParent(component.transform, false);
                    Object value;
                    if (isGo) value = g;
                    else if (ft == typeof(Transform)) value = g.transform;
                    else value = g.AddComponent(ft);
                    f.SetValue(component, value);
                }
            }
        }
    }
}
