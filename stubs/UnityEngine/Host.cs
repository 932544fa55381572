// Stand-in for the Unity player loop: the host (example/ or a test) registers scenes and prefabs,
// loads a scene, drives frames and delivers key presses; stand-in effects are printed here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Timer> invokes = new List<Timer>(), coroutines = new List<Timer>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static int building;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;

        /// <summary>Stand-in SDKs clear their own state here.</summary>
        public static event Action Resetting;

        public static void Print(string line) { Console.WriteLine(line); }

        /// <summary>The live objects that have no parent, in the order they were made.</summary>
        public static List<GameObject> Roots() { return live.Where(g => g.transform.parent is null).ToList(); }

        public static GameObject RegisterPrefab(string path, Action<GameObject> build)
        {
            return prefabs[path] = new GameObject(path, build);
        }

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        /// <summary>Runs the action at the start of the next frame (an SDK screen closing).</summary>
        public static void NextFrame(Action action) { nextFrame.Add(action); }

        public static void Press(KeyCode key) { Input.queued.Add(key); }

        /// <summary>Empties the scene, the timers and PlayerPrefs, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Roots()) DestroyNow(g);
            invokes.Clear(); coroutines.Clear(); destroys.Clear(); operations.Clear(); nextFrame.Clear();
            PlayerPrefs.DeleteAll();
            Input.queued.Clear(); Input.NextFrame(); Input.NextFrame();
            Time.timeScale = 1f;
            quit = false;
            Resetting?.Invoke();
        }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Input.NextFrame();
            List<Action> actions = nextFrame.ToList();
            nextFrame.Clear();
            actions.ForEach(a => a());
            List<Timer> dueInvokes = invokes.ToList(), steps = coroutines.ToList();
            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (Ready(mb)) Call(mb, "Update", null, false);
            foreach (AsyncOperation op in operations.ToList()) op.Step();
            foreach (Timer t in dueInvokes)
            {
                t.wait -= Time.deltaTime;
                if (t.wait > 0f) continue;
                invokes.Remove(t);
                if (!t.owner.destroyed) Call(t.owner, t.method, null, false);
            }
            foreach (Timer t in steps)
                if (t.owner.destroyed || (t.Due() && !t.Advance())) coroutines.Remove(t);
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (Ready(mb)) Call(mb, "LateUpdate", null, false);
            foreach (var d in destroys.ToList())
            {
                destroys.Remove(d);
                if (d.time - Time.deltaTime > 0f) destroys.Add((d.obj, d.time - Time.deltaTime));
                else if (d.obj is GameObject g) DestroyNow(g);
                else if (d.obj is Component c && !c.destroyed)
                {
                    // A component destroyed on its own gets no OnDestroy call here, unlike Unity,
                    // which calls OnDestroy on a destroyed MonoBehaviour.
                    c.destroyed = true;
                    c.go.components.Remove(c);
                    if (c is MonoBehaviour mb) behaviours.Remove(mb);
                }
            }
        }

        static bool Ready(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            while (true)
            {
                List<MonoBehaviour> pending = behaviours.Where(mb => mb.awoken && !mb.started && mb.enabled
                    && !mb.destroyed && mb.gameObject.activeInHierarchy).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    mb.started = true;
                    Call(mb, "Start", null, false);
                }
            }
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake", null, false);
        }

        /// <summary>Awake for every behaviour that is live and active and has not woken yet.</summary>
        internal static void WakePending()
        {
            if (building > 0) return;
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Awaken(mb);
        }

        internal static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            g.destroyed = true;
            foreach (Component c in g.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null, false);
            }
            behaviours.RemoveAll(mb => mb.go == g);
            live.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
        }

        internal static void LoadScene(int index)
        {
            foreach (GameObject g in live.Where(g => g.transform.parent is null && !g.persistent).ToList())
                DestroyNow(g);
            Print("[scene] " + index);
            building++;
            try { scenes[index](); }
            finally { building--; }
            WakePending();
        }

        /// <summary>The named method on mb (any visibility; with the one argument or none).</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            MethodInfo m = Method(mb.GetType(), name, withArg ? arg : null);
            if (m == null) return false;
            m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
            return true;
        }

        internal static MethodInfo Method(Type type, string name, object arg)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                        | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(type, name)] = found = list.ToArray();
            }
            return found.FirstOrDefault(m => arg != null && m.GetParameters().Length == 1
                    && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
                ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
        }

        /// <summary>A pending Invoke or a running coroutine.</summary>
        internal sealed class Timer
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            readonly IEnumerator routine;
            internal float wait;
            object waitingFor;

            internal Timer(MonoBehaviour owner, string method, float wait) { this.owner = owner; this.method = method; this.wait = wait; }
            internal Timer(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

            internal bool Due()
            {
                if (waitingFor is AsyncOperation op) return op.isDone;
                wait -= Time.deltaTime;
                return wait <= 0f;
            }

            internal bool Advance()
            {
                if (!routine.MoveNext()) return false;
                waitingFor = routine.Current;
                // Any yielded value other than WaitForSeconds or an AsyncOperation, such as a
                // nested coroutine, only waits until the next frame here; in Unity, yielding a
                // started coroutine waits until that coroutine ends.
                wait = waitingFor is WaitForSeconds w ? w.seconds : 0f;
                return true;
            }
        }
    }

    public class AsyncOperation
    {
        readonly Action done;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal AsyncOperation(Action done)
        {
            this.done = done;
            if (done == null) progress = 1f;
            isDone = done == null;
        }

        internal void Step()
        {
            // Progress grows by a fixed 0.2 per frame, so a load completes on its fifth step (0.2,
            // 0.4, 0.6, 0.8, 1.0) and builds the scene inside that frame; in Unity the time
            // depends on the load itself.
            progress = Math.Min(1f, progress + 0.2f);
            if (progress < 1f) return;
            Host.operations.Remove(this);
            isDone = true;
            done();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The old roots are destroyed and the new scene is built before this returns; Unity
        /// completes a LoadScene call in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation(() => Host.LoadScene(sceneBuildIndex));
            Host.operations.Add(op);
            return op;
        }
    }
}
