/*
 * Draws an immediate-mode panel for one character. The panel has a combo of animation names, an
 * index text field, a play/pause button and a time slider. The constructor lists the Animation
 * clip names and then the frame names from any mix-animation XML, and makes sure an
 * fcAnimationController exists. RenderUI is called from OnGUI: AnimationAndMode plays or replays
 * the chosen entry, then RenderSlider shows or scrubs its time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class fcCharacterRenderUI
{
    float fSliderTime = 0.0f;

    // 캐릭터
    GameObject gameObject;

    // 애니메이션
    ComboBox comboAnimation = new ComboBox();
    /// <summary>
    /// Clip names come first and mix frame names after them, so the index returned by the combo
    /// selects from this order.
    /// </summary>
    List<GUIContent> listAnimContent = new List<GUIContent>();

    // 슬라이너(애니메이션)
    Rect sliderRect = new Rect(30, Screen.height - 50, Screen.width - 70, 10);

    // 애니메이션 진행 상태
    fcAnimationController animController;
    AnimationState animState;

    /// <summary>
    /// -1 means nothing has been chosen yet. The slider and button are hidden, and the combo shows
    /// "Animation".
    /// </summary>
    int selectAni = -1;
    
    bool bPlay = true;

    public fcCharacterRenderUI(GameObject goObject)
    {
        gameObject = goObject;
                
        // 애니메이션 리스트화
        foreach(AnimationState animState in gameObject.GetComponent<Animation>())
        {            
            listAnimContent.Add(new GUIContent(animState.name));
        }

        fcMixAnimationData _mix_anim = gameObject.GetComponent<fcMixAnimationData>();

        if (_mix_anim != null)
        {
		    fcMixAnimationRoot _mix_root = new fcMixAnimationRoot();
            _mix_root.LoadXml(_mix_anim._xml_data);

            foreach( fcFrameEdit _frame_edit in _mix_root.p_list_child )
            {
                // 프레임 리스트화
                listAnimContent.Add(new GUIContent(_frame_edit.p_Name));
            }
        }

        animController = gameObject.GetComponent<fcAnimationController>();

        if (animController == null)
        {
            animController = gameObject.AddComponent<fcAnimationController>();
        }
    }

    string playName = string.Empty;
    /// <summary>
    /// Parsed into the third argument of Play; empty or non-numeric text gives 0.
    /// </summary>
    string _index_num = "0";

    public void RenderUI(float fStartY)
    {
        // 애니메이션 및 보간
        fStartY = AnimationAndMode(fStartY);
        fStartY = fStartY + 10.0f;

        // 슬라이더
        RenderSlider();
    }

    float AnimationAndMode(float fStartY)
    {
        #region 애니메이션 콤보

        string _prev_num = _index_num;

        _index_num = GUI.TextField(new Rect(180, fStartY, 50, 20), _index_num);

        int animationList = comboAnimation.List(new Rect(10, fStartY, 150, 20), selectAni == -1 ? "Animation" : listAnimContent[selectAni].text, listAnimContent.ToArray(), null);

        // If List returns -1, nothing is played or checked on this call.
        if (animationList == -1)
            return fStartY + 20.0f;

        if (animState != animController.p_CurrentAnimState)
        {
            animState = animController.p_CurrentAnimState;
        }

        // Playback restarts when the combo index changes or when the index text was edited on this
        // call.
        if (selectAni != animationList || _prev_num != _index_num)
        {
            string animationName = listAnimContent[animationList].text;

            // _ 가 있는 애니메이션이면
            int _under_score_pos = animationName.LastIndexOf('_');

            // Keeps only the text after the last underscore, so "Base_Run" plays "Run". A name
            // with no underscore gives -1 + 1 = 0 and is used whole.
            playName = animationName.Substring(_under_score_pos + 1);

            int _num = 0;

            if (_index_num.Length > 0)
            {
                int.TryParse(_index_num, out _num);
            }

            animState = animController.Play(playName, string.Empty, _num, 0.0f, 0.0f);
            selectAni = animationList;
            fSliderTime = 0;

            // A new animation starts at slider time 0 and stays frozen if playback is paused.
            animState.speed = bPlay == true ? 1.0f : 0.0f;
        }
        else
        {
            if (animState == null)
                return fStartY + 20.0f;

            // Looping clips and clips with a queued next animation are left alone.
            if (animState.wrapMode == WrapMode.Loop || animController.p_is_next_animation)
                return fStartY + 20.0f;

            // A finished non-looping clip is stopped and replayed under the same name, so it
            // repeats while the panel is drawn.
            if (gameObject.GetComponent<Animation>().isPlaying == false || animState.normalizedTime > 1.0f)
            {
                gameObject.GetComponent<Animation>().Stop();

                int _num = 0;

                if (_index_num.Length > 0)
                {
                    int.TryParse(_index_num, out _num);
                }

                animController.Play(playName, string.Empty, _num, 0.0f, 0.0f);
            }
        }

        #endregion

        return fStartY + 20.0f;
    }

    void RenderSlider()
    {
        if (selectAni == -1)
            return;

        if (GUI.Button(new Rect(5, Screen.height - 55, 20, 20),  (bPlay == true ? "||" : ">") ) )
        {
            // 애니메이션 슬라이더 정지 및 플레이
            bPlay = !bPlay;

            if (animState != null)
            {
                // Copies the current time on pause so scrubbing starts from where playback
                // stopped.
                fSliderTime = animState.time;
                animState.speed = bPlay == true ? 1.0f : 0.0f;
            }
        }

        if (animState != null)
        {
            if (bPlay == true)
            {
                // While playing, the slider only displays the time, and its return value is
                // discarded.
                GUI.HorizontalSlider(sliderRect, animState.time, 0.0f, animState.length);
            }
            else
            {
                // While paused, the slider value is written back to the animation state, which
                // scrubs it.
                fSliderTime = GUI.HorizontalSlider(sliderRect, fSliderTime, 0.0f, animState.length);
                animState.time = fSliderTime;
            }
        }
    }

}
