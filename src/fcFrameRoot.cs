/*
 * The top of a frame-data document: it owns the parsed XML and the first level of fcFrameEdit
 * objects built from its Class nodes. LoadXml reparses the text, lets the subclass read root
 * attributes through _Load, then creates and loads one object per Class node through
 * _CreateClassType. AddChild and RemoveChild edit the XML and the list together. Clone copies the
 * root and every frame object by reflection; the clones share the XML objects but get their own
 * frame instances.
 */
using System.Collections.Generic;

public abstract class fcFrameRoot
{
    fcXml       _xml = new fcXml();
    fcXmlNode   _xmlRoot;

    private List<fcFrameEdit> _list_child = new List<fcFrameEdit>();
    //=====================================================================

    protected fcFrameRoot() { }

    public fcXmlNode p_xmlNode { get { return _xmlRoot; } }
    public string p_InnerXml { get { return _xml.p_InnerXml; } }
    public List<fcFrameEdit> p_list_child { get { return _list_child; } }

    public void LoadXml(string strXml)
    {
        _list_child.Clear();

        _xml = new fcXml();
        // Empty text starts a fresh document holding only a Root node. It skips _Load and leaves
        // the child list empty.
        if (strXml.Length == 0)
        {
            _xmlRoot = _xml.CreateRootNode("Root");
        }
        else
        {
            _xml.LoadXml(strXml);

            _xmlRoot = _xml.GetRootChild("Root");
            _Load(_xmlRoot);

            List<fcXmlNode> childs = _xmlRoot.GetChilds("Class");
            if (childs == null)
                return;

            for (int i = 0; i < childs.Count; i++)
            {
                string strValue = string.Empty;
                // A Class node missing Value or Name is skipped, as is one the subclass cannot
                // create.
                if (!childs[i].GetAttr("Value", ref strValue))
                    continue;

                string name = string.Empty;
                if (!childs[i].GetAttr("Name", ref name))
                    continue;

                fcFrameEdit pFrame = _CreateClassType(strValue, name, childs[i]);
                if (pFrame == null)
                    continue;

                pFrame.Load();
                _list_child.Add(pFrame);
            }
        }
    }

    public fcFrameEdit AddChild(string strClassType, string name)
    {
        fcXmlNode node = _xmlRoot.AddNodeAttribute("Class", "Value", strClassType);
        node.AddAttribute("Name", name);

        fcFrameEdit pFrame = _CreateClassType(strClassType, name, node);
        if (pFrame == null)
        {
            _xmlRoot.RemoveNode(node);
            return null;
        }

        _list_child.Add(pFrame);
        return pFrame;
    }

    public void RemoveChild(fcFrameEdit edit)
    {
        // Only top-level children are removed. An object nested deeper is ignored here.
        if (_list_child.Contains(edit) == false)
            return;

        edit.RemoveAll();
        _list_child.Remove(edit);

        _xmlRoot.RemoveNode(edit.p_xmlNode);
    }

    public fcFrameEdit GetChild(string strName)
    {
        // Returns the first top-level child with that name, or null. Nested children are not
        // searched.
        return _list_child.Find((item) =>
            {
                return item.p_Name == strName;
            });
    }

    public List<T> GetChilds<T>()
        where T : fcFrameEdit
    {
        List<T> list_result = new List<T>();
        for (int i = 0; i < _list_child.Count; ++i)
        {

            if (_list_child[i] is T)
            {
                list_result.Add((T)_list_child[i]);
            }
            else
            {
                list_result.AddRange(_list_child[i].GetChilds<T>());
            }
        }

        return list_result;
    }

    protected abstract fcFrameEdit _CreateClassType(string strClassType, string name, fcXmlNode node);
    protected abstract void        _Load(fcXmlNode node);

    private fcFrameEdit _MakeClone(fcFrameEdit frame_data)
    {
        fcFrameEdit frame_data_clone = null;
        System.Type t = frame_data.GetType();

        // Each frame type needs a public (string, fcXmlNode) constructor. The clone is built on
        // the same XML node as its source.
        object classObject = System.Activator.CreateInstance(t, new object[] { frame_data.p_Name, frame_data.p_xmlNode });
        frame_data_clone = classObject as fcFrameEdit;

        if (frame_data_clone == null)
            return null;

        // These flags return the type's own fields and inherited public or protected ones, but not
        // private fields of base classes. Those, such as the XML node, are set by the constructor
        // instead.
        System.Reflection.FieldInfo[] f_info = t.GetFields(
            System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.NonPublic |
            System.Reflection.BindingFlags.Instance);

        foreach (System.Reflection.FieldInfo info in f_info)
        {
            // The copy is shallow, so reference-typed fields such as a sound list or a cached
            // effect object end up shared with the source.
            info.SetValue(frame_data_clone, info.GetValue(frame_data));
        }

        // The copy above made _listChild refer to the source's list. Replacing it before filling
        // leaves the source's children untouched.
        frame_data_clone.ClearChild();

        for (int i = 0; i < frame_data.Count; ++i)
        {
            fcFrameEdit frame_data_each = _MakeClone(frame_data[i]);
            if (frame_data_each != null)
                frame_data_clone.AddChild(frame_data_each);
        }

        return frame_data_clone;
    }

    public fcFrameRoot Clone()
    {
        System.Type t = GetType();

        // Each concrete subclass needs a public parameterless constructor for Activator to build
        // the clone.
        fcFrameRoot root_clone = System.Activator.CreateInstance(t) as fcFrameRoot;
        if (root_clone == null)
            return null;

        System.Reflection.FieldInfo[] f_info = t.GetFields(
            System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.NonPublic |
            System.Reflection.BindingFlags.Instance);

        foreach (System.Reflection.FieldInfo info in f_info)
        {
            info.SetValue(root_clone, info.GetValue(this));
        }

        // GetFields on a subclass type skips this base class's private fields, so they are set by
        // hand. The XML document and root are shared, so edits through either root affect both.
        root_clone._xml = _xml;
        root_clone._xmlRoot = _xmlRoot;
        root_clone._list_child = new List<fcFrameEdit>();

        foreach (fcFrameEdit frame_edit in _list_child)
        {
            fcFrameEdit frame_data_each = _MakeClone(frame_edit);

            if (frame_data_each != null)
                root_clone._list_child.Add(frame_data_each);
        }

        // A subclass can override _Clone to finish the copy; the base returns the clone as it is.
        return _Clone(root_clone);
    }

    protected virtual fcFrameRoot _Clone(fcFrameRoot root_clone)
    {
        return root_clone;
    }

}
