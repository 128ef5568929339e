/*
 * Base for an editable tree of frame items, each tied to one fcXmlNode, that keeps the in-memory
 * child list and the XML child nodes in step. Load runs the subclass _Load on its own node. It
 * then builds a child through _AddChild for every Type node that has a Value attribute, loads that
 * child recursively, and finally calls Sort. AddChild, RemoveChild and RemoveAll change the XML
 * and the list together. GetChilds gathers descendants of one type.
 */
using System.Collections.Generic;

public abstract class fcFrameEdit
{
    protected string _Name = string.Empty;

    fcXmlNode   _xmlNode;
    protected List<fcFrameEdit> _listChild = new List<fcFrameEdit>();

    //=====================================================================
    public fcFrameEdit(string name, fcXmlNode node)
    {
        _Name = name;
        _xmlNode = node;
    }

    public string p_Name { get { return _Name; } }
    public fcXmlNode p_xmlNode { get { return _xmlNode; } }
    public int Count { get { return _listChild.Count; } }

    public virtual void Sort()
    {
    }

    public virtual fcFrameEdit this[int iIndex] { get { return _listChild[iIndex]; } }
    public fcFrameEdit AddChild(string strType, string strName)
    {
        fcXmlNode node = _xmlNode.AddNodeAttribute("Type", "Value", strType);

        node.AddAttribute("Name", strName);
        fcFrameEdit pNode = _AddChild(node, strType, strName);
        // A null from _AddChild means the subclass accepts no child of this type. The XML node
        // just added is removed again so the document keeps matching the child list.
        if (pNode == null)
        {
            _xmlNode.RemoveNode(node);
            return null;
        }

        _listChild.Add(pNode);
        return pNode;
    }
    public void AddChild(fcFrameEdit frame_data)
    {
        _listChild.Add(frame_data);
    }

    public void RemoveAll()
    {
        for (int i = 0; i < _listChild.Count; ++i)
        {
            _listChild[i].RemoveAll();
            // Each child is emptied recursively first, then its node is detached from this node,
            // so the whole subtree leaves the XML.
            _xmlNode.RemoveNode(_listChild[i]._xmlNode);
        }

        _listChild.Clear();
    }

    public void RemoveChild(fcFrameEdit edit)
    {
        edit.RemoveAll();
        _listChild.Remove(edit);
        _xmlNode.RemoveNode(edit._xmlNode);
    }
    public bool Load()
    {
        bool bRet = _Load(_xmlNode);
        if (bRet)
        {
            List<fcXmlNode> childs = _xmlNode.GetChilds("Type");
            if (childs != null)
            {
                foreach (fcXmlNode node in childs)
                {
                    string strValue = string.Empty;
                    // Type nodes lacking a Value attribute are skipped. A missing Name only leaves
                    // the name empty.
                    if (node.GetAttr("Value", ref strValue) == false)
                        continue;

                    string strName = string.Empty;
                    node.GetAttr("Name", ref strName);

                    fcFrameEdit pNode = _AddChild(node, strValue, strName);
                    if (pNode == null)
                        continue;

                    pNode.Load();
                    _listChild.Add(pNode);
                }

                // Sort does nothing here. A subclass can override it to reorder _listChild once
                // every child has been loaded.
                Sort();
            }
        }
        return bRet;
    }

    protected abstract fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName);
    protected abstract bool        _Load(fcXmlNode node);

    public void ClearChild()
    {
        // This replaces the list without touching the XML. fcFrameRoot._MakeClone calls it after
        // copying fields by reflection, so a clone stops sharing its source's child list.
        _listChild = new List<fcFrameEdit>();
    }

    public List<T> GetChilds<T>() 
        where T : fcFrameEdit
    {
        List<T> list_result = new List<T>();
        for (int i=0;i<_listChild.Count;++i)
        {
            
            // A child that is a T is taken and not searched further. Only non-matching children
            // are descended into, so a T nested inside another T is not returned.
            if (_listChild[i] is T)
            {
                list_result.Add((T)_listChild[i]);
            }
            else
            {
                list_result.AddRange(_listChild[i].GetChilds<T>());
            }
        }

        return list_result;
    }
}
