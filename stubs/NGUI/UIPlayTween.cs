// Stand-in for NGUI's UIPlayTween: plays the tweens on its target when triggered, then calls onFinished.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public static UIPlayTween current;

    public GameObject tweenTarget;
    public Trigger trigger = Trigger.OnClick;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    public bool includeChildren;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UITweener[] mTweens;
    GameObject mTarget;
    bool mForward;

    /// <summary>
    /// Only click and press triggers are handled here; NGUI's UIPlayTween also plays on hover,
    /// select and double-click triggers.
    /// </summary>
    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick) Play(true);
    }

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        if (trigger == Trigger.OnPress || (trigger == Trigger.OnPressTrue && isPressed) || (trigger == Trigger.OnPressFalse && !isPressed))
            Play(isPressed || trigger != Trigger.OnPress);
    }

    public void Play(bool forward)
    {
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        if (!go.activeInHierarchy)
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
            NGUITools.SetActive(go, true);
        }

        // Tweens are not filtered by tween group here, while NGUI's UIPlayTween plays only the
        // tweens whose tweenGroup matches its own.
        mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        mTarget = go;
        if (playDirection == Direction.Reverse) forward = !forward;
        mForward = forward;

        if (mTweens.Length == 0)
        {
            mTweens = null;
            Finish();
            return;
        }

        foreach (UITweener tw in mTweens)
        {
            if (playDirection == Direction.Toggle) tw.Toggle();
            else
            {
                tw.Play(forward);
                if (resetOnPlay) tw.ResetToBeginning();
            }
        }
    }

    void Update()
    {
        if (mTweens == null) return;
        foreach (UITweener tw in mTweens)
            if (tw != null && tw.enabled) return;
        mTweens = null;
        Finish();
    }

    void Finish()
    {
        if ((disableWhenFinished == DisableCondition.DisableAfterForward && mForward) ||
            (disableWhenFinished == DisableCondition.DisableAfterReverse && !mForward))
            NGUITools.SetActive(mTarget, false);

        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onFinished);
            current = null;
        }
    }
}
