// Stand-in for the game engine (UnityEngine): the runtime that plays the scripts (scene loading,
// messages, the frame, coroutines, destruction), and the small entry that the start uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Where the engine's log, Debug and the plugin write.
        public static TextWriter Out = Console.Out;
        public static bool QuitRequested { get; internal set; }
        static int FrameCount;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Action> posted = new List<Action>();
        static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static float fixedTime;

        // Builds a scene whole, then wakes every active object of it.
        public static void Load(Action build)
        {
            loading = true;
            build();
            loading = false;
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy) Wake(g);
        }

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        // Input for the next frame: a touch begins there, and ends on the frame after.
        public static void Touch(Vector2 screenPoint) { Input.pendingTouch = screenPoint; }
        public static void Key(KeyCode key) { Input.pendingKey = key; }

        // Runs an action at the start of the next frame (the plugin's events come this way).
        internal static void Post(Action action) { posted.Add(action); }

        public static void Frame()
        {
            Input.NextFrame();
            Action[] actions = posted.ToArray();
            posted.Clear();
            foreach (Action a in actions) Guard(a);

            // Each frame here lasts a fixed 1/60 second times timeScale, whereas Unity measures
            // the real time elapsed between frames.
            float dt = 1f / 60f * Time.timeScale;
            fixedTime += dt;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Running())
                    if (b.started && Live(b)) Send(b, "FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }

            Time.deltaTime = dt;
            Time.time += dt;
            MonoBehaviour[] running = Running();
            foreach (MonoBehaviour b in running)
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in running)
                if (b.started && Live(b)) Send(b, "Update");

            ResumeCoroutines();
            foreach (GameObject g in objects.ToArray())
            {
                Animation a = g.GetComponent<Animation>();
                if (a != null && a.enabled && g.activeInHierarchy) a.Advance(dt);
            }

            // Destroying here sends no OnDisable or OnDestroy message, unlike Unity, which calls
            // them on the destroyed behaviours.
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            FrameCount++;
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }

        static MonoBehaviour[] Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                    if (c is MonoBehaviour b && b.enabled && !b.destroyed) list.Add(b);
            }
            return list.ToArray();
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static Component AddComponent(GameObject g, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            g.Attach(c);
            Physics2D.Register(c);
            if (!loading && g.activeInHierarchy && c is MonoBehaviour b) WakeOne(b);
            return c;
        }

        // Awake (once) and OnEnable for each behaviour of an object and its children that are active.
        internal static void Wake(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b) WakeOne(b);
            foreach (Transform child in g.transform.children.ToArray())
                if (child.go.activeSelf) Wake(child.go);
        }

        static void WakeOne(MonoBehaviour b)
        {
            if (b.destroyed || !b.go.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool wasActive)
        {
            // Deactivation sends nothing in this stub; Unity calls OnDisable on the behaviours of
            // an object that goes inactive.
            if (!wasActive && g.activeInHierarchy) Wake(g);
        }

        // Finds a message as the engine does: by name, any visibility, the most derived declaration.
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static object Send(Component target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 1 ? new object[] { arg } : null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        // Sends a message to every behaviour of an object.
        internal static void SendMessage(GameObject g, string name, object arg = null)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Send(b, name, arg);
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        internal static void Report(Exception e)
        {
            Out.WriteLine(e.GetType().Name + ": " + e.Message);
            Out.WriteLine(e.StackTrace);
        }

        internal static void Destroy(Object o)
        {
            if (!ReferenceEquals(o, null) && !pendingDestroy.Contains(o)) pendingDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.go);
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    Physics2D.Unregister(c);
                }
                if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.go.components.Remove(c);
                Physics2D.Unregister(c);
            }
        }

        // Coroutines

        class CoroutineState
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string name;
            public int resumeFrame;
            public float resumeTime;
            public bool done;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName)
        {
            MethodInfo m = Find(owner.GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            try
            {
                return StartCoroutine(owner, (IEnumerator)m.Invoke(owner, null), methodName);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            CoroutineState c = new CoroutineState { owner = owner, routine = routine, name = name };
            Step(c);
            if (!c.done) coroutines.Add(c);
            // The returned Coroutine has no link to its routine: yielding it waits one frame here,
            // while Unity waits until that routine finishes.
            return new Coroutine();
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (CoroutineState c in coroutines)
                if (c.owner == owner && c.name == name) c.done = true;
        }

        static void Step(CoroutineState c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
                return;
            }
            c.resumeFrame = FrameCount + 1;
            // Only WaitForSeconds delays a routine here. Any other yielded value resumes it on the
            // next frame, including the Unity yield types that wait for other points.
            c.resumeTime = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static void ResumeCoroutines()
        {
            foreach (CoroutineState c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy)
                    c.done = true;
                else if (FrameCount >= c.resumeFrame && Time.time >= c.resumeTime - 1e-5f)
                    Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        /// <summary>
        /// No smoothing is done in this stub, unlike Unity, which averages recent frame times.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// Here the value is fixed at 0.02 and cannot be set, unlike Unity, where it is a settable
        /// property with a default of 0.02.
        /// </summary>
        internal static float fixedDeltaTime { get { return 0.02f; } }
        internal static float time { get; set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        /// <summary>
        /// The stub stores this value but never reads it, so frame pacing ignores it; Unity uses it
        /// to limit the frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; }

        // The folder named by PERSISTENT_DATA_PATH, else one under the user's home.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".flapgame");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The stub only writes the URL to Out, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL: " + url); }

        public static void Quit()
        {
            Engine.Out.WriteLine("Application.Quit");
            // The stub only sets a flag for the caller to check; Unity shuts the player down.
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
        public static void LogWarning(object message) { Engine.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Engine.Out.WriteLine("Error: " + message); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This gives the machine name, unlike Unity, which gives an identifier derived from the
        /// device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }
}
