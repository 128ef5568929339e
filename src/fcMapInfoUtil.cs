/*
 * Turns one XML attribute, or a set of same-named child nodes, into a boxed value for a given
 * field type. It returns null when the data is absent or the type is unhandled, and callers then
 * leave the field unchanged. Lists and arrays recurse per child node, reading each element from
 * that child's "value" attribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;


public class fcMapInfoUtil
{
    public static object LoadValueField(Type check_type, string attr_name, fcXmlNode node)
    {
        //列表容器
        if (null != check_type.Namespace && check_type.Namespace == "System.Collections.Generic")
        {
            // Any generic-collection type is treated as an IList and built fresh, so the result is
            // never null in this branch.
            IList list = Activator.CreateInstance(check_type) as IList;

            List<fcXmlNode> childs = node.GetChilds(attr_name);

            if (null == childs)
            {
                return list;
            }

            Type[] childs_types = check_type.GetGenericArguments();

            foreach (fcXmlNode temp in childs)
            {
                // Children whose value cannot be read are skipped, so the list can be shorter than
                // the child count.
                object obj_val = fcMapInfoUtil.LoadValueField(childs_types[0], "value", temp);

                if (null == obj_val)
                {
                    continue;
                }

                list.Add(obj_val);
            }

            return list;
        }
        else if (check_type.BaseType == typeof(Array))
        {
            // Unlike lists, arrays return null when there are no children, keeping the field's
            // existing array.
            List<fcXmlNode> list_child = node.GetChilds(attr_name);

            if (null == list_child)
            {
                return null;
            }

            Type elementType = check_type.GetElementType();

            // The length equals the child count; a child whose value fails leaves that slot at its
            // default. For example, children with values 3 and 5 give int[] {3,5}.
            Array array = Array.CreateInstance(elementType, list_child.Count);

            for (int i = 0; i < list_child.Count; ++i)
            {
                object obj_val = fcMapInfoUtil.LoadValueField(elementType, "value", list_child[i]);

                if (null == obj_val)
                {
                    continue;
                }

                array.SetValue(obj_val, i);
            }

            return array;
        }
        //数值型数据
        else if (check_type == typeof(bool))
        {
            bool variable = false;

            if (!node.GetAttr(attr_name, ref variable))
            {
                return null;
            }
            return variable;
        }
        else if (check_type == typeof(int))
        {
            int variable = 0;

            if (!node.GetAttr(attr_name, ref variable))
            {
                return null;
            }
            return variable;
        }
        else if (check_type == typeof(float))
        {
            float variable = 0;

            if (!node.GetAttr(attr_name, ref variable))
            {
                return null;
            }

            return variable;
        }
        else if (check_type == typeof(string))
        {
            string variable = string.Empty;

            if (!node.GetAttr(attr_name, ref variable))
            {
                return null;
            }
            return variable;
        }
        //单位数据
        else if (check_type == typeof(Vector2))
        {
            Vector2 variable = Vector2.zero;
            string str = string.Empty;

            if (!node.GetAttr(attr_name, ref str))
            {
                return null;
            }

            // A wrong number of "/"-separated parts still returns the zero vector, which
            // overwrites the field's default.
            string[] elements = str.Split('/');

            if (elements.Length == 2)
            {
                // Convert.ToSingle uses the invariant culture and throws on text that is not a
                // number.
                variable = new Vector2(Convert.ToSingle(elements[0], CultureInfo.InvariantCulture), Convert.ToSingle(elements[1], CultureInfo.InvariantCulture));
            }

            return variable;
        }
        else if (check_type == typeof(Vector3))
        {
            Vector3 variable = Vector3.zero;
            string str = string.Empty;

            if (!node.GetAttr(attr_name, ref str))
            {
                return null;
            }

            // For example, "1.5/0/-2" gives (1.5, 0, -2).
            string[] elements = str.Split('/');

            if (elements.Length == 3)
            {
                variable = new Vector3(Convert.ToSingle(elements[0], CultureInfo.InvariantCulture), Convert.ToSingle(elements[1], CultureInfo.InvariantCulture), Convert.ToSingle(elements[2], CultureInfo.InvariantCulture));
            }

            return variable;
        }
        else if (check_type == typeof(Vector4))
        {
            Vector4 variable = Vector4.zero;
            string str = string.Empty;

            if (!node.GetAttr(attr_name, ref str))
            {
                return null;
            }

            string[] elements = str.Split('/');

            if (elements.Length == 4)
            {
                variable = new Vector4(Convert.ToSingle(elements[0], CultureInfo.InvariantCulture), Convert.ToSingle(elements[1], CultureInfo.InvariantCulture), Convert.ToSingle(elements[2], CultureInfo.InvariantCulture), Convert.ToSingle(elements[3], CultureInfo.InvariantCulture));
            }

            return variable;
        }
        else if (check_type == typeof(Color))
        {
            Color variable = Color.white;
            string str = string.Empty;

            if (!node.GetAttr(attr_name, ref str))
            {
                return null;
            }

            string[] elements = str.Split('/');

            // The four parts are used directly as float components, so "1/0.5/0/1" is orange. A
            // malformed string returns white, which is not null and so still overwrites the field.
            if (elements.Length == 4)
            {
                variable = new Color(Convert.ToSingle(elements[0], CultureInfo.InvariantCulture), Convert.ToSingle(elements[1], CultureInfo.InvariantCulture), Convert.ToSingle(elements[2], CultureInfo.InvariantCulture), Convert.ToSingle(elements[3], CultureInfo.InvariantCulture));
            }

            return variable;
        }
        else if (check_type.BaseType == typeof(Enum))
        {
            int variable = 0;

            // The enum is read as an int and returned as a boxed int, not as the enum type.
            if (!node.GetAttr(attr_name, ref variable))
            {
                return null;
            }

            return variable;
        }

        // Types with no matching branch return null, so their fields are never set from XML.
        return null;
    }
}
