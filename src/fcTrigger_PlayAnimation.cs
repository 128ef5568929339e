/*
 * On trigger, plays the listed clips on the target's Animation one after another. Each call starts
 * a new sequence coroutine, so repeated triggers can overlap.
 */
using UnityEngine;
using System.Collections;

public class fcTrigger_PlayAnimation : fcTrigger
{
    public GameObject _taget_object;
    public string[] _animation_name;

    private Animation _animation;
    private AnimationState _current_state;

    protected override void Execution()
    {
        // Skips a missing target, a target without an Animation component, or an empty clip list.
        if(_taget_object == null || _taget_object.GetComponent<Animation>() == null || _animation_name.Length <= 0) {
            return;
        }
        _animation = _taget_object.GetComponent<Animation>();
        StartCoroutine(UpdateAnimation());
    }

    System.Collections.IEnumerator UpdateAnimation()
    {
        int index = 0;
        _current_state = null;
        while (_animation_name.Length > index) {
            // The next clip starts when the current state's normalized time reaches 1. This is
            // checked at the end of each frame, so clips chain once per pass through the list.
            if (_current_state == null || _current_state.normalizedTime >= 1f) {
                _animation.Blend(_animation_name[index]);
                _current_state = _animation[_animation_name[index]];
                index++;
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
