/*
 * A frame event that switches the parent to another animation clip at a time offset. If the object
 * has an fcAnimationController, the switch goes through it along with the next clip, frame index
 * and fade. Otherwise the event drives Unity's Animation component directly. In both paths
 * playback is advanced by how late the event fired: an event at 0.25 run at clip time 0.3 starts
 * the new clip 0.05 seconds in.
 */
using UnityEngine;
using System.Collections.Generic;

// 애니메이션 재생
public class fcFrameChangeAnimation : fcFrameEdit, fcFrameBase
{
    private float _fTime;

    private string _animation_name = string.Empty;

    private string _next_animation_name = string.Empty;

    private int _frame_index = 1;

    private float _fade_time = 0.2f;

    private float _animation_speed = 1f;

    public fcFrameChangeAnimation(string name, fcXmlNode node)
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

        node.GetAttr("AnimationName", ref _animation_name);
        node.GetAttr("NextAnimationName", ref _next_animation_name);
        node.GetAttr("FrameIndex", ref _frame_index);
        node.GetAttr("FadeTime", ref _fade_time);

        node.GetAttr("AnimationSpeed", ref _animation_speed);

        return true;
    }


    public void Execute(GameObject parent, float current_time, bool is_visible = true)
    {
        // Returns early when there is no Animation component, even if an fcAnimationController is
        // present.
        if (parent == null || parent.GetComponent<Animation>() == null)
        {
            return;
        }


        Animation actor_animation = parent.GetComponent<Animation>();
        // Time since the event's scheduled time, used as the new clip's start offset.
        float diff_time = current_time - _fTime;



        // 새로운 애니메이션 처리
        fcAnimationController ani_controller = parent.GetComponent<fcAnimationController>();
        if(ani_controller != null)
        {
            float fade_time = _fade_time;
            // Restarting a clip that is already playing uses no fade, so it does not blend against
            // itself.
            if (ani_controller.IsPlaying(_animation_name) == true)
            {
                fade_time = 0f;
            }

            ani_controller.Play(_animation_name, _next_animation_name, _frame_index, fade_time, diff_time);
            ani_controller.SetAnimationSpeed(_animation_name, _animation_speed);
        }
        else
        {
            // An unknown clip name gives a null state, and the event does nothing.
            AnimationState animState = actor_animation[_animation_name];
            if (animState != null)
            {
                // Stop then Play restarts a clip that is already playing. Any other clip
                // cross-fades in over _fade_time.
                if (actor_animation.IsPlaying(_animation_name) == true)
                {
                    actor_animation.Stop(_animation_name);
                    actor_animation.Play(_animation_name);
                }
                else
                {
                    actor_animation.CrossFade(_animation_name, _fade_time);
                }
                animState.time = diff_time;

                // The next clip is queued to play after this one finishes.
                if (_next_animation_name.Length > 0)
                {
                    actor_animation.PlayQueued(_next_animation_name);
                }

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
