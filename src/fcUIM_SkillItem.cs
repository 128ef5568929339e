/*
 * Shows one skill in the skill list, with its level, icon, reinforce and grade marks, and whether
 * the skill sits in the current deck. A press starts a 0.3 second timer that shows the skill
 * tooltip, and releasing or dragging cancels it. If the tooltip did appear, the next click is
 * swallowed instead of selecting the skill. A normal click resets the equip UI's selection, marks
 * this item and selects the skill there.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs an owned skill with the deck type used to check deck membership.
/// </summary>
public class fcSkillItemInfo
{
	public fcSkill info;
	public fcE_DECK_TYPE type;
}

public class fcUIM_SkillItem : MonoBehaviour 
{	
	fcSkillItemInfo _info;
	UITexture _icon;
	UISprite _deck_equip;
	UISprite _cur_select;
	UILabel _reinforce;
	UILabel _transcendence;
	bool _show_desc;
	
	/// <summary>
	/// Reads through _info, so SetData must first be called with a fcSkillItemInfo.
	/// </summary>
	public int p_key
	{
		get { return _info.info.p_data_skill._key; }
	}
	
    void Awake()
    {
        fcGameObject.FindComponent<UITexture>(gameObject, "Icon", ref _icon, false);
        fcGameObject.FindComponent<UISprite>(gameObject, "Select", ref _deck_equip, false);
		_deck_equip.gameObject.SetActive(false);
		
        fcGameObject.FindComponent<UISprite>(gameObject, "Marker", ref _cur_select, false);
		_cur_select.gameObject.SetActive(false);

		fcGameObject.FindComponent<UILabel> (gameObject, "SkillReinforce", ref _reinforce, false);
		fcGameObject.FindComponent<UILabel> (gameObject, "UltimateLabel", ref _transcendence, false);

		fcUIEventButton.EventPressUp(gameObject, gameObject.name, fcE_SOUND_TYPE.Button);
	}

	public void SetData(fcSkillItemInfo info)
    {
		if(info == null)
			return;

		_info = info;

		string Title = "Lv." + info.info.p_skill_level + " " + info.info.p_data_skill.GetEmoticonName();
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "SkillName", Title);
		fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, info.info.p_data_skill._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
		
		_reinforce.text = string.Empty;
		if(_info.info.p_reinforce_level > 0)
		{
			_reinforce.text = "+" + _info.info.p_reinforce_level.ToString();
		}

		// Grades above 6 share the Grade7 sprite and show the excess as a number; for example,
		// grade 9 shows 3.
		if(_info.info.p_skill_grade > 6)
		{
			fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "Grade", "Grade7");
			if(_transcendence != null)
			{
				_transcendence.text = (_info.info.p_skill_grade - 6).ToString(); 
			}
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "Grade", "Grade" + info.info.p_skill_grade);
			if(_transcendence != null)
			{
				_transcendence.text = string.Empty;
			}
		}
		
		List<fcSkillSlotInfo> list = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(_info.type);
		if(list == null)
			return;

		DeckSelected(list);
    }

	/// <summary>
	/// Sets up a display-only item from skill data alone, with no level, reinforce or transcendence
	/// text and the Grade0 sprite. _info is not set here, so OnClick returns at once.
	/// </summary>
	public void SetData(fcDataInfoSkill data_skill)
	{
		if (data_skill == null)
			return;

		string Title =  data_skill.GetEmoticonName();
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "SkillName", Title);
		fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, data_skill._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

		_reinforce.text = string.Empty;
		if(_transcendence != null)
		{
			_transcendence.text = string.Empty;
		}

		fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "Grade", "Grade0");
	}
	
	public void OnClick()
	{
		if(_info == null)
			return;

		// A click right after a tooltip only clears the flag, so a long press shows the tooltip
		// without also selecting the skill.
		if(_show_desc)
		{
			_show_desc = false;
			return;
		}

		fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.ResetSelect();
		Select(true);
		fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.SelectSkill(_info.info.p_data_skill._key, false);
	}

	public void OnDrag(Vector2 delta)
	{
		if(delta.magnitude > 0.0f)
		{
			if(IsInvoking("SetTooltip"))
				CancelInvoke("SetTooltip");
		}
	}
	
	public void DeckSelected(List<fcSkillSlotInfo> list)
	{
		if(list == null)
			return;

		// The deck mark shows when any slot in the list holds this skill's key.
		fcSkillSlotInfo data = list.Find(item=> {return item._skill_key == _info.info.p_data_skill._key;});
		if(data != null)
		{
			_deck_equip.gameObject.SetActive(true);
		}
		else
		{
			_deck_equip.gameObject.SetActive(false);
		}			
    }

    public void Select(bool show) 
    {
        _cur_select.gameObject.SetActive(show);
    }

	void Event_Press(string name)
	{
		// Delays the tooltip by 0.3 seconds; Event_Up and OnDrag cancel it if the press ends or
		// moves first.
		Invoke("SetTooltip", 0.3f);
	}

	void SetTooltip()
	{
		if(_info == null)
			return;

		string angel_info;
		// An item set up from a data skill alone has no _info and shows no tooltip.
		string desc = _info.info.p_data_skill.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.
		                                                       m_PlayerHero.p_level, _info.info, out angel_info, false);		
		fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(desc, angel_info);

		_show_desc = true;
	}
	
	void Event_Up(string name)
	{
		CancelInvoke("SetTooltip");
	}	
}
