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

        // A new run of the program: every static of the game's code and of the plug-in stand-ins (no
        // namespace: billing events, ...) back to its first value.
        static Dictionary<FieldInfo, object> first;
        static void NewRun()
        {
            Engine.Reset();
            if (first == null)
                first = typeof(Globals).Assembly.GetTypes().Concat(typeof(IABAndroid).Assembly.GetTypes().Where(t => t.Namespace == null))
                    .Where(t => !t.IsGenericTypeDefinition)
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

        // What the scenes' UI holds for menuTool's strip: the three icons of each tool id, the lit lamp's
        // three, the two use buttons, and a slot per tool id.
        static readonly string tools = Globals.toolAmount.ToString();
        static readonly Dictionary<string, string> toolMenu = new Dictionary<string, string> {
            { "toolIcon1", tools }, { "toolIcon2", tools }, { "toolIcon3", tools }, { "toolLampOn", "3" }, { "useToolBtn", "2" }, { "tools", tools } };

        void Build(int scene)
        {
            if (scene == 0) { Wake(Make("ObbLoad", typeof(ObbLoad))); return; }
            // The menu and the play scenes hold the camera (a play scene's on the hero); lead and end scenes none.
            GameObject camera = Camera.main || scene % 2 == 0 ? null : Make("Main Camera", typeof(Camera), typeof(AudioSource));
            if (camera) camera.tag = "MainCamera";
            if (!GameObject.Find("myFader")) Wake(Make("myFader", typeof(fader)));
            if (scene == Globals.s_Init)
            {
                GameObject iap = Make("myIAP_UI", typeof(AudioSource), typeof(buyUI), typeof(StoreKitEventListener));
                GameObject ui = Make("UI", typeof(AudioSource), typeof(menuMain), typeof(menuTool));
                ui.GetComponent<menuMain>().myIAP = iap;
                Wake(iap); Wake(Make("myAD", typeof(adBridge))); Wake(ui, toolMenu);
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
                // The hero carries the lamp and the gold detector, shown while they are on.
                control.myLamp = Make("myLamp", typeof(Light));
                control.myDetector = Make("myDetector", typeof(detector));
                control.myLamp.transform.parent = control.myDetector.transform.parent = hero.transform;
                Wake(control.moveJoystick.gameObject); Wake(control.tiltJoystick.gameObject);
                Wake(hero);
                GameObject ui = Make("UI", typeof(AudioSource), typeof(menuMain), typeof(menuTool));
                ui.GetComponent<menuTool>().hero = hero;
                ui.GetComponent<menuTool>().mainCam = Camera.main ?? camera?.GetComponent<Camera>();
                Wake(ui, toolMenu);
                GameObject sun = Make("Sun", typeof(Light), typeof(RealtimeSunlight));
                sun.GetComponent<RealtimeSunlight>().myLight = sun.GetComponent<Light>();
                // The sun's tables hold one entry per day hour (6 to 17).
                Wake(sun, new Dictionary<string, string> { { "sunLocation", "12" }, { "sunIntensity", "12" }, { "ambientLightClr", "12" } });
                Wake(Make("Sky", typeof(Skybox), typeof(RealtimeSky)));
            }
            if (camera) Wake(camera);
        }

        // ---- fields the scene would hold -----------------------------------------------------------

        static readonly Type[] assets = { typeof(Texture2D), typeof(Texture), typeof(AudioClip), typeof(GUISkin), typeof(Material), typeof(Font) };

        public void Fill(Component c, IDictionary<string, string> values = null)
        {
            // The engine's own components (collider, body, transform, ...) take only given values.
            Type type = c.GetType();
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    string given = null;
                    values?.TryGetValue(f.Name, out given);
                    object now = f.GetValue(c);
                    Type ft = f.FieldType;
                    if (given != null) f.SetValue(c, Parse(ft, given, f.Name));
                    else if (!(c is MonoBehaviour) || now != null && !(now is UnityEngine.Object o && !o)) continue;
                    else if (assets.Contains(ft)) f.SetValue(c, Placeholder(ft, f.Name));
                    else if (ft == typeof(TextAsset)) f.SetValue(c, Text(type, f.Name));
                    else if (ft == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
                    else if (ft == typeof(TextAsset[])) f.SetValue(c, Texts(type, f.Name));
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                }
            // and the settable properties of their own kind (an AudioSource's clip=...).
            if (!(c is MonoBehaviour) && values != null)
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (p.GetSetMethod() != null && values.TryGetValue(p.Name, out string given)) p.SetValue(c, Parse(p.PropertyType, given, p.Name));
        }

        // The text Resources/text/<name>.txt, or null.
        static TextAsset ReadText(string name)
        {
            string path = Path.Combine(Engine.ResourcesDir, "text", name + ".txt");
            return File.Exists(path) ? new TextAsset(File.ReadAllText(path)) { name = name } : null;
        }

        // A script's array of texts: text/<Class>.<field>.0.txt, .1.txt, ... as many as there are.
        static TextAsset[] Texts(Type type, string field)
        {
            var list = new List<TextAsset>();
            TextAsset text;
            while ((text = ReadText(type.Name + "." + field + "." + list.Count)) != null) list.Add(text);
            return list.ToArray();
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
                    if (ReadText(n) is TextAsset text) return text;
            return null;
        }

        object Parse(Type t, string value, string field)
        {
            if (t == typeof(string)) return value;
            if (t == typeof(bool)) return value == "1" || value == "true";
            if (t.IsEnum) return Enum.Parse(t, value);
            if (t.IsPrimitive) return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Quaternion))
            {
                float[] v = value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                // A turn is given as its angles about x, y and z (localRotation=90,0,0 looks down).
                if (t == typeof(Quaternion)) return Quaternion.Euler(v[0], v[1], v[2]);
                return t == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
            }
            // A text the scene gave this object instead of its script's own: text/<value>.txt.
            if (t == typeof(TextAsset)) return ReadText(value);
            if (t.IsArray && int.TryParse(value, out int n))
            {
                Type e = t.GetElementType();
                Array a = Array.CreateInstance(e, n);
                for (int i = 0; i < n; i++) a.SetValue(Element(e, field + i, i), i);
                return a;
            }
            if (t.IsArray)
            {
                // Names, a,b,c: those objects (or their scripts of that kind), in order.
                string[] names = value.Split(',');
                Array a = Array.CreateInstance(t.GetElementType(), names.Length);
                for (int i = 0; i < names.Length; i++) a.SetValue(Parse(t.GetElementType(), names[i], field), i);
                return a;
            }
            // WxH: a blank picture of that size, as the scene's art has one.
            string[] wh = value.Split('x');
            if (typeof(Texture).IsAssignableFrom(t) && wh.Length == 2 && wh.All(n => n.Length > 0 && n.All(char.IsDigit)))
            {
                var tex = (Texture)Placeholder(t, field);
                tex.width = int.Parse(wh[0]); tex.height = int.Parse(wh[1]);
                return tex;
            }
            if (assets.Contains(t)) return Placeholder(t, value);
            // The named object, active or not; one the scene holds but the host has not built is placed before the hero.
            GameObject go = GameObject.Find(value) ?? Engine.Objects.FirstOrDefault(o => o.name == value);
            if (!go) return Element(t, value);
            if (t == typeof(GameObject)) return go;
            return t == typeof(Transform) ? go.transform : (object)go.GetComponent(t);
        }

        // An element of a counted array: a placeholder asset, or an object placed before the hero (the
        // counted ones, such as waypoints, in a row ahead, two steps apart).
        object Element(Type e, string name, int step = 0)
        {
            if (assets.Contains(e)) return Placeholder(e, name);
            if (e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e))
            {
                GameObject go = Wake(Place(new GameObject(name), step));
                if (e == typeof(GameObject)) return go;
                if (e == typeof(Transform)) return go.transform;
                Component c = go.GetComponent(e);
                if (!c) Fill(c = go.AddComponent(e));
                return c;
            }
            return e.IsValueType ? Activator.CreateInstance(e) : null;
        }

        GameObject Place(GameObject go, int step = 0)
        {
            // Two steps ahead: within the distance (3) at which a character or object can be tapped.
            GameObject h = GameObject.Find("theOne");
            if (h) go.transform.position = h.transform.position + h.transform.forward * (2 + 2 * step);
            return go;
        }

        // An added object: at the first free spot (2 or more from every object added before, so that no
        // two meet and a touch on one misses the others) of five 2.9 from the hero, within reach (ahead,
        // and 45 and 90 degrees to each side), then of a shelf in sight beyond reach: two rows, 8 ahead,
        // 3 and 6 up, 2.5 apart. At the origin when all are held.
        static readonly Vector3[] spots = new[] { 0, 45, -45, 90, -90 }.Select(a => Quaternion.Euler(0, a, 0) * Vector3.forward * 2.9f)
            .Concat(from y in new[] { 3, 6 } from x in new[] { 0, 2.5f, -2.5f, 5, -5, 7.5f, -7.5f } select new Vector3(x, y, 8)).ToArray();
        readonly List<GameObject> added = new List<GameObject>();
        GameObject PlaceAdded(GameObject go)
        {
            GameObject h = GameObject.Find("theOne");
            if (h) foreach (Vector3 p in spots.Select(v => h.transform.TransformPoint(v)))
                    if (added.All(a => !a || Vector3.Distance(a.transform.position, p) >= 2)) { go.transform.position = p; break; }
            added.Add(go);
            return go;
        }

        // ---- commands -----------------------------------------------------------------------------

        // A point of a command: X Y on the screen, or an object's name or a world point x,y,z as the
        // main camera sees it.
        Vector2? Point(string[] w, ref int i)
        {
            if (i >= w.Length) return null;
            string s = w[i++];
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
                return i < w.Length ? new Vector2(x, float.Parse(w[i++], CultureInfo.InvariantCulture)) : (Vector2?)null;
            GameObject go = s.Contains(",") ? null : GameObject.Find(s);
            if (!s.Contains(",") && !go || !Camera.main) return null;
            Vector3 p = Camera.main.WorldToScreenPoint(go ? go.transform.position : (Vector3)Parse(typeof(Vector3), s, null));
            return new Vector2(p.x, Screen.height - p.y);
        }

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
                case "drag":
                {
                    int i = 1;
                    Vector2? from = Point(w, ref i), to = Point(w, ref i);
                    if (from == null || to == null) { Echo?.Invoke("no point in " + line); return true; }
                    Input.Drag(from.Value, to.Value, 10);
                    Settle();
                    break;
                }
                case "touch":
                {
                    int i = 1;
                    Vector2? p = Point(w, ref i);
                    if (p == null) { Echo?.Invoke("no object " + w[1] + " in sight"); return true; }
                    Input.Tap(p.Value);
                    Settle();
                    break;
                }
                case "goto":
                {
                    GameObject go = GameObject.Find(w[1]), h = GameObject.Find("theOne");
                    if (!go || !h) { Echo?.Invoke("no object " + w[1]); return true; }
                    // Into a trigger; up to a solid object (a character), a step short of it.
                    Vector3 to = go.transform.position, back = h.transform.position - to;
                    Collider solid = go.GetComponent<Collider>();
                    back.y = 0;
                    if (solid && !solid.isTrigger) to += back.sqrMagnitude > 0.01f ? back.normalized : -h.transform.forward;
                    h.transform.position = to;
                    Globals.myPos = to;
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
                    // CLASS may be several scripts on one object: A+B.
                    Type[] ts = w[1].Split('+').Select(n => typeof(Globals).Assembly.GetType(n) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + n)).ToArray();
                    Type t = ts[0];
                    if (ts.Contains(null)) { Echo?.Invoke("no script " + w[1]); return true; }
                    string name = w.Length > 2 && !w[2].Contains("=") ? w[2] : t.Name;
                    var values = w.Skip(2).Where(x => x.Contains("=")).ToDictionary(x => x.Substring(0, x.IndexOf('=')), x => x.Substring(x.IndexOf('=') + 1));
                    // `add Transform NAME`: a bare object (a board to hold others).
                    GameObject go = PlaceAdded(Make(name, ts.Where(x => x != typeof(Transform)).ToArray()));
                    if (!go.GetComponent<Collider>()) go.AddComponent<Collider>().size = new Vector3(2, 2, 2);
                    if (!go.GetComponent<AudioSource>()) go.AddComponent<AudioSource>();
                    if (!go.GetComponent<Animation>()) go.AddComponent<Animation>();
                    // rigidbody=1, light=1, ...: the scene gives the object that component too.
                    foreach (var v in values.Where(v => v.Value == "1"))
                        if (typeof(Component).GetProperty(v.Key)?.PropertyType is Type c && c.IsSubclassOf(typeof(Component)) && !go.GetComponent(c)) go.AddComponent(c);
                    if (ts.Any(x => x.GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
                        go.GetComponent<Collider>().isTrigger = true;
                    // parent=NAME: a child at that object's origin (localPosition=... is then within it); tag=TAG.
                    if (values.TryGetValue("parent", out string parent))
                    {
                        go.transform.parent = (Transform)Parse(typeof(Transform), parent, "parent");
                        go.transform.localPosition = Vector3.zero; go.transform.localRotation = Quaternion.identity;
                    }
                    if (values.TryGetValue("tag", out string tag)) go.tag = tag;
                    // active=0: the scene holds it inactive until the code turns it on.
                    if (values.TryGetValue("active", out string on) && on == "0") foreach (Component c in go.GetComponentsInChildrenAll()) Fill(c, values);
                    else Wake(go, values);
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
