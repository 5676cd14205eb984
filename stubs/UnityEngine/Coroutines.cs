// Part of the Unity engine stand-in: coroutine handles and the things a coroutine can wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_YieldFrame;
        internal double m_ResumeAt;
        internal bool m_Finished;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Yielded, it is run as a nested routine: waits a frame at a time while keepWaiting.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class AsyncOperation
    {
        volatile bool m_IsDone;
        public bool isDone { get { return m_IsDone; } }
        internal void MarkDone() { m_IsDone = true; }
    }
}
