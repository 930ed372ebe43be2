// Stand-in for Unity's player loop and scene management: the scene's objects, the frame
// (Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, Destroy and OnDestroy, LoadLevel),
// Instantiate's deep copy, and the XML layouts that stand in for scenes, prefabs and asset bundles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string[] scenes = new string[0];
        internal static int pendingLevel = -1;
        internal static int frame;
        internal static bool building;
        static bool endOfFramePhase;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static string AssetsDir { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }

        /// <summary>The project's scripts, compiled as Unity names them (Assembly-CSharp), loaded beside the program.</summary>
        internal static Assembly[] ScriptAssemblies()
        {
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "Assembly-CSharp*.dll"))
                Assembly.Load(AssemblyName.GetAssemblyName(dll));
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name.StartsWith("Assembly-CSharp")).ToArray();
        }

        internal static void Reset()
        {
            foreach (GameObject root in roots.ToList()) MarkDestroyed(root);
            roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            pendingLevel = -1;
            frame = 0;
        }

        // ---- finding ----
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (GameObject root in roots.ToList())
                foreach (GameObject go in Walk(root, true)) yield return go;
        }
        static IEnumerable<GameObject> Walk(GameObject go, bool activeOnly)
        {
            if (go.destroyed || (activeOnly && !go.activeSelf)) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Walk(child.go, activeOnly)) yield return g;
        }
        internal static IEnumerable<Component> ActiveComponents()
        {
            return ActiveObjects().SelectMany(go => go.components.ToList()).Where(c => !c.destroyed);
        }
        internal static GameObject FindActive(GameObject root, string name)
        {
            return Walk(root, true).FirstOrDefault(g => g.name == name);
        }

        // ---- calling scripts ----
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            if (methods.TryGetValue(key, out MethodInfo hit)) return hit;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            methods[key] = found;
            return found;
        }
        /// <summary>Calls a script's method; an exception is logged, as Unity logs it, and the frame goes on.</summary>
        internal static void Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
        static void Message(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 0);
            if (m != null) Call(c, m, null);
        }

        internal static void Awake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (c is MonoBehaviour) Message(c, "Awake");
        }
        /// <summary>Awakes the scripts of an object that has become active, and of its active children.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (GameObject g in Walk(go, true).ToList())
                foreach (Component c in g.components.ToList()) Awake(c);
        }

        // ---- coroutines ----
        internal static void Step(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; return; }
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { co.done = true; return; }
            object y = co.routine.Current;
            co.waitingOn = y as Coroutine;
            co.atEndOfFrame = y is WaitForEndOfFrame;
            // Any yielded value other than a Coroutine or a WaitForEndOfFrame resumes one frame
            // later, whatever it asks for, while Unity honours timed and conditional waits.
            co.readyFrame = co.atEndOfFrame && !endOfFramePhase ? frame : frame + 1;
        }
        static void Resume(bool endOfFrame)
        {
            endOfFramePhase = endOfFrame;
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.waitingOn != null) { if (co.waitingOn.done) Step(co); }
                else if (co.atEndOfFrame == endOfFrame && co.readyFrame <= frame) Step(co);
            }
            coroutines.RemoveAll(co => co.done);
            endOfFramePhase = false;
        }

        // ---- the frame ----
        internal static void RunFrame()
        {
            frame++;
            Time.frameCount = frame;
            Host.BeginFrameInput();
            foreach (Behaviour b in Behaviours())
            {
                if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                b.started = true;
                Message(b, "Start");
            }
            Host.DeliverPointerEvents();
            // FixedUpdate runs exactly once per frame here, whereas Unity runs it on its fixed
            // time step, which can be zero or several times in one frame.
            Phase("FixedUpdate");
            Phase("Update");
            Resume(false);
            foreach (Component c in ActiveComponents().ToList()) if (!c.destroyed) c.EngineUpdate();
            Phase("LateUpdate");
            Resume(true);
            // Destroyed objects go only after the end-of-frame coroutines have run, whereas Unity
            // destroys them after the update loop and before rendering, ahead of
            // WaitForEndOfFrame.
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadScene(level); }
            Host.EndFrameInput();
            Time.time += Time.deltaTime;
        }
        static List<Behaviour> Behaviours() { return ActiveComponents().OfType<Behaviour>().ToList(); }
        static void Phase(string name)
        {
            foreach (Behaviour b in Behaviours())
                if (b.started && !b.destroyed && b.isActiveAndEnabled && b is MonoBehaviour) Message(b, name);
        }

        // ---- destroy ----
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour && c.awoken) Message(c, "OnDestroy");
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }
        static void MarkDestroyed(GameObject go)
        {
            foreach (GameObject g in Walk(go, false).ToList())
            {
                foreach (Component c in g.components.ToList()) if (c is MonoBehaviour && c.awoken && !c.destroyed) Message(c, "OnDestroy");
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
        }

        // ---- scenes ----
        internal static void LoadScene(int index)
        {
            // Every root object goes, unlike Unity, which keeps objects marked DontDestroyOnLoad
            // across a scene load.
            foreach (GameObject root in roots.ToList()) MarkDestroyed(root);
            roots.Clear();
            coroutines.Clear();
            string file = Path.Combine(AssetsDir, "Scenes", scenes[index] + ".xml");
            List<GameObject> made = Layout.Build(file, false);
            foreach (GameObject go in made) roots.Add(go);
            foreach (GameObject go in made) AwakeTree(go);
        }

        // ---- Instantiate ----
        internal static GameObject CloneGameObject(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is Component c && !(c is Transform)) FixReferences(c, map);
            copy.name = original.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.parentT = parent;
                parent.children.Add(copy.transform);
            }
            else roots.Add(copy);
            AwakeTree(copy);
            return copy;
        }
        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false);
            map[original] = copy;
            copy.tag = original.tag;
            copy.activeFlag = original.activeFlag;
            // Only sizeDelta, anchoredPosition and offsetMax of a RectTransform are copied, while
            // Unity's Instantiate copies all of its layout, such as anchors and pivot.
            if (original.transform is RectTransform ort)
            {
                RectTransform rt = copy.MakeRect();
                rt.sizeDelta = ort.sizeDelta;
                rt.anchoredPosition = ort.anchoredPosition;
                rt.offsetMax = ort.offsetMax;
            }
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)c.Clone();
                cc.go = copy;
                cc.awoken = false;
                cc.started = false;
                cc.OnCloned();
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject cg = CloneTree(child.go, map);
                cg.transform.parentT = copy.transform;
                copy.transform.children.Add(cg.transform);
            }
            return copy;
        }
        /// <summary>A copied script that points into the original hierarchy points into the copy instead.</summary>
        static void FixReferences(Component c, Dictionary<Object, Object> map)
        {
            // Only fields whose declared type is an Object type are remapped, so references held
            // in arrays or lists still point at the original hierarchy, where Unity remaps
            // serialized ones too.
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
        }
    }

    /// <summary>Reads the stand-in's XML layouts: a GameObject element per object, a child element per component.</summary>
    internal static class Layout
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>The prefabs of a layout file (a GameObject root, or the GameObject children of an AssetBundle root).</summary>
        internal static List<GameObject> LoadAssets(string file) { return Build(file, true); }

        internal static List<GameObject> Build(string file, bool asset)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlElement root = doc.DocumentElement;
            IEnumerable<XmlElement> tops = root.Name == "GameObject" ? new[] { root } : root.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "GameObject");
            World.building = true;
            try { return tops.Select(e => Make(e, asset)).ToList(); }
            finally { World.building = false; }
        }

        static GameObject Make(XmlElement e, bool asset)
        {
            GameObject go = new GameObject(e.GetAttribute("name"), asset);
            if (e.HasAttribute("active")) go.activeFlag = bool.Parse(e.GetAttribute("active"));
            if (e.HasAttribute("tag")) go.tag = e.GetAttribute("tag");
            foreach (XmlElement child in e.ChildNodes.OfType<XmlElement>())
            {
                if (child.Name == "GameObject")
                {
                    GameObject cg = Make(child, asset);
                    cg.transform.parentT = go.transform;
                    go.transform.children.Add(cg.transform);
                    continue;
                }
                Component c = go.AddComponent(FindType(child.Name));
                foreach (XmlAttribute a in child.Attributes) Set(c, a.Name, a.Value);
            }
            if (e.HasAttribute("position")) go.transform.localPosition = (Vector3)Convert(e.GetAttribute("position"), typeof(Vector3));
            if (e.HasAttribute("rotation")) go.transform.localRotation = Quaternion.Euler((Vector3)Convert(e.GetAttribute("rotation"), typeof(Vector3)));
            if (e.HasAttribute("scale")) go.transform.localScale = (Vector3)Convert(e.GetAttribute("scale"), typeof(Vector3));
            return go;
        }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type hit)) return hit;
            Type found = World.ScriptAssemblies().Concat(new[] { typeof(Layout).Assembly })
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            if (found == null) throw new InvalidOperationException("layout: no component class named " + name);
            types[name] = found;
            return found;
        }

        static void Set(object target, string member, string value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(member, flags);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
                PropertyInfo p = t.GetProperty(member, flags);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType)); return; }
            }
            throw new InvalidOperationException("layout: " + target.GetType().Name + " has no member " + member);
        }

        static object Convert(string s, Type type)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            float[] n = type == typeof(string) ? null : s.Split(',').Select(x => float.TryParse(x, NumberStyles.Float, inv, out float v) ? v : 0f).ToArray();
            if (type == typeof(string)) return s;
            if (type == typeof(int)) return int.Parse(s, inv);
            if (type == typeof(float)) return float.Parse(s, inv);
            if (type == typeof(double)) return double.Parse(s, inv);
            if (type == typeof(bool)) return bool.Parse(s);
            if (type.IsEnum) return Enum.Parse(type, s);
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset = Resources.Load(s, type);
                if (asset == null) throw new InvalidOperationException("layout: no " + type.Name + " at Resources/" + s);
                return asset;
            }
            throw new InvalidOperationException("layout: cannot read a " + type.Name);
        }
    }
}
