// Stand-in for the Unity engine (UI): UnityEngine.Events — UnityAction delegates and UnityEvent, the
// listener lists behind Button.onClick, Dropdown.onValueChanged and SceneManager.activeSceneChanged.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        internal void AddPersistentCall(Object target, string methodName)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        // A persistent call takes the event's argument when its method has a parameter (Unity's
        // dynamic call), and none otherwise; an event without one passes an empty GameObject argument
        // (one the editor left empty) to a method that takes it.
        internal void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null)
                    continue;
                foreach (MethodInfo m in call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    bool emptyObject = args.Length == 0 && ps.Length == 1 && ps[0].ParameterType == typeof(GameObject);
                    if (m.Name == call.methodName && (ps.Length == 0 || ps.Length == args.Length || emptyObject))
                    {
                        m.Invoke(call.target, ps.Length == 0 ? null : emptyObject ? new object[1] : args);
                        break;
                    }
                }
            }
        }
    }

    // Listeners added from code are runtime calls, which Unity does not serialize: they are kept
    // outside the event object, so a copy made by Instantiate starts without them. Persistent calls
    // (a public method of an object, wired in the editor; here from a prefab's file, see
    // Placeholders.cs) are part of the event and a copy calls the copied object.
    public class UnityEvent : UnityEventBase
    {
        private static readonly ConditionalWeakTable<UnityEvent, List<UnityAction>> s_Calls = new ConditionalWeakTable<UnityEvent, List<UnityAction>>();

        public void AddListener(UnityAction call)
        {
            s_Calls.GetOrCreateValue(this).Add(call);
        }

        // Runs the persistent calls, then the listeners added so far; one added while invoking waits
        // for the next Invoke.
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in s_Calls.GetOrCreateValue(this).ToArray())
                call();
        }
    }

    class PersistentCall
    {
        public Object target;
        public string methodName;
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        private static readonly ConditionalWeakTable<UnityEvent<T0>, List<UnityAction<T0>>> s_Calls = new ConditionalWeakTable<UnityEvent<T0>, List<UnityAction<T0>>>();

        public void AddListener(UnityAction<T0> call)
        {
            s_Calls.GetOrCreateValue(this).Add(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in s_Calls.GetOrCreateValue(this).ToArray())
                call(arg0);
        }
    }
}
