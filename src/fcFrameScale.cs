/*
 * Holds a time and a scale vector read from a frame's XML node. Execute and EndProcess do nothing
 * here, so the values are reachable only through p_fTime and the public _scale field. _AddChild
 * returns null, so it takes no child frames.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcFrameScale : fcFrameEdit
    , fcFrameBase
{
    private float   _fTime;

    public Vector3 _scale = Vector3.zero;

    public fcFrameScale(string name, fcXmlNode node)
        : base(name, node)
    {
        
    }
    public float p_fTime { get { return _fTime; } set { _fTime = value; } }

    protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
    {
        return null;
    }
    protected override bool _Load(fcXmlNode node)
    {
        node.GetAttr("Time", ref _fTime);
        node.GetAttr("Scale", ref _scale);
        return true;
    }
    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
    }
    public void EndProcess(GameObject parent)
    {

    }

    public List<string> GetPreloadList()
    {
        // Returns an empty list rather than null.
        List<string> names = new List<string>();
        return names;
    }

}
