/*
 * Runs a skill grade-up popup. Awake finds its labels, scroll views and material slots once and
 * registers the buttons whose clicks arrive in Event_Click. Show checks the chosen skill against
 * point, grade and level rules, then fills the before and after grade text and the cost. For grade
 * 0 it asks for confirmation in a message box; otherwise it opens the popup, adding a material
 * panel at grade 6 and up. Show stores the skill data that Event_Click reads, so the OK path does
 * nothing until Show has accepted a skill. Event_Click repeats the point, gold, material and
 * transcendence checks before sending the grade-up request.
 */
using UnityEngine;
using System;

public class fcUIM_HeroInfo_Scene_Skill_GradeUp : MonoBehaviour 
{
	/// <summary>
	/// Each of these names is passed to fcUIEventButton.EventClick in Awake, and Event_Click
	/// compares its incoming string against the same constant.
	/// </summary>
	const string	_btn_grade_ok			= "Btn_OK";
	const string	_btn_grade_cancel		= "Btn_Cancel";

	/// <summary>
	/// Material1 is registered as a clickable tip, but Material2 is only found with FindChild, so
	/// Event_Click has no branch for it.
	/// </summary>
	const string	_btn_transcendence_tip	= "Material1";
	const string	_btn_skill_tip			= "Material2";

	const string	_btn_compare_tip		= "Btn_Compare_Tip";


	UILabel			_before_grade;							// 변경되기 전의 스킬 등급 정보 
	UILabel			_after_grade;							// 변경된 후의 스킬 등급 정보 

	UILabel			_compare_desc;							// 스킬 변경
	GameObject		_btn_grade_ok_object;					// 확인 버튼 

	GameObject		_compare_material;						// 스킬 초월 재료 표시 

	UIScrollView	_before_scroll;							// 스킬 장전 강화 창 - 설명 텍스트
	UIScrollView	_after_scroll;

	UILabel			_before_title;
	UILabel			_after_title;

	/// <summary>
	/// Only Show sets this, after its null check; Event_Click's OK branch returns at once while it
	/// is still null.
	/// </summary>
	fcDataInfoSkill	_skill_data;

	// 스킬 초월 재료 텍스트 컨트롤 
	UITexture		_transcendence_texture;
	UILabel			_transcendence_count;

	UITexture		_skill_texture;
	UILabel			_skill_count;

	UITexture		_gold_texture;
	UILabel			_gold_count;



	/// <summary>
	/// Found under _compare_material, so it is only visible while that panel is active.
	/// </summary>
	UILabel			_transcendence_desc;					// 스킬 초월 메세지 창 출력 텍스트 



//--------------------------------------------------------------------------

	void Awake()
	{
		fcGameObject.FindComponent<UILabel>(gameObject, "BeforeState_Label", ref _before_grade);
		fcGameObject.FindComponent<UILabel>(gameObject, "AfterState_Label", ref _after_grade);

		fcGameObject.FindComponent<UILabel>(gameObject, "Desc", ref _compare_desc);	
		// The OK button's object is kept so _EnableGradeOKButton can switch its collider and tint;
		// the cancel button's returned object is not needed.
		_btn_grade_ok_object = fcUIEventButton.EventClick(gameObject, _btn_grade_ok, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_grade_cancel, fcE_SOUND_TYPE.Button);
		_compare_material = fcGameObject.FindChild(gameObject, "SkillUpGradeMaterial");
		// The transcendence slot's root is the object returned by EventClick, so the same object
		// that takes the tip click also holds its icon and count; each slot's fields stay null
		// when its root is not found.
		var transcendence = fcUIEventButton.EventClick(gameObject, _btn_transcendence_tip, fcE_SOUND_TYPE.Button);
		if( transcendence != null )
		{
			fcGameObject.FindComponent<UITexture>(transcendence, "Texture", ref _transcendence_texture);
			fcGameObject.FindComponent<UILabel>(transcendence, "Label", ref _transcendence_count);
		}
		var skill = fcGameObject.FindChild(gameObject, _btn_skill_tip);
		if( skill != null )
		{
			fcGameObject.FindComponent<UITexture>(skill, "Texture", ref _skill_texture);
			fcGameObject.FindComponent<UILabel>(skill, "Label", ref _skill_count);
		}
		var material3 = fcGameObject.FindChild(gameObject, "Material3");
		if( material3 != null)
		{
			fcGameObject.FindComponent<UITexture>(material3, "Texture", ref _gold_texture);
			fcGameObject.FindComponent<UILabel>(material3, "Label", ref _gold_count);
		}
		fcGameObject.FindComponent<UILabel>(_compare_material, "UpGradeDesc", ref _transcendence_desc);
		// The material panel starts hidden; Show turns it on only when the current grade is 6 or
		// more.
		if( _compare_material != null)
			_compare_material.SetActive(false);
		// Both sections use the same child names, ScrollView and SkillDescTitle, so the section
		// root passed in decides whether the before or the after field is filled.
		GameObject	pContent;
		pContent = fcGameObject.FindChild(gameObject, "UpGradeBefore");
		fcGameObject.FindComponent<UIScrollView>(pContent, "ScrollView", ref _before_scroll);
		fcGameObject.FindComponent<UILabel>(pContent, "SkillDescTitle", ref _before_title);
		pContent = fcGameObject.FindChild(gameObject, "UpGradeAfter");
		fcGameObject.FindComponent<UIScrollView>(pContent, "ScrollView", ref _after_scroll);
		fcGameObject.FindComponent<UILabel>(pContent, "SkillDescTitle", ref _after_title);
		fcUIEventButton.EventClick(gameObject, _btn_compare_tip, fcE_SOUND_TYPE.Button);

		ResetUILabel();
	}
	/// <summary>
	/// Sets the OK and Cancel texts and the default before and after titles; Show may later swap
	/// the titles for transcendence titles, and calling this again restores the defaults.
	/// </summary>
	public void ResetUILabel()
	{		
		var manager = fcSingleton<fcUIManager>.Instance;
		manager.SetUILabel(gameObject, "OKLabel", "GT_OK");
		manager.SetUILabel(gameObject, "CancelLabel", "GT_Cancel");

		if( _before_title != null)
			_before_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Before_Info");
		if( _after_title)
			_after_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_After_Info");
	}

//--------------------------------------------------------------------------
// 이벤트

	public void Event_Click(string event_name)
	{
		// Everything is worked out again from the player's current skill, because this branch runs
		// both from the button and from Show's grade-0 confirm box. Failed checks return with no
		// message, except the gold check, which offers the shop.
		if( event_name == _btn_grade_ok )
		{
			if( _skill_data == null ) return;
			fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_skill_data._key);
			if( skill == null ) return;
			int	point;
			int grade;
			// Gives the points needed and the grade that would be reached; for example, a result
			// of grade 8 against a max grade of 7 stops here.
			fcUIM_HeroInfo_Scene_SkillStone.GetSkillGradeNextPoint(skill, _skill_data, out point, out grade);
			if(grade > fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade) return;
			if( skill.p_skill_point < point ) return;

			// 골드 비교 체크 
			int			gold = 0;
			// The gold cost is looked up by the target grade; if the lookup leaves gold at 0, the
			// check passes.
			fcSingleton<fcDataManager>.Instance._other_data.GetSkillGradeUpgradeGoldCost(grade, ref gold);
			if( fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < gold )
			{
				// On OK, the current UI type and part are stored with SetReservationScene, then
				// the shop scene opens at its gold section.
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
			// 재료 비교 체크 
			int item = 0;
			// Only the success of the lookup matters here: with no material-cost row for the
			// target grade, no request is sent.
			if( fcSingleton<fcDataManager>.Instance._other_data.GetSkillGradeUpgradeMaterialCost(grade, ref item) == false ) return;
			// 각인석 천하통일 조건 체크 
			if( grade > 6 )
			{
				// Only target grades above 6 must pass IsSkillTranscendence for the skill's stone
				// type; target grade 7 is checked, but 6 is not.
				if( fcUIM_HeroInfo_Scene_SkillStone.IsSkillTranscendence(grade, skill.p_data_skill._item_skillstone_type) == false )
					return;
			}
			// 스킬 승급 요청 
			fcSingleton<fcNetManager>.Instance.m_packetHandler_AngelStone.Packet_AngelStoneGradeUpReq(_skill_data._key);
		}
		else if( event_name == _btn_grade_cancel )
		{
			// Show(false) only hides the popup and leaves _skill_data as it was.
			Show(false);
		}
		else if( event_name == _btn_transcendence_tip )
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTipFromGameText("GT_Skill_Grade_Up_Material_Tip1");
		}
		else if( event_name == _btn_compare_tip )
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTipFromGameText("GT_Skill_Transcendence_Tip");
		}
	}
	/// <summary>
	/// Turning off the collider is what blocks clicks; the gray or white tint on the sprite and
	/// OKLabel only shows that state.
	/// </summary>
	void _EnableGradeOKButton(bool is_enable)
	{
		if( _btn_grade_ok_object == null ) return;
		_btn_grade_ok_object.GetComponent<Collider>().enabled = is_enable;
		Color color = is_enable ? Color.white : Color.gray;
		UISprite sprite = _btn_grade_ok_object.GetComponent<UISprite>();
		if( sprite != null )
		{
			sprite.color = color;
		}
		UILabel label = null;
		fcGameObject.FindComponent<UILabel>(_btn_grade_ok_object,"OKLabel", ref label);
		if( label != null )
		{
			label.color = color;
		}
	}
//--------------------------------------------------------------------------
// 보이기 

	public void Show(bool is_show, fcDataInfoSkill skill_data = null)
	{
		// Hiding, or showing with null data, only deactivates the popup and does not clear the
		// stored _skill_data.
		if( is_show == false || skill_data == null)
		{
			gameObject.SetActive(false);
			return;
		}

		_skill_data = skill_data;

		// The early exits below leave the popup's active state as it was: a missing skill or a
		// short grade-0 skill shows a message, a grade above the max returns silently, and a skill
		// above grade 0 needs skill level 5.
		fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(skill_data._key);
		if( skill == null )
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Hero_Info_View_Skill_Not_Enough_Point", fcE_MESSAGE_BOX_TYPE.OK);
			return;
		}

		int necessep, grade;
		fcUIM_HeroInfo_Scene_SkillStone.GetSkillGradeNextPoint(skill, skill_data, out necessep, out grade);
		if(grade > fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade)
			return;
		// Grade 0 needs all its points at once; a higher grade goes on and shows its shortfall
		// inside the popup instead.
		if( skill.p_skill_grade == 0 && skill.p_skill_point < necessep )
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Hero_Info_View_Skill_Not_Enough_Point", fcE_MESSAGE_BOX_TYPE.OK);
			return;
		}
		if( skill.p_skill_grade > 0 )
		{
			if(skill.p_skill_level < 5)
			{
				int necessary_skill_level = 5;
				string format = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Grade_Up_Need_Skill_Level");
				format = format.Replace("{Value}", necessary_skill_level.ToString());
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(format, fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}
		}

		string	temp = string.Empty;
		// The before text comes from the skill's current state; the after text uses the current
		// level and reinforce level with the next grade found above. The temp output is thrown
		// away.
		_before_grade.text = skill_data.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, skill, out temp, false);
		_after_grade.text = skill_data.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, skill.p_skill_level, grade, skill.p_reinforce_level, out temp, false);

		// 스크롤 초기화 
		_before_scroll.ResetPosition();
		_after_scroll.ResetPosition();

		int cost = 0;
		fcSingleton<fcDataManager>.Instance._other_data.GetSkillGradeUpgradeGoldCost(grade, ref cost);

		// With too few points, OK is disabled; otherwise the cost is formatted with "n0", so 12500
		// reads "12,500" in a culture that groups with commas.
		if( skill.p_skill_point < necessep )
		{
			_compare_desc.text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Not_Enough_Point");
			_transcendence_desc.text = _compare_desc.text;	// skill transcendence text should equal the compare_desc text
			_EnableGradeOKButton(false);
		}
		else
		{
			_EnableGradeOKButton(true);
			string format = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Grade_Up_Cost");
			format = format.Replace("{Value}", cost.ToString("n0"));
			_compare_desc.text = format;
			_transcendence_desc.text = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Grade_Up_Transcendence_Text");

			// Grade 0 skips the popup: an OK/Cancel box shows the cost, and its OK runs the same
			// Event_Click path as the button.
			if( skill.p_skill_grade ==0)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(format, fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
				(fcE_MESSAGE_BOX_CONFIRM_TYPE msg_type)=>
				{
					if( msg_type == fcE_MESSAGE_BOX_CONFIRM_TYPE.Confirm_OK)
					{
						Event_Click(_btn_grade_ok);
					}
				});
				return;
			}
		}

		// 6등급 이상일 경우 스킬 초월 창 표시
		if( skill.p_skill_grade >= 6 )
		{
			// 재료 
			int item_count = 0;
			// A missing cost row, material key or item data returns before
			// gameObject.SetActive(true), so in that case the popup is not shown.
			if (fcSingleton<fcDataManager>.Instance._other_data.GetSkillGradeUpgradeMaterialCost(grade, ref item_count) == false) return;
			int key = 0;
			if( fcSingleton<fcDataManager>.Instance._other_data.GetSkillTranscendenceMaterial(skill.p_data_skill._item_skillstone_type, ref key ) == false) return;

			fcDataInfoItem item_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item);
			if( item_data == null ) return;

			fcSingleton<fcUIManager>.Instance.CreateTexture(_transcendence_texture, item_data._resouce_icon);
			int have_count = fcSingleton<fcPlayerInfo>.Instance.FindItemCountByKey(key);
			// A shortfall shows in red with NGUI color tags; having 2 of 5 reads "[ff0000]2[-]/5".
			// A missing transcendence stone also replaces the description and disables OK, even
			// when there are enough points.
			if( have_count < item_count )
			{
				_transcendence_count.text = "[ff0000]" + have_count.ToString() +  "[-]/" + item_count.ToString();
				_transcendence_desc.text = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Grade_Up_Transcendence_Not_Enough");
				_EnableGradeOKButton(false);
			}
			else
			{
				_transcendence_count.text = have_count.ToString() +  "/" + item_count.ToString();
			}

			fcSingleton<fcUIManager>.Instance.CreateTexture(_skill_texture, skill.p_data_skill._icon_name);
			// The point count uses the same red format, but OK's state was already set above.
			if( skill.p_skill_point < necessep)
			{
				_skill_count.text = "[ff0000]" + skill.p_skill_point.ToString() +  "[-]/" + necessep.ToString();
			}
			else
			{
				_skill_count.text = skill.p_skill_point.ToString() +  "/" + necessep.ToString();
			}

			fcSingleton<fcUIManager>.Instance.CreateTexture(_gold_texture, "Gold");
			_gold_count.text = cost.ToString("n0");

			// The material panel takes the place of the plain cost description.
			_compare_material.SetActive(true);
			_compare_desc.gameObject.SetActive(false);
			if(_before_title != null)
			{
				// At exactly grade 6 the before title stays the default; above that it becomes the
				// transcendence preview, and the after title is always the transcendence-next
				// text.
				if( skill.p_skill_grade == 6 )		// UI 창은 7등급 부터 표시되나 실제 체크는 6등급으로 되어있음
				{
					_before_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Before_Info");
				}
				else
				{
					_before_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Transcendence_Preview");
				}
			}
			if(_after_title != null)
				_after_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Transcendence_Next");
		}
		else
		{
			// Below grade 6, the default layout and titles come back, undoing what an earlier
			// grade-6-or-higher display left behind.
			_compare_material.gameObject.SetActive(false);
			_compare_desc.gameObject.SetActive(true);
			if(_before_title != null)
				_before_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Before_Info");
			if(_after_title != null)
				_after_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_After_Info");
		}
		// Only reached for skills above grade 0, because both grade-0 paths return earlier.
		gameObject.SetActive(true);
	}
}
