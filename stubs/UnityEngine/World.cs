// Stand-in for the Unity engine, written for this project: the world, its frame loop and the life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The objects in play and what runs them; prefabs (views) stay out of it.</summary>
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Timed> s_destroys = new List<Timed>();
        static string s_pendingScene;
        static bool s_inStep;
        static bool s_endOfFrameDone;

        const double Epsilon = 1e-4;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        sealed class Timed
        {
            public Object target;
            public double time;
        }

        internal sealed class LifeMethods
        {
            public MethodInfo awake, onEnable, start, update, lateUpdate, onDisable, onDestroy, onTriggerEnter;
        }

        static readonly Dictionary<Type, LifeMethods> s_life = new Dictionary<Type, LifeMethods>();
        static readonly Dictionary<string, MethodInfo> s_messages = new Dictionary<string, MethodInfo>();

        internal static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
            {
                MarkDestroyed(root);
            }
            roots.Clear();
            components.Clear();
            scenes.Clear();
            s_coroutines.Clear();
            s_destroys.Clear();
            s_pendingScene = null;
            s_inStep = false;
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            Triggers.Reset();
        }

        // ---- frames ----

        internal static void Step()
        {
            s_inStep = true;
            s_endOfFrameDone = false;
            try
            {
                Time.Advance();
                Input.BeginFrame();
                components.RemoveAll(c => c.destroyed);
                Component[] snapshot = components.ToArray();

                foreach (Component c in snapshot)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed && mb.engineEnabled && !mb.engineStarted)
                    {
                        mb.engineStarted = true;
                        object result = Call(mb, Life(mb.GetType()).start, null);
                        IEnumerator routine = result as IEnumerator;
                        if (routine != null)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
                foreach (Component c in snapshot)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed && mb.engineEnabled && mb.engineStarted)
                    {
                        Call(mb, Life(mb.GetType()).update, null);
                    }
                }
                foreach (Component c in snapshot)
                {
                    if (!c.destroyed && c.engineEnabled && !(c is MonoBehaviour))
                    {
                        Guard(c.EngineFrame);
                    }
                }
                foreach (Component c in snapshot)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed && mb.engineEnabled && mb.engineStarted)
                    {
                        Call(mb, Life(mb.GetType()).lateUpdate, null);
                    }
                }

                // Coroutines waiting on null or WaitForSeconds resume here, after LateUpdate.
                // Unity resumes them after Update and before LateUpdate.
                RunCoroutines(false);
                // Trigger calls run after this frame's coroutines. In Unity, OnTriggerEnter comes
                // from the physics step, before Update.
                Triggers.Run();
                RunCoroutines(true);
                s_endOfFrameDone = true;
                // Due destroys run after the end-of-frame coroutines. Unity destroys after the
                // Update loop and before rendering, which comes ahead of WaitForEndOfFrame.
                RunDestroys();
                LoadPendingScene();
            }
            finally
            {
                s_inStep = false;
            }
        }

        // ---- life cycle ----

        internal static LifeMethods Life(Type type)
        {
            LifeMethods life;
            if (!s_life.TryGetValue(type, out life))
            {
                life = new LifeMethods();
                life.awake = FindMethod(type, "Awake", Type.EmptyTypes);
                life.onEnable = FindMethod(type, "OnEnable", Type.EmptyTypes);
                life.start = FindMethod(type, "Start", Type.EmptyTypes);
                life.update = FindMethod(type, "Update", Type.EmptyTypes);
                life.lateUpdate = FindMethod(type, "LateUpdate", Type.EmptyTypes);
                life.onDisable = FindMethod(type, "OnDisable", Type.EmptyTypes);
                life.onDestroy = FindMethod(type, "OnDestroy", Type.EmptyTypes);
                life.onTriggerEnter = FindMethod(type, "OnTriggerEnter", new Type[] { typeof(Collider) });
                s_life[type] = life;
            }
            return life;
        }

        /// <summary>The most derived method of that name and parameters, public or not, declared below MonoBehaviour.</summary>
        static MethodInfo FindMethod(Type type, string name, Type[] parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Declared, null, parameters, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        internal static object Call(Component target, MethodInfo method, object[] args)
        {
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return null;
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        internal static void LogException(Exception e)
        {
            Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>Awake once, then OnEnable if the component is enabled and its object active in the world.</summary>
        internal static void Activate(Component c)
        {
            GameObject go = c.m_gameObject;
            if (c.destroyed || go == null || !go.inWorld || !go.activeInHierarchy)
            {
                return;
            }
            if (!c.engineAwoken)
            {
                c.engineAwoken = true;
                c.EngineAwake();
            }
            if (!c.destroyed && !c.engineEnabled && c.IsEnabledFlag() && go.activeInHierarchy)
            {
                c.engineEnabled = true;
                c.EngineEnable();
            }
        }

        internal static void Deactivate(Component c)
        {
            if (c.engineEnabled)
            {
                c.engineEnabled = false;
                c.EngineDisable();
            }
        }

        /// <summary>Called when go's activeInHierarchy changed to nowActive: runs the life cycle over its subtree.</summary>
        internal static void PropagateActive(GameObject go, bool nowActive)
        {
            List<GameObject> tree = new List<GameObject>();
            go.CollectTree(tree);
            foreach (GameObject g in tree)
            {
                if (g.activeInHierarchy != nowActive)
                {
                    continue;
                }
                foreach (Component c in g.components.ToArray())
                {
                    if (!ReferenceEquals(c.m_gameObject, g))
                    {
                        continue;
                    }
                    if (nowActive)
                    {
                        Activate(c);
                    }
                    else
                    {
                        Deactivate(c);
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null)
                        {
                            StopCoroutines(mb, null);
                        }
                    }
                }
            }
        }

        /// <summary>Puts a tree built out of the world (a clone) into it and runs Awake/OnEnable where active.</summary>
        internal static void Enter(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            root.CollectTree(tree);
            foreach (GameObject g in tree)
            {
                g.inWorld = true;
                foreach (Component c in g.components)
                {
                    if (!(c is Transform))
                    {
                        components.Add(c);
                    }
                }
            }
            if (root.transform.parent == null)
            {
                roots.Add(root);
            }
            if (root.activeInHierarchy)
            {
                PropagateActive(root, true);
            }
        }

        internal static void AddComponent(Component c)
        {
            components.Add(c);
            Activate(c);
        }

        // ---- messages ----

        /// <summary>Calls the method by name (public or not, with the value or without a parameter) on each MonoBehaviour.</summary>
        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, bool requireReceiver)
        {
            if (Object.IsNull(go) || !go.activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour))
                {
                    continue;
                }
                MethodInfo m = MessageMethod(c.GetType(), methodName, hasValue);
                if (m == null)
                {
                    continue;
                }
                received = true;
                object[] args = null;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    object arg = value;
                    Type pt = ps[0].ParameterType;
                    if (arg == null && pt.IsValueType)
                    {
                        arg = Activator.CreateInstance(pt);
                    }
                    else if (arg != null && !pt.IsInstanceOfType(arg))
                    {
                        arg = Convert.ChangeType(arg, pt, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    args = new object[] { arg };
                }
                Call(c, m, args);
            }
            if (!received && requireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        static MethodInfo MessageMethod(Type type, string name, bool hasValue)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + hasValue;
            MethodInfo found;
            if (s_messages.TryGetValue(key, out found))
            {
                return found;
            }
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name)
                    {
                        continue;
                    }
                    int n = m.GetParameters().Length;
                    if (n == 0 && none == null)
                    {
                        none = m;
                    }
                    else if (n == 1 && one == null)
                    {
                        one = m;
                    }
                }
                if (none != null || one != null)
                {
                    break;
                }
            }
            found = hasValue ? (one ?? none) : (none ?? one);
            s_messages[key] = found;
            return found;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.destroyed || owner.m_gameObject == null || !owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, object which)
        {
            foreach (Coroutine co in s_coroutines)
            {
                if (ReferenceEquals(co.owner, owner) && (which == null || ReferenceEquals(which, co) || ReferenceEquals(which, co.routine)))
                {
                    co.done = true;
                }
            }
        }

        /// <summary>Runs the coroutine until its next yield and records what it waits for.</summary>
        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                co.done = true;
                return;
            }
            if (co.done || !more)
            {
                co.done = true;
                return;
            }
            object y = co.routine.Current;
            co.waitUntil = double.NegativeInfinity;
            co.endOfFrame = false;
            co.frame = Time.frameCount;
            WaitForSeconds seconds = y as WaitForSeconds;
            if (seconds != null)
            {
                co.waitUntil = Time.s_time + seconds.seconds;
            }
            if (y is WaitForEndOfFrame)
            {
                co.endOfFrame = true;
                co.frame = s_inStep && !s_endOfFrameDone ? Time.frameCount : Time.frameCount + 1;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed)
                {
                    co.done = true;
                    continue;
                }
                if (co.endOfFrame != endOfFrame)
                {
                    continue;
                }
                if (endOfFrame ? Time.frameCount < co.frame : Time.frameCount <= co.frame)
                {
                    continue;
                }
                if (Time.s_time + Epsilon < co.waitUntil)
                {
                    continue;
                }
                Advance(co);
            }
            s_coroutines.RemoveAll(co => co.done);
        }

        // ---- destruction ----

        internal static void Destroy(Object obj, float delay)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            Timed t = new Timed();
            t.target = obj;
            t.time = Time.s_time + delay;
            s_destroys.Add(t);
        }

        static void RunDestroys()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Timed t in s_destroys.ToArray())
                {
                    if (t.target.destroyed)
                    {
                        s_destroys.Remove(t);
                    }
                    else if (Time.s_time + Epsilon >= t.time)
                    {
                        s_destroys.Remove(t);
                        DestroyNow(t.target);
                        any = true;
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                go.CollectTree(tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        Deactivate(c);
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null)
                        {
                            StopCoroutines(mb, null);
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.engineAwoken && !c.destroyed)
                        {
                            c.engineAwoken = false;
                            c.EngineDestroy();
                        }
                    }
                }
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.m_children.Remove(go.transform);
                    go.transform.m_parent = null;
                }
                else
                {
                    roots.Remove(go);
                }
                MarkDestroyed(go);
            }
            else if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                Deactivate(comp);
                if (comp.engineAwoken)
                {
                    comp.EngineDestroy();
                }
                if (comp.m_gameObject != null)
                {
                    comp.m_gameObject.components.Remove(comp);
                }
                comp.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        internal static void MarkDestroyed(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            go.CollectTree(tree);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                g.inWorld = false;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
        }

        // ---- scenes ----

        internal static void LoadLevel(string name)
        {
            if (name == null || !scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            s_pendingScene = name;
        }

        static void LoadPendingScene()
        {
            if (s_pendingScene == null)
            {
                return;
            }
            string name = s_pendingScene;
            s_pendingScene = null;
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.destroyed && !root.dontDestroyOnLoad)
                {
                    DestroyNow(root);
                }
            }
            RunDestroys();
            scenes[name]();
        }
    }
}
