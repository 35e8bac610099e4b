// Stand-in for the Unity player loop: scene objects, lifecycle messages by reflection, frames of a fixed 1/30 s,
// the main thread's SynchronizationContext, end-of-frame destruction and [RuntimeInitializeOnLoadMethod] hooks.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>What the host and the tests drive: start, frames, and what the stand-in engine holds.</summary>
    public static partial class Engine
    {
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> _roots = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float time)> _toDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        static MainThreadContext _context;
        static int _mainThread;

        /// <summary>Raised at the end of each frame, after destruction (the host uses it for its own work).</summary>
        public static event Action FrameEnded;

        public static bool IsMainThread => Thread.CurrentThread.ManagedThreadId == _mainThread;

        /// <summary>The folder that holds Assets/ and Packages/ (found upwards from the working and program folders).</summary>
        public static string ProjectRoot { get; set; } = FindRoot();

        static string FindRoot()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(System.IO.Path.Combine(d.FullName, "IMonkeyCourseWare.csproj"))) return d.FullName;
            return Directory.GetCurrentDirectory();
        }

        /// <summary>Starts (or restarts) the engine on the calling thread, which becomes the main thread, and runs the
        /// [RuntimeInitializeOnLoadMethod] hooks of the script assemblies, as before the first scene.</summary>
        public static void Start(int randomSeed = 0)
        {
            foreach (var go in _roots.ToArray()) { try { go.DestroySelf(); } catch (Exception e) { Debug.LogException(e); } }
            _roots.Clear(); _behaviours.Clear(); _toDestroy.Clear();
            Coroutines.Clear(); Input.Clear(); GUI.Clear();
            Time.Reset();
            Random.InitState(randomSeed);
            _mainThread = Thread.CurrentThread.ManagedThreadId;
            _context = new MainThreadContext();
            SynchronizationContext.SetSynchronizationContext(_context);
            SceneManagement.SceneManager.Reset();
            SceneManagement.SceneManager.SceneOps.Clear();
            foreach (var m in ScriptAssemblies().SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                         .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                         .OrderBy(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>().loadType == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1))
                m.Invoke(null, null);
        }

        /// <summary>The loaded assemblies that reference this stand-in (Unity's script assemblies).</summary>
        internal static IEnumerable<Assembly> ScriptAssemblies()
        {
            var mine = typeof(Engine).Assembly.GetName().Name;
            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                Assembly a;
                try { a = Assembly.Load(AssemblyName.GetAssemblyName(file)); } catch { continue; }
                if (a.GetReferencedAssemblies().Any(r => r.Name == mine)) yield return a;
            }
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, posted work, LateUpdate, destruction, OnGUI,
        /// end of frame, destruction of what those destroyed.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            SceneManagement.SceneManager.RunPending();
            RunStarts();
            Each("FixedUpdate");
            Coroutines.Resume(Coroutines.Phase.FixedUpdate);
            Each("Update");
            Coroutines.Resume(Coroutines.Phase.Update);
            _context.RunPosted();
            Each("LateUpdate");
            DestroyDue(); // as Unity: after the Update loop, before rendering and end-of-frame coroutines
            GUI.Clear();
            Each("OnGUI");
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            DestroyDue();
            Input.EndFrame();
            FrameEnded?.Invoke();
        }

        public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) Frame(); }

        public static void RunSeconds(float seconds) => RunFrames(Mathf.CeilToInt(seconds / FrameTime - 1e-3f));

        /// <summary>Runs frames until the condition holds; false if it did not within the time given.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f)
        {
            int frames = Mathf.CeilToInt(maxSeconds / FrameTime);
            for (int i = 0; i < frames && !condition(); i++) Frame();
            return condition();
        }

        static void RunStarts()
        {
            foreach (var mb in _behaviours.ToArray())
            {
                if (mb._started || !mb || !mb.isActiveAndEnabled) continue;
                mb._started = true;
                Send(mb, "Start");
            }
        }

        static void Each(string message)
        {
            foreach (var mb in _behaviours.ToArray())
                if (mb._started && mb && mb.isActiveAndEnabled) Send(mb, message);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            lock (_methods)
            {
                if (_methods.TryGetValue((type, name), out var m)) return m;
                for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
                return _methods[(type, name)] = m;
            }
        }

        /// <summary>Calls a message method if the type has one; an exception is logged, as Unity does.</summary>
        internal static void Send(object target, string message)
        {
            var m = FindMethod(target.GetType(), message);
            if (m == null) return;
            try
            {
                var r = m.Invoke(target, null);
                if (r is System.Collections.IEnumerator e && target is MonoBehaviour mb && message == "Start") mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void AddRoot(GameObject go) { if (!_roots.Contains(go)) _roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => _roots.Remove(go);

        public static IReadOnlyList<GameObject> SceneRoots() => _roots.Where(g => g).ToList();

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>(SceneRoots().Select(g => g.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
            }
        }

        /// <summary>A new component on a scene object: Awake and OnEnable now when active, Start before its first Update.</summary>
        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!_behaviours.Exists(b => ReferenceEquals(b, mb))) _behaviours.Add(mb);
            if (!c.gameObject.activeInHierarchy) return;
            mb._awoken = true;
            Send(mb, "Awake");
            if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        /// <summary>A prefab's objects joining the scene (Instantiate or parenting under a scene object).</summary>
        internal static void Adopt(GameObject go)
        {
            var all = go.transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            foreach (var g in all) g._isAsset = false;
            if (go.transform.parent == null) AddRoot(go);
            foreach (var g in all)
                foreach (var c in g._components.ToArray())
                    if (c is MonoBehaviour mb && !_behaviours.Exists(b => ReferenceEquals(b, mb))) _behaviours.Add(mb);
            if (!go.activeInHierarchy) return;
            foreach (var g in all)
                if (g && g.activeInHierarchy)
                    foreach (var c in g._components.ToArray())
                        if (c is MonoBehaviour mb && mb && !mb._awoken) Awaken(mb);
        }

        /// <summary>A hierarchy became active or inactive: Awake (first time), OnEnable, or OnDisable and coroutines stopped.</summary>
        internal static void PropagateActive(GameObject go, bool active)
        {
            if (go._isAsset) return;
            foreach (var c in go._components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !mb) continue;
                if (active)
                {
                    if (!mb._awoken) { Awaken(mb); continue; }
                    if (mb.enabled) Send(mb, "OnEnable");
                }
                else if (mb._awoken)
                {
                    if (mb.enabled) Send(mb, "OnDisable");
                    Coroutines.StopAll(mb);
                }
            }
            foreach (var child in go.transform._children.ToArray())
                if (child.gameObject._activeSelf) PropagateActive(child.gameObject, active);
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled) => Send(mb, enabled ? "OnEnable" : "OnDisable");

        internal static void Teardown(MonoBehaviour mb, bool active)
        {
            if (mb._awoken)
            {
                if (active && mb.enabled) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
            }
            Coroutines.StopAll(mb);
            _behaviours.RemoveAll(b => ReferenceEquals(b, mb));
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!_toDestroy.Any(d => ReferenceEquals(d.obj, obj))) _toDestroy.Add((obj, Time.time + delay));
        }

        static void DestroyDue()
        {
            var due = _toDestroy.Where(d => d.time <= Time.time + 1e-4f).ToList();
            foreach (var d in due) { _toDestroy.Remove(d); if (d.obj) DestroyNow(d.obj); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is Transform t) obj = t.gameObject;
            if (obj is ScriptableObject) { Send(obj, "OnDisable"); Send(obj, "OnDestroy"); }
            obj.DestroySelf();
        }

        /// <summary>Destroys every scene object that is not kept across scene loads.</summary>
        internal static void UnloadScene()
        {
            foreach (var go in _roots.ToArray())
                if (!go._dontDestroy) go.DestroySelf();
        }

        /// <summary>The main thread's context: work posted from any thread runs during the next frame.</summary>
        sealed class MainThreadContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> _queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => _queue.Enqueue((d, state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread) { d(state); return; }
                using var done = new ManualResetEventSlim();
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }

            public override SynchronizationContext CreateCopy() => this;

            internal void RunPosted()
            {
                int n = _queue.Count;
                while (n-- > 0 && _queue.TryDequeue(out var w))
                {
                    try { w.Item1(w.Item2); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }
    }
}
