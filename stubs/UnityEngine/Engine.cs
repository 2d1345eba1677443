// Stand-in for the engine's player loop: the object registry, script life cycle, coroutines, invokes, destruction and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float Step = 1f / 60f;

        sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
        }

        static readonly List<GameObject> registry = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static List<GameObject> built;
        static string pendingScene;
        static bool loadedOnce;
        static bool inFrame;
        static bool atEndOfFrame;
        internal static int frame;
        internal static int framesEnded;

        public static event Action<string> Printed;
        public static bool HasQuit { get; internal set; }

        public static IEnumerable<GameObject> Objects
        {
            get { return registry.Where(g => !g.destroyed && !g.IsAsset).ToList(); }
        }

        public static void Print(string line)
        {
            Console.Out.WriteLine(line);
            Printed?.Invoke(line);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60.0);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame(Action touch = null)
        {
            frame++;
            inFrame = true;
            atEndOfFrame = false;
            Time.Advance();
            try
            {
                List<MonoBehaviour> scripts = new List<MonoBehaviour>();
                foreach (GameObject go in registry.ToArray())
                    if (!go.deferred && go.activeInHierarchy)
                        foreach (Component c in go.components)
                            if (c is MonoBehaviour mb && mb.engineAwoken && mb.enabled) scripts.Add(mb);
                foreach (MonoBehaviour mb in scripts)
                {
                    if (mb.engineStarted || !Live(mb)) continue;
                    mb.engineStarted = true;
                    if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
                touch?.Invoke();
                // FixedUpdate runs exactly once per frame here, between Start and the rigidbody
                // tick, whereas Unity runs it zero or more times per frame on its own fixed time
                // step.
                foreach (MonoBehaviour mb in scripts)
                    if (mb.engineStarted && Live(mb)) Call(mb, "FixedUpdate");
                foreach (Rigidbody body in Active<Rigidbody>()) body.Tick(Time.deltaTime);
                foreach (MonoBehaviour mb in scripts)
                    if (mb.engineStarted && Live(mb)) Call(mb, "Update");
                // This loop has no LateUpdate pass, although Unity calls LateUpdate on enabled
                // scripts after Update every frame, so code placed there never runs here.
                RunInvokes();
                RunRoutines(false);
                foreach (Animator animator in Active<Animator>()) if (animator.enabled) animator.Tick(Time.deltaTime);
                foreach (Animation animation in Active<Animation>()) if (animation.enabled) animation.Tick(Time.deltaTime);
                atEndOfFrame = true;
                RunRoutines(true);
                FlushDestroys();
                if (pendingScene != null)
                {
                    string scene = pendingScene;
                    pendingScene = null;
                    LoadNow(scene);
                }
            }
            finally
            {
                framesEnded++;
                inFrame = false;
                atEndOfFrame = false;
                Input.Clear();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in registry)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            registry.Clear();
            pendingDestroy.Clear();
            foreach (Routine r in routines) r.done = true;
            routines.Clear();
            invokes.Clear();
            built = null;
            pendingScene = null;
            loadedOnce = false;
            frame = 0;
            framesEnded = 0;
            HasQuit = false;
            SceneManager.active = new Scene("", -1);
            Time.Reset();
            Input.Clear();
            Resources.Clear();
            PlayerPrefs.Unload();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.attached.activeInHierarchy && !mb.attached.deferred; }

        static List<T> Active<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in registry.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) found.Add(t);
            return found;
        }

        // Live scene objects: those kept across loads first, each group in creation order.
        internal static List<GameObject> Ordered()
        {
            List<GameObject> kept = new List<GameObject>(), rest = new List<GameObject>();
            foreach (GameObject go in registry)
                if (!go.destroyed && !go.IsAsset) (go.IsKept ? kept : rest).Add(go);
            kept.AddRange(rest);
            return kept;
        }

        internal static void Register(GameObject go)
        {
            registry.Add(go);
            if (built == null) return;
            go.deferred = true;
            built.Add(go);
        }

        // Brings one script in line with its object's state: Awake when first active, then OnEnable / OnDisable.
        internal static void Sync(MonoBehaviour mb)
        {
            GameObject go = mb.attached;
            if (go == null || mb.destroyed || go.deferred) return;
            bool live = !mb.dying && !go.dying && go.activeInHierarchy;
            if (live && !mb.engineAwoken)
            {
                mb.engineAwoken = true;
                Call(mb, "Awake");
                live = !mb.destroyed && !mb.dying && !go.dying && go.activeInHierarchy;
            }
            bool on = live && mb.enabled;
            if (on && !mb.engineEnabled)
            {
                mb.engineEnabled = true;
                Call(mb, "OnEnable");
            }
            else if (!on && mb.engineEnabled)
            {
                mb.engineEnabled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                bool active = g.activeInHierarchy;
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (!active) StopRoutines(mb);
                    Sync(mb);
                }
            }
        }

        static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform child in list[i].transform.children) list.Add(child.attached);
            return list;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj == null || pendingDestroy.Contains(obj)) return;
            pendingDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                List<GameObject> tree = Tree(go);
                foreach (GameObject g in tree) g.dying = true;
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb) Retire(mb);
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    registry.Remove(g);
                }
            }
            else if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
            }
            else if (o is Component component)
            {
                component.dying = true;
                if (component is MonoBehaviour mb) Retire(mb);
                component.attached.components.Remove(component);
                component.destroyed = true;
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void Retire(MonoBehaviour mb)
        {
            Sync(mb);
            StopRoutines(mb);
            invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
        }

        internal static void RequestLoad(string scene) { pendingScene = scene; }

        static void LoadNow(string scene)
        {
            int index = SceneManager.IndexOf(scene);
            foreach (GameObject go in registry.ToArray())
                if (!go.destroyed && go.transform.parentTransform == null && !go.kept && !go.assetRoot) DestroyNow(go);
            SceneManager.active = new Scene(scene, index);
            List<GameObject> created = built = new List<GameObject>();
            try
            {
                SceneManager.BuildAction(index)?.Invoke();
            }
            finally
            {
                built = null;
            }
            foreach (GameObject go in created) go.deferred = false;
            foreach (GameObject go in created)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.engineAwoken) Sync(mb);
            FlushDestroys();
            if (loadedOnce)
                foreach (GameObject go in Ordered())
                    if (go.activeInHierarchy)
                        foreach (Component c in go.components.ToArray())
                            if (c is MonoBehaviour mb && mb.engineAwoken && !mb.destroyed) Call(mb, "OnLevelWasLoaded", index);
            loadedOnce = true;
            FlushDestroys();
        }

        internal static void Quit()
        {
            foreach (GameObject go in Ordered())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.engineAwoken) Call(mb, "OnApplicationQuit");
            HasQuit = true;
        }

        // Methods of that name declared on the script's class or its bases below MonoBehaviour, whatever their access.
        internal static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && !m.IsAbstract && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            return methodCache[(type, name)] = list.ToArray();
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            return Methods(type, name).FirstOrDefault(m => m.GetParameters().Length == parameters);
        }

        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            return m == null ? null : Invoke(mb, m, args);
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args == null || args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Print("Exception: " + e.InnerException);
                return null;
            }
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver = true)
        {
            bool received = false;
            if (go.activeInHierarchy)
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    MethodInfo[] methods = Methods(mb.GetType(), name);
                    MethodInfo pick = null;
                    if (hasValue)
                        pick = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && Accepts(m.GetParameters()[0].ParameterType, value));
                    object[] args = pick != null ? new[] { value } : null;
                    pick = pick ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
                    if (pick == null) continue;
                    received = true;
                    Invoke(mb, pick, args);
                }
            if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static bool Accepts(Type type, object value)
        {
            return value == null ? !type.IsValueType || Nullable.GetUnderlyingType(type) != null : type.IsInstanceOfType(value);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.now + delay });
        }

        static void RunInvokes()
        {
            List<Invocation> due = invokes.Where(i => Time.now + 1e-6 >= i.due).OrderBy(i => i.due).ToList();
            foreach (Invocation i in due)
            {
                if (!invokes.Remove(i) || i.owner.destroyed) continue;
                MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Invoke(i.owner, m, null);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator enumerator)
        {
            if (enumerator == null) return null;
            if (!owner.attached.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner };
            r.stack.Push(enumerator);
            routines.Add(r);
            owner.engineRoutines.Add(r);
            Advance(r);
            return new Coroutine(r);
        }

        // Runs the routine up to its next yield and records what it waits for.
        static void Advance(Routine r)
        {
            while (!r.done)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Print("Exception: " + e);
                    Finish(r);
                    return;
                }
                if (r.done) return;
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) Finish(r);
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.readyFrame = frame + 1;
                if (current is WaitForSeconds wait)
                {
                    r.kind = WaitKind.Seconds;
                    r.until = Time.now + wait.seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    r.kind = WaitKind.EndOfFrame;
                    if (inFrame && !atEndOfFrame) r.readyFrame = frame;
                }
                else if (current is Coroutine c)
                {
                    r.kind = WaitKind.Routine;
                    r.other = c.routine;
                }
                else
                {
                    // Any other yielded value, null included, resumes on the next frame here, so
                    // instructions such as WaitForFixedUpdate or a CustomYieldInstruction are not
                    // waited on as Unity waits on them.
                    r.kind = WaitKind.NextFrame;
                }
                return;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done) continue;
                if (r.owner.destroyed || !r.owner.attached.activeInHierarchy)
                {
                    Finish(r);
                    continue;
                }
                bool ready = endOfFrame
                    ? r.kind == WaitKind.EndOfFrame && frame >= r.readyFrame
                    : r.kind == WaitKind.NextFrame && frame >= r.readyFrame
                      || r.kind == WaitKind.Seconds && frame >= r.readyFrame && Time.now + 1e-6 >= r.until
                      || r.kind == WaitKind.Routine && (r.other == null || r.other.done);
                if (ready) Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        static void Finish(Routine r)
        {
            r.done = true;
            r.owner.engineRoutines.Remove(r);
        }

        static void StopRoutines(MonoBehaviour mb)
        {
            foreach (Routine r in mb.engineRoutines.ToArray()) Finish(r);
        }
    }
}
