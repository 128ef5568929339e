/*
 * Shows a popup that lists recommended skills by rank. Awake wires the close button and the dark
 * background to Event_Click and caches the two labels and the scroll view. SetData passes rank
 * entries to the scroll view. Show(true) then builds the rows from whatever was gathered and fills
 * the title and init-time labels, so data must arrive before the popup is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIG_Select_Skill_Recommend : MonoBehaviour
{
    private const string _btn_close = "BTN_Close";
    private const string _bg = "BlackBG";
    private UILabel _label_title;
    private UILabel _label_init_time;
    private fcUIG_Select_Skill_Recommend_ScrollView _sv;
    // Use this for initialization
    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _btn_close, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);
        fcGameObject.FindComponent<UILabel>(gameObject, "Title", ref _label_title);
        fcGameObject.FindComponent<UILabel>(gameObject, "InitTime", ref _label_init_time);


        // SetData can run before Awake, for example while the object is still inactive, and it
        // fills _sv itself; the lookup here only happens if _sv is still empty.
        if (_sv == null)
        {
            fcGameObject.FindComponent<fcUIG_Select_Skill_Recommend_ScrollView>(gameObject, "SkillList", ref _sv);
        }
        ResetUILabel();
    }
    public void ResetUILabel()
    {
    }
    public void Show(bool is_show, fcE_DECK_TYPE deck_type = fcE_DECK_TYPE.None)
    {
        if (is_show == true)
        {
            gameObject.SetActive(true);            
            // Init sorts the entries gathered by SetData and adds one row for each entry.
            _sv.Init();
           
            _label_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_Recommend_Skill_Title");
            _label_init_time.text = fcSingleton<fcPlayerInfo>.Instance.GetInitTime();
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
    void Event_Click(string name)
    {
        // The close button and the background both close the popup in the same way.
        if (name == _btn_close || name == _bg)
        {
            Show(false);
        }
    }

    public void SetData(List<PlayerSkillRankInfo> info_list, bool is_start)
    {
        if (_sv == null)
        {
            fcGameObject.FindComponent<fcUIG_Select_Skill_Recommend_ScrollView>(gameObject, "SkillList", ref _sv);
        }
        _sv.SetData(info_list, is_start);        
    }
}
