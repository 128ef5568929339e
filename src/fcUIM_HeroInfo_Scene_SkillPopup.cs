/*
 * Drives the skill-stone detail popup. It shows the selected skill's grade, level, icon, drop
 * locations and description, and handles the buttons for level-up, grade-up, reinforce, preview,
 * the Skill/PVP description tabs and stepping to the neighbouring stone. Awake caches child
 * widgets and registers button events once. ChangePart pulls the selected skill from the parent
 * SkillStone scene and repaints everything. _increase_level_up is the pending level-up step count,
 * shared by the plus, minus and MAX buttons, the press-and-hold coroutine, the cost label and the
 * level-up request. ClosePart and OnBack each dismiss one stacked sub-panel at a time: preview,
 * then reinforce result, then reinforce.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIM_HeroInfo_Scene_SkillPopup : fcUIPart
{
	//---------------------------------------------------------------------------
	// 상세창.
	private const string _detail_btn_level_up = "Btn_LevelUP";
	/// <summary>
	/// The same string is passed to EventClick in Awake and matched in Event_Click, so the child
	/// object name and the click branch must agree.
	/// </summary>
	private const string _detail_btn_grade_up = "Btn_GradeUP";
	UISprite 			_detail_skill_type;
	UILabel 			_detail_skill_name;
	UITexture			_detail_skill_icon;
	UILabel 			_detail_skill_level;
	UISprite			_detail_skill_grade;
	/// <summary>
	/// Filled by SetSkillMyInfo in ChangePart, which also returns the gauge value; a value of 1.0
	/// or more is what lets the grade-up effect and the learn tint light up.
	/// </summary>
	UISlider			_detail_stone_progress;
	// 강화
	UILabel 			_detail_skill_reinforce;
	// 초월
	UILabel 			_detail_skill_transcendence;

	// 스킬 레벨업 버튼 
	GameObject			_detail_btn_level_up_object;
	/// <summary>
	/// Its child widgets are tinted white or gray in ChangePart, and it is the anchor object for
	/// the grade-up effect.
	/// </summary>
	GameObject			_detail_btn_grade_up_object;
	
	//---------------------------------------------------------------------------
	// 연동 스킬 리스트.
	UIScrollView2	 	_location_scroll_view;
	/// <summary>
	/// Single template row: Awake reparents and hides it, and _ShowLocationInfo hands its
	/// GameObject to the scroll view's Init for the list rows.
	/// </summary>
	fcUIM_HeroInfo_LocationSlot	_location_slot;
	UILabel 			_location_not_found;
	/// <summary>
	/// Rebuilt on every _ShowLocationInfo call; _CallbackLocationInfo reads it by row index, so its
	/// order is the on-screen order.
	/// </summary>
	List<fcLocation_info>	_location_list = new List<fcLocation_info>();

	//---------------------------------------------------------------------------
	// 스킬 설명.
	UILabel 			_desc;
	UIScrollView		_desc_scroll;
	
	// 스킬 등급 Up Effect
	fcEffectObject		_grade_up_effect;
	
	//---------------------------------------------------------------------------
	// 스킬 습득 Animation.
	GameObject			_get_skill_ani;
	
	//---------------------------------------------------------------------------
	// 현재 부모 스핵석 UI
	fcUIM_HeroInfo_Scene_SkillStone	_ui_parent;
	
	//---------------------------------------------------------------------------
	// 스킬석 정보.
	fcDataInfoSkill		_skill_data;
	
	//---------------------------------------------------------------------------
	// 버튼 슬라이드 On/Off.
	GameObject			_btn_prev_object;
	/// <summary>
	/// Shown only when the parent scene reports a previous or next stone slot, checked in
	/// ChangePart.
	/// </summary>
	GameObject			_btn_next_object;

	//---------------------------------------------------------------------------
	// 레벨업 Effect.
	fcEffectObject		_level_up_effect;
	
	//---------------------------------------------------------------------------
	// Lock 이미지 추가.
	Material			_org;
	/// <summary>
	/// Copy of the icon material with a gray shader variant; ChangePart swaps the icon between _org
	/// and this for skills that are not owned or have grade 0.
	/// </summary>
	Material			_gray;

	//---------------------------------------------------------------------------
	// 스킬 레벨업.
	private int			_increase_level_up = 1;
	
	// 레벨업 관련.
	private bool		_press_plus;
	/// <summary>
	/// Set by Event_Press and cleared by Event_Up; while one is true, the matching loop in
	/// _PressUpdate keeps stepping _increase_level_up.
	/// </summary>
	private bool		_press_minus;

	// Level Up NEW 알림.
	GameObject			_notify_level_up;
	
	// 레벨업 버튼 정보 Update Coroutine.
	System.Collections.IEnumerator _coroutine_level_up;
	
	// 플러스, 마이너스 버튼 POPUP 색상 구분을 위해서.
	UISprite			_sprite_plus;
	UISprite			_sprite_minus;
	/// <summary>
	/// Only tinted gray or white by _SetLevelUpLabel to show state; the buttons still raise their
	/// events when gray.
	/// </summary>
	UISprite			_sprite_max;
	
	//---------------------------------------------------------------------------
	// Skill Preview.
	fcUIM_HeroInfo_Scene_SkillPreview _skill_preview;

	//---------------------------------------------------------------------------
	// 하단 Skill <-> PVP Skill 정보.
	GameObject			_btn_mission_object;
	GameObject			_btn_pvp_object;
	/// <summary>
	/// Selects which data _SetSkillDesc renders; ChangePart resets it to Skill, and the tab clicks
	/// repaint only when it actually changes.
	/// </summary>
	fcE_Skill_Desc_Tab	_desc_tab;
	
	//---------------------------------------------------------------------------
	// Skill 강화.
	private const string _btn_prev = "Btn_Prev";			// 이전 버튼 
	private const string _btn_next = "Btn_Next";			// 다음 버튼 
	private const string _btn_close = "BlackBG";				// 닫기 버튼.
	private const string _btn_plus = "BTN_Plus";				// +	버튼 
	private const string _btn_minus = "BTN_Minus";			// -	버튼 
	private const string _btn_max = "BTN_Max";				// MAX 버튼 
	private const string _btn_skill_preview = "Btn_SkillPreview";	// Skill Preview 버튼 
	private const string _btn_mission_skill = "Btn_SkillAbility";	// Skill 버튼 
	private const string _btn_pvp_skill = "Btn_PVPAbility";			// PVP Skill 버튼 
	private const string _btn_skill_reinforce = "Btn_Reinforce";		// 스킬 강화 

	GameObject			_btn_reinforce_object;
	fcUIM_HeroInfo_Scene_Skill_Reinforce		_reinforce_root;
	/// <summary>
	/// Stays null until SkillReinforceEffect first builds the result UI, which is why ClosePart and
	/// OnBack null-check it.
	/// </summary>
	fcUIM_HeroInfo_Scene_Skill_Reinforce_Result	_reinforce_result;

	//---------------------------------------------------------------------------
	// 스킬 등급 강화.
	fcUIM_HeroInfo_Scene_Skill_GradeUp	_skill_grade_up;
	
	// 스킬 Value.
	UITable				_table_skill_value;
	UILabel				_label_skill_value;
	UISprite			_sprite_battle_power; // 전투력만 체크!
	/// <summary>
	/// Written only when the equipped total is above zero, so otherwise it keeps whatever text it
	/// last had.
	/// </summary>
	UILabel				_label_tatal_skill_point;

	/// <summary>
	/// One-time setup: finds the child widgets, registers every button event, builds the gray
	/// material and attaches the grade-up and reinforce components to existing children. It then
	/// fills the static labels. ChangePart and the handlers use these cached references directly.
	/// </summary>
	void Awake()
	{
		fcGameObject.FindComponent<UIScrollView2>(this.gameObject, "ScrollView_LocationList", ref _location_scroll_view);
		
		// 스킬 연동 표시 1개만 찾아서 컴포넌트로 가지고 있는다.
		_location_slot = null;
		fcGameObject.FindComponent<fcUIM_HeroInfo_LocationSlot>(this.gameObject, "Slot_Location", ref _location_slot);

		// 떨어진 Object를 Offset 처리 잡아준다.
		_location_slot.gameObject.transform.parent		= this.gameObject.transform;
		_location_slot.gameObject.transform.localPosition	= Vector3.zero;
		_location_slot.gameObject.transform.localRotation	= Quaternion.identity;
		_location_slot.gameObject.transform.localScale	= Vector3.one;
		
		// GC에 잡히지 않도록 숨겨준다.
		_location_slot.gameObject.SetActive(false);

		// 상세창.
		fcGameObject.FindComponent<UISprite>	(this.gameObject, "SkillType", ref _detail_skill_type);
		fcGameObject.FindComponent<UILabel>		(this.gameObject, "SkillName", ref _detail_skill_name);
		fcGameObject.FindComponent<UITexture>	(this.gameObject, "ItemIcon", ref _detail_skill_icon);
		fcGameObject.FindComponent<UILabel>		(this.gameObject, "SkillLevel", ref _detail_skill_level);
		fcGameObject.FindComponent<UISprite>	(this.gameObject, "Grade", ref _detail_skill_grade);
		fcGameObject.FindComponent<UISlider>	(this.gameObject, "GradeGaugeInfo", ref _detail_stone_progress);

		GameObject root_item = fcGameObject.FindChild(this.gameObject, "Item");
		if(root_item != null)	
		{
			// 강화.
			fcGameObject.FindComponent<UILabel>		(root_item, "SkillReinforce", ref _detail_skill_reinforce);
			fcGameObject.FindComponent<UILabel>		(root_item, "UltimateLabel", ref _detail_skill_transcendence);
			if(_detail_skill_transcendence != null)
			{
				_detail_skill_transcendence.text = string.Empty;
			}
		}

		// 스킬 레벨업 버튼 
		_detail_btn_level_up_object = fcUIEventButton.EventClick(this.gameObject, _detail_btn_level_up, fcE_SOUND_TYPE.Button);
		_detail_btn_grade_up_object = fcUIEventButton.EventClick(this.gameObject, _detail_btn_grade_up, fcE_SOUND_TYPE.Button);

		// 스킬 Prev/Next 버튼.
		_btn_prev_object = fcUIEventButton.EventClick(this.gameObject, _btn_prev, fcE_SOUND_TYPE.Button);
		// Prev and next both get m_delayTime 0.5f; the other buttons keep their default.
		fcUIEventButton button_event = _btn_prev_object.GetComponent<fcUIEventButton>();
		button_event.m_delayTime = 0.5f;

		_btn_next_object = fcUIEventButton.EventClick(this.gameObject, _btn_next, fcE_SOUND_TYPE.Button);
		button_event = _btn_next_object.GetComponent<fcUIEventButton>();
		button_event.m_delayTime = 0.5f;

		// 닫기 버튼.
		fcUIEventButton.EventClick(this.gameObject, _btn_close, fcE_SOUND_TYPE.Button);

		// 연동 스킬 List가 없다면 표시해준다.
		fcGameObject.FindComponent<UILabel>(this.gameObject, "NotfoundLabel", ref _location_not_found);
		// Starts hidden; _ShowLocationInfo shows either this label or the scroll view, never both.
		_location_not_found.gameObject.SetActive(false);

		// 스킬 습득 Animtion.
		_get_skill_ani = fcGameObject.FindChild(this.gameObject, "GetSkill_Ani");
		_get_skill_ani.SetActive(false);

		// 스킬 설명을 Update한다.
		fcGameObject.FindComponent<UILabel>(this.gameObject, "Notify_Contents_Label", ref _desc);

		GameObject scroll_view_root = fcGameObject.FindChild(this.gameObject, "SkillDescInfo");
		if(scroll_view_root != null)
		{
			fcGameObject.FindComponent<UIScrollView>(scroll_view_root, "ScrollView", ref _desc_scroll);
		}
		
		// Lock Gray 이미지를 추가한다.
		_org	= _detail_skill_icon.material;
		_gray	= GameObject.Instantiate(_org) as Material;
		_gray.shader = Shader.Find(_org.shader.name + "_Gray");

		// 등급을 강화한다.
		GameObject grade_compare = fcGameObject.FindChild(this.gameObject, "GradeCompare");
		// The component is added at runtime to the existing "GradeCompare" child and kept hidden
		// until the grade-up click calls Show with the current skill data.
		_skill_grade_up = grade_compare.AddComponent<fcUIM_HeroInfo_Scene_Skill_GradeUp>();
		_skill_grade_up.gameObject.SetActive(false);

		// 레벨업 버튼.
		fcUIEventButton.EventPressUp(this.gameObject, _btn_plus, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventPressUp(this.gameObject, _btn_minus, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_max, fcE_SOUND_TYPE.Button);
	
		fcGameObject.FindComponent<UISprite>(this.gameObject, _btn_plus, ref _sprite_plus);
		fcGameObject.FindComponent<UISprite>(this.gameObject, _btn_minus, ref _sprite_minus);
		fcGameObject.FindComponent<UISprite>(this.gameObject, _btn_max, ref _sprite_max);
		
		// Level Up NEW 알림.
		_notify_level_up = fcGameObject.FindChild(_detail_btn_level_up_object, "New");
		// The NEW badge sits under the level-up button and starts hidden; ChangePart decides
		// whether to show it.
		_notify_level_up.SetActive(false);
	
		// Skill Preview.
		fcUIEventButton.EventClick(this.gameObject, _btn_skill_preview, fcE_SOUND_TYPE.Button);
		
		// 하단 Mission <-> PVP Skill.
		_btn_mission_object	= fcUIEventButton.EventClick(this.gameObject, _btn_mission_skill, fcE_SOUND_TYPE.Button);
		_btn_pvp_object		= fcUIEventButton.EventClick(this.gameObject, _btn_pvp_skill, fcE_SOUND_TYPE.Button);
		
		// 강화.
		_btn_reinforce_object = fcUIEventButton.EventClick(this.gameObject, _btn_skill_reinforce, fcE_SOUND_TYPE.Button);
		// 콘텐츠 오픈 레벨
		if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.SkillUpgrade) == false)
		{
			// Hidden when SkillUpgrade content is not on; ChangePart still recolors its widgets
			// either way.
			_btn_reinforce_object.SetActive(false);
		}

		GameObject reinforcce_root = fcGameObject.FindChild(this.gameObject, "SkillReinforceInfo");
		if(reinforcce_root != null)
		{
			// The reinforce panel component is attached only if "SkillReinforceInfo" exists, and
			// it starts hidden.
			_reinforce_root = reinforcce_root.AddComponent<fcUIM_HeroInfo_Scene_Skill_Reinforce>();
			_reinforce_root.gameObject.SetActive(false);
		}

		// Skill Value.
		fcGameObject.FindComponent<UITable>(this.gameObject, "Table_SkillValue", ref _table_skill_value);
		fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_SkillValue", ref _label_skill_value);
		fcGameObject.FindComponent<UISprite>(this.gameObject, "Sprite_BattlePower", ref _sprite_battle_power);

		// 총합 Point
		fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_TotalSkillPoint", ref _label_tatal_skill_point);

		// Runs last because it writes labels under _btn_mission_object, _btn_pvp_object and
		// _btn_reinforce_object, which are cached above.
		ResetUILabel();
	}

	/// <summary>
	/// Fills the static titles and button captions. In the calls throughout this class, the final
	/// flag is true where the string is a GT_ game-text key and false where the text is literal, as
	/// with the empty SkillDescTitle.
	/// </summary>
	public void ResetUILabel()
	{
		// 스킬 위치 타이틀.
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "ItemLocationTitle", "GT_Hero_Info_View_Skill_Location", true);

		// 스킬 설명 타이틀.
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "SkillDescTitle", string.Empty, false);
		
		// 스킬 레벨업.
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "LevelUPLabel", "GT_Hero_Info_View_Skill_Level_Up", true);

		// 스킬 등급업.
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GradeUPLabel", "GT_Hero_Info_View_Skill_Grade_Up", true);
		
		// 연동 스킬 
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "NotfoundLabel", "GT_Hero_Info_View_Skill_Not_Found_Location", true);
		
		// 하단 Mission <-> PVP Skill.
		fcSingleton<fcUIManager>.Instance.SetUILabel(_btn_mission_object, "Label", "GT_Hero_Info_View_Skill_Mission_Skill", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_btn_pvp_object, "Label", "GT_Hero_Info_View_Skill_Pvp_Skill", true);

		// 강화 
		fcSingleton<fcUIManager>.Instance.SetUILabel(_btn_reinforce_object, "ReinforceLabel", "GT_Skill_Reinforce_Text", true);
	}

	/// <summary>
	/// Dispatches every registered click by its event name. The level-up and MAX branches share
	/// _CheckSkillLevelUp and _increase_level_up. The prev and next branches close sub-panels
	/// before the parent switches stones.
	/// </summary>
	public void Event_Click(string event_name)
	{
		if(event_name == _detail_btn_grade_up)
		{
			// Grade-up needs the selected skill data; the panel receives the data, not the owned
			// skill.
			if(_skill_data == null)
			{
				return;
			}

			// 스킬 등급업.
			_skill_grade_up.Show(true, _skill_data);
		}
		else if(event_name == _detail_btn_level_up)
		{
			// This fails when there is no data, when the skill is unlearned (with a message), or
			// when the target level passes the max hero level (silently).
			if (_CheckSkillLevelUp() == false)
			{
				return;
			}

			// Non-null here because _CheckSkillLevelUp already rejected a missing skill.
			fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_skill_data._key);

			// The target may not pass the hero's level. For example, skill 18, step 3 and hero 20
			// give 21 > 20, so the limit message is shown and nothing is sent.
			int skill_level = skill.p_skill_level + _increase_level_up;
			if (skill_level > fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Hero_Info_View_Skill_Limit_Level", fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}
			
			// Sums the upgrade gold of every level passed through. From skill 18 with step 3, this
			// adds the rows for levels 19, 20 and 21, the same total that _SetLevelUpLabel shows.
			int total_gold = 0;
			for (int i = 0; i < _increase_level_up; ++i)
			{
				fcDataInfoCharacterLevel data = fcSingleton<fcDataManager>.Instance.GetCharacterLevelData(skill.p_skill_level + (i + 1));
				total_gold += data._skill_upgrade_gold_cost;
			}

			// When gold is short, an OK/Cancel box offers the shop; only OK leaves this scene.
			if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < total_gold)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
				{
					if(confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
					{
						return;
					}
					
					// 금씨앗 충전소로 보낸다.
					fcSingleton<fcUIManager>.Instance.SetReservationScene(fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
					fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
					fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
				});
				return;
			}
			
			// 스킬 레벨 업그레이드.
			fcSingleton<fcNetManager>.Instance.m_packetHandler_AngelStone.Packet_AngelStoneLevelUpReq(_skill_data._key, _increase_level_up);
		}
		else if (event_name == _btn_prev)
		{
			// Closing first clears effects and any open sub-panel so nothing from this stone stays
			// up after the parent moves to the neighbouring slot.
			ClosePart();
			_ui_parent.PrevStoneSlot();
		}
		else if (event_name == _btn_next)
		{
			ClosePart();	
			_ui_parent.NextStoneSlot();
		}
		else if (event_name == _btn_close)
		{
			// Closing returns to the SkillStone scene, the same call OnBack makes.
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_SkillStone, 42);
		}
		else if (event_name == _btn_skill_preview)
		{
			if(_skill_preview == null)
			{
				// The preview UI is created on first use and reused afterwards; the current skill
				// data is applied on every open.
				_skill_preview = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_HeroInfo_Scene_SkillPreview>(this.gameObject.transform, "UIM_SkillPreview");
			}
			_skill_preview.gameObject.SetActive(true);
			_skill_preview.SetSkillData(_skill_data);
		}
		else if (event_name == _btn_mission_skill)
		{
			// Repaints only on an actual tab change, so repeated clicks on the active tab do
			// nothing.
			if(_desc_tab != fcE_Skill_Desc_Tab.Skill)
			{
				_desc_tab = fcE_Skill_Desc_Tab.Skill;

				// 스킬 설명.
				_SetSkillDesc(_skill_data);
			}
		}
		else if (event_name == _btn_pvp_skill)
		{
			if(_desc_tab != fcE_Skill_Desc_Tab.PVP)
			{
				_desc_tab = fcE_Skill_Desc_Tab.PVP;
				
				// 스킬 설명.
				_SetSkillDesc(_skill_data);
			}
		}
		else if (event_name == _btn_skill_reinforce)
		{
			// The checks run in order: skill owned, grade at least the reinforce limit grade,
			// below the overall reinforce cap, below the cap for the current grade. Only then does
			// the reinforce panel open.
			fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_skill_data._key);
			if(skill == null)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Skill_Reinforce_Limit_Grade", fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}

			if(skill.p_skill_grade < fcSingleton<fcDataManager>.Instance._other_data._skill_reinforce_limit_grade)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Skill_Reinforce_Limit_Grade", fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}
			
			// 현재 달성가능 레벨 최대 체크
			int maxreinforce_level = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceMaxLevel(fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade);
			if(skill.p_reinforce_level >= maxreinforce_level)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Skill_Reinforce_Max", fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}

			// 현재 단계에서의 최대레벨 체크
			int curreinforce_maxlevel = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceMaxLevel(skill.p_skill_grade);
			if(skill.p_reinforce_level >= curreinforce_maxlevel)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Skill_Reinforce_Need_Next_Grade", fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}
			
			// 강화 레이어.
			_reinforce_root.Show(true, skill);
		}
		else if (event_name == _btn_max)
		{
			// 레벨업 가능 체크 
			if (_CheckSkillLevelUp() == false)
			{
				return;
			}
			
			// MAX sets the step to close the gap to the hero's level. For example, hero 30 and
			// skill 25 give a step of 5; the request itself is still sent by the level-up click.
			fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_skill_data._key);

			int heroLevel = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level;
			int skillLevel = skill.p_skill_level;
			
			int increase_level = heroLevel - skillLevel;
			// With no gap, the step and labels are left as they were.
			if (increase_level == 0)
			{
				return;
			}

			_increase_level_up = increase_level;

			// 스킬 레벨
			_SetLevelUpLabel(skill.p_skill_level, skill.p_skill_grade, false);
		}
	}
	
	/*******************************************************************/
	private void	Event_Press(string event_name)
	{
		// PLUS 버튼 누를때.
		if(event_name == _btn_plus)
		{
			// Each press stops any running stepper and starts a fresh one, so only one loop
			// changes _increase_level_up at a time.
			_press_plus = true;

			if(_coroutine_level_up != null)
			{
				StopCoroutine(_coroutine_level_up);
			}
			_coroutine_level_up = _PressUpdate();
			StartCoroutine(_coroutine_level_up);
		}
		// MINUS 버튼 누를때.
		else if(event_name == _btn_minus)
		{
			_press_minus = true;

			if(_coroutine_level_up != null)
			{
				StopCoroutine(_coroutine_level_up);
			}
			_coroutine_level_up = _PressUpdate();
			StartCoroutine(_coroutine_level_up);
		}		
	}

	/// <summary>
	/// Clearing the flag ends the matching loop in _PressUpdate after its current 0.1 s wait.
	/// </summary>
	private void	Event_Up(string event_name)
	{
		// PLUS 버튼 손을 뗄때.
		if(event_name == _btn_plus)
		{
			_press_plus = false;
			_coroutine_level_up = null;
		}
		// Minus 버튼 손을 뗄때.
		else if(event_name == _btn_minus)
		{
			_press_minus = false;
			_coroutine_level_up = null;
		}
	}


	/// <summary>
	/// Adds or removes one step every 0.1 s while the button stays held. The plus loop checks the
	/// level one step beyond the current target before incrementing. For example, with skill 10,
	/// step 4 and hero 15, the check is 15, so the step becomes 5; the next check is 16 &gt; 15, so
	/// a red notice appears and the coroutine stops.
	/// </summary>
	private IEnumerator _PressUpdate()
	{
		while(_press_plus == true)
		{
			// If the check fails, the loop does not step but keeps waiting and retrying while
			// held.
			if (_CheckSkillLevelUp() == true)
			{
				fcSkill find_skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_skill_data._key);
				
				int check_level = find_skill.p_skill_level + _increase_level_up + 1;
				if (check_level > fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level)
				{
					fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Limit_Level"), Color.red, 5.0f);
					yield break;
				}
				
				++_increase_level_up;
				_SetLevelUpLabel(find_skill.p_skill_level, find_skill.p_skill_grade, false);
			}
			
			yield return new WaitForSeconds(0.1f);
		}

		// The minus loop floors the step at 1, so holding it at 1 just repaints the same values.
		while(_press_minus == true)
		{
			--_increase_level_up;
			if (_increase_level_up < 1)
			{
				_increase_level_up = 1;
			}
			
			if (_CheckSkillLevelUp() == true)
			{
				fcSkill find_skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_skill_data._key);
				_SetLevelUpLabel(find_skill.p_skill_level, find_skill.p_skill_grade, false);
			}
			
			yield return new WaitForSeconds(0.1f);
		}
		
		// Reached only when both hold loops have ended normally.
		_coroutine_level_up = null;
	}
	/*******************************************************************/

	public override void ChangePart()
	{
		// 부모 찾아낸다.
		if(_ui_parent == null)
		{
			// The parent scene is resolved once from p_scene and reused afterwards.
			_ui_parent = p_scene as fcUIM_HeroInfo_Scene_SkillStone;
		}

		// Overwrites any value stored by SelectedSkillData with the parent's current selection.
		_skill_data = _ui_parent.p_selected_skill_data;

		// Scroll을 초기화 해준다.
		_desc_scroll.ResetPosition();

		// 슬롯 T/F.
		_btn_prev_object.SetActive(_ui_parent.IsPrevStoneSlot());
		_btn_next_object.SetActive(_ui_parent.IsNextStoneSlot());
			
		// 레벨업.
		_increase_level_up = 1;
		// Every repaint starts from a single-level step with no button held, including after prev
		// and next.
		_press_plus = false;
		_press_minus = false;

		// Skill Preview.
		_desc_tab = fcE_Skill_Desc_Tab.Skill;

		// Skill/PVP Mission 선택 초기화 
		if(_btn_mission_object != null)
		{
			// The mission toggle is forced on to match _desc_tab being reset to Skill.
			UIToggle toggle = _btn_mission_object.GetComponent<UIToggle>();
			if(toggle != null)
			{toggle.Set(true);}
		}

		// Skill 정보.
		fcSkill my_skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_skill_data._key);

		// Fills the grade, level, gauge, reinforce and transcendence widgets and returns the gauge
		// value that gates the grade-up effect and the learn tint below.
		float fprogress_value = fcUIM_HeroInfo_Scene_SkillStone.SetSkillMyInfo(_detail_skill_grade, _detail_skill_level, _detail_stone_progress, _detail_skill_reinforce, _detail_skill_transcendence, my_skill, _skill_data);
		
		// Defaults used for a skill the player does not own: grade 0 and level 1.
		int skill_grade = 0;
		int skill_level = 1;
		if (my_skill != null)
		{
			skill_grade = my_skill.p_skill_grade;
			skill_level = my_skill.p_skill_level;
		}

		fcUIM_HeroInfo_Scene_SkillStone.SetSkillBaseInfo(_detail_skill_icon, _detail_skill_type, _detail_skill_name, my_skill, _skill_data);

		// The icon is gray when the skill is not owned or its grade is 0 or less.
		Material set_mat = _org;
		if(my_skill == null || my_skill.p_skill_grade <= 0)
		{
			set_mat = _gray;
		}
		_detail_skill_icon.material = set_mat;

		// 스킬 레벨.
		_SetLevelUpLabel(skill_level, skill_grade, (skill_grade == 0));

		// Level Up NEW 
		_notify_level_up.SetActive(false);
		// The NEW badge needs a hero below level 10, a learned skill and a skill level below the
		// hero's. For example, hero 8 with skill level 5 at grade 1 shows it.
		if(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < 10	// 일단, 10레벨 이상일때는 표시 하지 않는다. fc_ASW_Contents 참조. 
			&& skill_grade > 0
			&& skill_level < fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level)
		{
			_notify_level_up.SetActive(true);
			UIWidget[] widget = _notify_level_up.GetComponentsInChildren<UIWidget>();
			foreach(UIWidget temp in widget)
			{
				temp.color = Color.white;
			}
		}

		// 등급 
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GradeUPLabel", "GT_Hero_Info_View_Skill_Grade_Up", true);
		
		// The previous grade-up effect is destroyed first so repeated repaints do not stack
		// effects.
		if(_grade_up_effect != null)
		{
			GameObject.Destroy(_grade_up_effect.gameObject);
		}

		Color	color_grade_up = Color.white;
		// The effect needs a next grade within the max and a full gauge. Past grade 6 the stone
		// must also allow transcendence. For example, grade 6 leads to next grade 7, so
		// IsSkillTranscendence decides; grade 3 leads to 4, so the effect shows directly.
		if(skill_grade+1 <= fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade
			&& fprogress_value >= 1.0f)
		{
			// 초월체크.
			if(skill_grade+1 > 6)
			{
				if(fcUIM_HeroInfo_Scene_SkillStone.IsSkillTranscendence(skill_grade+1, _skill_data._item_skillstone_type) == true)
				{
					_grade_up_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UIAngelStoneGradeUp, _detail_btn_grade_up_object, 50);
				}
			}
			else
			{
				_grade_up_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UIAngelStoneGradeUp, _detail_btn_grade_up_object, 50);
			}
		}

		// Chooses the caption: grade 0 shows Learn (gray until the gauge is full), max grade shows
		// Max Grade in gray, grade 6 or more shows the transcendence text, and otherwise the Grade
		// Up text set above stays.
		if(skill_grade == 0)
		{
			// 습득에 대한 문구 변경.
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GradeUPLabel", "GT_Hero_Info_View_Skill_Learn", true);

			// 다 달성하지 못했다면, 배경 이미지 어둡게 표시.
			if(fprogress_value < 1.0f)
			{
				color_grade_up = Color.gray;
			}
		}
		else if(skill_grade >= fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade)
		{
			// 다 달성하지 못했다면, 배경 이미지 어둡게 표시, 문구 변경.
			color_grade_up = Color.gray;
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GradeUPLabel", "GT_Hero_Info_View_Skill_Max_Grade", true);
		}
		else if(skill_grade >= 6)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GradeUPLabel", "GT_Skill_Grade_Up_Transcendence", true);
		}
		
		// The chosen tint goes to every widget under the grade-up button.
		UIWidget[] widget_grade = _detail_btn_grade_up_object.GetComponentsInChildren<UIWidget>();
		foreach(UIWidget temp in widget_grade)
		{
			temp.color = color_grade_up;
		}
		
		// 위치
		_ShowLocationInfo(_skill_data);
		
		// 스킬 설명.
		_SetSkillDesc(_skill_data);


		// Skill Value.
		if(my_skill != null && skill_grade > 0)
		{
			// Skill value is shown only for owned skills with grade above 0; repositionNow asks
			// the table to lay out its children again.
			_table_skill_value.gameObject.SetActive(true);
			_label_skill_value.text = my_skill.GetSkillBattlePoint().ToString();
			_sprite_battle_power.gameObject.SetActive(true);
			_table_skill_value.repositionNow = true;
		}
		else
		{
			_table_skill_value.gameObject.SetActive(false);
		}

		// 장착 스킬 총합
		if(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetAllSkillBattlePoint() > 0)
		{
			// The equipped total is queried twice, once for the check and once for the text.
			_label_tatal_skill_point.text = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Battle_Point") + ": " + fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetAllSkillBattlePoint().ToString();
		}


		// 강화
		Color color_Reinforce = Color.white;
		// Reinforce is tinted gray when the skill is not owned, when it is at the overall
		// reinforce cap, or when its grade is below the reinforce limit grade.
		if(my_skill == null)
		{
			color_Reinforce = Color.gray;
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(_btn_reinforce_object, "ReinforceLabel", "GT_Skill_Reinforce_Text", true);

			// 현재 달성가능 레벨 최대 체크
			int maxreinforce_level = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceMaxLevel(fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade);
			if(my_skill.p_reinforce_level >= maxreinforce_level)
			{
				color_Reinforce = Color.gray;
				// A cap of -1 still grays the button but keeps the default caption.
				if(maxreinforce_level != -1)
				{
					fcSingleton<fcUIManager>.Instance.SetUILabel(_btn_reinforce_object, "ReinforceLabel", "GT_Skill_Reinforce_Max_Level", true);
				}
			}
			else if(my_skill.p_skill_grade < fcSingleton<fcDataManager>.Instance._other_data._skill_reinforce_limit_grade)
			{
				color_Reinforce = Color.gray;
			}
		}
		// The tint is applied even when Awake has hidden the button.
		UIWidget[] widget_reinforce = _btn_reinforce_object.GetComponentsInChildren<UIWidget>();
		foreach(UIWidget temp in widget_reinforce)
		{
			temp.color = color_Reinforce;
		}
	}

	public override void ClosePart()
	{
		// Effects are always cleared; then at most one sub-panel closes, the first open one in the
		// order preview, reinforce result, reinforce.
		_CloseLevelupEffect();
		_CloseLearnEffect();

		if(_skill_preview != null
			&& _skill_preview.gameObject.activeSelf)
		{
			_skill_preview.gameObject.SetActive(false);
		}
		else if(_reinforce_result != null
			&& _reinforce_result.gameObject.activeSelf)
		{
			_reinforce_result.Show(false);
		}
		else if(_reinforce_root != null
			&& _reinforce_root.gameObject.activeSelf)
		{
			_reinforce_root.gameObject.SetActive(false);
		}
	}
	
	// 스킬 연동 리스트 보기.
	private void	_ShowLocationInfo(fcDataInfoSkill data_skill)
	{
		// With no data, the list and the not-found label keep their previous state.
		if(data_skill == null)
		{
			return;
		}

		// When there are no missions and no shops, only the not-found label is shown.
		if(data_skill._drop_mission_list.Count == 0 && data_skill._drop_random_shop_list.Count == 0)
		{
			// NotFound 
			_location_not_found.gameObject.SetActive(true);
			_location_scroll_view.gameObject.SetActive(false);
		}
		else
		{
			// Scroll
			_location_not_found.gameObject.SetActive(false);
			_location_scroll_view.gameObject.SetActive(true);

			// The list is cleared and rebuilt on every call.
			_location_list.Clear();
			for(int i = 0; i < data_skill._drop_mission_list.Count; ++i)
			{
				fcDataInfoMission mission_data = data_skill._drop_mission_list[i];

				// A BattleZone drop expands to every BattleZone mission for the hero's level,
				// skipping ones already listed. If that lookup fails, one mission picked by the
				// BattleZone restriction level is used instead and added by the generic step
				// below.
				if(mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone)
				{
					List<fcDataInfoMission>	mission_list = new List<fcDataInfoMission>();
					if(fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE.BattleZone, ref mission_list, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level) == true)
					{
						foreach(fcDataInfoMission temp in mission_list)
						{
							fcDataInfoMission data_mission = temp;
							// Duplicates are compared by reference, so the same mission object is
							// listed once.
							if(_location_list.Find(delegate(fcLocation_info item)
								{return item._location_data == (object)data_mission;}) == null)
							{
								_location_list.Add(new fcLocation_info(fcE_Location_Type.Mission, data_mission));
							}
						}
						mission_data = null;
					}
					else
					{
						mission_data = fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne(fcE_SUB_MISSION_TYPE.BattleZone, fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.BattleZone));
					}
				}
				else if(mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.EndlessDungeon
					|| mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.Raid)
				{
					// EndlessDungeon and Raid keep a single entry per sub-mission type. The cast
					// is safe here because shop entries are appended only after all missions.
					if(_location_list.Find(delegate(fcLocation_info item)
						{return ((item._location_data as fcDataInfoMission)._sub_mission_type == mission_data._sub_mission_type);}) == null)
					{
						_location_list.Add(new fcLocation_info(fcE_Location_Type.Mission, mission_data));
					}
					// Nulling the mission here stops the generic add below from listing it again.
					mission_data = null;
				}

				// 현재 플레이어 레벨에 대한 Mission 이 없을 때
				if(mission_data != null)
				{
					// Any other mission, or the BattleZone fallback, is added once by reference.
					if(_location_list.Find(delegate(fcLocation_info item)
						{return item._location_data == (object)mission_data;}) == null)
					{
						_location_list.Add(new fcLocation_info(fcE_Location_Type.Mission, mission_data));
					}
				}
			}
            
            for (int i = 0; i < data_skill._drop_random_shop_list.Count; ++i)
			{
				// Shops are appended after all missions without duplicate checks.
				_location_list.Add(new fcLocation_info(fcE_Location_Type.Shop, data_skill._drop_random_shop_list[i]));
            }

			// The scroll view is given the row count, the fill callback and the hidden template
			// slot.
			_location_scroll_view.Init(_location_list.Count, _CallbackLocationInfo, _location_slot.gameObject);
			_location_scroll_view.ResetPosition();
		}
	}
	
	/******************************************************
	 * Callback 함수.
	******************************************************/
	private void _CallbackLocationInfo(ListItem item, int index)
	{
		// Rows past the list, or any row when there is no skill data, are hidden.
		if(_skill_data == null
			|| index >= _location_list.Count)
		{
			item.Target.SetActive(false);
			return;
		}

		item.Target.SetActive(true);
		
		fcUIM_HeroInfo_LocationSlot slot = item.Target.GetComponentInChildren<fcUIM_HeroInfo_LocationSlot>();
		if(slot != null)
		{
			// Rows without a location slot component are left active but unfilled.
			slot.SetLocationInfo(_location_list[index]);
		}
	}
	/******************************************************/
	
	private void	_CloseLearnEffect()
	{
		// Hides the learn animation and the grade-up panel.
		if(_get_skill_ani != null)
		{
			_get_skill_ani.SetActive(false);
		}

		if(_skill_grade_up != null)
		{
			_skill_grade_up.Show(false);
		}
	}

	/// <summary>
	/// Starts the learn sequence: shows the animation and its BG sprite, plays the sound, hides the
	/// grade-up panel and the title bar, then hands off to _ShowLearnSkillPopup, which restores
	/// them.
	/// </summary>
	public void	ShowLearnSkill(fcDataInfoSkill data_skill)
	{
		if(data_skill == null)
		{
			return;
		}

		_get_skill_ani.SetActive(true);
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SkillLearn, true);

		if(_skill_grade_up != null)
		{
			_skill_grade_up.Show(false);
		}

		// BG Sprite.
		UISprite bg_sprite = null;
		fcGameObject.FindComponent<UISprite>(_get_skill_ani.gameObject, "BG", ref bg_sprite);
		bg_sprite.enabled = true;

		// 타이틀바 끄기 
		fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);

		// 보상창 나타내기 
		StartCoroutine(_ShowLearnSkillPopup(data_skill));
	}

	/// <summary>
	/// Polls layer 0 of the animator every frame. Once normalized time passes 0.6 it shows the
	/// reward popup for the learned skill a single time and hides the BG. When the time reaches 1.0
	/// it hides the animation and brings the title bar back.
	/// </summary>
	private IEnumerator _ShowLearnSkillPopup(fcDataInfoSkill data_skill)
	{
		// 보상창 표시 유무.
		bool show_reward = false;

		// 대기 시간바꾸기 
		Animator am = _get_skill_ani.GetComponent<Animator>();
		// The state is read before the loop, so if it is already at 1.0 or more, the loop is
		// skipped and no reward popup appears.
		AnimatorStateInfo asi = am.GetCurrentAnimatorStateInfo(0);
		while(asi.normalizedTime < 1.0f)
		{
			asi = am.GetCurrentAnimatorStateInfo(0);

			if(asi.normalizedTime > 0.6f
				&& show_reward == false)
			{
				// 습득한 스킬.
				fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(data_skill._key);
				fcSingleton<fcUIManager>.Instance.p_reward_popup.ShowSkill(skill);

				// BG Sprite.
				UISprite bg_sprite = null;
				fcGameObject.FindComponent<UISprite>(_get_skill_ani.gameObject, "BG", ref bg_sprite);
				bg_sprite.enabled = false;

				show_reward = true;
			}

			yield return null;
		}

		_get_skill_ani.SetActive(false);

		// 타이틀바 켜기 
		fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);
	}

	private void	_CloseLevelupEffect()
	{
		if(_level_up_effect != null)
		{
			// The effect object is deactivated, destroyed and the reference cleared, so a later
			// call is a no-op.
			_level_up_effect.gameObject.SetActive(false);
			Destroy(_level_up_effect.gameObject);
			_level_up_effect = null;
		}
	}

	public void	ShowLevelUpSkill()
	{
		// 레벨업 이펙트를 보여준다.
		_CloseLevelupEffect();
		// Any earlier level-up effect is removed first; the new one is anchored to the skill level
		// label.
		_level_up_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.SkillLevelup, _detail_skill_level.gameObject, 60);
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SkillLevelup, true);
	}
	
	// 스킬 설명.
	private void _SetSkillDesc(fcDataInfoSkill data_skill)
	{
		// The Skill tab uses the selected data; the PVP tab swaps in PVP data when it exists.
		switch(_desc_tab)
		{
		case fcE_Skill_Desc_Tab.Skill:
			{
				string str_num = string.Empty;
				_desc.text = data_skill.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level
					, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(data_skill._key)
					, out str_num);
			}
			break;

		case fcE_Skill_Desc_Tab.PVP:
			{
				// PVP
				fcDataInfoSkill redata = fcSingleton<fcDataManager>.Instance.GetDataInfoPVPSkill(data_skill._key);
				if(redata != null)
				{
					data_skill = redata;
				}

				string str_num = string.Empty;
				_desc.text = data_skill.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level
					, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(data_skill._key)
					, out str_num);
			}
			break;
		}

		// UILabel 높이가 변경될때 스크롤 영역이 변경안되는 문제 해결.
		NGUITools.AddWidgetCollider(_desc.gameObject);
	}

	// Skill Data 보관.
	public void SelectedSkillData(fcDataInfoSkill data_skill)
	{
		// ChangePart overwrites this from the parent scene's selection.
		_skill_data = data_skill;
	}


	/// <summary>
	/// Closes the first open sub-panel in the order preview, reinforce result, reinforce; with none
	/// open it returns to the SkillStone scene. The result is always true.
	/// </summary>
	public override bool OnBack()
	{
		if(_skill_preview != null
			&& _skill_preview.gameObject.activeSelf)
		{
			_skill_preview.gameObject.SetActive(false);
			return true;
		}
		else if(_reinforce_result != null
			&& _reinforce_result.gameObject.activeSelf)
		{
			_reinforce_result.Show(false);
			return true;
		}
		else if(_reinforce_root != null
			&& _reinforce_root.gameObject.activeSelf)
		{
			_reinforce_root.gameObject.SetActive(false);
			return true;
		}

		// 닫아준다.
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_SkillStone, 42);
		return true;
	}


	/// <summary>
	/// Shared gate for level-up, MAX and the plus hold. Messages appear only for an unlearned
	/// skill; the max-level case fails silently. For example, with a max hero level of 60, skill 58
	/// and step 3, the target 61 fails.
	/// </summary>
	private bool _CheckSkillLevelUp()
	{
		// 레벨업 가능 체크
		if (_skill_data == null)
		{
			return false;
		}

		fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_skill_data._key);
		if(skill == null)
		{
			// 스킬 배우지 않음
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Skill_Level_Up_Need_To_Learn", fcE_MESSAGE_BOX_TYPE.OK);
			return false;
		}

		if(skill.p_skill_grade == 0)
		{
			// 스킬 배우지 않음
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Skill_Level_Up_Need_To_Learn", fcE_MESSAGE_BOX_TYPE.OK);
			return false;
		}
		
		// Uses the max hero level, not the hero's current level; that limit is checked separately
		// by the callers.
		if((skill.p_skill_level + _increase_level_up) > fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Repaints the level-up block for the current step: button tint, "Lv.a → Lv.b" text, summed
	/// gold cost in red when gold is short, and the plus, minus and MAX tints. It ends by asking
	/// the base view to recheck notifications.
	/// </summary>
	private void _SetLevelUpLabel(int skill_level, int skill_grade, bool is_learn)
	{
		// +/- 버튼.
		UIWidget[] widget_btn_level_up = _detail_btn_level_up_object.GetComponentsInChildren<UIWidget>();
		
		// The block is disabled when the skill is unlearned, at the max hero level, or already at
		// the hero's level.
		bool is_min_max = false;
		if (skill_grade == 0
			|| (skill_level >= fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
			|| (skill_level >= fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level))
		{
			is_min_max = true;
		}
		
		Color border_color = Color.white;
		if (is_min_max == true)
		{
			border_color = Color.gray;
		}
		foreach (UIWidget widget in widget_btn_level_up)
		{
			widget.color = border_color;
		}

		// 골드 비용 Update.
		int total_gold = 0;
		// Cost rows are skill_level+1 through skill_level+step; missing rows add nothing. For
		// example, level 10 with step 2 sums the rows for 11 and 12.
		for (int i = 0; i < _increase_level_up; ++i)
		{
			fcDataInfoCharacterLevel data = fcSingleton<fcDataManager>.Instance.GetCharacterLevelData(skill_level + (i + 1));
			if(data != null)
			{
				total_gold += data._skill_upgrade_gold_cost;
			}
		}

		int after_skill_level = skill_level + _increase_level_up;

		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "LevelUPLabel", "GT_Hero_Info_View_Skill_Level_Up", true);
		
		// At the max hero level, a single level is shown and the cost is forced to 0.
		if (skill_level >= fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "LevelUPLabel", "GT_Hero_Info_View_Skill_Max_Level", true);
			
			// 스킬 레벨.
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "NextLevelLabel", string.Format("Lv.{0}", skill_level), false);
			
			total_gold = 0;
		}
		else
		{
			// 스킬 레벨.
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "NextLevelLabel", string.Format("Lv.{0} {1} Lv.{2}", skill_level, fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Next_Arrow), after_skill_level), false);
		}
		
		// 금씨앗 부족 표시
		string str = string.Empty;
		if(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < total_gold)
		{
			// The NGUI color tag makes the cost read red when the player has less gold than the
			// total.
			str = "[ff0000]";
		}
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "LevelUPCostLabel", str + total_gold.ToString("n0"), false);
		
		// +/- 버튼 활설화.
		_sprite_plus.color = (is_min_max || ((after_skill_level) >= fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level)) ? Color.gray : Color.white;
		if(after_skill_level >= fcSingleton<fcDataManager>.Instance._other_data._max_hero_level)
		{
			_sprite_plus.color = Color.gray;
		}
		_sprite_max.color = _sprite_plus.color;
		
		// Minus is gray when disabled or when the step is already 1.
		_sprite_minus.color = (is_min_max) ? Color.gray : Color.white;
		if(_increase_level_up <= 1)
		{
			_sprite_minus.color = Color.gray;
		}

		// Notify.
		if(fcSingleton<fcUIManager>.Instance.p_base_view != null)
		{
			fcSingleton<fcUIManager>.Instance.p_base_view.Check_Notify();
		}
	}

	public void	UpdateReinforceInfo()
	{
		// A full repaint first, then the reinforce panel refreshes itself only if it is open.
		ChangePart();

		if(_reinforce_root != null
			&& _reinforce_root.gameObject.activeSelf == true)
		{
			_reinforce_root.UpdateReinforceInfo();
		}
	}

	public void SkillReinforceEffect()
	{
		if(_reinforce_result == null)
		{
			// The result UI is created once, on first use; each later call only reshows it with
			// the current owned skill.
			GameObject rgo = fcSingleton<fcUIManager>.Instance.CreateUI(this.gameObject.transform, "UIM_HeroInfo_View_SkillSmithingResult");
			_reinforce_result = rgo.AddComponent<fcUIM_HeroInfo_Scene_Skill_Reinforce_Result>();
		}
		_reinforce_result.Show(true, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_skill_data._key));
	}

	/**********************************************************************/
	// 정보를 보관하는 LocationInfo 
	public class	fcLocation_info
	{
		public fcE_Location_Type	_location_type;
		/// <summary>
		/// Holds an fcDataInfoMission for Mission entries or an element of the skill's
		/// drop-random-shop list for Shop entries; the duplicate checks compare it by reference.
		/// </summary>
		public object				_location_data;

		public fcLocation_info(fcE_Location_Type location_type, object location_data)
		{
			this._location_type = location_type;
			this._location_data = location_data;
		}
	}
	/// <summary>
	/// Tells the location slot which kind of object _location_data holds.
	/// </summary>
	public enum fcE_Location_Type
	{
		Mission,
		Shop
	}

}
