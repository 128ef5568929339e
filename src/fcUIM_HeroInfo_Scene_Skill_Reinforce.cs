/*
 * Runs a skill reinforcement popup. Awake registers its buttons and finds the before and after
 * description labels and the material and gold slots. Show stores the fcSkill and, when showing,
 * loads the slot icons and calls UpdateReinforceInfo to fill the counts, the gold cost and the
 * before and after bonus text. The OK click checks the max reinforce level for the skill's grade,
 * then the material count and gold, sends one reinforce request and closes. Both Event_Click and
 * UpdateReinforceInfo read the stored skill, so Show has to be called first.
 */
using UnityEngine;
using System;
using System.Text;

public class fcUIM_HeroInfo_Scene_Skill_Reinforce : MonoBehaviour 
{
	/// <summary>
	/// The background is registered as a button and closes the popup just like Cancel.
	/// </summary>
	const string	_btn_close			= "BlackBG";
	const string	_btn_ok				= "Btn_OK";
	const string	_btn_cancel			= "Btn_Cancel";

	const string	_btn_tip			= "Btn_Angelston_Tip";

	const string	_btn_normal_tip		= "Material1";

	/// <summary>
	/// Show sets this on every call, even when hiding; OK and UpdateReinforceInfo use it without a
	/// null check.
	/// </summary>
	fcSkill			_skill;

	// 스킬 좌석 강화 창 - 강화 정보
	GameObject		_before;		// 강화 전 정보 
	GameObject		_after;			// 강화 후 정보 
	UILabel			_before_text;
	UILabel			_after_text;

	// 각인석 강화 재료 텍스트 컨트롤 
	UITexture		_normal_texture;
	UILabel			_normal_count;

	UITexture		_gold_texture;
	UILabel			_gold_count;
//--------------------------------------------------------------------------

	void Awake()
	{
		// Material1 is both registered for its tip click and searched for its icon and count;
		// Material2 is only searched.
		fcUIEventButton.EventClick(gameObject, _btn_close, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_cancel, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_tip, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_normal_tip, fcE_SOUND_TYPE.Button);

		// Each Desc label is looked up only when its section is found; ResetUILabel later passes
		// these same roots when setting the section titles.
		_before = fcGameObject.FindChild(gameObject, "ReinforceBefore");
		if( _before != null)
			fcGameObject.FindComponent<UILabel>(_before, "Desc", ref _before_text);

		_after = fcGameObject.FindChild(gameObject, "ReinforceAfter");
		if( _after != null)
			fcGameObject.FindComponent<UILabel>(_after, "Desc", ref _after_text);

		var normal_tip = fcGameObject.FindChild(gameObject, _btn_normal_tip);
		if( normal_tip != null )
		{
			fcGameObject.FindComponent<UITexture>(normal_tip, "Texture", ref _normal_texture);
			fcGameObject.FindComponent<UILabel>(normal_tip, "Label", ref _normal_count);
		}

		var mat2 = fcGameObject.FindChild(gameObject, "Material2");
		if( mat2 != null )
		{
			fcGameObject.FindComponent<UITexture>(mat2, "Texture", ref _gold_texture);
			fcGameObject.FindComponent<UILabel>(mat2, "Label", ref _gold_count);
		}

		ResetUILabel();
	}
	/// <summary>
	/// The titles are set under the before and after sections; the OK, Cancel and Desc labels are
	/// searched across the whole popup.
	/// </summary>
	public void ResetUILabel()
	{		
		fcSingleton<fcUIManager>.Instance.SetUILabel(_before, "SkillDescTitle", "GT_Skill_Reinforce_Before_Text");
		fcSingleton<fcUIManager>.Instance.SetUILabel(_after, "SkillDescTitle", "GT_Skill_Reinforce_After_Text");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "OKLabel", "GT_OK");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "CancelLabel", "GT_Cancel");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "DescLabel", "GT_Skill_Reinforce_Yes_No");
	}
//--------------------------------------------------------------------------
// 이벤트 

	public void Event_Click(string click_name)
	{
		// Closing and cancelling both hide the popup without sending anything.
		if( click_name == _btn_close || click_name == _btn_cancel)
		{
			gameObject.SetActive(false);
		}
		else if( click_name == _btn_ok )
		{
			// 최대 각인석 강화 레벨 
			int max_reinforce_level = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceMaxLevel(_skill.p_skill_grade);
			// The max level depends on the current grade; for example, with a max of 3 and a
			// current level of 3, only the max message shows.
			if( _skill.p_reinforce_level >= max_reinforce_level)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Skill_Reinforce_Max", fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}

			// The OK check reads the cost row for the current reinforcement level, the same row
			// UpdateReinforceInfo displays.
			fcOtherData.fcSkillReinforceNeedMaterialInfo need_material_info = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceNeedMaterialInfo(_skill.p_reinforce_level);
			if( need_material_info == null ) return;

			// 강화 재료 체크
			int material_key = fcSingleton<fcDataManager>.Instance._other_data._skill_reinforce_need_material_key[(int)_skill.p_data_skill._item_skillstone_type];
			int have_count = fcSingleton<fcPlayerInfo>.Instance.FindItemCountByKey(material_key);
			if( have_count == 0 )
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_MATERIAL", fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}
			// 개수 확인 
			if( have_count < need_material_info._material_count[(int)_skill.p_data_skill._item_skillstone_type])
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_ERROR_NEED_MATERIAL", fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}

			// Too little gold offers a trip to the shop's gold section after storing the current
			// scene, as the grade-up popup does.
			if( fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < need_material_info._reinforce_cost)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
				(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)=>
				{
					if( confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.Confirm_OK ) return;
					fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)(fcSingleton<fcUIManager>.Instance.m_iCurUIType), fcSingleton<fcUIManager>.Instance.m_iCurPart);
					fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
					fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
				});
				return;
			}

			// 서버에 강화 요청 

			fcSingleton<fcNetManager>.Instance.m_packetHandler_AngelStone.Packet_AngelStoneReinforceReq(_skill.p_data_skill._key, 1);

			// The popup closes right after the request is sent; it does not wait for a reply here.
			gameObject.SetActive(false);
		}
		else if(click_name == _btn_tip)
		{
			// 각인석 강화 횟수 제한 정보 출력 

			StringBuilder sb = new StringBuilder();
			// The tip text holds {Value_0} to {Value_N} placeholders, one per grade up to the max
			// grade. Each is replaced with that grade's max reinforce level; if grade 2 allows 3,
			// "{Value_2}" becomes "3". Grades whose limit is 0 or less keep their placeholder.
			sb.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Tip"));

			string key = string.Empty;
			for(int i = 0; i <= fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade; i++)
			{
				int limit = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceMaxLevel((int)i);
				if( limit <= 0 ) continue;
				key = "{Value_" + i.ToString() + "}";
				sb.Replace(key, limit.ToString());
			}
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(sb.ToString());
		}
		else if( click_name == _btn_normal_tip)
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTipFromGameText("GT_Skill_Reinforce_Material_Tip2");
		}
	}
//--------------------------------------------------------------------------

	public void Show(bool is_show, fcSkill skill)
	{
		// Stored before the show check, so even a hide call replaces the skill.
		_skill = skill;

		gameObject.SetActive(is_show);
		if( is_show )
		{
			// Icons are loaded only here; UpdateReinforceInfo, which is public, refreshes text
			// only.
			int material_key = fcSingleton<fcDataManager>.Instance._other_data._skill_reinforce_need_material_key[(int)_skill.p_data_skill._item_skillstone_type];
			fcDataInfoItem material_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(material_key, fcE_DATAINFO_TYPE.Item);
			if( material_data != null)
			{
				fcSingleton<fcUIManager>.Instance.CreateTexture(_normal_texture, material_data._resouce_icon);
			}
			fcSingleton<fcUIManager>.Instance.CreateTexture(_gold_texture, "Gold");

			UpdateReinforceInfo();
		}
	}

	public void UpdateReinforceInfo()
	{
		// This shows the cost of the next level, kept in the row of the current level; with no
		// such row every label keeps its previous text.
		fcOtherData.fcSkillReinforceNeedMaterialInfo need_material_info = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceNeedMaterialInfo(_skill.p_reinforce_level);
		if( need_material_info == null ) return;

		// 강화 재료 체크
		int material_key = fcSingleton<fcDataManager>.Instance._other_data._skill_reinforce_need_material_key[(int)_skill.p_data_skill._item_skillstone_type];
		int have_count = fcSingleton<fcPlayerInfo>.Instance.FindItemCountByKey(material_key);
		int count = need_material_info._material_count[(int)_skill.p_data_skill._item_skillstone_type];
		// A required count of 0 or less shows "-/-"; having 1 of 4 reads "[ff0000]1[-]/4". A gold
		// cost of 0 or less shows "-".
		if( count <= 0 )
			_normal_count.text = "-/-";
		else if( have_count < count )
			_normal_count.text = "[ff0000]" + have_count.ToString() + "[-]/" + count.ToString();
		else
			_normal_count.text = have_count.ToString() + "/" + count.ToString();

		// 강화 비용 
		if( need_material_info._reinforce_cost <= 0 )
			_gold_count.text = "-";
		else
			_gold_count.text = need_material_info._reinforce_cost.ToString("N0");

		// The before text uses the current level's bonus and shows the invalid text at level 0 or
		// with no bonus. The stone type picks the attack, defense or HP wording; any other type
		// keeps the invalid text, with {Value} still replaced.
		int reinforce_add_value = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceAddValue(_skill.p_reinforce_level, _skill.p_data_skill._item_skillstone_type);
		string ment = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Invalid");
		if( _skill.p_reinforce_level > 0 && reinforce_add_value > 0)
		{
			if( _skill.p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Active)
				ment = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Increase_Attack");
			else if( _skill.p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Passive)
				ment = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Increase_Defense");
			else if( _skill.p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Ultimate)
				ment = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Increase_Hp");
			ment = ment.Replace("{Value}", reinforce_add_value.ToString());
		}
		_before_text.text = ment;

		// The after text previews level+1. It shows the max text when the next level passes the
		// grade's max or has no bonus; at level 2 with a max of 3 it previews level 3, and at
		// level 3 it shows the max text.
		reinforce_add_value = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceAddValue(_skill.p_reinforce_level + 1, _skill.p_data_skill._item_skillstone_type);
		int max_reinforce_level = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceMaxLevel(_skill.p_skill_grade);
		ment = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Max");
		if( _skill.p_reinforce_level+1 <= max_reinforce_level && reinforce_add_value > 0)
		{
			if( _skill.p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Active)
				ment = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Increase_Attack");
			else if( _skill.p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Passive)
				ment = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Increase_Defense");
			else if( _skill.p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Ultimate)
				ment = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Increase_Hp");
			ment = ment.Replace("{Value}", reinforce_add_value.ToString());
		}
		_after_text.text = ment;
	}

}
