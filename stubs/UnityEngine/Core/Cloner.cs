// Stand-in for Unity's object copying behind Instantiate: a deep copy of a GameObject tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        sealed class RefEq : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original._destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject src = comp != null ? comp.gameObject : original as GameObject;
            if (src == null)
            {
                // Objects outside a GameObject tree get a memberwise copy, so arrays, lists and
                // other referenced objects stay shared with the original; Unity copies their
                // serialized data.
                Object copy = (Object)CloneShallow(original);
                copy._id = Object.NextId();
                copy._destroyPending = false;
                copy._name = original._name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(new RefEq());
            GameObject dst;
            Engine.s_assetDepth++;
            try
            {
                dst = CopyTree(src, map);
            }
            finally
            {
                Engine.s_assetDepth--;
            }
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
            {
                if (kv.Key is Component && !(kv.Key is Transform))
                    CopyFields(kv.Key, kv.Value, map, 0, true);
            }
            dst._name = src._name + "(Clone)";

            bool asset = Engine.s_assetDepth > 0;
            if (!asset) Engine.MakeLive(dst);
            if (parent != null)
            {
                dst._transform._parent = parent;
                parent._children.Add(dst._transform);
                if (worldStays)
                {
                    dst._transform.position = src._transform.position;
                    dst._transform.rotation = src._transform.rotation;
                }
            }
            else if (!asset) Engine.s_roots.Add(dst);
            if (position.HasValue) dst._transform.position = position.Value;
            if (rotation.HasValue) dst._transform.rotation = rotation.Value;
            if (!asset) Engine.WakeTree(dst);

            object result;
            return comp != null ? (Object)(map.TryGetValue(comp, out result) ? result : null) : dst;
        }

        static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object CloneShallow(object o) { return s_memberwiseClone.Invoke(o, null); }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src._name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.isStatic = src.isStatic;
            dst._activeSelf = src._activeSelf;
            Transform st = src._transform, dt = dst._transform;
            dt._localPosition = st._localPosition;
            dt._localRotation = st._localRotation;
            dt._localScale = st._localScale;
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)nc)._enabled = b._enabled;
                Engine.Attach(dst, nc);
                map[c] = nc;
            }
            foreach (Transform child in st._children)
            {
                if (child._destroyed) continue;
                GameObject cc = CopyTree(child._gameObject, map);
                cc._transform._parent = dt;
                dt._children.Add(cc._transform);
            }
            return dst;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        static bool Serialized(FieldInfo f, bool allFields)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (allFields || f.IsPublic) return true;
            foreach (object a in f.GetCustomAttributes(true))
                if (a.GetType().Name == "SerializeField") return true;
            return false;
        }

        // Copies the serialized fields of src onto dst. Types of the engine assembly copy all their fields
        // (the engine keeps their state natively); script types copy public and [SerializeField] fields.
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth, bool component)
        {
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                bool all = component && t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Serialized(f, all) || (!all && !SerializedType(f.FieldType))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null field stays null in the copy; Unity's serializer gives a null field of a
            // [Serializable] class type a new default instance.
            if (v == null) return null;
            Object o = v as Object;
            if (o != null)
            {
                object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            Array a = v as Array;
            if (a != null)
            {
                Array na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && depth < 10 && !IsSystem(t) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object n = Activator.CreateInstance(t);
                CopyFields(v, n, map, depth + 1, false);
                return n;
            }
            return v;
        }

        // A script field of a type the engine does not serialize (a Dictionary, a plain class) keeps the
        // copy's own value from its initializer.
        static bool SerializedType(Type t)
        {
            if (t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !IsSystem(t);
        }

        static bool IsSystem(Type t)
        {
            return t.Namespace != null && t.Namespace.StartsWith("System");
        }
    }
}
