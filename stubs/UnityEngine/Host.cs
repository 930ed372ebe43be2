// Stand-in for Unity's player as its host program drives it: the build's scene list and data folder,
// frames, UnitySendMessage, the user's keys, mouse, touches and clicks on UI objects, the platform,
// and a printed object tree in place of the screen. Used by the console host in example/ and by tests/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();
        static readonly List<KeyValuePair<string, GameObject>> pointerEvents = new List<KeyValuePair<string, GameObject>>();
        static readonly bool[] pendingHeld = new bool[3], pendingDown = new bool[3], pendingUp = new bool[3];
        static Vector3 pendingMouse;
        static float pendingScroll;
        static Touch[] pendingTouches;
        static GameObject pressed;

        /// <summary>Set by Application.Quit: the host ends.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Every line logged through Debug since the start.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Every call that the phone's activity received: "method arg".</summary>
        public static readonly List<string> AndroidCalls = new List<string>();
        /// <summary>Off: a build that logs without stack traces (Player Settings, Stack Trace: None).</summary>
        public static bool StackTraces { get; set; } = true;
        /// <summary>Where log lines and the activity's calls are printed.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static RuntimePlatform Platform { get { return Application.platform; } set { Application.platform = value; } }

        /// <summary>Starts the player as a new run: the scene list of the build, the data folder, scene 0 loaded.</summary>
        public static void Start(string dataPath, params string[] scenes)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            World.Reset();
            Application.ClearLogHandlers();
            Resources.cache.Clear();
            ResetStatics();
            Log.Clear();
            AndroidCalls.Clear();
            QuitRequested = false;
            StackTraces = true;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.dataPath = Path.GetFullPath(dataPath).TrimEnd('/');
            Application.persistentDataPath = Application.dataPath + "/StreamingAssets";
            Time.time = 0f;
            Time.frameCount = 0;
            Array.Clear(pendingHeld, 0, 3);
            Array.Clear(pendingDown, 0, 3);
            Array.Clear(pendingUp, 0, 3);
            Input.keys.Clear();
            pendingMouse = Input.mouse = Input.lastMouse = Vector3.zero;
            pendingScroll = 0f;
            pendingTouches = null;
            Input.touchList = new Touch[0];
            pointerEvents.Clear();
            pressed = null;
            World.scenes = scenes;
            World.LoadScene(0);
        }

        /// <summary>A new run starts with the scripts' static fields as the program first had them.</summary>
        static void ResetStatics()
        {
            if (statics.Count == 0)
            {
                IEnumerable<Type> scriptTypes = World.ScriptAssemblies().SelectMany(a => a.GetTypes()).Where(t => !t.IsGenericTypeDefinition);
                foreach (Type t in scriptTypes)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly && !f.Name.Contains("<")) statics[f] = f.GetValue(null);
                return;
            }
            foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, s.Value);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) World.RunFrame();
        }

        /// <summary>What the app sends with UnitySendMessage.</summary>
        public static void Send(string objectName, string method, string argument)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) throw new ArgumentException("no active object named " + objectName);
            go.SendMessage(method, argument);
        }

        /// <summary>An object of the scene by its path from a root, active or not.</summary>
        public static GameObject Object(string path)
        {
            string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject root in World.roots)
            {
                if (root.name != parts[0]) continue;
                if (parts.Length == 1) return root;
                Transform t = root.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            throw new ArgumentException("no object at " + path);
        }

        // ---- the user's input, taking effect from the next frame ----
        public static void SetKey(KeyCode key, bool held)
        {
            if (held) Input.keys.Add(key); else Input.keys.Remove(key);
        }
        public static void MouseButton(int button, bool press)
        {
            if (press) pendingDown[button] = true; else pendingUp[button] = true;
            pendingHeld[button] = press;
        }
        public static void MouseMove(float x, float y) { pendingMouse = new Vector3(x, y, 0f); }
        public static void Scroll(float amount) { pendingScroll += amount; }
        /// <summary>The fingers for the next frame; afterwards ended ones lift and moved ones rest.</summary>
        public static void Touches(params Touch[] touches) { pendingTouches = touches; }
        /// <summary>Moves the mouse over an object of the scene, as the first camera sees it.</summary>
        public static Vector3 PointAt(string path)
        {
            Camera cam = World.ActiveComponents().OfType<Camera>().First();
            Vector3 p = cam.WorldToScreenPoint(Object(path).transform.position);
            MouseMove(p.x, p.y);
            return p;
        }

        /// <summary>The left button goes down over a UI object: Input sees the press and the object gets the pointer-down.</summary>
        public static void Press(string path)
        {
            GameObject go = Object(path);
            if (!go.activeInHierarchy) throw new ArgumentException(path + " is not active");
            MouseButton(0, true);
            pressed = go;
            pointerEvents.Add(new KeyValuePair<string, GameObject>("down", go));
        }
        public static void Release(string path)
        {
            GameObject go = Object(path);
            MouseButton(0, false);
            pointerEvents.Add(new KeyValuePair<string, GameObject>("up", go));
            if (pressed == go) pointerEvents.Add(new KeyValuePair<string, GameObject>("click", go));
            pressed = null;
        }
        public static void Click(string path)
        {
            Press(path);
            RunFrames(1);
            Release(path);
            RunFrames(1);
        }

        /// <summary>The event goes to the nearest object, from the one under the pointer up through its parents, that takes it.</summary>
        internal static void DeliverPointerEvents()
        {
            List<KeyValuePair<string, GameObject>> events = pointerEvents.ToList();
            pointerEvents.Clear();
            foreach (KeyValuePair<string, GameObject> e in events)
            {
                PointerEventData data = new PointerEventData { position = Input.mouse };
                for (Transform t = e.Value.transform; t != null; t = t.parentT)
                {
                    if (!t.go.activeInHierarchy) break;
                    Component handler = t.go.components.FirstOrDefault(c => !c.destroyed && (c is Behaviour b ? b.enabled : true) &&
                        (e.Key == "down" ? c is IPointerDownHandler : e.Key == "up" ? c is IPointerUpHandler : c is IPointerClickHandler));
                    if (handler == null) continue;
                    try
                    {
                        if (e.Key == "down") ((IPointerDownHandler)handler).OnPointerDown(data);
                        else if (e.Key == "up") ((IPointerUpHandler)handler).OnPointerUp(data);
                        else ((IPointerClickHandler)handler).OnPointerClick(data);
                    }
                    catch (Exception ex) { Debug.LogException(ex); }
                    break;
                }
            }
        }

        internal static void BeginFrameInput()
        {
            Array.Copy(pendingHeld, Input.held, 3);
            Array.Copy(pendingDown, Input.down, 3);
            Array.Copy(pendingUp, Input.up, 3);
            Array.Clear(pendingDown, 0, 3);
            Array.Clear(pendingUp, 0, 3);
            Input.lastMouse = Input.mouse;
            Input.mouse = pendingMouse;
            Input.scroll = pendingScroll;
            pendingScroll = 0f;
            if (pendingTouches != null) { Input.touchList = pendingTouches; pendingTouches = null; }
        }
        internal static void EndFrameInput()
        {
            Array.Clear(Input.down, 0, 3);
            Array.Clear(Input.up, 0, 3);
            Input.touchList = Input.touchList
                .Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = new Vector2(0f, 0f); return t; }).ToArray();
        }

        internal static void WriteLog(LogType type, string text)
        {
            Log.Add(text);
            Output(type == LogType.Log ? text : type + ": " + text);
        }
        internal static void ReportAndroidCall(string method, object[] args)
        {
            string line = method + (args != null && args.Length > 0 ? " " + string.Join(" ", args) : "");
            AndroidCalls.Add(line);
            Output("activity <- " + line);
        }

        /// <summary>The screen as text: the object tree with names, active flags, positions and what each component shows.</summary>
        public static string Print(string path = null)
        {
            StringBuilder sb = new StringBuilder();
            if (path == null) foreach (GameObject root in World.roots.ToList()) Print(root, 0, sb);
            else Print(Object(path), 0, sb);
            return sb.ToString();
        }
        static void Print(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(new string(' ', depth * 2)).Append(go.name);
            if (!go.activeSelf) sb.Append(" (inactive)");
            Transform t = go.transform;
            sb.Append(" pos=").Append(t.position);
            if (t.localRotation != Quaternion.identity) sb.Append(" rot=").Append(t.eulerAngles);
            if (t.localScale != Vector3.one) sb.Append(" scale=").Append(t.localScale);
            foreach (Component c in go.components)
            {
                if (c is Transform || c.destroyed) continue;
                sb.Append(" [").Append(c.Describe() ?? c.GetType().Name).Append(']');
            }
            sb.Append('\n');
            foreach (Transform child in t.children.ToList()) Print(child.go, depth + 1, sb);
        }
    }
}
