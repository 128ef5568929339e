/*
 * A frame event that changes the main camera's field of view over time, only when it fires on the
 * player's hero. _Load reads the target FOV, duration, return flag and curve mode, then picks an
 * easing curve once. ProcessZoom starts an fcTimer_ZoomInOut either toward _fov or back to the
 * original view. It runs on Execute and again on EndProcess.
 */
using UnityEngine;
using System.Collections.Generic;

// 카메라 줌
public class fcFrameCamZoom : fcFrameEdit, fcFrameBase
{
    private float _fTime;

    public float _fov = 15f;

    public float _change_time = 1f;

    public bool _return_orgin;

    /// <summary>
    /// Picks the easing curve: 1, 2 and 3 select preset eases, and any other value, including 0,
    /// falls back to linear.
    /// </summary>
    public int _cure_mode = 0;

    AnimationCurve _select_curve;

    public fcFrameCamZoom(string name, fcXmlNode node)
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

        node.GetAttr("FOV", ref _fov);
        node.GetAttr("ChangeTime", ref _change_time);
        node.GetAttr("ReturnOrgin", ref _return_orgin);
        node.GetAttr("CureMode", ref _cure_mode);

        // The curve is chosen at load time, so changing _cure_mode later has no effect until
        // UpdateCureMode runs again.
        UpdateCureMode();

        return true;
    }


    void UpdateCureMode()
    {
        if (_cure_mode == 1)
        {
            _select_curve = fcAnimationCurvePreset.CreateEaseInEaseOutCurve();
        }
        else if (_cure_mode == 2)
        {
            _select_curve = fcAnimationCurvePreset.CreateEaseIn2EaseOutCurve();
        }
        else if (_cure_mode == 3)
        {
            _select_curve = fcAnimationCurvePreset.CreateEaseInEaseOutCurve2();
        }
        else
        {
            _select_curve = fcAnimationCurvePreset.CreateLinearCurve();
        }
    }


    private void ProcessZoom(GameObject parent)
    {
        // Any object other than the player's hero is skipped, so other characters carrying the
        // same event do not move the camera.
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject != parent)
        {
            return;
        }

        if (_return_orgin == false)
        {
            fcTimer_ZoomInOut.Begin(Camera.main.gameObject, _fov, _change_time, _select_curve);
        }
        else
        {
            fcTimer_ZoomInOut.Begin(Camera.main.gameObject, _change_time, _select_curve);
        }
    }


    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        ProcessZoom(parent);
    }


    public void EndProcess(GameObject parent)
    {
        // The same zoom is started again when the clip is replaced, whether or not Execute already
        // ran for this event.
        ProcessZoom(parent);
    }


    public List<string> GetPreloadList()
    {
        return null;
    }
}
