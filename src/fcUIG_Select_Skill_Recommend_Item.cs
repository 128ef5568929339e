/*
 * Fills one row of the recommended-skill list from a rank entry. Awake caches the row's labels,
 * flag sprite and progress bar, and creates a skill icon widget under the SkillItemPos node.
 * SetData looks up the skill's data for the icon and shows the skill's rank and percentage. It
 * also shows whether the skill is in the deck currently held by the select-skill equip UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIG_Select_Skill_Recommend_Item : MonoBehaviour
{
    UITexture _texture_icon;
    UILabel _label_rank;
    UILabel _label_equip;  
    UISprite _sprit_flag;
    UISlider _slider;

    private fcUIM_SkillItem _skill_item;
	
    void Awake()
    {
        fcGameObject.FindComponent<UILabel>(gameObject, "Rank_Label", ref _label_rank);
        fcGameObject.FindComponent<UILabel>(gameObject, "Eqip_Label", ref _label_equip);
        fcGameObject.FindComponent<UISprite>(gameObject, "RankFlag",ref _sprit_flag);
        fcGameObject.FindComponent<UISlider>(gameObject, "ProgressBar", ref _slider);

        GameObject pos_node = fcGameObject.FindChild(gameObject, "SkillItemPos");
        _skill_item = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_SkillItem>(pos_node.transform, "SkillItem",true);
    }

    public void SetData(PlayerSkillRankInfo info)
    {
        fcDataInfoSkill data_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(info._skill_key, fcE_DATAINFO_TYPE.Skill);

        _skill_item.SetData(data_info);
        _label_rank.text = fcSingleton<fcGameText>.Instance.GetText("GT_DeathMatch_Rank").Replace("{n}", info._skill_rank.ToString());     
        // _skill_percent is on a 0-100 scale. For example, 37.5 gives a slider value of 0.375 and
        // the label reads "37.5%".
        _slider.value = info._skill_percent * 0.01f;

        fcSingleton<fcUIManager>.Instance.SetUILabel(_slider.gameObject, "ProgressLabel", info._skill_percent.ToString("F1") + "%", false);
        List<fcSkillSlotInfo> _decklist = fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.p_skill_deck;
        // The label is cleared first so a reused row does not keep an earlier skill's equipped
        // mark. The loop sets the label if any deck slot holds this skill key.
        _label_equip.text = string.Empty;
        foreach (fcSkillSlotInfo t_skill in _decklist)
        {
            if (t_skill._skill_key == info._skill_key)
            {
                _label_equip.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_MAKER_EQUIP");             
            
            }        
        }

        // Ranks below 5 get the first flag and rank 5 or above gets the second. Rank 4 shows
        // RankIcon1 and rank 5 shows RankIcon2.
        if (info._skill_rank < 5)
        {
            _sprit_flag.spriteName = "RankIcon1";
        }
        else
        {
            _sprit_flag.spriteName = "RankIcon2";
        }
    }
}
