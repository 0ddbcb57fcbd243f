// Stand-in for the Unity engine: UnityEngine.Object (fake null after Destroy, Destroy at the end of the
// frame, DestroyImmediate, Instantiate that clones a GameObject hierarchy, DontDestroyOnLoad).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        internal readonly int m_InstanceID = ++s_LastID;
        static int s_LastID;
        string m_Name = "";

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return this == o;
        }

        /// <summary>
        /// Hashes by object identity, while Unity returns the instance ID here, so hash values
        /// differ from the engine's but stay the same for each object.
        /// </summary>
        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            EngineLoop.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null) { go.DestroyNow(); return; }
            Component c = obj as Component;
            if (c != null) { c.DestroyNow(); return; }
            obj.m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go != null) go.transform.root.gameObject.m_Persistent = true;
        }

        public static Object Instantiate(Object original)
        {
            return CloneObject(original, null, false, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)CloneObject(original, null, true, Tuple.Create(position, rotation));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, true, Tuple.Create(position, rotation));
        }

        // Clones a GameObject (or the GameObject of a component) with children and components; fields are
        // copied, references that point inside the original point into the clone.
        static Object CloneObject(Object original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> pose)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
            if (srcGo == null)
            {
                Object copy = (Object)Cloner.CopyPlain(original);
                copy.m_Destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Cloner.BuildHierarchy(srcGo, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component) Cloner.CopyComponent((Component)pair.Key, (Component)pair.Value, map);
            clone.name = srcGo.name + "(Clone)";

            Transform t = clone.transform;
            if (pose != null)
            {
                t.localPosition = pose.Item1;
                t.localRotation = pose.Item2;
            }
            else if (parent == null || worldPositionStays)
            {
                t.localPosition = srcGo.transform.position;
                t.localRotation = srcGo.transform.rotation;
            }
            if (parent != null) t.SetParent(parent, pose != null || worldPositionStays);
            clone.SetAsset(false);
            if (original is Component) return (Object)map[original];
            return clone;
        }
    }
}
