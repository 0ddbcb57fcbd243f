// Stand-in for the Unity engine: the player loop. host/ and tests drive frames with EngineLoop.Step;
// it runs Start, 2D triggers, Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines and the
// deferred Destroy calls, and sends MonoBehaviour messages found by name (private ones included).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Frames run only when Step is called, and Time advances only by the deltaTime passed to it.
    /// Unity's own player loop runs frames by itself and measures real elapsed time.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> s_Methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

        // The folder that holds the Resources content (Resources.Load("conf/x") reads ResourcesRoot/conf/x.json).
        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        // One frame; a scene asked for with SceneManager.LoadScene is loaded at its end.
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour b in Behaviours(false))
            {
                if (b.m_Started || !b.isActiveAndEnabled || !b.m_OnEnableCalled) continue;
                b.m_Started = true;
                Send(b, "Start");
            }
            // 2D physics is simulated once per Step, whatever deltaTime is. Unity steps 2D physics
            // on a fixed timestep, so there it can run zero, one or several times in a frame.
            Physics2D.Simulate();
            foreach (MonoBehaviour b in Behaviours(true))
                if (b.isActiveAndEnabled && !b.m_Destroyed) Send(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour b in Behaviours(true))
                if (b.isActiveAndEnabled && !b.m_Destroyed) Send(b, "LateUpdate");
            RunCoroutines(true);
            FlushDestroy();
            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
        }

        // Destroys every object and clears scene state, time, pending invokes and PlayerPrefs.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (go.m_Transform.m_Parent == null) Object.DestroyImmediate(go);
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            Time.ResetTime();
            PlayerPrefs.DeleteAll();
            Input.ResetInput();
            Resources.ClearCache();
            Physics2D.ResetContacts();
            SceneManagement.SceneManager.ResetScenes();
        }

        internal static List<GameObject> SceneObjects()
        {
            return s_Objects.FindAll(go => !go.m_Destroyed && !go.Root().m_Asset);
        }

        static List<MonoBehaviour> Behaviours(bool startedOnly)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && (!startedOnly || b.m_Started)) list.Add(b);
                }
            }
            return list;
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = Tuple.Create(type, name, argCount);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters) { found = m; break; }
            s_Methods[key] = found;
            return found;
        }

        internal static bool Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return false;
            if (args.Length == 1 && args[0] != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])) return false;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
        }

        static void FlushDestroy()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch) Object.DestroyImmediate(o);
            }
        }

        internal sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time, Repeat;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = UnityEngine.Time.time + time, Repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e) || UnityEngine.Time.time < e.Time) continue;
                if (e.Owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (e.Repeat < 0f) s_Invokes.Remove(e);
                else e.Time += Math.Max(e.Repeat, UnityEngine.Time.deltaTime);
                if (!Send(e.Owner, e.Method))
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (!co.m_Done && co.m_EndOfFrame == endOfFrame && co.Ready()) co.Resume();
        }
    }
}
