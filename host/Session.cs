// The start: it does the engine's part that the game's code does not do itself. It builds each scene's
// few named objects with the project's own scripts on them (nothing of the scene's art), fills empty
// asset fields with blank placeholders or the script's Resources text, runs frames, and turns typed
// commands into taps, drags, stick moves and object touches, printing the GUI as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GameHost
{
    public class Session
    {
        public readonly List<string> log = new List<string>();
        public Action<string> Echo = Console.WriteLine;
        GameObject hero;

        public Session(string prefs = null, int width = 1024, int height = 768, int seed = 0, bool debug = false, string obb = null)
        {
            NewRun();
            if (prefs != null) PlayerPrefs.File = prefs;
            Screen.width = width; Screen.height = height;
            UnityEngine.Random.seed = seed;
            UnityEngine.Debug.isDebugBuild = debug;
            GooglePlayDownloader.obbFile = obb;
            Engine.LogSink = line => { log.Add(line); Echo?.Invoke(line); };
            Engine.SceneBuilder = Build;
        }

        // A new run of the program: every static of the game's code back to its first value.
        static Dictionary<FieldInfo, object> first;
        static void NewRun()
        {
            Engine.Reset();
            if (first == null)
                first = typeof(Globals).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
                    .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Copy(f.GetValue(null)));
            foreach (var p in first) p.Key.SetValue(null, Copy(p.Value));
        }
        static object Copy(object v) { return v is Array a ? a.Clone() : v; }

        /// <summary>Starts as the engine does: scene 0, then frames until the loader has moved on.</summary>
        public void Start()
        {
            Build(0);
            for (int i = 0; i < 300 && Application.loadedLevel == 0; i++) Engine.Step();
            Frames(90);
        }

        public void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }
        public void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / Engine.frameTime)); }
        void Settle() { Frames(1); while (Input.Pending) Engine.Step(); Frames(2); }

        public List<GUI.Control> Gui { get { return GUI.controls.ToList(); } }
        public string Screenshot() { return string.Join("\n", GUI.controls.Select(c => c.ToString())); }

        // ---- scenes -----------------------------------------------------------------------------

        GameObject Make(string name, params Type[] scripts)
        {
            var go = new GameObject(name);
            go.active = false;
            foreach (Type t in scripts) go.AddComponent(t);
            return go;
        }

        // Fills what the scene would hold, then wakes the object (Awake, OnEnable).
        GameObject Wake(GameObject go, IDictionary<string, string> values = null)
        {
            foreach (Component c in go.GetComponentsInChildrenAll()) Fill(c, values);
            go.SetActiveRecursively(true);
            return go;
        }

        void Build(int scene)
        {
            if (scene == 0) { Wake(Make("ObbLoad", typeof(ObbLoad))); return; }
            GameObject camera = Camera.main ? null : Make("Main Camera", typeof(Camera), typeof(AudioSource));
            if (camera) camera.tag = "MainCamera";
            if (!GameObject.Find("myFader") && scene != Globals.s_End) Wake(Make("myFader"));
            if (scene == Globals.s_Init)
            {
                GameObject iap = Make("myIAP_UI", typeof(buyUI), typeof(StoreKitEventListener));
                GameObject ui = Make("UI", typeof(AudioSource), typeof(menuMain), typeof(menuTool));
                ui.GetComponent<menuMain>().myIAP = iap;
                Wake(iap); Wake(Make("myAD", typeof(adBridge))); Wake(ui);
            }
            else if (scene % 2 == 0) Wake(Make("LeadSceneLoad", typeof(LeadSceneLoad)));
            else
            {
                hero = Make("theOne", typeof(theOneControl));
                GameObject pivot = Make("cameraPivot");
                pivot.transform.parent = hero.transform;
                if (camera) { camera.transform.parent = pivot.transform; camera.transform.localPosition = new Vector3(0, 2, -4); }
                var control = hero.GetComponent<theOneControl>();
                control.cameraPivot = pivot;
                control.moveJoystick = Make("moveJoystick", typeof(Joystick)).GetComponent<Joystick>();
                control.tiltJoystick = Make("tiltJoystick", typeof(Joystick)).GetComponent<Joystick>();
                Wake(control.moveJoystick.gameObject); Wake(control.tiltJoystick.gameObject);
                Wake(hero);
                GameObject ui = Make("UI", typeof(AudioSource), typeof(menuMain), typeof(menuTool));
                ui.GetComponent<menuTool>().hero = hero;
                ui.GetComponent<menuTool>().mainCam = Camera.main ?? camera?.GetComponent<Camera>();
                Wake(ui);
                GameObject sun = Make("Sun", typeof(Light), typeof(RealtimeSunlight));
                sun.GetComponent<RealtimeSunlight>().myLight = sun.GetComponent<Light>();
                Wake(sun);
                Wake(Make("Sky", typeof(Skybox), typeof(RealtimeSky)));
            }
            if (camera) Wake(camera);
        }

        // ---- fields the scene would hold -----------------------------------------------------------

        static readonly Type[] assets = { typeof(Texture2D), typeof(Texture), typeof(AudioClip), typeof(GUISkin), typeof(Material), typeof(Font) };

        public void Fill(Component c, IDictionary<string, string> values = null)
        {
            Type type = c.GetType();
            if (!(c is MonoBehaviour)) return;
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    string given = null;
                    values?.TryGetValue(f.Name, out given);
                    object now = f.GetValue(c);
                    Type ft = f.FieldType;
                    if (given != null) f.SetValue(c, Parse(ft, given, f.Name));
                    else if (now != null && !(now is UnityEngine.Object o && !o)) continue;
                    else if (assets.Contains(ft)) f.SetValue(c, Placeholder(ft, f.Name));
                    else if (ft == typeof(TextAsset)) f.SetValue(c, Text(type, f.Name));
                    else if (ft == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                }
        }

        static UnityEngine.Object Placeholder(Type t, string name)
        {
            var o = (UnityEngine.Object)Activator.CreateInstance(t == typeof(Texture) ? typeof(Texture2D) : t);
            o.name = name;
            return o;
        }

        // The script's own Resources text: text/<Class>.<field>.txt, or text/<Class>.txt for the
        // dialogue file, looked up along the script's base classes.
        static TextAsset Text(Type type, string field)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (string n in new[] { t.Name + "." + field, t.Name })
                {
                    string path = Path.Combine(Engine.ResourcesDir, "text", n + ".txt");
                    if (File.Exists(path)) return new TextAsset(File.ReadAllText(path)) { name = n };
                }
            return null;
        }

        object Parse(Type t, string value, string field)
        {
            if (t == typeof(string)) return value;
            if (t == typeof(bool)) return value == "1" || value == "true";
            if (t.IsEnum) return Enum.Parse(t, value);
            if (t.IsPrimitive) return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector3))
            {
                float[] v = value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(v[0], v[1], v[2]);
            }
            if (t.IsArray && int.TryParse(value, out int n))
            {
                Type e = t.GetElementType();
                Array a = Array.CreateInstance(e, n);
                for (int i = 0; i < n; i++) a.SetValue(Element(e, field + i), i);
                return a;
            }
            if (assets.Contains(t)) return Placeholder(t, value);
            GameObject go = GameObject.Find(value);
            if (t == typeof(GameObject)) return go;
            return go ? (t == typeof(Transform) ? go.transform : (object)go.GetComponent(t)) : null;
        }

        // An element of a counted array: a placeholder asset, or an object placed before the hero.
        object Element(Type e, string name)
        {
            if (assets.Contains(e)) return Placeholder(e, name);
            if (e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e))
            {
                GameObject go = Wake(Place(new GameObject(name)));
                if (e == typeof(GameObject)) return go;
                if (e == typeof(Transform)) return go.transform;
                return go.GetComponent(e) ?? go.AddComponent(e);
            }
            return e.IsValueType ? Activator.CreateInstance(e) : null;
        }

        GameObject Place(GameObject go)
        {
            GameObject h = GameObject.Find("theOne");
            if (h) go.transform.position = h.transform.position + h.transform.forward * 3;
            return go;
        }

        // ---- commands -----------------------------------------------------------------------------

        /// <summary>Runs one typed command; false for quit.</summary>
        public bool Command(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return true;
            float F(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
            switch (w[0])
            {
                case "quit": return false;
                case "tap":
                    if (w.Length == 2)
                    {
                        GUI.Control c = GUI.controls.FirstOrDefault(x => x.index == int.Parse(w[1]));
                        if (c == null) { Echo?.Invoke("no control " + w[1]); return true; }
                        Input.Tap(c.rect.center);
                    }
                    else Input.Tap(new Vector2(F(1), F(2)));
                    Settle();
                    break;
                case "drag": Input.Drag(new Vector2(F(1), F(2)), new Vector2(F(3), F(4)), 10); Settle(); break;
                case "touch":
                {
                    GameObject go = GameObject.Find(w[1]);
                    if (!go) { Echo?.Invoke("no object " + w[1]); return true; }
                    Camera cam = Camera.main;
                    Vector3 p = cam ? cam.WorldToScreenPoint(go.transform.position) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                    Input.Tap(new Vector2(p.x, Screen.height - p.y), go);
                    Settle();
                    break;
                }
                case "goto":
                {
                    GameObject go = GameObject.Find(w[1]), h = GameObject.Find("theOne");
                    if (!go || !h) { Echo?.Invoke("no object " + w[1]); return true; }
                    h.transform.position = go.transform.position;
                    Globals.myPos = go.transform.position;
                    Frames(3);
                    break;
                }
                case "stick": case "tilt":
                {
                    GameObject h = GameObject.Find("theOne");
                    var control = h ? h.GetComponent<theOneControl>() : null;
                    if (control == null) { Echo?.Invoke("no hero here"); return true; }
                    Joystick j = w[0] == "stick" ? control.moveJoystick : control.tiltJoystick;
                    j.position = new Vector2(F(1), F(2));
                    Wait(F(3));
                    j.position = Vector2.zero;
                    Frames(1);
                    break;
                }
                case "wait": Wait(F(1)); break;
                case "add":
                {
                    Type t = typeof(Globals).Assembly.GetType(w[1]);
                    if (t == null) { Echo?.Invoke("no script " + w[1]); return true; }
                    string name = w.Length > 2 && !w[2].Contains("=") ? w[2] : w[1];
                    var values = w.Skip(2).Where(x => x.Contains("=")).ToDictionary(x => x.Substring(0, x.IndexOf('=')), x => x.Substring(x.IndexOf('=') + 1));
                    GameObject go = Place(Make(name, t));
                    if (!go.GetComponent<Collider>()) go.AddComponent<Collider>().size = new Vector3(2, 2, 2);
                    if (!go.GetComponent<AudioSource>()) go.AddComponent<AudioSource>();
                    if (t.Name.StartsWith("door") || t.Name.StartsWith("in_") || t.Name.StartsWith("out_") || typeof(TrigController).IsAssignableFrom(t))
                        go.GetComponent<Collider>().isTrigger = true;
                    Wake(go, values);
                    Frames(2);
                    break;
                }
                case "objects":
                    foreach (GameObject go in Engine.Objects.Where(o => o.transform.parent == null))
                        Echo?.Invoke(go.name + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position + ": " +
                             string.Join(", ", go.GetComponentsInChildrenAll().Where(c => c is MonoBehaviour).Select(c => c.GetType().Name)));
                    return true;
                case "frames": Frames(int.Parse(w[1])); break;
                default: Echo?.Invoke("unknown command: " + w[0]); return true;
            }
            Echo?.Invoke(Screenshot());
            return true;
        }
    }

    static class Extensions
    {
        public static IEnumerable<Component> GetComponentsInChildrenAll(this GameObject go)
        {
            foreach (Component c in go.GetComponents(typeof(Component))) yield return c;
            foreach (Transform child in go.transform)
                foreach (Component c in child.gameObject.GetComponentsInChildrenAll()) yield return c;
        }
    }
}
