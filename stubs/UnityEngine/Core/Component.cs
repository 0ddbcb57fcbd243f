// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (messages Awake/OnEnable/Start/
// OnDisable/OnDestroy found by name, coroutines, Invoke/InvokeRepeating).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }

        internal override string GetName() { return m_GameObject != null ? m_GameObject.name : base.GetName(); }
        internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }

        /// <summary>
        /// A tag that is not defined simply compares unequal here, unlike Unity, which reports an
        /// error for it.
        /// </summary>
        public bool CompareTag(string tag) { return m_GameObject.tag == tag; }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        // Called when the GameObject becomes active in the hierarchy, or when added to an active one.
        internal virtual void Activate() { }
        internal virtual void Deactivate() { }

        internal virtual void DestroyNow()
        {
            if (m_Destroyed) return;
            // Destroying the Transform of a live GameObject is silently ignored here, whereas
            // Unity logs an error saying to destroy the GameObject instead.
            if (this is Transform && !m_GameObject.m_Destroyed) return;
            Deactivate();
            OnDestroyed();
            m_GameObject.m_Components.Remove(this);
            m_Destroyed = true;
        }

        internal virtual void OnDestroyed() { }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && m_GameObject.activeInHierarchy) EnabledChanged();
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }

        internal virtual void EnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_OnEnableCalled, m_Started;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        internal override void Activate()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                EngineLoop.Send(this, "Awake");
                if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
            }
            if (m_Enabled && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                EngineLoop.Send(this, "OnEnable");
            }
        }

        internal override void Deactivate()
        {
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                EngineLoop.Send(this, "OnDisable");
            }
            StopAllCoroutines();
        }

        internal override void EnabledChanged()
        {
            if (!m_Awoken) return;
            if (m_Enabled && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                EngineLoop.Send(this, "OnEnable");
            }
            else if (!m_Enabled && m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                EngineLoop.Send(this, "OnDisable");
            }
        }

        internal override void OnDestroyed()
        {
            if (m_Awoken) EngineLoop.Send(this, "OnDestroy");
            StopAllCoroutines();
            CancelInvoke();
        }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            EngineLoop.s_Coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
                if (co.m_Stack.Count > 0 && co.m_Stack.ToArray()[co.m_Stack.Count - 1] == routine) co.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_Coroutines.ToArray()) co.Stop();
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { EngineLoop.s_Invokes.RemoveAll(i => i.Owner == this); }

    }
}
