// Stand-in for the Unity player loop: the live objects, script callbacks, Invoke, coroutines and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        internal static List<GameObject> s_roots = new List<GameObject>();
        internal static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        internal static List<Object> s_destroyQueue = new List<Object>();
        internal static List<KeyValuePair<float, Object>> s_delayedDestroy = new List<KeyValuePair<float, Object>>();
        internal static List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        internal static List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static int s_assetDepth;

        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Clear()
        {
            s_roots.Clear();
            s_behaviours.Clear();
            s_pendingStart.Clear();
            s_destroyQueue.Clear();
            s_delayedDestroy.Clear();
            s_invokes.Clear();
            s_coroutines.Clear();
            s_assetDepth = 0;
        }

        // ---- reflection ----

        // argCount -1: prefer no parameter, else one.
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo one = null;
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (argCount == -1 && n == 0) { found = m; break; }
                    if (argCount >= 0 && n == argCount) { found = m; break; }
                    if (n == 1 && one == null) one = m;
                }
                if (found == null && argCount == -1) found = one;
                if (found == null && argCount == 1)
                    foreach (MethodInfo m in t.GetMethods(AnyInstance))
                        if (m.Name == name && m.GetParameters().Length == 0) { found = m; break; }
                if (found != null) break;
            }
            s_methods[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Invoke(mb, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        static object[] Args(MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return null;
            Type pt = ps[0].ParameterType;
            if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
            return new object[] { value };
        }

        internal static bool Deliver(GameObject go, string name, object value)
        {
            bool got = false;
            foreach (Component c in go._components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb._destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), name, value != null ? 1 : -1);
                if (m == null || m.GetParameters().Length > 1) continue;
                got = true;
                Invoke(mb, m, Args(m, value));
            }
            return got;
        }

        // ---- lifecycle ----

        internal static void Attach(GameObject go, Component c)
        {
            c._gameObject = go;
            go._components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !go._isAsset)
            {
                s_behaviours.Add(mb);
                s_pendingStart.Add(mb);
            }
        }

        // Awake and OnEnable for a component that has just joined a live object.
        internal static void WakeComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c._gameObject._isAsset || !c._gameObject.activeInHierarchy) return;
            Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb._awoken)
            {
                mb._awoken = true;
                Call(mb, "Awake");
            }
            if (mb._enabled && !mb._onEnabled && !mb._destroyed && mb._gameObject.activeInHierarchy)
            {
                mb._onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (!mb._onEnabled) return;
            mb._onEnabled = false;
            Call(mb, "OnDisable");
        }

        // Runs the enable/disable callbacks of every object under go whose activeInHierarchy changed.
        internal static void RefreshActive(GameObject go)
        {
            if (go._isAsset || go._destroyed) return;
            bool now = go.activeInHierarchy;
            if (now != go._wasActive)
            {
                go._wasActive = now;
                foreach (Component c in go._components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb._destroyed) continue;
                    if (now) Activate(mb);
                    else
                    {
                        Deactivate(mb);
                        foreach (Coroutine co in s_coroutines)
                            if (co._owner == (object)mb) co._finished = true;
                    }
                }
            }
            foreach (Transform child in go._transform._children.ToArray())
                RefreshActive(child._gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || b._gameObject == null || b._gameObject._isAsset || !b._gameObject.activeInHierarchy) return;
            if (b._enabled) Activate(mb);
            else Deactivate(mb);
        }

        // Marks a freshly built tree as live and wakes it (Instantiate, scene build).
        internal static void MakeLive(GameObject go)
        {
            go._isAsset = false;
            foreach (Component c in go._components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    s_behaviours.Add(mb);
                    s_pendingStart.Add(mb);
                }
            }
            foreach (Transform child in go._transform._children) MakeLive(child._gameObject);
        }

        // Awake and OnEnable of the tree's active objects, parents first. An object that an earlier Awake
        // deactivates is not woken until it is activated (RefreshActive), as the engine does.
        internal static void WakeTree(GameObject go)
        {
            go._wasActive = go.activeInHierarchy;
            if (go._wasActive)
                foreach (Component c in go._components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb._destroyed && go.activeInHierarchy) Activate(mb);
                }
            foreach (Transform child in go._transform._children.ToArray()) WakeTree(child._gameObject);
        }

        // ---- destruction ----

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    go._activeSelf = false;
                    RefreshActive(go);
                }
                DestroyTree(go);
                Transform p = go._transform._parent;
                if (p != null) p._children.RemoveAll(t => ReferenceEquals(t, go._transform));
                else s_roots.RemoveAll(r => ReferenceEquals(r, go));
                return;
            }
            Transform tr = obj as Transform;
            if (tr != null)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Deactivate(mb);
                    if (mb._awoken) Call(mb, "OnDestroy");
                }
                if (c._gameObject != null) c._gameObject._components.RemoveAll(x => ReferenceEquals(x, c));
                c._destroyed = true;
                return;
            }
            obj._destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb._awoken && !mb._destroyed) Call(mb, "OnDestroy");
                c._destroyed = true;
            }
            foreach (Transform child in go._transform._children.ToArray()) DestroyTree(child._gameObject);
            go._destroyed = true;
        }

        // ---- queries ----

        internal static List<GameObject> LiveRoots()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_roots)
                if (!go._destroyed) list.Add(go);
            return list;
        }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject root in LiveRoots()) Collect(root, type, found);
            return found;
        }

        static void Collect(GameObject go, Type type, List<Object> found)
        {
            if (!go._activeSelf || go._destroyed) return;
            if (type.IsInstanceOfType(go)) found.Add(go);
            foreach (Component c in go._components)
                if (!c._destroyed && type.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in go._transform._children) Collect(child._gameObject, type, found);
        }

        // ---- the frame ----

        internal static void Frame()
        {
            SceneManagement.SceneManager.ApplyPending();

            // Start
            foreach (MonoBehaviour mb in s_pendingStart.ToArray())
            {
                if (mb._destroyed) { s_pendingStart.RemoveAll(x => ReferenceEquals(x, mb)); continue; }
                if (mb._started || !mb._awoken || !mb.isActiveAndEnabled) continue;
                mb._started = true;
                s_pendingStart.Remove(mb);
                MethodInfo m = FindMethod(mb.GetType(), "Start", 0);
                if (m == null || m.GetParameters().Length != 0) continue;
                IEnumerator routine = Invoke(mb, m, null) as IEnumerator;
                if (routine != null && !mb._destroyed) mb.StartCoroutine(routine);
            }

            // Invoke
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.due > Time.time || !s_invokes.Contains(e)) continue;
                if (e.owner._destroyed) { s_invokes.Remove(e); continue; }
                if (e.rate > 0f) e.due += e.rate;
                else s_invokes.Remove(e);
                Call(e.owner, e.method);
            }

            // Only Update, LateUpdate and OnGUI are ticked. Unity also runs FixedUpdate on its
            // fixed timestep, and this loop never calls it.
            Tick("Update");

            // coroutines
            int frame = Time.frameCount;
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (Dead(c) || c._lastFrame == frame || c.WaitsForEndOfFrame || c.Waiting()) continue;
                c._lastFrame = frame;
                c.Step();
            }

            Tick("LateUpdate");
            // Here OnGUI runs once per frame with no event. Unity calls it at least twice per
            // frame, for layout and repaint, and again for each input event.
            Tick("OnGUI");

            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (Dead(c) || !c.WaitsForEndOfFrame) continue;
                c._lastFrame = frame;
                c.Step();
            }
            s_coroutines.RemoveAll(Dead);

            // destruction
            for (int i = s_delayedDestroy.Count - 1; i >= 0; i--)
            {
                if (s_delayedDestroy[i].Key > Time.time) continue;
                Object o = s_delayedDestroy[i].Value;
                s_delayedDestroy.RemoveAt(i);
                Object.Destroy(o);
            }
            while (s_destroyQueue.Count > 0)
            {
                Object[] batch = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            s_behaviours.RemoveAll(b => b._destroyed);
            s_invokes.RemoveAll(e => e.owner._destroyed);

            Time.Advance();
        }

        static bool Dead(Coroutine c)
        {
            if (c._finished) return true;
            if (c._owner._destroyed || !c._owner._gameObject.activeInHierarchy) { c._finished = true; return true; }
            return false;
        }

        static void Tick(string name)
        {
            // Behaviours tick in the order they were registered. Unity orders them by its Script
            // Execution Order settings.
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb._destroyed || !mb._started || !mb._enabled) continue;
                MethodInfo m = FindMethod(mb.GetType(), name, 0);
                if (m == null || m.GetParameters().Length != 0) continue;
                if (!mb._gameObject.activeInHierarchy) continue;
                Invoke(mb, m, null);
            }
        }
    }
}
