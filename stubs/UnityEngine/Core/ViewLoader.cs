// Stand-in for Unity's prefab files: reads a view (.prefab text; one object a line, two spaces a level, "Name : Comp (field=value)", "[off]").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class ViewLoader
    {
        struct Assignment
        {
            public object target;
            public string member;
            public string value;
        }

        internal static GameObject Load(AssetSource src, string key)
        {
            string text = Encoding.UTF8.GetString(src.Read(key)).TrimStart('\uFEFF');
            List<KeyValuePair<int, GameObject>> stack = new List<KeyValuePair<int, GameObject>>();
            List<Assignment> assignments = new List<Assignment>();
            GameObject root = null;
            Engine.s_assetDepth++;
            try
            {
                foreach (string raw in text.Split('\n'))
                {
                    string line = raw.TrimEnd('\r', ' ', '\t');
                    string content = line.TrimStart(' ');
                    if (content.Length == 0 || content.StartsWith("#")) continue;
                    int indent = (line.Length - content.Length) / 2;

                    bool off = content.Contains("[off]");
                    if (off) content = content.Replace("[off]", "");
                    int colon = content.IndexOf(':');
                    string name = (colon < 0 ? content : content.Substring(0, colon)).Trim();
                    // A name in quotes keeps its spaces ("UI_SelectBox ").
                    if (name.Length > 1 && name[0] == '"' && name[name.Length - 1] == '"') name = name.Substring(1, name.Length - 2);
                    string comps = colon < 0 ? "" : content.Substring(colon + 1);

                    GameObject go = new GameObject(name);
                    go._activeSelf = !off;
                    while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent) stack.RemoveAt(stack.Count - 1);
                    if (stack.Count > 0)
                    {
                        Transform p = stack[stack.Count - 1].Value._transform;
                        go._transform._parent = p;
                        p._children.Add(go._transform);
                    }
                    else if (root == null) root = go;
                    else Debug.LogWarning("view " + key + ": second root object '" + name + "' is ignored");
                    stack.Add(new KeyValuePair<int, GameObject>(indent, go));

                    foreach (string item in SplitTop(comps))
                    {
                        string typeName = item;
                        string args = null;
                        int paren = item.IndexOf('(');
                        if (paren >= 0)
                        {
                            typeName = item.Substring(0, paren).Trim();
                            int close = item.LastIndexOf(')');
                            args = item.Substring(paren + 1, (close > paren ? close : item.Length) - paren - 1);
                        }
                        Type type = TypeFinder.Find(typeName);
                        // A type that is not found or is not a component is left off the object
                        // with a warning, whereas Unity keeps an empty missing-script slot on the
                        // object in its place.
                        if (type == null || !typeof(Component).IsAssignableFrom(type))
                        {
                            Debug.LogWarning("view " + key + ": unknown component '" + typeName + "'");
                            continue;
                        }
                        Component c;
                        if (type == typeof(Transform)) c = go._transform;
                        else
                        {
                            c = (Component)Activator.CreateInstance(type, true);
                            Engine.Attach(go, c);
                        }
                        if (args != null)
                            foreach (KeyValuePair<string, string> kv in SplitArgs(args))
                                assignments.Add(new Assignment { target = c, member = kv.Key, value = kv.Value });
                    }
                }
                if (root == null) root = new GameObject("");
                foreach (Assignment a in assignments) Assign(a, root, src, key);
                root._name = System.IO.Path.GetFileNameWithoutExtension(key);
            }
            finally
            {
                Engine.s_assetDepth--;
            }
            return root;
        }

        // Splits on commas that are outside parentheses.
        static List<string> SplitTop(string s)
        {
            List<string> parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                if (i == s.Length || (s[i] == ',' && depth == 0))
                {
                    string part = s.Substring(start, i - start).Trim();
                    if (part.Length > 0) parts.Add(part);
                    start = i + 1;
                }
                else if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
            }
            return parts;
        }

        // "a=1, b=1,2,3, c=x" -> a:1, b:1,2,3, c:x (a piece without '=' belongs to the value before it).
        static List<KeyValuePair<string, string>> SplitArgs(string s)
        {
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
            foreach (string piece in s.Split(','))
            {
                int eq = piece.IndexOf('=');
                bool quotedOpen = list.Count > 0 && OpenQuote(list[list.Count - 1].Value);
                if (eq < 0 || quotedOpen)
                {
                    if (list.Count == 0) continue;
                    KeyValuePair<string, string> last = list[list.Count - 1];
                    list[list.Count - 1] = new KeyValuePair<string, string>(last.Key, last.Value + "," + piece);
                    continue;
                }
                list.Add(new KeyValuePair<string, string>(piece.Substring(0, eq).Trim(), piece.Substring(eq + 1)));
            }
            for (int i = 0; i < list.Count; i++)
            {
                string v = list[i].Value.Trim();
                if (v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"') v = v.Substring(1, v.Length - 2);
                list[i] = new KeyValuePair<string, string>(list[i].Key, v);
            }
            return list;
        }

        static bool OpenQuote(string v)
        {
            string t = v.Trim();
            return t.StartsWith("\"") && (t.Length == 1 || !t.EndsWith("\""));
        }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Any instance field that is not readonly or const can be set, private ones included, and
        /// so can any settable property without indexer parameters, searched from the object's own
        /// type through its base types; Unity's prefab data fills only serialized fields (public or
        /// marked [SerializeField]) and never calls property setters.
        /// </summary>
        static void Assign(Assignment a, GameObject root, AssetSource src, string key)
        {
            for (Type t = a.target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(a.member, Members);
                if (f != null && !f.IsInitOnly && !f.IsLiteral)
                {
                    f.SetValue(a.target, Convert(a.value, f.FieldType, root, src, key));
                    return;
                }
                PropertyInfo p = t.GetProperty(a.member, Members);
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    p.SetValue(a.target, Convert(a.value, p.PropertyType, root, src, key));
                    return;
                }
            }
            Debug.LogWarning("view " + key + ": " + a.target.GetType().Name + " has no field '" + a.member + "'");
        }

        static object Convert(string v, Type type, GameObject root, AssetSource src, string key)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(string)) return v;
            if (type == typeof(bool)) return v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
            if (type.IsEnum) return Enum.Parse(type, v.Replace('|', ','), true);
            if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(v, type, inv);
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                string[] items = v.Length == 0 ? new string[0] : v.Split(';');
                Array arr = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(Convert(items[i].Trim(), et, root, src, key), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                if (v.Length > 0)
                    foreach (string item in v.Split(';')) list.Add(Convert(item.Trim(), et, root, src, key));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (v.Length == 0 || v == "null") return null;
                if (v.StartsWith("@"))
                {
                    string found = src.FindByName(v.Substring(1), key);
                    if (found == null)
                    {
                        Debug.LogWarning("view " + key + ": no asset '" + v + "'");
                        return null;
                    }
                    return src.Load(found, type);
                }
                Transform t = root._transform.Find(v);
                if (t == null && v == root._name) t = root._transform;
                if (t == null && v.StartsWith(root._name + "/")) t = root._transform.Find(v.Substring(root._name.Length + 1));
                if (t == null)
                {
                    Debug.LogWarning("view " + key + ": no object '" + v + "'");
                    return null;
                }
                if (type == typeof(GameObject) || type == typeof(Object)) return t._gameObject;
                // A component reference gives the first component of that type on the object found
                // by path, whereas a Unity reference names one particular component, so with two
                // of the same type on one object only the first can be reached here.
                return t._gameObject.GetComponent(type);
            }
            if (type.IsValueType)
            {
                string[] parts = v.Split(',');
                foreach (ConstructorInfo ctor in type.GetConstructors())
                {
                    ParameterInfo[] ps = ctor.GetParameters();
                    if (ps.Length != parts.Length) continue;
                    bool numeric = true;
                    foreach (ParameterInfo p in ps) numeric &= p.ParameterType.IsPrimitive;
                    if (!numeric) continue;
                    object[] args = new object[ps.Length];
                    for (int i = 0; i < ps.Length; i++) args[i] = System.Convert.ChangeType(parts[i].Trim(), ps[i].ParameterType, inv);
                    return ctor.Invoke(args);
                }
            }
            Debug.LogWarning("view " + key + ": can't read '" + v + "' as " + type.Name);
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
