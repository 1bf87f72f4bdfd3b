// Stands in for KEngine's KAsync: a chain of steps (callbacks, frame and time waits, coroutines)
// run one after another over frames by a hidden object that survives scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace KEngine
{
    public class KAsync
    {
        private enum StepKind
        {
            Call,
            Frames,
            Seconds,
            Coroutine
        }

        private class Step
        {
            public StepKind m_kind;
            public Action m_callback;
            public int m_frames;
            public float m_seconds;
            public IEnumerator m_routine;
        }

        private readonly Queue<Step> m_steps = new Queue<Step>();
        private Step m_waiting;
        private int m_untilFrame;
        private float m_untilTime;
        private bool m_routineDone;

        protected KAsync()
        {
        }

        public static KAsync Start()
        {
            KAsync chain = new KAsync();
            KAsyncRunner.GetRunner().Add(chain);
            return chain;
        }

        public static KAsync Start(Action callback)
        {
            return Start().Then(callback);
        }

        public KAsync Then(Action callback)
        {
            m_steps.Enqueue(new Step { m_kind = StepKind.Call, m_callback = callback });
            return this;
        }

        public KAsync WaitForFrames(int frameCount)
        {
            m_steps.Enqueue(new Step { m_kind = StepKind.Frames, m_frames = frameCount });
            return this;
        }

        public KAsync WaitForSeconds(float time)
        {
            m_steps.Enqueue(new Step { m_kind = StepKind.Seconds, m_seconds = time });
            return this;
        }

        public KAsync Coroutine(IEnumerator enumtor)
        {
            m_steps.Enqueue(new Step { m_kind = StepKind.Coroutine, m_routine = enumtor });
            return this;
        }

        // Runs the steps that are due; false once the chain has nothing left to run.
        internal bool Tick(MonoBehaviour runner)
        {
            while (true)
            {
                if (m_waiting != null)
                {
                    if (!IsWaitOver())
                    {
                        return true;
                    }
                    m_waiting = null;
                }
                if (m_steps.Count == 0)
                {
                    return false;
                }
                Step step = m_steps.Dequeue();
                switch (step.m_kind)
                {
                    case StepKind.Call:
                        step.m_callback();
                        break;
                    case StepKind.Frames:
                        m_untilFrame = Time.frameCount + step.m_frames;
                        m_waiting = step;
                        break;
                    case StepKind.Seconds:
                        m_untilTime = Time.time + step.m_seconds;
                        m_waiting = step;
                        break;
                    case StepKind.Coroutine:
                        m_routineDone = false;
                        m_waiting = step;
                        runner.StartCoroutine(RunRoutine(step.m_routine));
                        break;
                }
            }
        }

        private bool IsWaitOver()
        {
            switch (m_waiting.m_kind)
            {
                case StepKind.Frames:
                    return Time.frameCount >= m_untilFrame;
                case StepKind.Seconds:
                    return Time.time >= m_untilTime;
                default:
                    return m_routineDone;
            }
        }

        private IEnumerator RunRoutine(IEnumerator routine)
        {
            yield return routine;
            m_routineDone = true;
        }
    }

    // The hidden object whose Update drives every chain.
    internal class KAsyncRunner : MonoBehaviour
    {
        private static KAsyncRunner s_runner;

        private readonly List<KAsync> m_chains = new List<KAsync>();

        public static KAsyncRunner GetRunner()
        {
            if (s_runner == null)
            {
                GameObject go = new GameObject("KAsyncRunner");
                DontDestroyOnLoad(go);
                s_runner = go.AddComponent<KAsyncRunner>();
            }
            return s_runner;
        }

        public void Add(KAsync chain)
        {
            m_chains.Add(chain);
        }

        void Update()
        {
            // chains started during this pass wait for the next frame
            KAsync[] chains = m_chains.ToArray();
            foreach (KAsync chain in chains)
            {
                bool running;
                try
                {
                    running = chain.Tick(this);
                }
                catch (Exception e)
                {
                    // as with a coroutine, an exception ends the chain and is logged
                    Debug.LogException(e);
                    running = false;
                }
                if (!running)
                {
                    m_chains.Remove(chain);
                }
            }
        }
    }
}
