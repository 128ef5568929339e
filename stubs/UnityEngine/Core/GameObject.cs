// Stand-in for UnityEngine.GameObject: active state, tag, layer, components, Find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> _components = new List<Component>();
        [NonSerialized] internal Transform _transform;
        [NonSerialized] internal bool _activeSelf = true;
        [NonSerialized] internal bool _isAsset;
        [NonSerialized] internal bool _dontDestroy;
        [NonSerialized] internal bool _wasActive;

        /// <summary>
        /// This is a plain field that takes any string. Unity's tag property rejects a tag that is
        /// not defined in the Tag Manager.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted here. Unity only allows layers 0 to 31.
        /// </summary>
        public int layer;
        public bool isStatic;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, null) { }

        public GameObject(string name, params Type[] components)
        {
            _name = name;
            _isAsset = Engine.s_assetDepth > 0;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            if (!_isAsset) Engine.s_roots.Add(this);
            _wasActive = !_isAsset;
            if (components != null)
                foreach (Type t in components) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return _transform; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (_isAsset || _destroyed) return false;
                Transform t = _transform;
                while (t != null)
                {
                    if (!t._gameObject._activeSelf) return false;
                    t = t._parent;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Engine.RefreshActive(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        // ---- components ----

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (need != null && !need.IsAbstract && GetComponent(need) == null) AddComponent(need);
            // There is no check for DisallowMultipleComponent or for a second Transform. Unity
            // refuses both, logs an error and returns null.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Engine.Attach(this, c);
            Engine.WakeComponent(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (type.IsInstanceOfType(c) && !c._destroyed) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in _components)
                if (!c._destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in _components)
                if (type.IsInstanceOfType(c) && !c._destroyed) list.Add(c);
            return list.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in _components)
                if (c is T && !c._destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !_isAsset) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in _transform._children)
            {
                GameObject go = child._gameObject;
                if (!includeInactive && !go._activeSelf) continue;
                c = go.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(type, includeInactive, list, true);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, list, true);
            T[] arr = new T[list.Count];
            for (int i = 0; i < arr.Length; i++) arr[i] = (T)(object)list[i];
            return arr;
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> list, bool first)
        {
            if (!includeInactive && !_activeSelf) return;
            if (first && !includeInactive && !_isAsset && !activeInHierarchy) return;
            foreach (Component c in _components)
                if (type.IsInstanceOfType(c) && !c._destroyed) list.Add(c);
            foreach (Transform child in _transform._children)
                child._gameObject.CollectInChildren(type, includeInactive, list, false);
        }

        /// <summary>
        /// This walks every ancestor whether it is active or not. Unity's overload without
        /// includeInactive skips components on inactive GameObjects.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            Transform t = _transform;
            while (t != null)
            {
                Component c = t._gameObject.GetComponent(type);
                if (c != null) return c;
                t = t._parent;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component[] GetComponentsInParent(Type type) { return GetComponentsInParent(type, false); }

        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            Transform t = _transform;
            while (t != null)
            {
                if (includeInactive || t._gameObject.activeInHierarchy || t._gameObject._isAsset)
                    list.AddRange(t._gameObject.GetComponents(type));
                t = t._parent;
            }
            return list.ToArray();
        }

        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            Component[] cs = GetComponentsInParent(typeof(T), includeInactive);
            T[] arr = new T[cs.Length];
            for (int i = 0; i < arr.Length; i++) arr[i] = (T)(object)cs[i];
            return arr;
        }

        // ---- find ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in Engine.LiveRoots())
                {
                    if (root.name != rootName || !root._activeSelf) continue;
                    if (slash < 0) return root;
                    Transform t = root._transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject root in Engine.LiveRoots())
            {
                GameObject found = FindActive(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (!go._activeSelf || go._destroyed) return null;
            if (go.name == name) return go;
            foreach (Transform child in go._transform._children)
            {
                GameObject found = FindActive(child._gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub. Unity throws a
        /// UnityException for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Object o in Engine.FindLive(typeof(GameObject)))
                if (((GameObject)o).tag == tag) list.Add((GameObject)o);
            return list.ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool got = Engine.Deliver(this, methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool got = false;
            Transform t = _transform;
            while (t != null)
            {
                got |= Engine.Deliver(t._gameObject, methodName, value);
                t = t._parent;
            }
            if (!got && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool got = Broadcast(this, methodName, parameter);
            if (!got && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        static bool Broadcast(GameObject go, string methodName, object parameter)
        {
            bool got = Engine.Deliver(go, methodName, parameter);
            foreach (Transform child in go._transform._children.ToArray())
                if (child._gameObject.activeInHierarchy)
                    got |= Broadcast(child._gameObject, methodName, parameter);
            return got;
        }
    }
}
