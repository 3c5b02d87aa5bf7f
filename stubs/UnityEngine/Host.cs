// Stand-in for the Unity engine (not Unity's code): the player loop. The program that hosts the game
// registers its scenes, steps frames, gives input and pauses; this class does the engine's part:
// messages by name, coroutines, Instantiate, Destroy at the end of the frame and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<string> logged = new HashSet<string>();
        static bool building;
        static int frame;
        internal static string activeScene = "", pendingScene;

        // Set by Application.Quit: the host ends its loop.
        public static bool QuitRequested { get; internal set; }

        public static IEnumerable<GameObject> Roots => objects.FindAll(o => o.transform.parent == null);

        // A fresh start of the engine: no objects or scenes, time 0, PlayerPrefs read again from
        // Application.persistentDataPath.
        public static void Reset()
        {
            objects.Clear(); doomed.Clear(); coroutines.Clear(); scenes.Clear(); logged.Clear();
            frame = 0; activeScene = ""; pendingScene = null; QuitRequested = false;
            Time.deltaTime = Time.realtimeSinceStartup = 0;
            Input.Clear();
            Screen.SetResolution(1080, 2400, true, 60);
            PlayerPrefs.Reload();
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static void Press(Vector3 at) { Input.mousePosition = at; Input.down = true; }
        public static void Move(Vector3 at) => Input.mousePosition = at;
        public static void Release(Vector3 at) { Input.mousePosition = at; Input.up = true; }
        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        public static void Pause(bool paused)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) Call(c, "OnApplicationPause", paused);
        }

        // One frame: Start where due, Update, coroutines, then destroys and the scene load.
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            // In this stub Time.realtimeSinceStartup is the sum of the stepped deltaTime values,
            // not wall-clock time as in Unity, and WaitForSeconds is measured on it.
            Time.realtimeSinceStartup += deltaTime;
            var live = objects.ToArray();
            foreach (var go in live)
                foreach (var c in go.components.ToArray())
                    if (Runs(c) && !c.started)
                    {
                        c.started = true;
                        if (Call(c, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
                    }
            foreach (var go in live)
                foreach (var c in go.components.ToArray())
                    if (Runs(c) && c.started) Call(c, "Update");
            foreach (var co in coroutines.ToArray())
                if (co.owner.gameObject.destroyed) co.done = true;
                else if (frame >= co.frame && Time.realtimeSinceStartup >= co.time && (co.waitFor == null || co.waitFor.done)) Advance(co);
            coroutines.RemoveAll(co => co.done);
            EndOfFrame();
            Input.Clear();
        }

        static bool Runs(Component c) => c.awake && c is Behaviour b && b.enabled && !c.go.destroyed && c.go.activeInHierarchy;

        static void EndOfFrame()
        {
            foreach (var go in doomed.ToArray()) Kill(go);
            doomed.Clear();
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (var go in Roots) if (!go.kept) Kill(go);
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            activeScene = name;
            foreach (var go in objects.ToArray()) Awaken(go);
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent to the removed components, unlike Unity, which calls
        /// OnDestroy on scripts of objects that had been active.
        /// </summary>
        static void Kill(GameObject go)
        {
            go.destroyed = true;
            go.transform.Link(null);
            objects.Remove(go);
            foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
        }

        // Awake, once, for every component of an active object and its active children.
        internal static void Awaken(GameObject go)
        {
            if (building || go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (!c.awake)
                {
                    c.awake = true;
                    Call(c, "Awake");
                }
            foreach (var child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        // Calls a message by name, private ones too; an exception is logged and play goes on.
        internal static object Call(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Array.ConvertAll(args, a => a.GetType()), null);
                methods[key] = m;
            }
            try { return m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Log(e.InnerException); }
            return null;
        }

        static void Log(Exception e)
        {
            string at = Array.Find(e.StackTrace?.Split('\n') ?? new string[0], l => !l.Trim().StartsWith("at UnityEngine."));
            string text = e.GetType().Name + ": " + e.Message + " " + at?.Trim();
            // Each distinct exception text is printed once until Reset, while Unity logs every
            // occurrence.
            if (logged.Add(text)) Console.WriteLine(text);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try { co.done = !co.routine.MoveNext(); }
            catch (Exception e) { Log(e); co.done = true; }
            if (co.done) return;
            var wait = co.routine.Current;
            co.frame = frame + 1;
            co.time = wait is WaitForSeconds s ? Time.realtimeSinceStartup + s.seconds : 0;
            co.waitFor = wait as Coroutine;
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = Copy(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            root.name = source.name + "(Clone)";
            root.transform.Link(parent);
            if (position.HasValue) root.transform.position = position.Value;
            Awaken(root);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in source.transform.children) Copy(child.gameObject, map).transform.Link(go.transform);
            return go;
        }

        // Public and [SerializeField] fields are copied, as Unity serializes them; references into
        // the original point at the matching objects of the copy.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (!(value is Array array)) return value;
            var result = (Array)array.Clone();
            for (int i = 0; i < result.Length; i++) result.SetValue(Remap(result.GetValue(i), map), i);
            return result;
        }
    }
}
