// Stand-in for the Unity engine: UnityEngine.GameObject (components, active state, layer/tag, Find by
// name or path, FindWithTag/FindGameObjectsWithTag, RequireComponent, Transform -> RectTransform swap).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Any string works as a tag here. Setting a tag, FindWithTag and FindGameObjectsWithTag with a
    /// tag the project does not define give no error. In Unity each of these throws a
    /// UnityException.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;          // a prefab/template: not in the scene, never active
        internal bool m_Persistent;     // DontDestroyOnLoad
        internal int m_PlaceholderDepth = -1; // >= 0: part of a blank placeholder prefab (fields get filled)
        internal bool m_LayoutPart;     // a part a placeholder prefab's file lists (Placeholders.cs)

        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_Asset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.s_Objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf) return false;
                Transform p = m_Transform.m_Parent;
                return p == null ? !m_Asset : p.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // On a destroyed object this returns quietly, while Unity throws a
            // MissingReferenceException when script code calls SetActive on a destroyed
            // GameObject.
            if (m_Destroyed || m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            ActivationChanged(was);
        }

        internal void SetAsset(bool asset)
        {
            bool was = activeInHierarchy;
            m_Asset = asset;
            ActivationChanged(was);
        }

        internal void ActivationChanged(bool was)
        {
            bool now = activeInHierarchy;
            if (was != now) Propagate(now);
        }

        void Propagate(bool active)
        {
            foreach (Component c in m_Components.ToArray())
            {
                if (activeInHierarchy != active) return;
                if (c.m_Destroyed) continue;
                if (active) c.Activate(); else c.Deactivate();
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                if (activeInHierarchy != active) return;
                if (child.m_GameObject.m_ActiveSelf) child.m_GameObject.Propagate(active);
            }
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        // Active objects only, as Unity does without includeInactive.
        internal T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
                if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
            foreach (Transform child in go.m_Transform.m_Children)
                Collect(child.m_GameObject, list, includeInactive);
        }

        internal T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                Component c = t.m_GameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_Transform is RectTransform)) SwapToRectTransform();
                return m_Transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);

            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (m_PlaceholderDepth >= 0) Placeholders.FillFields(c, m_PlaceholderDepth);
            if (activeInHierarchy) c.Activate();
            return c;
        }

        void SwapToRectTransform()
        {
            Transform old = m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children) child.m_Parent = rt;
            m_Components[m_Components.IndexOf(old)] = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
        }

        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (go.m_Transform.m_Parent != null || go.name != first || !go.activeInHierarchy) continue;
                    Transform t = slash < 0 ? go.m_Transform : go.m_Transform.Find(path.Substring(slash + 1));
                    if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        internal GameObject Root() { return m_Transform.root.m_GameObject; }

        internal void DestroyNow()
        {
            if (m_Destroyed) return;
            Physics2D.EndContacts(this);
            if (activeInHierarchy) Propagate(false);
            MarkDestroyed();
            Transform p = m_Transform.m_Parent;
            if (p != null) p.m_Children.Remove(m_Transform);
            m_Transform.m_Parent = null;
        }

        void MarkDestroyed()
        {
            foreach (Component c in m_Components.ToArray())
                if (!(c is Transform)) c.DestroyNow();
            m_Transform.m_Destroyed = true;
            m_Destroyed = true;
            EngineLoop.s_Objects.Remove(this);
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.MarkDestroyed();
        }
    }
}
