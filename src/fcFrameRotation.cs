/*
 * Holds a time and a rotation vector read from a frame's XML node. Execute and EndProcess do
 * nothing here and nothing needs preloading, so the values are reachable only through p_fTime and
 * the public _rotation field. _AddChild returns null, so it takes no child frames.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcFrameRotation : fcFrameEdit
    , fcFrameBase
{
    private float   _fTime;

    public Vector3 _rotation = Vector3.zero;

    public fcFrameRotation(string name, fcXmlNode node)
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
        node.GetAttr("Rotation", ref _rotation);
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
