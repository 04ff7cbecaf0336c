// Stand-in for the game engine's run time: the frame loop with the engine's message order, coroutines,
// Invoke timers, scene loading through the host, time, screen, application, log, saved settings
// (PlayerPrefs, kept in a file) and Resources (read from the Resources folder). Plain, written from the
// game's callers; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<int, bool>> pendingLoads = new List<KeyValuePair<int, bool>>();

        /// <summary>Each log line goes here (the host prints it).</summary>
        public static Action<string> LogSink = Console.WriteLine;
        /// <summary>The host builds scene i's objects (LoadLevel and LoadLevelAdditive).</summary>
        public static Action<int> SceneBuilder;
        public static string ResourcesDir = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static readonly float frameTime = 1f / 30f;

        public static void Log(string line) { LogSink?.Invoke(line); }
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        /// <summary>Ends every object and starts afresh (a new run of the game).</summary>
        public static void Reset()
        {
            objects.Clear(); routines.Clear(); timers.Clear(); doomed.Clear(); pendingLoads.Clear();
            Time.time = Time.levelStart = 0;
            Application.loadedLevel = 0;
            Input.Clear();
        }

        // One frame: Start, FixedUpdate and physics, Update, coroutines and timers, LateUpdate, OnGUI,
        // then the destroys and scene loads asked for in it.
        public static void Step()
        {
            Time.time += frameTime;
            Input.BeginFrame();
            Each(b => { if (!b.started) { b.started = true; Call(b, "Start", null, false); } }, true);
            // FixedUpdate runs exactly once a frame here, unlike Unity, which runs it zero or more
            // times a frame at its own fixed rate.
            Each(b => Call(b, "FixedUpdate", null, false));
            Physics.Step(frameTime);
            Each(b => Call(b, "Update", null, false));
            RunTimers();
            RunRoutines();
            Each(b => Call(b, "LateUpdate", null, false));
            GUI.BeginFrame(Input.tapPoint, Input.heldPoint);
            // OnGUI is called once a frame here, whereas Unity calls it once for each GUI event,
            // several times a frame.
            Each(b => { GUI.BeginOnGUI(); Call(b, "OnGUI", null, false); });
            EndFrame();
        }

        // A behaviour turned on during a frame gets its Start, and then its other calls, from the next one.
        static void Each(Action<MonoBehaviour> act, bool starting = false)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.isActiveAndEnabled && (b.started || starting)) act(b);
        }

        static void EndFrame()
        {
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); Kill(d.Key); }
            while (pendingLoads.Count > 0)
            {
                var load = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                if (!load.Value)
                {
                    foreach (GameObject go in objects.ToArray())
                        if (!go.keep && go.transform.parent == null) Kill(go);
                    Application.loadedLevel = load.Key;
                    Time.levelStart = Time.time;
                }
                SceneBuilder?.Invoke(load.Key);
                if (!load.Value)
                    foreach (GameObject go in objects.ToArray()) go.SendMessage("OnLevelWasLoaded", load.Key, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void LoadLevel(int level, bool additive)
        {
            Log("[scene] load " + level + (additive ? " additive" : ""));
            pendingLoads.Add(new KeyValuePair<int, bool>(level, additive));
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void Kill(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
                foreach (Component c in go.components.ToArray()) Kill(c);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    b.Disabling();
                    if (b.awoken) Call(b, "OnDestroy", null, false);
                    routines.RemoveAll(r => r.owner == b);
                    timers.RemoveAll(r => r.owner == b);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // The method of that name on the script's run-time type (its own first, as the engine finds
        // it), taking `args` parameters, else the one taking the other count (a message with a value also
        // reaches one that takes none; one without a value finds one that needs it, which Call refuses).
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                MethodInfo best = ms.FirstOrDefault(m => m.GetParameters().Length == args) ?? ms.FirstOrDefault();
                if (best != null) return best;
            }
            return null;
        }

        // Calls a message on a behaviour; a method returning IEnumerator runs as a coroutine. True
        // when the behaviour has that method.
        internal static bool Call(Behaviour b, string name, object value, bool withValue)
        {
            MethodInfo m = FindMethod(b.GetType(), name, withValue ? 1 : 0);
            if (m == null) return false;
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && !withValue)
            {
                Log("[error] " + b.GetType().Name + "." + name + " needs a value and was sent none");
                return true;
            }
            if (ps.Length == 1)
            {
                object v = value;
                Type pt = ps[0].ParameterType;
                if (v != null && !pt.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, pt, CultureInfo.InvariantCulture);
                else if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
                args = new[] { v };
            }
            object result;
            try { result = m.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                LogError(b.GetType().Name + "." + name, e.InnerException);
                return true;
            }
            if (result is IEnumerator e2 && b is MonoBehaviour mb) StartCoroutine(mb, e2);
            return true;
        }

        // As the engine does, a script's exception is logged and the frame goes on (a coroutine's
        // ends that coroutine).
        static void LogError(string where, Exception x)
        {
            Log("[error] " + where + ": " + x.GetType().Name + ": " + x.Message + " " + x.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float wakeAt;
            public Coroutine handle = new Coroutine(), waitFor;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(e);
            Advance(r);
            if (!r.handle.done) routines.Add(r);
            return r.handle;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (r.wakeAt > Time.time + 1e-4f || (r.waitFor != null && !r.waitFor.done)) continue;
                Advance(r);
                if (r.handle.done) routines.Remove(r);
            }
        }

        static void Advance(Routine r)
        {
            r.waitFor = null;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception x)
                {
                    LogError(r.owner.GetType().Name + " coroutine", x);
                    r.stack.Clear();
                    break;
                }
                if (!more) { r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) r.wakeAt = Time.time + w.seconds;
                else if (y is Coroutine c) r.waitFor = c;
                return;
            }
            r.handle.done = true;
        }

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => t.owner == owner && (method == null || t.method == method));
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (!timers.Contains(t) || t.at > Time.time + 1e-4f) continue;
                if (!t.owner) { timers.Remove(t); continue; }
                if (t.repeat < 0) timers.Remove(t); else t.at += Math.Max(t.repeat, frameTime);
                if (t.owner.isActiveAndEnabled || t.repeat < 0) Call(t.owner, t.method, null, false);
            }
        }
    }

    public static class Time
    {
        internal static float levelStart;
        public static float time { get; internal set; }
        /// <summary>
        /// This is always the fixed 1/30 s frame step here, unlike Unity, where deltaTime is the
        /// measured time of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.frameTime; } }
        /// <summary>
        /// Equal to the frame step here. Unity's fixed step is set separately and is 0.02 s by
        /// default.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.frameTime; } }
        public static float timeSinceLevelLoad { get { return time - levelStart; } }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public enum RuntimePlatform { IPhonePlayer, Android, WindowsPlayer, OSXPlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Fixed to Android here, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) { Engine.LoadLevel(index, false); }
        public static void LoadLevelAdditive(int index) { Engine.LoadLevel(index, true); }
        /// <summary>
        /// Only logs the address here, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("[url] " + url); }
    }

    public static class Debug
    {
        /// <summary>
        /// Always false here, unlike Unity, where it is true in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild = false;
        public static void Log(object message) { Engine.Log("[log] " + message); }
    }

    public class TextAsset : Object
    {
        /// <summary>
        /// Settable here, whereas Unity's TextAsset.text is read-only.
        /// </summary>
        public string text { get; set; }
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>Saved settings, kept in a file of key=value lines (path from the host).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> store;
        static string file;
        public static string File
        {
            get { return file ?? Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game", "prefs.txt"); }
            set { file = value; store = null; }
        }
        static Dictionary<string, string> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, string>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) store[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                return store;
            }
        }
        static void Put(string key, string value)
        {
            Store[key] = value;
            // Every set rewrites the whole file at once here, unlike Unity, which keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(File)));
            System.IO.File.WriteAllLines(File, Store.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }
        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Store.Remove(key)) Save(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Store.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { Put(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue)
        {
            return Store.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        }
        public static void SetFloat(string key, float value) { Put(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Store.TryGetValue(key, out string s) ? s : defaultValue; }
        public static void SetString(string key, string value) { Put(key, value ?? ""); }
    }

    /// <summary>Loads from the Resources folder: a text file as a TextAsset, a skin (name.skin, or a
    /// name asked for as GUISkin) as a plain GUISkin, any other file as a blank texture of that name;
    /// null where nothing is there.</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Engine.ResourcesDir, path));
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
            if (file == null) return null;
            string ext = Path.GetExtension(file);
            Object o;
            if (ext == ".skin" || type == typeof(GUISkin)) o = new GUISkin();
            else if (ext == ".txt" || type == typeof(TextAsset)) o = new TextAsset(System.IO.File.ReadAllText(file));
            else o = new Texture2D();
            o.name = Path.GetFileName(path);
            return type.IsInstanceOfType(o) ? o : null;
        }
    }
}
