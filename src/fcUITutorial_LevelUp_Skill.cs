//-------------------------------------------------------------------------------
//	설명	: 레벨업 시 스킬창 튜토리얼
//-------------------------------------------------------------------------------
using UnityEngine;

/// <summary>
/// Guides a skill level-up on the skill stone screen once the hero has levelled. IsRun decides
/// whether to start at all. The start step opens the skill stone scene if needed, then a talk box
/// routes either straight to the level-up button or first to a usable skill slot. Click_Skill_Item
/// stores the slot index in _skill_idx, which Event_Click later passes to SelectStoneSlot. Clicking
/// level-up requests the end with the level-up run in a delayed callback, and CloseTalk shows the
/// closing message before ending through fcTutorialManager.
/// </summary>
public class fcUITutorial_LevelUp_Skill : fcUITutorial
{
	//-----------------------------------------------
	const string _level_up = "Btn_LevelUP";
	const string _skill_item = "Skill";
	int		_skill_idx;

	//-----------------------------------------------
	void Awake()
	{
		SetStartFunc(MoveSkillStone);
	}

	//-----------------------------------------------
	public override bool IsRun( int tutorial_key )
	{
		// 이미 스킬 강화를 한 상태이면 튜토리얼을 하지 않는다. (모든 스킬)
		foreach( fcSkill skill in fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.p_skill_list.Values )
		{
			// Any skill above level 1, such as level 2, stops the check here. Only this branch
			// records tutorial_key in p_key and requests the end; the later false returns request
			// nothing.
			if( 1 < skill.p_skill_level )
			{
				p_key = tutorial_key;
				EndTutorialReq(null);
				return false;
			}
		}

		// 강화할 수 있는 스킬이 없으면 튜토리얼을 하지 않는다. ( Lv2 강화비용이 보유골드보다 많을 경우 )
		fcDataInfoCharacterLevel level_info = fcSingleton<fcDataManager>.Instance.GetCharacterLevelData(2);
		// Compares gold with the level-2 skill upgrade cost: with 900 gold and a cost of 1000 it
		// returns false, while exactly 1000 gold passes.
		if( fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < level_info._skill_upgrade_gold_cost )
		{
			return false;
		}

		// 레벨1일때는 튜토리얼을 하지 않는다.
		if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level <= 1 ) return false;

		return true;
	}

	//-----------------------------------------------
	void Event_Click( string name )
	{
		if( name == _skill_item )
		{
			fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.SelectStoneSlot( _skill_idx );
			NextStep(Levelup_Skill, 0.3f);
		}
		else if( name == _level_up )
		{
			p_full_bg.SetActive(false);
			EndTutorialReq_Delay(delegate()	{
				fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.ExecutionLevelUp();
			});
			
			NextStep( CloseTalk , 0.5f );
		}
	}

	//-----------------------------------------------
	void MoveSkillStone()
	{
		if( fcSingleton<fcUIManager>.Instance.m_iCurUIType != 57 && fcSingleton<fcUIManager>.Instance.m_iCurUIType != 46 ) fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_SkillStone);

		NextStep(Start_Talk, 0.5f);
	}

	//-----------------------------------------------
	void Start_Talk()
	{
		p_full_bg.SetActive(false);

		AddMessage( "GT_Tutorial_20_1" , delegate ()
		{
			// When both values match, the flow skips Click_Skill_Item and goes straight to the
			// level-up focus, leaving _skill_idx unset.
			if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == 46 && fcSingleton<fcUIManager>.Instance.m_iCurPart == 43 ) 
				NextStep(Levelup_Skill, 0.3f);
			else 
				NextStep(Click_Skill_Item , 0.3f);
		} );
	}

	//-----------------------------------------------
	void Click_Skill_Item()
	{
		_skill_idx = fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.GetUseableStoneSlotIndex();
		// A negative slot index ends the tutorial at once through fcTutorialManager instead of
		// focusing anything.
		if( _skill_idx < 0 ) 
		{
			fcSingleton<fcTutorialManager>.Instance.EndTutorial( p_key );
			return;
		}

		GameObject ui = FindUI( null, "ScrollView_SkillList_New" );
		// Slot objects are named by index, so slot 2 is found as Skill2, while the focus key stays
		// Skill to match Event_Click.
		ui = FindUI( ui, _skill_item + _skill_idx.ToString() );

		FocusUI( ui , _skill_item , true );
	}

	//-----------------------------------------------
	void Levelup_Skill()
	{
		GameObject ui = FindUI( null, "UIM_HeroInfo_View_SkillList_DescPopup" );		
		ui = FindUI( ui, _level_up );

		FocusUI( ui , _level_up , true );
	}

	//-----------------------------------------------
	void CloseTalk()
	{
		p_full_bg.SetActive(false);

		AddMessage( "GT_Tutorial_20_2" , delegate ()
		{
			fcSingleton<fcTutorialManager>.Instance.EndTutorial( p_key );
		} );
	}
}
