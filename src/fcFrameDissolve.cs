/*
 * A frame action, read from an XML node, that passes a texture, colour, duration and thinness
 * value to fcTimer_Dissolve.Begin for the object it is run on. _Load copies the settings from node
 * attributes. Execute loads the texture by name plus .png and starts the timer. GetPreloadList
 * reports that same file name, and _AddChild returns null, so no child frames are ever created.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcFrameDissolve : fcFrameEdit
    , fcFrameBase
{
    private float   _fTime;

    private Texture2D _dissolve_texture;

    public Color _dissolve_color = Color.red;
    public float _dissolve_time = 1f;
    public float _dissolve_thin = 0.04f;

    public string _texture_name = string.Empty;

    public fcFrameDissolve(string name, fcXmlNode node)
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
        node.GetAttr("DissolveColor", ref _dissolve_color);
        node.GetAttr("DissolveTime", ref _dissolve_time);   
        node.GetAttr("TextureName", ref _texture_name);
        node.GetAttr("DissolveThin", ref _dissolve_thin);
        return true;
    }
    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        // The texture is fetched from the resource manager on each Execute. The name built here
        // must match the one GetPreloadList returns, since both append .png to TextureName.
        _dissolve_texture = fcSingleton<fcResourceManager>.Instance.Load(_texture_name + ".png") as Texture2D;

        fcTimer_Dissolve.Begin(parent, _dissolve_time, _dissolve_texture, _dissolve_color, _dissolve_thin);

       
    }
    public void EndProcess(GameObject parent)
    {

    }

    public List<string> GetPreloadList()
    {
        // This is a single-entry list. With no TextureName attribute it still holds ".png".
        List<string> names = new List<string>() { _texture_name + ".png" };
        return names;
    }

}
