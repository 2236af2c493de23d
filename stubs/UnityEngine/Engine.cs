// Stand-in for the Unity engine's player loop (not a Unity type): the scene roots, frame step, messages, Invoke timers, coroutines, deferred Destroy, reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static int s_Generation;
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<CoroutineState> s_Coroutines = new List<CoroutineState>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static double s_FixedAccumulator;

        private static bool s_Loading;
        private static readonly List<GameObject> s_Loaded = new List<GameObject>();

        /// <summary>Incremented by every Reset (stand-ins that keep static state compare it).</summary>
        public static int Generation
        {
            get { return s_Generation; }
        }

        /// <summary>
        /// Runs build with messages held back, then, in creation order, Awake and OnEnable for every behaviour on an
        /// object active in hierarchy (like Unity's scene load). Start follows at the first Step.
        /// </summary>
        public static void LoadScene(Action build)
        {
            s_Loading = true;
            s_Loaded.Clear();
            try
            {
                build();
            }
            finally
            {
                s_Loading = false;
            }
            GameObject[] created = s_Loaded.ToArray();
            s_Loaded.Clear();
            foreach (GameObject go in created)
            {
                if (!go.IsAlive || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is Behaviour b && b.IsAlive)
                    {
                        b.EngineActivate();
                    }
                }
            }
            foreach (GameObject root in s_Roots.ToArray())
            {
                RefreshActivation(root);
            }
        }

        /// <summary>Raised once a frame after Update (and the timers), with (scaled, unscaled) seconds.</summary>
        public static event Action<float, float> FrameTick;

        /// <summary>One line to standard output (OpenURL, Quit, platform stand-ins).</summary>
        public static void Print(string line)
        {
            Console.Out.WriteLine(line);
            Console.Out.Flush();
        }

        // ---------------------------------------------------------------- frame

        /// <summary>Advances the world by one frame of the given length (real seconds).</summary>
        public static void Step(float seconds)
        {
            Time.BeginFrame(seconds);
            Input.BeginFrame();

            RunStarts();

            foreach (Behaviour b in ActiveBehaviours())
            {
                if (b is MonoBehaviour && b.m_Started && b.m_EnableSent && b.IsAlive && b.m_GameObject.activeInHierarchy)
                {
                    SendMessage(b, "Update");
                }
            }

            RunInvokes();
            RunCoroutines();

            // FixedUpdate runs only here, after Update, the Invoke timers and the coroutines of
            // the same frame, while Unity runs its fixed steps before Update.
            s_FixedAccumulator += Time.deltaTime;
            // The time added to the accumulator has no cap, so one long frame runs as many fixed
            // steps as fit in it. Unity limits this with Time.maximumDeltaTime.
            while (Time.fixedDeltaTime > 0 && s_FixedAccumulator >= Time.fixedDeltaTime - 1e-7)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.s_InFixedUpdate = true;
                try
                {
                    foreach (Behaviour b in ActiveBehaviours())
                    {
                        if (b is MonoBehaviour && b.m_Started && b.m_EnableSent && b.IsAlive && b.m_GameObject.activeInHierarchy)
                        {
                            SendMessage(b, "FixedUpdate");
                        }
                    }
                }
                finally
                {
                    Time.s_InFixedUpdate = false;
                }
            }

            float scaled = Time.deltaTime;
            float unscaled = Time.unscaledDeltaTime;
            foreach (Behaviour b in ActiveBehaviours())
            {
                if (b.m_EnableSent && b.IsAlive && b.m_GameObject.activeInHierarchy)
                {
                    try
                    {
                        b.OnEngineTick(scaled, unscaled);
                    }
                    catch (Exception e)
                    {
                        LogException(e);
                    }
                }
            }

            Action<float, float> tick = FrameTick;
            if (tick != null)
            {
                foreach (Delegate d in tick.GetInvocationList())
                {
                    try
                    {
                        ((Action<float, float>)d)(scaled, unscaled);
                    }
                    catch (Exception e)
                    {
                        LogException(e);
                    }
                }
            }

            foreach (Behaviour b in ActiveBehaviours())
            {
                if (b is MonoBehaviour && b.m_Started && b.m_EnableSent && b.IsAlive && b.m_GameObject.activeInHierarchy)
                {
                    SendMessage(b, "LateUpdate");
                }
            }

            ProcessDestroys();
            Input.EndFrame();
        }

        private static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (Behaviour b in ActiveBehaviours())
                {
                    if (!b.m_Started && b.m_EnableSent && b.IsAlive && b.m_GameObject.activeInHierarchy)
                    {
                        b.m_Started = true;
                        any = true;
                        SendMessage(b, "Start");
                    }
                }
                if (!any)
                {
                    break;
                }
            }
        }

        /// <summary>Destroys the whole scene, clears timers, coroutines, input, time and FrameTick, re-reads the settings and PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_Roots)
            {
                MarkDestroyed(root);
            }
            s_Roots.Clear();
            s_Generation++;
            s_PendingDestroy.Clear();
            s_Invokes.Clear();
            s_Coroutines.Clear();
            s_FixedAccumulator = 0;
            FrameTick = null;
            Input.Clear();
            Time.Reset();
            s_Loading = false;
            s_Loaded.Clear();
            Settings.Load();
            PlayerPrefs.Reload();
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                MarkDestroyed(child.m_GameObject);
            }
        }

        /// <summary>Sends OnApplicationPause(paused) to every behaviour on an active object.</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (Behaviour b in ActiveBehaviours())
            {
                if (b is MonoBehaviour && b.m_Awoken && b.IsAlive && b.m_GameObject.activeInHierarchy)
                {
                    SendMessage(b, "OnApplicationPause", paused);
                }
            }
        }

        // ---------------------------------------------------------------- scene roots and traversal

        internal static bool IsLoading
        {
            get { return s_Loading; }
        }

        internal static void Created(GameObject go)
        {
            if (s_Loading)
            {
                s_Loaded.Add(go);
            }
        }

        internal static void AddRoot(GameObject go)
        {
            go.m_IsRoot = true;
            s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.m_IsRoot = false;
            s_Roots.Remove(go);
        }

        internal static int RootIndex(GameObject go)
        {
            return s_Roots.IndexOf(go);
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            if (s_Roots.Remove(go))
            {
                s_Roots.Insert(Mathf.Clamp(index, 0, s_Roots.Count), go);
            }
        }

        /// <summary>Active objects in hierarchy order (roots in creation order, depth first).</summary>
        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray())
            {
                CollectActive(root, list);
            }
            return list;
        }

        private static void CollectActive(GameObject go, List<GameObject> list)
        {
            if (!go.m_ActiveSelf || !go.IsAlive)
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectActive(child.m_GameObject, list);
            }
        }

        private static List<Behaviour> ActiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is Behaviour b)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        private static void CollectAll(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectAll(child.m_GameObject, list);
            }
        }

        /// <summary>After an activation change under go: Awake/OnEnable for what became active, OnDisable for what did not.</summary>
        internal static void RefreshActivation(GameObject go)
        {
            if (s_Loading)
            {
                return;
            }
            List<GameObject> list = new List<GameObject>();
            CollectAll(go, list);
            foreach (GameObject g in list)
            {
                if (!g.IsAlive)
                {
                    continue;
                }
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is Behaviour b && b.IsAlive)
                    {
                        if (g.activeInHierarchy)
                        {
                            b.EngineActivate();
                        }
                        else
                        {
                            b.EngineDeactivate();
                        }
                    }
                }
            }
        }

        // ---------------------------------------------------------------- messages

        /// <summary>The most-derived method of that name and parameter count, any visibility, searching base classes.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls a Unity message on a MonoBehaviour if it declares one; exceptions are logged, not thrown.</summary>
        internal static void SendMessage(Behaviour target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour))
            {
                return;
            }
            MethodInfo m = FindMethod(target.GetType(), message, args.Length);
            if (m != null)
            {
                Call(target, m, args);
            }
        }

        private static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        /// <summary>An exception from a script: printed to stderr with its stack, as Unity's console would; the frame goes on.</summary>
        internal static void LogException(Exception e)
        {
            // Every exception is written, whatever Debug.logger.logEnabled or Settings.DebugLog
            // hold. Unity's Debug.LogException prints nothing while the logger's logEnabled is
            // false.
            Console.Error.WriteLine(e.ToString());
        }

        // ---------------------------------------------------------------- Invoke

        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string name;
            public double due;
            public double rate;
            public bool cancelled;
        }

        internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeatRate)
        {
            if (target == null)
            {
                return;
            }
            s_Invokes.Add(new InvokeEntry { target = target, name = name, due = Time.s_Time + time, rate = repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour target, string name)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (ReferenceEquals(e.target, target) && (name == null || e.name == name))
                {
                    e.cancelled = true;
                }
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        private static void RunInvokes()
        {
            InvokeEntry[] entries = s_Invokes.ToArray();
            Array.Sort(entries, (a, b) => a.due.CompareTo(b.due));
            foreach (InvokeEntry e in entries)
            {
                while (!e.cancelled && e.due <= Time.s_Time)
                {
                    if (!e.target.IsAlive)
                    {
                        e.cancelled = true;
                        break;
                    }
                    if (e.rate < 0)
                    {
                        e.cancelled = true;
                    }
                    else
                    {
                        e.due += Math.Max(e.rate, 1e-5);
                    }
                    MethodInfo m = FindMethod(e.target.GetType(), e.name, 0);
                    if (m == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.name + " couldn't be called.");
                        e.cancelled = true;
                        break;
                    }
                    Call(e.target, m, new object[0]);
                }
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        // ---------------------------------------------------------------- coroutines

        private sealed class CoroutineState
        {
            public MonoBehaviour owner;
            public string methodName;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Coroutine handle;
            public int resumeFrame;
            public double resumeTime;
            public object waitFor;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.IsAlive || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            CoroutineState state = new CoroutineState { owner = owner, methodName = methodName, handle = new Coroutine() };
            state.stack.Push(routine);
            s_Coroutines.Add(state);
            Advance(state);
            return state.handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (CoroutineState s in s_Coroutines)
            {
                if (ReferenceEquals(s.owner, owner) && (methodName == null || s.methodName == methodName))
                {
                    s.handle.m_Done = true;
                }
            }
            s_Coroutines.RemoveAll(s => s.handle.m_Done);
        }

        private static void Advance(CoroutineState state)
        {
            while (!state.handle.m_Done)
            {
                if (state.stack.Count == 0)
                {
                    state.handle.m_Done = true;
                    return;
                }
                IEnumerator top = state.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    state.handle.m_Done = true;
                    return;
                }
                if (state.handle.m_Done)
                {
                    return;
                }
                if (!more)
                {
                    state.stack.Pop();
                    continue;
                }
                object y = top.Current;
                state.waitFor = null;
                state.resumeFrame = Time.frameCount + 1;
                state.resumeTime = 0;
                // Any other yielded value, null included, resumes the coroutine on the next frame.
                // A yielded WaitForEndOfFrame therefore also waits a whole frame here, while Unity
                // resumes it at the end of the current frame.
                if (y is WaitForSeconds w)
                {
                    state.resumeTime = Time.s_Time + w.m_Seconds;
                }
                else if (y is Coroutine || y is CustomYieldInstruction)
                {
                    state.waitFor = y;
                }
                else if (y is IEnumerator nested)
                {
                    state.stack.Push(nested);
                    continue;
                }
                return;
            }
        }

        private static bool Ready(CoroutineState s)
        {
            if (s.resumeFrame > Time.frameCount || s.resumeTime > Time.s_Time)
            {
                return false;
            }
            if (s.waitFor is Coroutine c)
            {
                return c.m_Done;
            }
            if (s.waitFor is CustomYieldInstruction cy)
            {
                try
                {
                    return !cy.keepWaiting;
                }
                catch (Exception e)
                {
                    LogException(e);
                    return true;
                }
            }
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (CoroutineState s in s_Coroutines.ToArray())
            {
                if (s.handle.m_Done)
                {
                    continue;
                }
                if (!s.owner.IsAlive || !s.owner.m_GameObject.activeInHierarchy)
                {
                    s.handle.m_Done = true;
                    continue;
                }
                if (Ready(s))
                {
                    Advance(s);
                }
            }
            s_Coroutines.RemoveAll(s => s.handle.m_Done);
        }

        // ---------------------------------------------------------------- Destroy at the end of the frame

        private static void ProcessDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    if (!o.IsAlive)
                    {
                        continue;
                    }
                    if (o is GameObject go)
                    {
                        DestroyGameObjectNow(go);
                    }
                    else if (o is Transform)
                    {
                        Debug.LogError("Destroying the transform component is not allowed.");
                        o.m_DestroyPending = false;
                    }
                    else if (o is Component c)
                    {
                        DestroyComponentNow(c);
                        c.m_GameObject.m_Components.Remove(c);
                    }
                    else
                    {
                        o.m_Destroyed = true;
                    }
                }
            }
        }

        private static void DestroyGameObjectNow(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            CollectAll(go, list);
            foreach (GameObject g in list)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is Behaviour b && b.m_EnableSent && b.IsAlive)
                    {
                        b.m_EnableSent = false;
                        SendMessage(b, "OnDisable");
                    }
                }
            }
            foreach (GameObject g in list)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c.IsAlive)
                    {
                        DestroyComponentNow(c);
                    }
                }
                g.m_Destroyed = true;
            }
            go.m_Transform.Detach();
        }

        private static void DestroyComponentNow(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.m_EnableSent)
                {
                    b.m_EnableSent = false;
                    SendMessage(b, "OnDisable");
                }
                if (b.m_Awoken)
                {
                    SendMessage(b, "OnDestroy");
                }
                if (b is MonoBehaviour mb)
                {
                    CancelInvokes(mb, null);
                    StopCoroutines(mb, null);
                }
            }
            c.m_Destroyed = true;
        }
    }
}
