// Stand-in for UnityEngine.AndroidJavaObject/AndroidJavaClass/AndroidJNI: calls go by reflection to the .NET class of the Java name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal Type _type;
        internal object _instance;

        internal AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args)
        {
            _type = JavaBridge.FindClass(className);
            object[] a = JavaBridge.Unwrap(args);
            foreach (ConstructorInfo c in _type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object[] conv;
                if (JavaBridge.Fits(c.GetParameters(), a, out conv)) { _instance = c.Invoke(conv); return; }
            }
            // Failures here and in JavaBridge throw a plain Exception whose message starts with
            // the Java error name, while Unity throws AndroidJavaException.
            throw new Exception("java.lang.NoSuchMethodError: no constructor of " + className + " with " + a.Length + " arguments");
        }

        internal static AndroidJavaObject Wrap(object o)
        {
            if (o == null) return null;
            AndroidJavaObject w = o as AndroidJavaObject;
            if (w != null) return w;
            return new AndroidJavaObject { _type = o.GetType(), _instance = o };
        }

        public void Call(string methodName, params object[] args) { JavaBridge.Call(_type, _instance, methodName, args, false); }
        public T Call<T>(string methodName, params object[] args) { return JavaBridge.As<T>(JavaBridge.Call(_type, _instance, methodName, args, false)); }
        public void CallStatic(string methodName, params object[] args) { JavaBridge.Call(_type, null, methodName, args, true); }
        public T CallStatic<T>(string methodName, params object[] args) { return JavaBridge.As<T>(JavaBridge.Call(_type, null, methodName, args, true)); }
        public T Get<T>(string fieldName) { return JavaBridge.As<T>(JavaBridge.GetField(_type, _instance, fieldName, false)); }
        public T GetStatic<T>(string fieldName) { return JavaBridge.As<T>(JavaBridge.GetField(_type, null, fieldName, true)); }
        public void Set<T>(string fieldName, T val) { JavaBridge.SetField(_type, _instance, fieldName, val, false); }
        public void SetStatic<T>(string fieldName, T val) { JavaBridge.SetField(_type, null, fieldName, val, true); }

        /// <summary>
        /// This releases nothing, while in Unity Dispose frees the JNI reference held by the
        /// object.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            _type = JavaBridge.FindClass(className);
        }
    }

    public static class AndroidJNI
    {
        static readonly List<Type> s_classes = new List<Type>();
        static readonly List<string> s_fields = new List<string>();

        public static IntPtr FindClass(string name)
        {
            s_classes.Add(JavaBridge.FindClass(name));
            // This returns a 1-based position in s_classes, not a JNI class reference. Every call
            // adds a new entry, even for a class that was already found.
            return new IntPtr(s_classes.Count);
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            // clazz and sig are ignored, and the name is not checked until the field is read. JNI
            // instead resolves the field in that class, by name and signature, at this point.
            s_fields.Add(name);
            return new IntPtr(s_fields.Count);
        }

        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
        {
            Type t = s_classes[clazz.ToInt32() - 1];
            return JavaBridge.As<int>(JavaBridge.GetField(t, null, s_fields[fieldID.ToInt32() - 1], true));
        }
    }

    internal static class JavaBridge
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;

        internal static Type FindClass(string javaName)
        {
            // Java names are mapped to .NET names, so java/lang/Thread$State becomes
            // java.lang.Thread+State, while Unity resolves the Java class itself.
            string name = javaName.Replace('/', '.').Replace('$', '+');
            Type t = Search(name);
            if (t == null)
            {
                try { Assembly.Load("Android"); } catch (Exception) { }
                t = Search(name);
            }
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + javaName);
            return t;
        }

        static Type Search(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null) return t;
            }
            return null;
        }

        internal static object[] Unwrap(object[] args)
        {
            if (args == null) return new object[0];
            object[] a = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject j = args[i] as AndroidJavaObject;
                a[i] = j != null ? (j._instance ?? j._type) : args[i];
            }
            return a;
        }

        internal static bool Fits(ParameterInfo[] ps, object[] args, out object[] converted)
        {
            converted = null;
            if (ps.Length != args.Length) return false;
            object[] c = new object[args.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                object v = args[i];
                if (v == null) { if (pt.IsValueType) return false; c[i] = null; continue; }
                if (pt.IsInstanceOfType(v)) { c[i] = v; continue; }
                if (pt.IsPrimitive && v.GetType().IsPrimitive)
                {
                    // Unlike Unity, which picks a Java signature from the argument types, this
                    // stub converts primitives to fit the parameter. A double passed to an int
                    // parameter is therefore rounded, so 2.7 becomes 3.
                    try { c[i] = Convert.ChangeType(v, pt); continue; }
                    catch (Exception) { return false; }
                }
                return false;
            }
            converted = c;
            return true;
        }

        internal static object Call(Type type, object instance, string name, object[] args, bool isStatic)
        {
            object[] a = Unwrap(args);
            BindingFlags flags = Any | (isStatic ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.FlattenHierarchy;
            foreach (MethodInfo m in type.GetMethods(flags))
            {
                if (m.Name != name) continue;
                object[] conv;
                if (!Fits(m.GetParameters(), a, out conv)) continue;
                try
                {
                    return m.Invoke(isStatic ? null : instance, conv);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException ?? e;
                }
            }
            throw new Exception("java.lang.NoSuchMethodError: no " + (isStatic ? "static " : "") + "method " + name + " with " + a.Length + " arguments in " + type.FullName);
        }

        internal static object GetField(Type type, object instance, string name, bool isStatic)
        {
            BindingFlags flags = Any | (isStatic ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.FlattenHierarchy;
            FieldInfo f = type.GetField(name, flags);
            if (f != null) return f.GetValue(isStatic ? null : instance);
            PropertyInfo p = type.GetProperty(name, flags);
            if (p != null) return p.GetValue(isStatic ? null : instance);
            throw new Exception("java.lang.NoSuchFieldError: no " + (isStatic ? "static " : "") + "field " + name + " in " + type.FullName);
        }

        internal static void SetField(Type type, object instance, string name, object value, bool isStatic)
        {
            BindingFlags flags = Any | (isStatic ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.FlattenHierarchy;
            object v = Unwrap(new object[] { value })[0];
            FieldInfo f = type.GetField(name, flags);
            if (f != null) { f.SetValue(isStatic ? null : instance, v); return; }
            PropertyInfo p = type.GetProperty(name, flags);
            if (p != null) { p.SetValue(isStatic ? null : instance, v); return; }
            throw new Exception("java.lang.NoSuchFieldError: no " + (isStatic ? "static " : "") + "field " + name + " in " + type.FullName);
        }

        internal static T As<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)AndroidJavaObject.Wrap(value);
            if (value == null) return default(T);
            if (value is T) return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
