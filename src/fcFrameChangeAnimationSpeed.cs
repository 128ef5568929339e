/*
 * A frame event that sets the playback speed of a named clip on the parent. It goes through
 * fcAnimationController when present, otherwise it sets the Animation state directly. Time, clip
 * name and speed come from XML, and it needs no preloading or cleanup.
 */
using UnityEngine;
using System.Collections.Generic;

// 애니메이션 스피드 변경
public class fcFrameChangeAnimationSpeed : fcFrameEdit, fcFrameBase
{
    private float _fTime;

    private string _animation_name = string.Empty;

    private float _animation_speed = 1f;

    public fcFrameChangeAnimationSpeed(string name, fcXmlNode node) : base(name, node)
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

        node.GetAttr("AnimationName", ref _animation_name);
        node.GetAttr("AnimationSpeed", ref _animation_speed);

        return true;
    }


    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        if (parent == null)
        {
            return;
        }

        fcAnimationController ani_controller = parent.GetComponent<fcAnimationController>();
        if (ani_controller != null)
        {
            ani_controller.SetAnimationSpeed(_animation_name, _animation_speed);
        }
        else
        {
            // This path expects an Animation component when there is no controller. An unknown
            // clip name gives a null state, and nothing changes.
            AnimationState animState = parent.GetComponent<Animation>()[_animation_name];
            if (animState != null)
            {
                animState.speed = _animation_speed;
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
