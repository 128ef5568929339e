/*
 * A frame event that starts a character color timer on the parent. The timer moves toward
 * _end_color over _change_time, or back to the original color when _return_orgin is set.
 * EndProcess starts the same timer again when the clip is replaced. Values come from XML
 * attributes, and nothing needs preloading.
 */
using UnityEngine;
using System.Collections.Generic;

// 캐릭터 색 변경
public class fcFrameCharacterColor : fcFrameEdit, fcFrameBase
{
    private float _fTime;

    public Color _end_color = Color.white;

    public float _change_time = 1f;

    public bool _return_orgin = false;

    public fcFrameCharacterColor(string name, fcXmlNode node)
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

        node.GetAttr("EndColor", ref _end_color);
        node.GetAttr("ChangeTime", ref _change_time);
        node.GetAttr("ReturnOrgin", ref _return_orgin);

        return true;
    }


    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        if (_return_orgin == false)
        {
            fcTimer_CharacterColor.Begin(parent, _end_color, _change_time);
        }
        else
        {
            fcTimer_CharacterColor.Begin(parent, _change_time);
        }
    }


    public void EndProcess(GameObject parent)
    {
        if (_return_orgin == false)
        {
            fcTimer_CharacterColor.Begin(parent, _end_color, _change_time);
        }
        else
        {
            fcTimer_CharacterColor.Begin(parent, _change_time);
        }
    }


    public List<string> GetPreloadList()
    {
        // Null means nothing to preload; the collectors skip it.
        return null;
    }
}
