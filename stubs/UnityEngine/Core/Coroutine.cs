// Stand-in for the Unity engine: Coroutine and the yield instructions (null/0 = next frame,
// WaitForSeconds, WaitForEndOfFrame, WaitUntil/WaitWhile, a nested IEnumerator, a Coroutine,
// an AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done, m_EndOfFrame;
        int m_WakeFrame;
        float m_WakeTime;
        Coroutine m_WaitFor;
        AsyncOperation m_WaitOp;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        internal bool Ready()
        {
            if (Time.frameCount < m_WakeFrame || Time.time < m_WakeTime) return false;
            if (m_WaitFor != null && !m_WaitFor.m_Done) return false;
            if (m_WaitOp != null && !m_WaitOp.isDone) return false;
            return true;
        }

        internal void Resume()
        {
            m_EndOfFrame = false;
            m_WaitFor = null;
            m_WaitOp = null;
            m_WakeTime = 0f;
            Advance();
        }

        // Runs the innermost routine up to its next yield.
        internal void Advance()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0) { Stop(); return; }
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (m_Done) return;
                if (!more) { m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { m_Stack.Push((IEnumerator)y); continue; }
                m_WakeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds) m_WakeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
                else if (y is WaitForEndOfFrame) { m_EndOfFrame = true; m_WakeFrame = Time.frameCount; }
                else if (y is Coroutine) { m_WaitFor = (Coroutine)y; m_WakeFrame = Time.frameCount; }
                else if (y is AsyncOperation) { m_WaitOp = (AsyncOperation)y; m_WakeFrame = Time.frameCount; }
                return;
            }
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
            EngineLoop.s_Coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }
}
