// Stand-in for the Unity engine: the copy behind Object.Instantiate. Serialized fields (public or
// [SerializeField]) of project components and all fields of the stand-in's own components are copied;
// references to objects inside the original are pointed at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Assembly s_Engine = typeof(Object).Assembly;
        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static GameObject BuildHierarchy(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, true);
            Build(src, go, map);
            return go;
        }

        static void Build(GameObject src, GameObject dst, Dictionary<object, object> map)
        {
            map[src] = dst;
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            if (src.m_Transform is RectTransform) dst.AddComponent(typeof(RectTransform));
            map[src.m_Transform] = dst.m_Transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = dst;
                dst.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                GameObject cg = new GameObject(child.m_GameObject.name, true);
                cg.m_Transform.m_Parent = dst.m_Transform;
                dst.m_Transform.m_Children.Add(cg.m_Transform);
                cg.m_Asset = false;
                Build(child.m_GameObject, cg, map);
            }
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        internal static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            Transform st = src as Transform;
            if (st != null)
            {
                Transform dt = (Transform)dst;
                dt.m_LocalPosition = st.m_LocalPosition;
                dt.m_LocalRotation = st.m_LocalRotation;
                dt.m_LocalScale = st.m_LocalScale;
            }
            if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                bool engine = t.Assembly == s_Engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (engine || IsSerializedField(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
        }

        // The fields Unity serializes on a project class.
        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            Type ft = f.FieldType;
            if (ft.IsArray) { if (ft.GetArrayRank() != 1) return false; ft = ft.GetElementType(); }
            else if (ft.IsGenericType)
            {
                if (ft.GetGenericTypeDefinition() != typeof(List<>)) return false;
                ft = ft.GetGenericArguments()[0];
            }
            if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft)) return true;
            if (typeof(Delegate).IsAssignableFrom(ft) || ft.IsInterface || ft.IsGenericType || ft.IsArray) return false;
            return ft.Assembly == s_Engine || ft.IsDefined(typeof(SerializableAttribute), false) && !IsSystemType(ft);
        }

        static bool IsSystemType(Type t) { return (t.Namespace ?? "").StartsWith("System"); }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null field stays null in the copy, whereas Unity's Instantiate gives a null
            // serialized array, List or [Serializable] field an empty instance.
            if (v == null) return null;
            object done;
            if (v is Object) return map.TryGetValue(v, out done) ? done : v;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || v is Type) return v;
            // An object reached twice is copied once, and both places share that copy, unlike
            // Unity, whose default serialization gives each reference its own copy.
            if (map.TryGetValue(v, out done)) return done;
            if (depth > 8) return v;
            Array arr = v as Array;
            if (arr != null)
            {
                if (arr.Rank != 1) return arr.Clone();
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[v] = copy;
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (object item in (IList)v) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (t.Assembly == s_Engine || t.IsDefined(typeof(SerializableAttribute), false) && !IsSystemType(t))
            {
                object copy = s_MemberwiseClone.Invoke(v, null);
                map[v] = copy;
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (FieldInfo f in bt.GetFields(Fields))
                        if (!f.IsInitOnly || bt.Assembly == s_Engine) f.SetValue(copy, CopyValue(f.GetValue(copy), map, depth + 1));
                return copy;
            }
            return v;
        }

        // Instantiate of an asset that is not a GameObject (a material, a ScriptableObject, ...).
        internal static object CopyPlain(Object original)
        {
            // This is only a shallow copy, so lists and arrays stay shared with the original,
            // unlike Unity, where the instantiated asset gets its own serialized data.
            return s_MemberwiseClone.Invoke(original, null);
        }
    }
}
