// Stand-in for the Unity engine: the player loop that Unity runs, driven here by the host program
// (example/ and the tests). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // Builds the named scene when SceneManager loads it; scenes are not files here.
        public static Action<string> sceneBuilder;
        public static string activeScene { get; private set; }
        public static int scenesLoaded { get; private set; }
        public static float time { get; private set; }
        public static bool quit { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> persistent = new HashSet<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneToLoad;
        internal static int frame;
        static bool building;

        public static void LoadScene(string name)
        {
            sceneToLoad = name;
            EndOfFrame();
        }

        public static void Press(KeyCode key) => keys.Add(key);

        // One frame: Start, Update, coroutines, then the end of the frame.
        public static void Frame(float seconds = 1f / 60f)
        {
            frame++;
            time += seconds;
            // Behaviours made by a Start get theirs in the same frame.
            var waiting = new List<MonoBehaviour>();
            while (toStart.Count > 0)
            {
                MonoBehaviour b = toStart[0];
                toStart.RemoveAt(0);
                if (b == null || b.started) continue;
                if (!b.gameObject.activeInHierarchy) { waiting.Add(b); continue; }
                b.started = true;
                Send(b, "Start");
            }
            toStart.AddRange(waiting);
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && b.started && b != null && go.activeInHierarchy) Send(b, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.lastStep == frame || c.waitingFor is WaitForEndOfFrame || !coroutines.Contains(c)) continue;
                if (c.waitingFor is CustomYieldInstruction wait && wait.keepWaiting) continue;
                c.Step();
            }
            DestroyPending();
            EndOfFrame();
            keys.Clear();
        }

        // Runs frames until the clock has gone on by the given time.
        public static void Run(float seconds)
        {
            float end = time + seconds;
            while (time < end && !quit) Frame();
        }

        static void EndOfFrame()
        {
            foreach (Coroutine c in coroutines.FindAll(c => c.waitingFor is WaitForEndOfFrame))
            {
                if (coroutines.Contains(c)) c.Step();
            }
            DestroyPending();
            while (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null && !persistent.Contains(go)) Destroy(go);
                }
                building = true;
                try { sceneBuilder(name); }
                finally { building = false; }
                activeScene = name;
                scenesLoaded++;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null) Activate(go);
                }
                DestroyPending();
            }
        }

        // Awake for each behaviour of an active object that has not had it yet.
        internal static void Activate(GameObject go)
        {
            // Unity also sends OnEnable when an object becomes active; this stub sends only Awake
            // and queues Start.
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    toStart.Add(b);
                    Send(b, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Activate(child.gameObject);
            }
        }

        static void Send(MonoBehaviour b, string message)
        {
            if (b == null) return;
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            // A Start or Update written as IEnumerator is invoked but its enumerator is dropped,
            // so its body never runs, while Unity runs an IEnumerator Start as a coroutine; an
            // exception from a message also leaves Frame here and skips the rest of the frame,
            // where Unity logs it and goes on with the next behaviour.
            try { method?.Invoke(b, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                Object[] pending = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object obj in pending) Destroy(obj);
            }
        }

        static void Destroy(Object obj)
        {
            if (obj == null) return;
            // Destroying sends no OnDestroy message here, unlike Unity, which calls it on each
            // destroyed behaviour.
            if (obj is GameObject go)
            {
                go.transform.Attach(null);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            persistent.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        // What the screen shows: each active text, with its object's name, in hierarchy order.
        public static List<string> Screen()
        {
            var lines = new List<string>();
            foreach (GameObject go in objects)
            {
                if (go.transform.parent == null) ScreenOf(go, lines);
            }
            return lines;
        }

        static void ScreenOf(GameObject go, List<string> lines)
        {
            if (!go.activeSelf) return;
            foreach (Component c in go.components)
            {
                if (c is TMPro.TextMeshProUGUI text && !string.IsNullOrEmpty(text.text)) lines.Add(go.name + ": " + text.text.Replace("\n", " "));
            }
            foreach (Transform child in go.transform.children) ScreenOf(child.gameObject, lines);
        }

        // Back to a program that has just started: no object, no asset loaded, the clock at 0.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            toDestroy.Clear();
            coroutines.Clear();
            toStart.Clear();
            keys.Clear();
            Resources.assets.Clear();
            sceneToLoad = null;
            activeScene = null;
            scenesLoaded = 0;
            time = 0;
            quit = false;
        }
    }
}
