// Stand-in for the engine's player loop, as the host (examples/Play and the tests) drives it: scenes
// the host registers and lays out, the frame loop (Awake, OnEnable, Start, FixedUpdate with 2D
// physics, Update, coroutines, Invoke, LateUpdate, end-of-frame Destroy and scene loads), the input
// the host sets each frame, layer names and Resources entries. Not part of the engine's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Seconds of unscaled time each frame lasts.</summary>
        public static float frameTime = 0.02f;
        /// <summary>Everything logged (Debug.Log, errors, script exceptions), in order.</summary>
        public static readonly List<string> log = new List<string>();
        public static readonly List<string> errors = new List<string>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested;
        public static bool echoLog = true;

        internal static bool building;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldThisFrame = new HashSet<KeyCode>();
        internal static Vector3 mouse;
        internal static readonly List<Func<bool>> tickers = new List<Func<bool>>();

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(string name, Action layout)> scenes = new List<(string, Action)>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<(Object obj, double time)> doomed = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly string[] layers = new string[32];
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static int activeScene = -1;
        private static int pendingScene = -1;
        internal static double time, unscaledTime, fixedTime;
        internal static int frame;
        internal static bool inFixedStep;

        private class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        /// <summary>Forgets every scene, object (destroyed, so references kept to it test null) and setting, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear(); scenes.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); tickers.Clear();
            resources.Clear(); log.Clear(); errors.Clear(); held.Clear(); heldLastFrame.Clear(); heldThisFrame.Clear();
            Array.Clear(layers, 0, layers.Length);
            layers[0] = "Default"; layers[1] = "TransparentFX"; layers[2] = "Ignore Raycast"; layers[4] = "Water"; layers[5] = "UI";
            activeScene = -1; pendingScene = -1; time = unscaledTime = fixedTime = 0; frame = 0;
            Time.timeScale = 1f;
            quitRequested = false;
            mouse = Vector3.zero;
            // Every reset seeds Random with 1, so each run draws the same values. Unity does not
            // start from a fixed seed.
            Random.InitState(1);
            Physics2D.Reset();
        }

        static Host() { Reset(); }

        /// <summary>Registers a scene by name; its build index is the order of registration.</summary>
        public static void AddScene(string name, Action layout) { scenes.Add((name, layout)); }

        /// <summary>Loads a registered scene now (the start of a run).</summary>
        public static void Load(string name) { LoadNow(SceneIndex(name)); }

        public static void SetLayer(int index, string name) { layers[index] = name; }

        public static void AddResource(string path, Object asset) { resources[path] = asset; }

        /// <summary>Takes an object out of the scene: it becomes an asset that Instantiate copies.</summary>
        public static T Prefab<T>(T asset) where T : Object
        {
            GameObject go = asset as GameObject ?? (asset as Component).gameObject;
            foreach (GameObject o in Subtree(go)) { objects.Remove(o); o.prefab = true; }
            return asset;
        }

        public static void Hold(KeyCode key) { held.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); }

        /// <summary>Presses the key for one frame.</summary>
        public static void Tap(KeyCode key)
        {
            Hold(key);
            Frame();
            Release(key);
        }

        public static Vector3 mousePosition { get { return mouse; } set { mouse = value; } }

        /// <summary>Moves the pointer onto (enter) or off the object: its enabled pointer handlers run.</summary>
        public static void Point(GameObject target, bool enter)
        {
            foreach (Component c in target.components.ToArray())
                if (c is Behaviour b && !b.enabled) continue;
                else if (enter && c is EventSystems.IPointerEnterHandler over) over.OnPointerEnter(new EventSystems.PointerEventData(null));
                else if (!enter && c is EventSystems.IPointerExitHandler off) off.OnPointerExit(new EventSystems.PointerEventData(null));
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Seconds(float seconds)
        {
            Frames(Mathf.RoundToInt(seconds / frameTime));
        }

        public static void Frame()
        {
            frame++;
            heldLastFrame = heldThisFrame;
            heldThisFrame = new HashSet<KeyCode>(held);
            unscaledTime += frameTime;
            double delta = frameTime * Time.timeScale;
            time += delta;
            RunStarts();
            // Fixed steps catch up to scaled time with no limit on how many run in one frame,
            // whereas Unity caps the catch-up with Time.maximumDeltaTime.
            while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                inFixedStep = true;
                foreach (MonoBehaviour mb in Scripts()) Call(mb, "FixedUpdate", null);
                Physics2D.Step(Time.fixedDeltaTime);
                inFixedStep = false;
                RunStarts();
            }
            foreach (MonoBehaviour mb in Scripts()) Call(mb, "Update", null);
            ResumeCoroutines();
            RunInvokes();
            foreach (Func<bool> ticker in tickers.ToArray())
                if (!ticker()) tickers.Remove(ticker);
            foreach (MonoBehaviour mb in Scripts()) Call(mb, "LateUpdate", null);
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (!(c is Behaviour b) || b.enabled) c.EngineLateUpdate(frameTime);
            DestroyDue();
            if (pendingScene >= 0)
            {
                int next = pendingScene;
                pendingScene = -1;
                LoadNow(next);
            }
        }

        internal static IEnumerable<GameObject> Objects() { return objects.ToArray(); }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static int SceneIndex(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) throw new ArgumentException("Scene '" + name + "' is not registered with the host");
            return index;
        }

        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : ""; }

        internal static void RequestScene(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not registered");
                return;
            }
            pendingScene = index;
        }

        private static void LoadNow(int index)
        {
            // Scripts on objects that leave the scene get OnDisable and are then destroyed without
            // an OnDestroy call. Unity also sends OnDestroy to scripts when their scene unloads.
            GameObject[] leaving = objects.Where(o => !Root(o).keptOnLoad).ToArray();
            foreach (GameObject go in leaving)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabled && mb.awoken) Call(mb, "OnDisable", null);
            foreach (GameObject go in leaving) Kill(go);
            activeScene = index;
            int first = objects.Count;
            building = true;
            try { scenes[index].layout(); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Activated(go);
            Physics2D.Reset();
        }

        private static GameObject Root(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return go;
        }

        private static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> all = new List<GameObject> { go };
            foreach (Transform child in go.transform.children) all.AddRange(Subtree(child.gameObject));
            return all;
        }

        private static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabled && mb.started && !mb.destroyed && go.activeInHierarchy)
                            yield return mb;
        }

        private static void RunStarts()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb.enabled && !mb.destroyed && go.activeInHierarchy)
                    {
                        mb.started = true;
                        Call(mb, "Start", null);
                    }
        }

        /// <summary>The object became active in the hierarchy: Awake once, then OnEnable, for it and its active children.</summary>
        internal static void Activated(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            go.awoken = true;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake", null);
                    }
                    if (mb.enabled && !mb.destroyed && go.activeInHierarchy) Call(mb, "OnEnable", null);
                }
                else if (!c.engineAwoken)
                {
                    c.engineAwoken = true;
                    c.EngineAwake();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activated(child.gameObject);
        }

        /// <summary>The object went inactive: OnDisable, and its coroutines stop.</summary>
        internal static void Deactivated(GameObject go)
        {
            if (building) return;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivated(child.gameObject);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled) Call(mb, "OnDisable", null);
                    StopCoroutines(mb);
                }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a script's message method by name; an exception is logged and the frame goes on.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object argument)
        {
            MethodInfo method = FindMethod(mb.GetType(), name);
            if (method == null) return false;
            try
            {
                object result = method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { argument } : null);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in routines.ToArray())
                if (c.owner == owner) Finish(c);
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            routines.Remove(c);
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        private static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { Finish(c); return; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (current is Coroutine other && other.done) continue;
                c.waiting = current;
                c.since = frame;
                if (current is WaitForSeconds wait) c.due = time + wait.seconds;
                return;
            }
        }

        private static void ResumeCoroutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done || c.since >= frame) continue;
                bool ready = c.waiting switch
                {
                    WaitForSeconds _ => time >= c.due - 1e-6,
                    WaitUntil until => until.predicate(),
                    Coroutine other => other.done,
                    _ => true
                };
                if (ready) Step(c);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                if (time < inv.due - 1e-6 || !inv.owner.gameObject.activeInHierarchy) continue;
                if (inv.repeat > 0) inv.due += inv.repeat;
                else invokes.Remove(inv);
                Call(inv.owner, inv.method, null);
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            doomed.Add((obj, time + delay));
        }

        private static void DestroyDue()
        {
            foreach (var entry in doomed.ToArray())
            {
                if (entry.time > time + 1e-6) continue;
                doomed.Remove(entry);
                if (entry.obj.destroyed) continue;
                if (entry.obj is GameObject go)
                {
                    if (go.activeInHierarchy) Deactivated(go);
                    go.transform.SetParent(null, true);
                    Kill(go);
                }
                else if (entry.obj is Component c)
                {
                    // A destroyed script gets OnDisable but no OnDestroy here, unlike Unity, which
                    // calls OnDestroy after OnDisable.
                    if (c is MonoBehaviour mb && mb.enabled && mb.awoken && c.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
                    if (c is MonoBehaviour m) StopCoroutines(m);
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
                else entry.obj.destroyed = true;
            }
        }

        /// <summary>
        /// Each object in the subtree and each of its components is marked destroyed and dropped,
        /// with no OnDestroy message sent to any script.
        /// </summary>
        private static void Kill(GameObject go)
        {
            foreach (GameObject o in Subtree(go))
            {
                foreach (Component c in o.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) StopCoroutines(mb);
                }
                o.destroyed = true;
                objects.Remove(o);
            }
        }

        internal static void Log(string line, bool error)
        {
            log.Add(line);
            if (error) errors.Add(line);
            if (echoLog) (error ? Console.Error : Console.Out).WriteLine(line);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal int since;
        internal double due;
        internal bool done;
    }

    /// <summary>Waits the given seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}
