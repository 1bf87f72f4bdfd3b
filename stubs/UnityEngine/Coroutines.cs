// Stands in for Unity's coroutine machinery: YieldInstruction, WaitForSeconds, WaitForEndOfFrame,
// Coroutine, CustomYieldInstruction, AsyncOperation; plus the scheduler for coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_duration;

        public WaitForSeconds(float seconds)
        {
            m_duration = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal string m_methodName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal int m_yieldFrame;
        internal bool m_yieldAtEndOfFrame;
        internal double m_until;
        internal bool m_done;

        internal Coroutine()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_isDone;
        internal int m_doneFrame;
        internal Action m_onDone;

        internal AsyncOperation()
        {
            // Completes at the start of the next frame.
            m_doneFrame = Time.frameCount + 1;
            EngineHost.s_asyncOps.Add(this);
        }

        public bool isDone
        {
            get { return m_isDone; }
        }

        public float progress
        {
            // Progress jumps straight from 0 to 1 on completion, unlike Unity, where it passes
            // through intermediate values while the operation loads.
            get { return m_isDone ? 1f : 0f; }
        }
    }

    public static partial class EngineHost
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour m_owner;
            public string m_name;
            public double m_time;
            public float m_repeat;
            public int m_frame;
            public bool m_cancelled;
        }

        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> s_asyncOps = new List<AsyncOperation>();
        private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        private static bool s_inEndOfFrame;

        private static void CompleteAsyncOperations()
        {
            foreach (AsyncOperation op in s_asyncOps.ToArray())
            {
                if (Time.frameCount >= op.m_doneFrame)
                {
                    s_asyncOps.Remove(op);
                    if (op.m_onDone != null)
                    {
                        op.m_onDone();
                    }
                    op.m_isDone = true;
                }
            }
        }

        // Runs the routine up to its first yield at once, as Unity does.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.m_gameObject.m_live || !owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine: " + owner.name + " is inactive");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_owner = owner;
            co.m_methodName = methodName;
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_coroutines)
            {
                if (co.m_owner == owner && (match == null || match(co)))
                {
                    co.m_done = true;
                }
            }
        }

        private static void Advance(Coroutine co)
        {
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_done = true;
                    return;
                }
                if (co.m_done)
                {
                    return;
                }
                if (!more)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0)
                    {
                        co.m_done = true;
                        ResumeWaiters(co);
                    }
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null && !(y is CustomYieldInstruction))
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_wait = y;
                co.m_yieldFrame = Time.frameCount;
                co.m_yieldAtEndOfFrame = s_inEndOfFrame;
                if (y is WaitForSeconds)
                {
                    co.m_until = Time.s_time + ((WaitForSeconds)y).m_duration;
                }
                return;
            }
        }

        // A routine waiting on a finished coroutine goes on at once, as in Unity.
        private static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_wait == finished && !co.m_done && Time.frameCount > co.m_yieldFrame && !co.m_owner.m_destroyed)
                {
                    Advance(co);
                }
            }
        }

        private static bool IsReady(Coroutine co, bool endOfFrame)
        {
            object w = co.m_wait;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame && (Time.frameCount > co.m_yieldFrame || !co.m_yieldAtEndOfFrame);
            }
            if (endOfFrame || Time.frameCount <= co.m_yieldFrame)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.s_time + 1e-5 >= co.m_until;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).m_done;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            if (w is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)w).keepWaiting;
            }
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            s_inEndOfFrame = endOfFrame;
            int count = s_coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine co = s_coroutines[i];
                if (co.m_done)
                {
                    continue;
                }
                if (co.m_owner.m_destroyed)
                {
                    co.m_done = true;
                    continue;
                }
                if (IsReady(co, endOfFrame))
                {
                    Advance(co);
                }
            }
            s_inEndOfFrame = false;
            s_coroutines.RemoveAll(c => c.m_done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            InvokeEntry e = new InvokeEntry();
            e.m_owner = owner;
            e.m_name = methodName;
            e.m_time = Time.s_time + time;
            e.m_repeat = repeatRate;
            e.m_frame = Time.frameCount;
            s_invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in s_invokes)
            {
                if (e.m_owner == owner && (methodName == null || e.m_name == methodName))
                {
                    e.m_cancelled = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in s_invokes)
            {
                if (!e.m_cancelled && e.m_owner == owner && (methodName == null || e.m_name == methodName))
                {
                    return true;
                }
            }
            return false;
        }

        // Invoke runs in scaled time (never while timeScale is 0), as in Unity.
        private static void RunInvokes()
        {
            int count = s_invokes.Count;
            for (int i = 0; i < count; i++)
            {
                InvokeEntry e = s_invokes[i];
                while (!e.m_cancelled && Time.frameCount > e.m_frame && Time.s_time + 1e-5 >= e.m_time)
                {
                    if (e.m_owner.m_destroyed)
                    {
                        e.m_cancelled = true;
                        break;
                    }
                    if (e.m_repeat > 0f)
                    {
                        e.m_time += e.m_repeat;
                    }
                    else
                    {
                        e.m_cancelled = true;
                    }
                    // If the method has no parameterless form, its one-parameter overload is
                    // called with null, whereas Unity's Invoke only calls methods that take no
                    // parameters.
                    CallMethod(e.m_owner, e.m_name, null, false);
                }
            }
            s_invokes.RemoveAll(e => e.m_cancelled);
        }
    }
}
