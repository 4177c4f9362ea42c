// Stand-in for the Unity engine (not Unity's code): the world the host drives one frame at a time,
// with messages, coroutines, destruction, copying and scene loading as the game's scripts expect
// them, plus Time, Input, Debug, Application and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: scenes, frames, input and what was logged and heard.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName { get; private set; }
        public static float StepSeconds = 0.02f;
        public static Action<string> Log = Console.WriteLine;
        public static readonly List<string> Sounds = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static string DataPath = ".";

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        internal static string pendingLoad;
        internal static bool makingAsset, suspended;
        internal static int frame;
        internal static double time, gameTime;
        internal static readonly HashSet<string> wanted = new HashSet<string>();
        static Vector3? pointer;
        static Collider2D hovered, pressedOn;

        /// <summary>Clears the world and sets the data folder, as a fresh start of the program.</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in objects.ToArray()) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); destroyQueue.Clear(); routines.Clear(); asyncOps.Clear(); Sounds.Clear(); wanted.Clear();
            Input.held.Clear(); Input.before.Clear(); Physics2D.contacts.Clear(); PlayerPrefs.values = null;
            pendingLoad = null; SceneName = null; QuitRequested = false; frame = 0; time = gameTime = 0; Time.deltaTime = 0; Time.timeScale = 1;
            pointer = null; hovered = pressedOn = null; DataPath = dataPath;
        }

        /// <summary>Makes a prefab: an object kept out of the scene, to be copied with Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            makingAsset = true;
            try { return new GameObject(name); } finally { makingAsset = false; }
        }

        public static void LoadScene(string name) { pendingLoad = name; FinishFrame(); }

        public static void Hold(string buttonOrKey, bool down) { if (down) wanted.Add(buttonOrKey); else wanted.Remove(buttonOrKey); }

        /// <summary>Puts the pointer at a world point (null takes it off the screen).</summary>
        public static void Point(Vector3? world)
        {
            pointer = world;
            if (world.HasValue && Camera.main != null) Input.mousePosition = Camera.main.WorldToScreenPoint(world.Value);
        }

        public static void Run(float seconds) { for (double end = time + seconds - 1e-6; time < end;) Step(); }

        public static void Step()
        {
            frame++;
            time += StepSeconds;
            Time.deltaTime = StepSeconds * Time.timeScale;
            gameTime += Time.deltaTime;
            Input.before = Input.held;
            Input.held = new HashSet<string>(wanted);
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            if (Time.deltaTime > 0) Physics2D.Step(Time.deltaTime);
            PointerEvents();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (Routine r in routines.ToArray()) r.Resume();
            foreach (Animation a in Components<Animation>()) a.Tick(Time.deltaTime);
            Renderer.RenderFrame();
            FinishFrame();
        }

        static void FinishFrame()
        {
            ProcessDestroys();
            AsyncOperation ready = asyncOps.FirstOrDefault(o => o.allowSceneActivation);
            string scene = pendingLoad ?? ready?.sceneName;
            if (scene == null) return;
            if (ready != null && pendingLoad == null) ready.isDone = true;
            pendingLoad = null;
            asyncOps.Clear();
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null && !go.keep) DestroyNow(go);
            SceneName = scene;
            Build(Scenes[scene]);
            ProcessDestroys();
        }

        /// <summary>Runs a builder with messages held back, then wakes what it made, as a scene load does.</summary>
        internal static void Build(Action builder)
        {
            int first = objects.Count;
            suspended = true;
            try { builder(); } finally { suspended = false; }
            foreach (GameObject go in objects.Skip(first).ToArray()) if (go.activeInHierarchy) Wake(go, true);
        }

        /// <summary>Every live object in the scene, active or not, prefabs aside.</summary>
        public static IEnumerable<GameObject> Live() => objects.ToArray();

        static List<MonoBehaviour> Behaviours() => Components<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy).ToList();

        internal static List<T> Components<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in objects) foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            return list;
        }

        internal static void Register(GameObject go) { if (!go.asset) objects.Add(go); }

        internal static Component AddComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            if (c is Transform t)
            {
                Transform old = go.tr;
                t.localPosition = old.localPosition; t.localRotation = old.localRotation; t.localScale = old.localScale;
                t.parentTransform = old.parentTransform;
                t.children.AddRange(old.children);
                foreach (Transform k in t.children) k.parentTransform = t;
                if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = t;
                go.components[0] = t;
                go.tr = t;
                old.destroyed = true;
                return t;
            }
            go.components.Add(c);
            if (c is MonoBehaviour b && go.activeInHierarchy && !suspended)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.enabled && !b.destroyed) Call(b, "OnEnable");
            }
            return c;
        }

        /// <summary>Awake once, then OnEnable; a scene load or a copy wakes only behaviours that never woke.</summary>
        static void Wake(GameObject go, bool onlyNew = false)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.destroyed || !go.activeInHierarchy || (onlyNew && b.awoken)) continue;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (b.enabled && go.activeInHierarchy && !b.destroyed) Call(b, "OnEnable");
            }
        }

        static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                if (b.enabled && b.awoken) Call(b, "OnDisable");
            routines.RemoveAll(r => r.owner.gameObject == go);
        }

        static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++) foreach (Transform k in list[i].transform.children) list.Add(k.gameObject);
            return list;
        }

        // While changes cascade (an OnEnable activating more), the active state each object's behaviours were last told of.
        static readonly Dictionary<GameObject, bool> told = new Dictionary<GameObject, bool>(ReferenceEqualityComparer.Instance);
        static int cascading;

        /// <summary>Applies a change to the hierarchy, then wakes or sleeps, once, every object whose active state it changed.</summary>
        static void ChangeActivity(GameObject root, Action change)
        {
            if (suspended) { change(); return; }
            List<GameObject> sub = Subtree(root);
            foreach (GameObject g in sub) told.TryAdd(g, g.activeInHierarchy);
            change();
            cascading++;
            try
            {
                foreach (GameObject g in sub)
                {
                    bool after = g.activeInHierarchy;
                    if (after == told[g]) continue;
                    told[g] = after;
                    if (after) Wake(g); else Sleep(g);
                }
            }
            finally { if (--cascading == 0) told.Clear(); }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.selfActive != value) ChangeActivity(go, () => go.selfActive = value);
        }

        internal static void Reparent(Transform t, Transform newParent)
        {
            ChangeActivity(t.gameObject, () =>
            {
                Vector3 world = t.position;
                t.parentTransform?.children.Remove(t);
                t.parentTransform = newParent;
                newParent?.children.Add(t);
                t.position = world;
                // Parenting a scene object under a prefab moves it and its children out of the
                // scene here, where Unity refuses to set a parent that resides in a prefab asset
                // and logs an error.
                if (newParent != null && newParent.gameObject.asset && !t.gameObject.asset)
                    foreach (GameObject g in Subtree(t.gameObject)) { g.asset = true; objects.Remove(g); }
            });
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour m) || !b.gameObject.activeInHierarchy || suspended || !m.awoken) return;
            Call(m, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void Destroy(Object o)
        {
            if (o && !destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                {
                    if (!o) continue;
                    if (o is GameObject go) DestroyNow(go);
                    else if (o is Component c)
                    {
                        if (c is MonoBehaviour b && b.gameObject.activeInHierarchy && b.enabled && b.awoken) Call(b, "OnDisable");
                        if (c is MonoBehaviour d && d.awoken) Call(d, "OnDestroy");
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                        routines.RemoveAll(r => r.owner == c);
                    }
                }
            }
        }

        static void DestroyNow(GameObject root)
        {
            List<GameObject> sub = Subtree(root);
            foreach (GameObject g in sub) if (g.activeInHierarchy) Sleep(g);
            foreach (GameObject g in sub)
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) if (b.awoken) Call(b, "OnDestroy");
            root.transform.parentTransform?.children.Remove(root.transform);
            foreach (GameObject g in sub)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
                routines.RemoveAll(r => r.owner.gameObject == g);
            }
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return messageCache[(type, name)] = found;
        }

        /// <summary>Calls a message method by name, private ones too; an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = FindMessage(b.GetType(), name);
            if (m == null || b.destroyed) return;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator e) StartCoroutine(b, e);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e) => Log($"{e.GetType().Name}: {e.Message}\n{e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");

        internal static void Send(GameObject go, string name, object arg = null)
        {
            // Silent when no behaviour has the method, where Unity's SendMessage by default logs
            // an error for a message with no receiver.
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Call(b, name, arg);
        }

        // ---- coroutines ----

        class Routine
        {
            internal MonoBehaviour owner;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            double wakeTime;
            int wakeFrame;
            AsyncOperation waitOp;

            internal bool Advance()
            {
                while (stack.Count > 0)
                {
                    bool moved;
                    try { moved = stack.Peek().MoveNext(); }
                    catch (Exception e) { Report(e); return false; }
                    if (!moved) { stack.Pop(); continue; }
                    object current = stack.Peek().Current;
                    if (current is IEnumerator nested) { stack.Push(nested); continue; }
                    wakeTime = current is WaitForSeconds w ? gameTime + w.seconds - 1e-6 : 0;
                    waitOp = current as AsyncOperation;
                    wakeFrame = frame + 1;
                    return true;
                }
                return false;
            }

            internal void Resume()
            {
                if (!routines.Contains(this)) return;
                if (!owner || !owner.gameObject.activeInHierarchy) { routines.Remove(this); return; }
                if (frame < wakeFrame || gameTime < wakeTime || (waitOp != null && !waitOp.isDone)) return;
                if (!Advance()) routines.Remove(this);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            if (!owner.gameObject.activeInHierarchy) { Log($"Coroutine couldn't be started because {owner.name} is inactive"); return; }
            var r = new Routine { owner = owner };
            r.stack.Push(e);
            if (r.Advance()) routines.Add(r);
        }

        // ---- copying ----

        /// <summary>Copies a whole hierarchy: fields are copied and references inside the copy point into the copy.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<(Component from, Component to)>();
            bool building = suspended;
            suspended = true;
            GameObject root;
            try
            {
                root = CloneTree(source, null, map, made);
                root.name = source.name + "(Clone)";
                foreach (var (from, to) in made) CopyFields(from, to, map);
            }
            finally { suspended = building; }
            if (!building) foreach (GameObject go in Subtree(root)) if (go.activeInHierarchy) Wake(go, true);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> made)
        {
            var go = new GameObject(source.name) { tag = source.tag, selfActive = source.selfActive };
            map[source] = go;
            if (parent != null) { go.tr.parentTransform = parent; parent.children.Add(go.tr); }
            foreach (Component c in source.components)
            {
                if (c.destroyed) continue;
                Component copy = c is Transform && c.GetType() == typeof(Transform) ? go.tr : go.AddComponent(c.GetType());
                map[c] = copy;
                made.Add((c, copy));
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.tr, map, made);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                // Of the game's own classes only public fields are copied, so a private field
                // marked SerializeField keeps its initial value in the copy, where Unity's
                // Instantiate copies it.
                bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || engineType)) f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
                // Dictionaries are copied here with their keys kept as they are, where Unity's
                // serializer skips dictionary fields and the copy keeps its initial value.
                case IDictionary dict:
                    var newDict = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in dict) newDict[e.Key] = CopyValue(e.Value, map);
                    return newDict;
            }
            Type type = v.GetType();
            // Any other class without Serializable is shared by original and copy here, where
            // Unity does not serialize such a field, so its copy keeps its own initial value.
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false)) return v;
            object copy = Activator.CreateInstance(type, true);
            CopyFields(v, copy, map);
            return copy;
        }

        // ---- pointer ----

        static void PointerEvents()
        {
            Collider2D over = null;
            if (pointer.HasValue)
            {
                Vector3 p = pointer.Value;
                foreach (Collider2D c in Physics2D.ActiveColliders())
                {
                    Rect b = c.Box();
                    // Among overlapping colliders the one with the smallest box wins, where Unity
                    // picks the collider hit by a raycast from the camera.
                    if (p.x >= b.x && p.x <= b.x + b.width && p.y >= b.y && p.y <= b.y + b.height &&
                        (over == null || b.width * b.height < over.Box().width * over.Box().height)) over = c;
                }
            }
            // Only OnMouseEnter, OnMouseDown and OnMouseUp are sent here; Unity's OnMouseExit,
            // OnMouseOver, OnMouseDrag and OnMouseUpAsButton never come from this method.
            if (over != hovered && over != null) Send(over.gameObject, "OnMouseEnter");
            hovered = over;
            if (Input.GetKeyDown(KeyCode.Mouse0) && over != null) { pressedOn = over; Send(over.gameObject, "OnMouseDown"); }
            if (Input.GetKeyUp(KeyCode.Mouse0) && pressedOn != null) { Send(pressedOn.gameObject, "OnMouseUp"); pressedOn = null; }
        }

        internal static void Heard(AudioClip clip, float volume)
        {
            if (clip != null) Sounds.Add($"{clip.name} ({volume:0.00})");
        }
    }

    public static class Time
    {
        /// <summary>Game time: it runs at timeScale, so a time scale of 0 stops physics, waits and clips while Update goes on.</summary>
        public static float time => (float)Engine.gameTime;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { UpArrow, DownArrow, Mouse0 }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Any name counts as a button here, where Unity throws an ArgumentException for a button
        /// name not set up in its Input Manager.
        /// </summary>
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => held.Contains(name) && !before.Contains(name);
        public static bool GetButtonUp(string name) => !held.Contains(name) && before.Contains(name);
        public static bool GetKey(KeyCode key) => GetButton(key.ToString());
        /// <summary>
        /// Internal here, so the game's scripts cannot call it, where Unity's Input.GetKeyDown is
        /// public.
        /// </summary>
        internal static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool GetKeyUp(KeyCode key) => GetButtonUp(key.ToString());
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
        public static void LogWarning(object message) => Engine.Log("Warning: " + message);
        public static void LogError(object message) => Engine.Log("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// The host's data folder, the current folder by default, where Unity gives a
        /// per-application folder chosen by the platform.
        /// </summary>
        public static string persistentDataPath => Engine.DataPath;
        /// <summary>
        /// Only sets a flag for the host and frames keep running, where Unity closes the player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    /// <summary>Ints kept in a file in the data folder, so they last across runs.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;
        static string FilePath => Path.Combine(Engine.DataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, int>();
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
                }
            return values;
        }

        /// <summary>
        /// No overload with a default value here; a missing key gives 0, as Unity's one-argument
        /// GetInt does.
        /// </summary>
        public static int GetInt(string key) => Values().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Engine.DataPath);
            // Writes the whole file on every call, where Unity writes to disk only on
            // PlayerPrefs.Save or at quit.
            File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
