// Stand-in for the Unity engine's player loop (not Unity itself): it keeps the scene's objects,
// runs Awake/Start/Update, Invoke and coroutines frame by frame, loads scenes through the host
// and carries the host's input; a script's exception is logged and the frame goes on. The host
// (example/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static double FrameTime = 1.0 / 30;
        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Runs once a frame after the scripts, with the scaled delta (tweens use it).</summary>
        public static event Action<float> FrameHooks;
        public static bool QuitRequested;
        public static int FrameCount;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Scheduled> invokes = new List<Scheduled>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static List<Component> deferredAwake;
        internal static string pendingScene;

        // Input of the current frame, fed by the host.
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly Queue<Action> inputQueue = new Queue<Action>();

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>Writes a line that a stand-in service shows on the console.</summary>
        public static void Say(string tag, string text) { Console.Out.WriteLine("[" + tag + "] " + text); }

        /// <summary>Clears every object and pending call (tests start from here).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) go.MarkDestroyed();
            objects.Clear(); invokes.Clear(); routines.Clear(); touches.Clear(); keysHeld.Clear(); keysUp.Clear();
            inputQueue.Clear(); pendingScene = null; deferredAwake = null; QuitRequested = false;
            Application.loadedLevelName = null; Time.Reset(); FrameHooks = null;
            TouchScreenKeyboard.current = null; Camera.main_ = null;
        }

        /// <summary>Builds a scene: Awake waits until all its objects and fields are set.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in objects.ToArray())
                if (!go.Root.keep) Object.Destroy(go);
            objects.RemoveAll(g => g.destroyed);
            routines.RemoveAll(r => r.owner == null);
            Application.loadedLevelName = name;
            Time.LevelLoaded();
            deferredAwake = new List<Component>();
            try { if (SceneBuilder != null) SceneBuilder(name); }
            finally
            {
                var list = deferredAwake; deferredAwake = null;
                foreach (var c in list) if (c != null) c.gameObject.TryAwake();
            }
            // The new scene's scripts start before the next frame's Update.
            foreach (var mb in Behaviours()) if (!mb.started) { mb.started = true; mb.Call("Start"); }
        }

        /// <summary>Queues input for the coming frames: each action runs at the start of one frame.</summary>
        public static void QueueInput(Action a) { inputQueue.Enqueue(a); }
        public static void Tap(Vector2 screen) { QueueInput(() => AddTouch(screen, TouchPhase.Began)); QueueInput(() => AddTouch(screen, TouchPhase.Ended)); }
        public static void PressKey(KeyCode key) { QueueInput(() => keysHeld.Add(key)); QueueInput(() => keysUp.Add(key)); }
        static void AddTouch(Vector2 p, TouchPhase ph) { touches.Add(new Touch { position = p, phase = ph }); }
        public static bool InputPending { get { return inputQueue.Count > 0; } }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame()
        {
            touches.Clear(); keysHeld.Clear(); keysUp.Clear(); Input.inputString = string.Empty;
            if (inputQueue.Count > 0) inputQueue.Dequeue()();
            FrameCount++;
            Time.Advance(FrameTime);
            foreach (var mb in Behaviours()) if (!mb.started) { mb.started = true; mb.Call("Start"); }
            foreach (var mb in Behaviours()) if (mb.started) mb.Call("Update");
            foreach (var s in invokes.ToArray())
            {
                if (!invokes.Contains(s) || s.time > Time.time) continue;
                if (s.owner == null) { invokes.Remove(s); continue; }
                if (s.repeat > 0) s.time += s.repeat; else invokes.Remove(s);
                s.owner.Call(s.method);
            }
            foreach (var r in routines.ToArray()) r.Step();
            routines.RemoveAll(r => r.done);
            if (FrameHooks != null) FrameHooks(Time.deltaTime);
            objects.RemoveAll(g => g.destroyed);
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabled && mb.awoken) list.Add(mb);
            return list;
        }

        /// <summary>Finds an instance method by name on the type or its base types, any access.</summary>
        public static MethodInfo FindMethod(Type t, string name, int argc)
        {
            for (; t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && (argc < 0 || x.GetParameters().Length == argc));
                if (m != null) return m;
            }
            return null;
        }

        internal class Scheduled { public MonoBehaviour owner; public string method; public float time, repeat; }

        internal class Routine
        {
            public MonoBehaviour owner; public string name; public bool done;
            readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            object wait; int frame = -1;
            public Routine(MonoBehaviour o, IEnumerator e, string n) { owner = o; stack.Push(e); name = n; }
            bool Waiting()
            {
                if (wait is WaitForSeconds w) return Time.time < w.until;
                if (wait is WWW www) return !www.isDone;
                if (wait is Coroutine c) return !c.routine.done;
                return false;
            }
            public void Step()
            {
                if (done || frame == FrameCount) return;
                frame = FrameCount;
                if (owner == null || !owner.gameObject.activeInHierarchy) { done = true; return; }
                if (Waiting()) return;
                wait = null;
                while (stack.Count > 0)
                {
                    var e = stack.Peek();
                    bool more;
                    try { more = e.MoveNext(); }
                    catch (Exception x) { Debug.LogException(x); break; } // a coroutine that throws ends
                    if (!more) { stack.Pop(); continue; }
                    var y = e.Current;
                    if (y is IEnumerator inner) { stack.Push(inner); continue; }
                    if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
                    wait = y;
                    return;
                }
                done = true;
            }
        }
    }

    public sealed class Coroutine { internal Engine.Routine routine; }
    public sealed class WaitForSeconds
    {
        internal float seconds, until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
