// Stand-in for the game engine's touch, mouse, key and sensor input, fed by the host's commands: a
// tap is one frame of a touch that ends (and a mouse button up) at a screen point; a drag is a touch
// that begins, moves over frames and ends. Plain, written from the game's callers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
        public int tapCount { get; internal set; }
    }

    public static class Input
    {
        class Frame
        {
            public TouchPhase phase;
            public Vector2 screen;
        }
        static readonly Queue<Frame> queue = new Queue<Frame>();
        static Frame now;
        static Vector2 lastMouse;

        // downPoint: where the touch now held or ending went down (null for a lone tap).
        internal static Vector2? tapPoint, heldPoint, downPoint;
        internal static bool began { get { return now != null && now.phase == TouchPhase.Began; } }

        public static LocationService location = new LocationService();
        public static Gyroscope gyro = new Gyroscope();

        static Vector2 ToScreen(Vector2 gui) { return new Vector2(gui.x, Screen.height - gui.y); }

        /// <summary>A tap at a point in GUI coordinates (origin top-left).</summary>
        public static void Tap(Vector2 gui)
        {
            queue.Enqueue(new Frame { phase = TouchPhase.Ended, screen = ToScreen(gui) });
        }
        /// <summary>A touch that begins at `from`, moves to `to` over `frames` frames and ends there.</summary>
        public static void Drag(Vector2 from, Vector2 to, int frames)
        {
            Vector2 a = ToScreen(from), b = ToScreen(to), step = (b - a) / frames;
            queue.Enqueue(new Frame { phase = TouchPhase.Began, screen = a });
            for (int i = 1; i <= frames; i++) queue.Enqueue(new Frame { phase = TouchPhase.Moved, screen = a + step * i });
            queue.Enqueue(new Frame { phase = TouchPhase.Ended, screen = b });
        }
        public static bool Pending { get { return queue.Count > 0; } }
        internal static void Clear() { queue.Clear(); now = null; tapPoint = heldPoint = downPoint = null; }

        internal static void BeginFrame()
        {
            now = queue.Count > 0 ? queue.Dequeue() : null;
            if (now != null) lastMouse = now.screen;
            Vector2 gui = new Vector2(lastMouse.x, Screen.height - lastMouse.y);
            tapPoint = now != null && now.phase == TouchPhase.Ended ? gui : (Vector2?)null;
            heldPoint = now != null && now.phase != TouchPhase.Ended ? gui : (Vector2?)null;
            if (now == null) downPoint = null; else if (now.phase == TouchPhase.Began) downPoint = gui;
        }

        public static int touchCount { get { return now == null ? 0 : 1; } }
        public static Touch[] touches { get { return now == null ? new Touch[0] : new[] { GetTouch(0) }; } }
        public static Touch GetTouch(int i)
        {
            return new Touch { position = now.screen, phase = now.phase, tapCount = 1 };
        }
        public static Vector3 mousePosition { get { return lastMouse; } }
        public static bool GetMouseButton(int button) { return button == 0 && now != null && now.phase != TouchPhase.Ended; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && now != null && now.phase == TouchPhase.Began; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && now != null && now.phase == TouchPhase.Ended; }
        // A phone has no keyboard: no key is ever down.
        public static bool GetKey(string name) { return false; }
    }
}
