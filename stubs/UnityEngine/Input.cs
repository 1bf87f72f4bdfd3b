// Stands in for UnityEngine.Input and Touch: the touches, keys and mouse of the current frame, as queued
// by EngineHost.Touch/PressKey (a touch mirrors onto mouse button 0, as on a phone).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly Queue<Touch> s_touchQueue = new Queue<Touch>();
        private static readonly List<KeyCode> s_keyQueue = new List<KeyCode>();
        private static Touch[] s_touches = new Touch[0];
        private static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        private static bool s_mouseDown;
        private static bool s_mouseHeld;
        private static bool s_mouseUp;
        private static Vector3 s_mousePosition;

        public static int touchCount
        {
            get { return s_touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return s_touches[index];
        }

        public static Vector3 mousePosition
        {
            get { return s_mousePosition; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_mouseDown;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_mouseUp;
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        internal static void QueueTouch(Vector2 position)
        {
            Touch began = new Touch();
            began.position = position;
            began.phase = TouchPhase.Began;
            s_touchQueue.Enqueue(began);
            Touch ended = began;
            ended.phase = TouchPhase.Ended;
            s_touchQueue.Enqueue(ended);
        }

        internal static void QueueKey(KeyCode key)
        {
            s_keyQueue.Add(key);
        }

        internal static void BeginFrame()
        {
            s_keysDown.Clear();
            s_keysDown.UnionWith(s_keyQueue);
            s_keyQueue.Clear();
            s_mouseDown = false;
            s_mouseUp = false;
            if (s_touchQueue.Count == 0)
            {
                s_touches = new Touch[0];
                return;
            }
            Touch t = s_touchQueue.Dequeue();
            s_touches = new Touch[] { t };
            s_mousePosition = t.position;
            s_mouseDown = t.phase == TouchPhase.Began;
            s_mouseUp = t.phase == TouchPhase.Ended;
            s_mouseHeld = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
        }

    }
}
