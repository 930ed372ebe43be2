// Stand-in for Unity's engine core: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// RectTransform, coroutines and the frame loop, Resources, Application, Debug, Input, Time and Screen.
// It is not Unity: there is no renderer. Scenes and prefabs are plain XML layouts (see README.md),
// and Host (Host.cs) plays Unity's player for the console host in example/ and for the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// In this stub hideFlags is only stored; in Unity the flags take effect, for instance
        /// hiding the object from the hierarchy.
        /// </summary>
        public HideFlags hideFlags { get; set; }

        /// <summary>Unity's null: a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        protected internal virtual Object Clone() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original) { return Instantiate(original, null); }
        public static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return World.CloneGameObject(go, parent);
            if (original is Component c) return World.CloneGameObject(c.gameObject, parent).GetComponent(c.GetType());
            Object copy = original.Clone();
            copy.destroyed = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        /// <summary>Destroys at the end of the frame, as Unity does.</summary>
        public static void Destroy(Object obj) { if (obj != null) World.destroyQueue.Add(obj); }

        public static T[] FindObjectsOfType<T>() where T : Object { return World.ActiveComponents().OfType<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool isAsset;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { World.roots.Add(this); }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            _transform = new Transform();
            _transform.go = this;
            components.Add(_transform);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeFlag) return false;
                Transform p = _transform.parentT;
                if (p == null) return !isAsset && World.roots.Contains(this);
                return p.gameObject.activeInHierarchy;
            }
        }
        /// <summary>Unity's old name for the object's active state.</summary>
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            if (value) World.AwakeTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (!c.destroyed && c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return _transform;
            if (type == typeof(RectTransform)) return MakeRect();
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is UI.Graphic || c is UI.InputField) MakeRect();
            if (!World.building && activeInHierarchy) World.Awake(c);
            return c;
        }

        /// <summary>UI objects carry a RectTransform in place of their Transform.</summary>
        internal RectTransform MakeRect()
        {
            if (_transform is RectTransform rt) return rt;
            Transform old = _transform;
            rt = new RectTransform();
            rt.go = this;
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.parentT = old.parentT;
            rt.children.AddRange(old.children);
            foreach (Transform child in rt.children) child.parentT = rt;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            components[components.IndexOf(old)] = rt;
            _transform = rt;
            return rt;
        }

        /// <summary>Calls the named method on every script of the object, with one argument, as UnitySendMessage does.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToList())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = World.FindMethod(c.GetType(), methodName, 1) ?? World.FindMethod(c.GetType(), methodName, 0);
                if (m == null) continue;
                received = true;
                World.Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        /// <summary>Finds an active object by name, or by a path "a/b/c" from a root.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in World.roots.ToList())
            {
                if (!root.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                    if (root.name != parts[0]) continue;
                    Transform t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    continue;
                }
                GameObject found = World.FindActive(root, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject
        {
            get
            {
                if (destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
                return go;
            }
        }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

        /// <summary>Called on the copy after Instantiate copied the fields.</summary>
        protected internal virtual void OnCloned() { }
        /// <summary>Extra text that the host shows for this component when it prints the object tree.</summary>
        protected internal virtual string Describe() { return null; }
        /// <summary>The engine's own work for this component, once a frame while it is active.</summary>
        protected internal virtual void EngineUpdate() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here only stores the flag. In Unity it also calls OnEnable or OnDisable
        /// on a script whose object is active.
        /// </summary>
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled { get { return enabled && go != null && go.activeInHierarchy; } }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal bool atEndOfFrame;
        internal int readyFrame;
        internal Coroutine waitingOn;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Instantiate's copy of a script, as Unity makes it: a new object whose fields start as its class sets
        /// them, then the fields that Unity serializes (public, of a type it stores) copied from the original.</summary>
        protected internal override Object Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
            copy.enabled = enabled;
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || !Stored(f.FieldType)) continue;
                    object value = f.GetValue(this);
                    if (value is Array a) value = a.Clone();
                    else if (value != null && f.FieldType.IsGenericType) value = Activator.CreateInstance(f.FieldType, value);
                    f.SetValue(copy, value);
                }
            return copy;
        }
        static bool Stored(Type t)
        {
            if (t.IsArray) return Stored(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Stored(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsSerializable || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        /// <summary>Runs the routine up to its first yield now, then on from frame to frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { routine = routine, owner = this };
            World.coroutines.Add(co);
            World.Step(co);
            return co;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parentT != null) parentT.children.Remove(this);
            else World.roots.Remove(go);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!go.isAsset) World.roots.Add(go);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (go.activeInHierarchy) World.AwakeTree(go);
        }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentT == null ? p : parentT.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentT == null ? point : parentT.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        /// <summary>Moves along the object's own axes (Space.Self).</summary>
        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction);
        }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>Finds a child by a path "a/b/c", active or not.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// These three are independent stored values in this stub. In Unity they are derived from
        /// the anchors and offsets, so setting offsetMax also changes sizeDelta and
        /// anchoredPosition.
        /// </summary>
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get; set; }
        public Vector2 offsetMax { get; set; }
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static string dataPath { get; internal set; } = "";
        /// <summary>The host maps a phone's persistent folder onto the data folder's StreamingAssets.</summary>
        public static string persistentDataPath { get; internal set; } = "";
        public static event LogCallback logMessageReceived;

        public static void Quit() { Host.QuitRequested = true; }

        /// <summary>Loads scene index of the build list at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= World.scenes.Length)
            {
                Debug.LogError("Scene '" + index + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            World.pendingLevel = index;
        }

        /// <summary>No renderer: the screenshot is a blank picture of the screen's size.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            Texture2D shot = new Texture2D(Screen.width, Screen.height);
            File.WriteAllBytes(filename, shot.EncodeToPNG());
        }
        public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }

        internal static void ClearLogHandlers() { logMessageReceived = null; }
        internal static void RaiseLog(string message, string stack, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers == null) return;
            foreach (LogCallback h in handlers.GetInvocationList())
            {
                try { h(message, stack, type); }
                catch (Exception e) { Host.WriteLog(LogType.Exception, e.GetType().Name + ": " + e.Message); }
            }
        }
    }

    public static class Debug
    {
        static bool inHandler;

        public static void Log(object message) { Write(message, LogType.Log, null); }
        public static void LogError(object message) { Write(message, LogType.Error, null); }
        public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace); }

        /// <summary>Prints the line and raises Application.logMessageReceived; a handler that logs is not re-entered, one that throws is printed.</summary>
        static void Write(object message, LogType type, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            Host.WriteLog(type, text);
            if (inHandler) return;
            if (!Host.StackTraces) stack = "";
            else if (string.IsNullOrEmpty(stack)) stack = Stack();
            else stack = stack.Replace("\r", "") + "\n";
            inHandler = true;
            try { Application.RaiseLog(text, stack, type); }
            finally { inHandler = false; }
        }

        static string Stack()
        {
            string s = "";
            foreach (System.Diagnostics.StackFrame f in new System.Diagnostics.StackTrace(3, false).GetFrames())
            {
                MethodBase m = f.GetMethod();
                if (m == null || m.DeclaringType == null) continue;
                if (m.DeclaringType.Namespace == "System.Reflection") break;
                if (m.DeclaringType.Assembly == typeof(Debug).Assembly) continue;
                s += m.DeclaringType.Name + ":" + m.Name + "()\n";
            }
            return s == "" ? "UnityEngine.Debug:Log(Object)\n" : s;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen starts at 1280x720 and 96 dpi and changes only when the host sets it, whereas
        /// Unity reports the real display.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static float dpi { get; internal set; } = 96f;
    }

    public static class Time
    {
        /// <summary>
        /// This stub returns a fixed 0.02 seconds, where Unity reports the measured length of the
        /// last frame. Anything scaled by deltaTime therefore advances by the same step every frame
        /// here.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static Vector3 mouse, lastMouse;
        internal static float scroll;
        internal static Touch[] touchList = new Touch[0];

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>"Mouse X"/"Mouse Y": the mouse's move in this frame (sensitivity 0.1); "Mouse ScrollWheel": the wheel.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return (mouse.x - lastMouse.x) * 0.1f;
            if (axisName == "Mouse Y") return (mouse.y - lastMouse.y) * 0.1f;
            if (axisName == "Mouse ScrollWheel") return scroll;
            // An unknown axis name gives 0 in this stub, whereas Unity throws an ArgumentException
            // for an axis that is not set up in its Input Manager.
            return 0f;
        }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>Finds the file of the asked type under Assets/Resources, or gives null.</summary>
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            if (cache.TryGetValue(key, out Object hit)) return hit;
            string file = Path.Combine(World.AssetsDir, "Resources", path);
            string name = Path.GetFileName(path);
            Object asset = null;
            // A texture loads as a 1x1 Texture2D whatever the file holds, and a material loads
            // with no shader. Unity loads the image's real size and pixels and the material's real
            // settings.
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".xml")) asset = Layout.LoadAssets(file + ".xml")[0];
            else if (type == typeof(Sprite) && File.Exists(file + ".png")) asset = new Sprite { name = name };
            else if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(file + ".png")) asset = new Texture2D(1, 1) { name = name };
            else if (type.IsAssignableFrom(typeof(Material)) && File.Exists(file + ".mat")) asset = new Material((Shader)null) { name = name };
            else if (type.IsAssignableFrom(typeof(Shader)) && File.Exists(file + ".shader")) asset = new Shader { name = name };
            cache[key] = asset;
            return asset;
        }
    }
}
