using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// One XML element. GetAttr leaves value unchanged and returns false when the attribute is missing
/// or does not parse. Numbers use '.' as decimal point; a Vector3 is written "x/y/z" and a Color
/// "r/g/b/a".
/// </summary>
public class fcXmlNode
{
    XmlElement _element;

    public fcXmlNode(XmlElement element)
    {
        _element = element;
    }

    public bool GetAttr(string name, ref string value)
    {
        XmlAttribute attr = _element.Attributes[name];
        if (attr == null)
            return false;

        value = attr.Value;
        return true;
    }

    public bool GetAttr(string name, ref int value)
    {
        string text = null;
        int parsed;
        if (GetAttr(name, ref text) == false || int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed) == false)
            return false;

        value = parsed;
        return true;
    }

    public bool GetAttr(string name, ref float value)
    {
        string text = null;
        float parsed;
        if (GetAttr(name, ref text) == false || _ParseFloat(text, out parsed) == false)
            return false;

        value = parsed;
        return true;
    }

    public bool GetAttr(string name, ref bool value)
    {
        string text = null;
        bool parsed;
        if (GetAttr(name, ref text) == false || bool.TryParse(text, out parsed) == false)
            return false;

        value = parsed;
        return true;
    }

    public bool GetAttr(string name, ref Vector3 value)
    {
        float[] parts = _GetFloats(name, 3);
        if (parts == null)
            return false;

        value = new Vector3(parts[0], parts[1], parts[2]);
        return true;
    }

    public bool GetAttr(string name, ref Color value)
    {
        float[] parts = _GetFloats(name, 4);
        if (parts == null)
            return false;

        value = new Color(parts[0], parts[1], parts[2], parts[3]);
        return true;
    }

    /// <summary>
    /// The child elements named name in document order, or null when there are none.
    /// </summary>
    public List<fcXmlNode> GetChilds(string name)
    {
        List<fcXmlNode> childs = null;
        foreach (XmlNode child in _element.ChildNodes)
        {
            if (child.NodeType != XmlNodeType.Element || child.Name != name)
                continue;

            if (childs == null)
                childs = new List<fcXmlNode>();
            childs.Add(new fcXmlNode((XmlElement)child));
        }

        return childs;
    }

    /// <summary>
    /// The first child element named name, or null.
    /// </summary>
    public fcXmlNode GetChild(string name)
    {
        foreach (XmlNode child in _element.ChildNodes)
        {
            if (child.NodeType == XmlNodeType.Element && child.Name == name)
                return new fcXmlNode((XmlElement)child);
        }

        return null;
    }

    /// <summary>
    /// Sets the attribute, adding it when missing.
    /// </summary>
    public void AddAttribute(string name, string value)
    {
        _element.SetAttribute(name, value);
    }

    /// <summary>
    /// Appends a child element named node_name holding one attribute, and returns it.
    /// </summary>
    public fcXmlNode AddNodeAttribute(string node_name, string attr_name, string value)
    {
        XmlElement child = _element.OwnerDocument.CreateElement(node_name);
        child.SetAttribute(attr_name, value);
        _element.AppendChild(child);
        return new fcXmlNode(child);
    }

    /// <summary>
    /// Removes node when it is a child of this element.
    /// </summary>
    public void RemoveNode(fcXmlNode node)
    {
        if (node._element.ParentNode == _element)
            _element.RemoveChild(node._element);
    }

    float[] _GetFloats(string name, int count)
    {
        string text = null;
        if (GetAttr(name, ref text) == false)
            return null;

        string[] parts = text.Split('/');
        if (parts.Length != count)
            return null;

        float[] values = new float[count];
        for (int i = 0; i < count; ++i)
        {
            if (_ParseFloat(parts[i], out values[i]) == false)
                return null;
        }

        return values;
    }

    static bool _ParseFloat(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
