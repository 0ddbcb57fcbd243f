// Stand-in for the Unity engine: blank placeholders for assets the repo does not have (prefabs, sprites,
// clips). A placeholder prefab carries the project MonoBehaviour named like it; its serialized fields of
// UnityEngine.Object types are filled with blank objects so window code runs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Placeholders
    {
        const int MaxDepth = 2;
        static readonly Dictionary<string, Type> s_Behaviours = new Dictionary<string, Type>();

        internal static GameObject MakePrefab(string name)
        {
            GameObject go = new GameObject(name, true);
            go.m_PlaceholderDepth = 0;
            Type t = FindBehaviour(name);
            if (t != null) go.AddComponent(t);
            return go;
        }

        internal static Object MakeAsset(Type type, string name)
        {
            if (type.IsAbstract || type.ContainsGenericParameters) return null;
            if (type == typeof(GameObject)) return MakePrefab(name);
            if (typeof(Component).IsAssignableFrom(type)) { GameObject go = MakePrefab(name); return go.GetComponent(type) ?? go.AddComponent(type); }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        static Type FindBehaviour(string name)
        {
            Type found;
            if (s_Behaviours.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == typeof(Object).Assembly || a.IsDynamic) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
                        found = t;
            }
            s_Behaviours[name] = found;
            return found;
        }

        // Fills the null serialized UnityEngine.Object, array and list fields of a project component added to
        // a placeholder.
        internal static void FillFields(Component c, int depth)
        {
            if (depth >= MaxDepth) return;
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Type ft = f.FieldType;
                    if (!Cloner.IsSerializedField(f) || f.GetValue(c) != null) continue;
                    // As after Unity's deserialization, a serialized array or list is empty, not null.
                    if (ft.IsArray) { f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
                    if (ft.IsGenericType) { f.SetValue(c, Activator.CreateInstance(ft)); continue; }
                    if (!typeof(Object).IsAssignableFrom(ft)) continue;
                    Object blank = MakeBlank(ft, f.Name, c.m_GameObject, depth);
                    if (blank != null) f.SetValue(c, blank);
                }
            }
        }

        static Object MakeBlank(Type ft, string name, GameObject owner, int depth)
        {
            if (ft == typeof(Object) || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)
                || ft.IsAbstract || ft.ContainsGenericParameters) return null;
            if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
            {
                Object o = (Object)Activator.CreateInstance(ft, true);
                o.name = name;
                return o;
            }
            GameObject child = new GameObject(name, true);
            child.m_PlaceholderDepth = depth + 1;
            child.m_Transform.SetParent(owner.m_Transform, false);
            child.m_Asset = false;
            if (ft == typeof(GameObject)) return child;
            if (ft == typeof(Transform)) return child.m_Transform;
            return child.AddComponent(ft);
        }
    }
}
