/*
 * A timed frame event, loaded from XML, that switches one object on or off when executed. It
 * searches the hierarchy under the parent's root, depth first, and sets the active state of the
 * first object whose name matches the configured object name. The time, name and active flag come
 * from attributes in _Load. It takes no child events and has nothing to preload.
 */
using UnityEngine;
using System.Collections.Generic;

// 오브젝트 활성화
public class fcFrameActiveObject : fcFrameEdit, fcFrameBase
{
    private float _fTime;

    private string _object_name = string.Empty;

    private bool _active = true;

    public fcFrameActiveObject(string name, fcXmlNode node)
        : base(name, node)
    {
    }

    public float p_fTime
    {
        get { return _fTime; }
        set { _fTime = value; }
    }

    protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
    {
        return null;
    }


    protected override bool _Load(fcXmlNode node)
    {
        node.GetAttr("Time", ref _fTime);

        node.GetAttr("ObjectName", ref _object_name);
        node.GetAttr("Active", ref _active);

        return true;
    }


    /// <summary>
    /// Returns true at the first match, so only the first same-named object in depth-first order is
    /// changed and later ones are left alone.
    /// </summary>
    private bool _ActiveChild(Transform parent)
    {
        if (parent.name == _object_name)
        {
            parent.gameObject.SetActive(_active);

            return true;
        }
        else
        {
            foreach (Transform child in parent)
            {
                if (_ActiveChild(child) == true)
                {
                    return true;
                }
            }
        }

        return false;
    }


    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        Transform actor = parent.transform.root;

        // The search starts at the root's children, so the root object itself is never toggled,
        // even if its name matches.
        foreach (Transform child in actor)
        {
            if (_ActiveChild(child) == true)
            {
                break;
            }
        }
    }


    public void EndProcess(GameObject parent)
    {
    }


    public List<string> GetPreloadList()
    {
        return new List<string>();
    }
}
