/*
 * Works like the color event but for illumination. Execute starts fcTimer_CharacterIlluminated
 * toward _end_color and intensity _end_int over _change_time, or back to the original values when
 * _return_orgin is set. EndProcess repeats the same call when the clip is replaced. All fields
 * come from XML attributes, and GetPreloadList returns null.
 */
using UnityEngine;
using System.Collections.Generic;

// 캐릭터 색 변경
public class fcFrameCharacterIlluminated : fcFrameEdit, fcFrameBase
{
    private float _fTime;

    public Color _end_color = Color.white;

    /// <summary>
    /// Target intensity, read from EndInt and not passed when returning to the original values.
    /// </summary>
    public float _end_int = 1f;

    public float _change_time = 1f;

    public bool _return_orgin = false;

    public fcFrameCharacterIlluminated(string name, fcXmlNode node)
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
        node.GetAttr("EndInt", ref _end_int);
        node.GetAttr("ChangeTime", ref _change_time);
        node.GetAttr("ReturnOrgin", ref _return_orgin);

        return true;
    }


    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        // 새로운 값으로 변경
        if (_return_orgin == false)
        {
            fcTimer_CharacterIlluminated.Begin(parent, _end_color, _end_int, _change_time);
        }
        else // 기존의 값으로 변경
        {
            fcTimer_CharacterIlluminated.Begin(parent, _change_time);
        }
    }


    public void EndProcess(GameObject parent)
    {
        if (_return_orgin == false)
        {
            fcTimer_CharacterIlluminated.Begin(parent, _end_color, _end_int, _change_time);
        }
        else
        {
            fcTimer_CharacterIlluminated.Begin(parent, _change_time);
        }
    }


    public List<string> GetPreloadList()
    {
        return null;
    }
}
