// Part of the Unity engine stand-in: coroutine handles and the things a coroutine can wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_YieldFrame;
        internal double m_ResumeAt;
        internal bool m_Finished;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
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

    public class AsyncOperation : YieldInstruction
    {
        volatile bool m_IsDone;
        bool m_CompletedFired;
        Action<AsyncOperation> m_Completed;
        public bool isDone { get { return m_IsDone; } }
        /// <summary>Raised on the main thread, in the first frame after the operation is done.</summary>
        public event Action<AsyncOperation> completed
        {
            add { m_Completed += value; if (m_CompletedFired) value(this); }
            remove { m_Completed -= value; }
        }
        internal void MarkDone() { m_IsDone = true; EngineHost.s_PendingOperations.Enqueue(this); }
        internal void FireCompleted()
        {
            if (m_CompletedFired) return;
            m_CompletedFired = true;
            m_Completed?.Invoke(this);
        }
    }
}
