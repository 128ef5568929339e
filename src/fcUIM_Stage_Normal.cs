/*
 * Fills the stage panel for the mission held in fcPlayerInfo.p_select_mission_data: the background
 * map, title, difficulty buttons, strategy and tip text, and first-clear reward. SetData runs on
 * ChangePart or after a difficulty change. It may first move the selection to the highest
 * reachable difficulty, then sets stamina and background and calls ResetUILabel. That method
 * builds text in the shared static fcGameText buffer and puts it into one of two scroll views,
 * chosen by sub-mission type. Opening plays the tween forward, and closing plays it in reverse.
 * StartBattle sends either a start request or a skip request for the selected mission key.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Stage_Normal : fcUIPart 
{
	/// <summary>
	/// These child names are registered for clicks in Awake, matched in Event_Click, and given
	/// their labels in ResetUILabel, so renaming one here changes all three uses.
	/// </summary>
	const string _btn_tip               = "Btn_Tip";
	const string _difficulty_noraml     = "Btn_Normal";
	const string _difficulty_hard       = "Btn_Hard";
	const string _difficulty_veryhard   = "Btn_VeryHard";
	
	// class 변수
	fcDataInfoMission	_mi;
	/// <summary>
	/// Tween on the "UI" child; OnEnable plays it forward and CloseSceneMove plays it in reverse.
	/// </summary>
	fcUITween			_tp;

	UITexture								_bg;
	/// <summary>
	/// Used when the sub-mission type is Normal; the "other" scroll view below holds the text for
	/// every other sub type.
	/// </summary>
	fcUIM_Stage_ContentsScrollView			_tip_label_scrollview;
	fcUIM_Stage_ContentsScrollView			_tip_label_otherscrollview;
	UILabel									_label_strategy_contents;
	UILabel									_label_strategy_ohtercontents;
	UISprite								_tip_label_bg;
	UISprite								_tip_label_otherbg;
	fcUIM_Reward_UI							_reward_window;
	// 보상정보
	GameObject								_go_reward_info;
	// 난이도 정보
	GameObject								_go_clear;
	GameObject								_go_difficulty;
	/// <summary>
	/// The "Select" markers under "Difficulty"; ResetUILabel keeps on only the one whose parent is
	/// named "Btn_" plus the current difficulty name, e.g. "Btn_Hard".
	/// </summary>
	List< GameObject >						_difficulty_select = new List<GameObject>();

	/// <summary>
	/// Unity runs Awake before OnEnable, so _tp is set before the first Forward call.
	/// </summary>
	void Awake()
	{
		// Btn
		fcUIEventButton.EventClick(gameObject, _btn_tip, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _difficulty_noraml, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _difficulty_hard, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _difficulty_veryhard, fcE_SOUND_TYPE.Button);

		GameObject	ui          = fcGameObject.FindChild(gameObject, "UI");

		fcGameObject.FindComponent< UITexture >( gameObject, "SectorMap", ref _bg, false );
		fcGameObject.FindComponent< fcUIM_Stage_ContentsScrollView >( gameObject, "LabelScrollView", ref _tip_label_scrollview, false );
		fcGameObject.FindComponent< fcUIM_Stage_ContentsScrollView >( gameObject, "OtherLabelScrollView", ref _tip_label_otherscrollview, false );
		// These lookups read the scroll views found just above and depend on them being present.
		fcGameObject.FindComponent< UILabel >( _tip_label_scrollview.gameObject, "Contents_Label", ref _label_strategy_contents, false );
		fcGameObject.FindComponent< UISprite >( _tip_label_scrollview.gameObject, "Label_Bg", ref _tip_label_bg, false );
		fcGameObject.FindComponent< UILabel >( _tip_label_otherscrollview.gameObject, "Contents_Label", ref _label_strategy_ohtercontents, false );
		fcGameObject.FindComponent< UISprite >( _tip_label_otherscrollview.gameObject, "Label_Bg", ref _tip_label_otherbg, false );
		fcGameObject.FindComponent< fcUIM_Reward_UI >( gameObject, "RewardUI", ref _reward_window, false );
		
		_go_clear           = fcGameObject.FindChild	( gameObject, "Clear_Icon" );
		_go_difficulty      = fcGameObject.FindChild	( gameObject, "Difficulty" );
		fcGameObject.FindChilds( _go_difficulty, "Select", ref _difficulty_select );
		
		// Tween
		_tp = ui.GetComponent< fcUITween >();
		// Reuses a tween already on "UI" and adds one only when none exists.
		if( _tp == null )
			_tp = ui.AddComponent< fcUITween >();
	}

	/// <summary>
	/// Needs _mi to be non-null; SetData calls this only after its null check.
	/// </summary>
	void ResetUILabel()
	{
		// 단계
		fcSingleton< fcUIManager >.Instance.SetUILabelButton( gameObject, _difficulty_noraml, "GT_Stage_Difficulty_1", true );
		fcSingleton< fcUIManager >.Instance.SetUILabelButton( gameObject, _difficulty_hard, "GT_Stage_Difficulty_2", true );
		fcSingleton< fcUIManager >.Instance.SetUILabelButton( gameObject, _difficulty_veryhard, "GT_Stage_Difficulty_3", true );
		// 제목
		fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "StageTitle", string.Empty, false ); 
		// 제목
		fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "OtherStageTitle_Label", string.Empty, false ); 
		
		// Both title labels are cleared first, so only the one chosen here shows the mission name.
		if( _mi._mission_type == fcE_MISSION_TYPE.Normal && _mi._sub_mission_type != fcE_SUB_MISSION_TYPE.MaxLevelMission )
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "StageTitle", _mi.p_name, false ); 
		}
		else
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "OtherStageTitle_Label", _mi.p_name, false );
		}
		
		// None and Count are not real difficulties and give an empty label; for any other value
		// the key is built from the enum's integer, e.g. 2 gives "GT_Stage_Difficulty_2".
		if( _mi._difficulty_type == fcE_MISSION_DIFFICULTY_TYPE.None ||
			_mi._difficulty_type == fcE_MISSION_DIFFICULTY_TYPE.Count )
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "Difficulty_Label", string.Empty, false );
		}
		else
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "Difficulty_Label", "GT_Stage_Difficulty_" + ( int ) _mi._difficulty_type, true );
		}
		
		fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "Reward_Label", "GT_Reward_Items", true );
		
		// Clears the shared static buffer so text from an earlier call does not carry over;
		// _GetMissionClearTime and the Appends below all write into it.
		fcGameText.Reset();
		
		_tip_label_scrollview.gameObject.SetActive( false );
		_tip_label_otherscrollview.gameObject.SetActive( false );
		
		_go_difficulty.SetActive( false );
		// Cleared so the RewardInfo lookup below finds the child under whichever scroll view this
		// call uses.
		_go_reward_info = null;
		
		if( _mi._sub_mission_type == fcE_SUB_MISSION_TYPE.Normal )
		{
			_go_difficulty.SetActive( true );
			
			foreach( GameObject go in _difficulty_select )
				go.SetActive( go.transform.parent.name == "Btn_" + _mi._difficulty_type.ToString() ? true : false );
			
			_tip_label_scrollview.gameObject.SetActive( true );
			
			_GetMissionClearTime();

			// 몬스터 유의사항이 있을 경우
			fcGameText.Append( _mi._desc );
			// The buffer is copied into the label here, so any extra gold or exp line is added to
			// the label text, not to the buffer. If both values are positive, only gold is shown.
			_label_strategy_contents.text = fcGameText.p_temp_text;
			
			// 추가 정보가 있을경우 최하단에 붙인다.
			if( _mi._add_gold > 0 )
			{
				string t = fcSingleton< fcGameText >.Instance.GetText( "GT_Mission_Add_Gold", true );
				// The localized text holds a "{Value}" placeholder, and the amount is written into
				// it.
				t = t.Replace( "{Value}", _mi._add_gold.ToString() );
				
				_label_strategy_contents.text += t;
			}
			else if( _mi._add_exp > 0 )
			{	
				string t = fcSingleton< fcGameText >.Instance.GetText( "GT_Mission_Add_Exp", true );
				t = t.Replace( "{Value}", _mi._add_exp.ToString() );
				
				_label_strategy_contents.text += t;
			}
			
			// Resizes the background sprite to fit the finished label text.
			_tip_label_bg.height = _label_strategy_contents.height;
			
			if( _go_reward_info == null )
				_go_reward_info = fcGameObject.FindChild( _tip_label_scrollview.gameObject, "RewardInfo" );
			
			// A reward group key of zero or less hides the reward block. In that case the clear
			// icon is not touched and keeps whatever state it had before.
			_go_reward_info.SetActive( _mi._clear_reward_group_key <= 0 ? false : true );
			
			if( _go_reward_info.activeSelf )
			{
				_SetRewardUI( _mi._clear_reward_group_key );
				
				_go_clear.SetActive( fcSingleton< fcBattleRecordManager >.Instance.IsMissionClear( _mi._key ) );
			}
			
			_tip_label_scrollview.SetPivot( UIWidget.Pivot.Top, -1 );
		}
		else
		{
			_tip_label_otherscrollview.gameObject.SetActive( true );
			
			if( _mi._sub_mission_type == fcE_SUB_MISSION_TYPE.MaxLevelMission )
			{
				// Among the non-Normal sub types, only MaxLevelMission shows the S-rank time
				// condition.
				_GetMissionClearTime();
			}

			// 몬스터 유의사항이 있을 경우
			fcGameText.Append( _mi._desc );
			
			// The auto-battle line appears only when the cost is above 1.
			if( _mi._auto_battle_point > 1 )
			{
				int point = fcSingleton< fcPlayerInfo >.Instance.GetBattlePoint( _mi._deck_type );
				
				string message = fcSingleton< fcGameText >.Instance.GetText( "GT_Use_Auto_skill_battle_point", true );
				message = message.Replace( "{Point}", fcSingleton< fcGameText >.Instance.GetNumberComma( _mi._auto_battle_point ) );
				
				// 배틀포인트 안될 경우 컬러표시
				if( point >= _mi._auto_battle_point )
				{
					// Bracketed hex codes are NGUI color tags. For example, with 500 points owned
					// and a cost of 300 the text is shown in [ffc321]; with 200 points owned it
					// turns red.
					message = message.Replace( "{color}", "[ffc321]" );
				}
				else
				{
					message = message.Replace( "{color}", "[ff0000]" );
				}
				
				fcGameText.Append( "\n\n" ); // 한 줄 엔터
				fcGameText.Append( message );
				
				// 레이드 추가 설명
				if( _mi._sub_mission_type == fcE_SUB_MISSION_TYPE.Raid && fcSingleton< fcDataManager >.Instance._other_data._raid_auto_buff_rate > 0.0f )
				{
					fcGameText.Append( "\n" );
					
					message = fcSingleton< fcGameText >.Instance.GetText( "GT_Use_Auto_skill_Buff", true );
					// "F0" rounds to a whole number, so a rate of 12.6 is shown as "13".
					message = message.Replace( "{rate}", fcSingleton< fcDataManager >.Instance._other_data._raid_auto_buff_rate.ToString( "F0" ) );
					
					fcGameText.Append( message );
				}
			}
			
			if( _go_reward_info == null )
				_go_reward_info = fcGameObject.FindChild( _tip_label_otherscrollview.gameObject, "RewardInfo" );
			
			_go_reward_info.SetActive( _mi._clear_reward_group_key <= 0 ? false : true );
			
			if( _go_reward_info.activeSelf )
			{
				_SetRewardUI( _mi._clear_reward_group_key );
				
				_go_clear.SetActive( fcSingleton< fcBattleRecordManager >.Instance.IsMissionClear( _mi._key ) );
			}
			
			// Here the label is filled only after all appends, so the auto-battle and raid lines
			// go into the same text.
			_label_strategy_ohtercontents.text = fcGameText.p_temp_text;
			_tip_label_otherbg.height = _label_strategy_ohtercontents.height;
			
			_tip_label_otherscrollview.SetPivot( UIWidget.Pivot.Top, -1 );
		}
	}

	/// <summary>
	/// Appends the S-rank condition texts and then replaces "{Time}" in the whole buffer. Callers
	/// append _desc afterwards, so the description is not affected by that replacement.
	/// </summary>
	void _GetMissionClearTime()
	{
		// 전략 정보
		fcGameText.Append( fcSingleton< fcGameText >.Instance.GetText( "GT_S_Rank_Condition", true ) );
		fcGameText.Append( fcSingleton< fcGameText >.Instance.GetText( "GT_GameTip_Srank", true ) );
		
		System.Text.StringBuilder message = new System.Text.StringBuilder();
		
		// _s_grade_time is in seconds. For 125, min is 2 and sec is 5; the minutes text takes 2
		// and then the seconds text takes 5. The first Replace has already used up the minutes
		// "{Value}", so the second one reaches only the seconds text.
		int time = _mi._s_grade_time;
		int min = time / 60;
		if( min > 0 )
		{
			message.Reset();
			message.Append( fcSingleton< fcGameText >.Instance.GetText( "GT_Minutes", true ) );
			message.Replace( "{Value}", min.ToString() );
		}
		
		int sec = time % 60;
		// When min is 0 the message starts empty, so 45 seconds gives a leading space followed by
		// the seconds text. A time of 0 replaces "{Time}" with an empty string.
		if( sec > 0 )
		{
			message.Append( " " + fcSingleton< fcGameText >.Instance.GetText( "GT_Seconds", true ) );
			message.Replace( "{Value}", sec.ToString() );
		}
		
		fcGameText.Replace( "{Time}", message.ToString() );
		fcGameText.Append( "\n" );
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////
	public override void ChangePart()
	{
		// UI를 갱신하기 위해서 true
		SetData( true );
	}

	/// <summary>
	/// ChangePart passes reflesh=true, which allows automatic promotion. ChangeDifficulty uses the
	/// default false, so the difficulty the player picked stays selected.
	/// </summary>
	void SetData( bool reflesh = false )
	{
		// 일반 스테이지일경우 최고 단계menu 찾음.
		if( fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data != null && fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Normal && reflesh )
		{
			fcDataInfoMission mi = fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data;
			
			System.Array difficulty_keys = System.Enum.GetValues( typeof( fcE_MISSION_DIFFICULTY_TYPE ) );
			// Enum.GetValues returns values sorted by their numeric value. Each difficulty that
			// passes overwrites the selection, so the last one to pass, usually the highest, is
			// kept.
			foreach( fcE_MISSION_DIFFICULTY_TYPE key in difficulty_keys )
			{
				if( key == fcE_MISSION_DIFFICULTY_TYPE.None || 
					key == fcE_MISSION_DIFFICULTY_TYPE.Count )
					continue;
				
				fcDataInfoMission next_mi = fcSingleton< fcDataManager >.Instance.GetNormalMissionData( mi._stage_level, mi._mission_index, key );
				if( next_mi == null )
					continue;
				
				// 완료 했으면 현재
				if( fcSingleton< fcBattleRecordManager >.Instance.IsMissionClear( next_mi._key ) )
					fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data = next_mi;
				
				// 조건이 완료 했으면 다음 스테이지 정보로..
				bool pass = true;    
				// A mission with no condition keys leaves pass true and is selected as soon as its
				// data exists.
				foreach( int mission_key in next_mi._condition_keys )
				{
					if( fcSingleton< fcBattleRecordManager >.Instance.IsMissionClear( mission_key ) == false )
					{
						// 클리어 못했음.
						pass = false;
						break;
					}
				}
				
				if( pass )
					fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data = next_mi;
			}
		}
		
		_mi = fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data;
		// The mission info label is refreshed even when no mission is selected.
		fcSingleton< fcUIManager >.Instance.p_stage_ui.p_mission_info.UpdateLabel();
		
		if( _mi == null )
			return;
		
		switch( _mi._mission_type )
		{
		case fcE_MISSION_TYPE.Raid      : fcSingleton< fcUIManager >.Instance.p_titlebar.SetStaminaInfo( fcE_STAMINA_TYPE.Raid, null ); break;
		case fcE_MISSION_TYPE.Normal    : fcSingleton< fcUIManager >.Instance.p_titlebar.SetStaminaInfo( fcE_STAMINA_TYPE.Normal, null ); break;
		// For BattleZone, the stamina info is set only for the NonePVPZone sub type.
		case fcE_MISSION_TYPE.BattleZone:
			if( _mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone )
				fcSingleton< fcUIManager >.Instance.p_titlebar.SetStaminaInfo( fcE_STAMINA_TYPE.NonePVPZone, null );
			break;
		}
		
		// Normal stages load an opaque map and take their alpha from a separate texture put into
		// the material's "_AlphaTex" slot; other stages use a texture with its own alpha.
		if( _mi._mission_type == fcE_MISSION_TYPE.Normal && _mi._sub_mission_type != fcE_SUB_MISSION_TYPE.MaxLevelMission )
		{
			_bg.mainTexture = null;
			fcSingleton< fcUIManager >.Instance.CreateTexture( _bg, _mi._bg_map, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
			
			Texture2D map = fcSingleton< fcResourceManager >.Instance.Load( "StageEasy_R.png" ) as Texture2D;
			_bg.material.SetTexture( "_AlphaTex", map );
		}
		else
		{
			_bg.mainTexture = null;
			fcSingleton< fcUIManager >.Instance.CreateTexture( _bg, _mi._bg_map, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture );
		}
		
		if( _mi._mission_type == fcE_MISSION_TYPE.Raid ||
			_mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone )
		{
			// 일반 컨팜창
			fcSingleton< fcUIManager >.Instance.p_stage_ui.p_confirm.Show( true );
		}
		
		ResetUILabel();
		
		_reward_window.Init( _mi._sub_mission_type, _mi );
		
		// If the confirm window is showing, including after the Show above, it is hidden at once,
		// so the Show below starts from a hidden state.
		if( fcSingleton< fcUIManager >.Instance.p_stage_ui.p_confirm.p_show )
			fcSingleton< fcUIManager >.Instance.p_stage_ui.p_confirm.ImmediatelyHide();
		
		fcSingleton< fcUIManager >.Instance.p_stage_ui.p_confirm.Show( true );
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////
	public override void ClosePart()
	{
		if( fcSingleton< fcUIManager >.Instance.p_stage_ui.p_skip != null )
		{
			fcSingleton< fcUIManager >.Instance.p_stage_ui.p_skip.ShowSkipExapndUI( false );
			fcSingleton< fcUIManager >.Instance.p_stage_ui.p_skip.CloseReslutUI();
		}
	}
	
	/// <summary>
	/// The mission info panel handles back first. Otherwise, this part closes only if it is the
	/// current part and active. Returning false leaves the back press to other handlers.
	/// </summary>
	public override bool OnBack()
	{
		if( fcSingleton< fcUIManager >.Instance.p_stage_ui.p_mission_info.Onback() )
			return true;

		if( p_scene.p_cur_part == ( int ) fcE_UI_PART.Normal && 
			gameObject.activeSelf )
		{
			fcSingleton< fcUIManager >.Instance.p_stage_ui.p_mission.CloseAni();
			return true;
		}
		
		return false;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////
	void Event_Click( string name )
	{
		// The tip text key uses the mission type name, and NonePVPZone adds its sub type, e.g.
		// "GT_Help_Tip_Contents_BattleZone_NonePVPZone" for a BattleZone mission.
		if( _btn_tip == name )
		{
			string t = "GT_Help_Tip_Contents_" + _mi._mission_type;
			
			if( _mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone )
				t = t + "_" + _mi._sub_mission_type;
			
			fcSingleton< fcUIManager >.Instance.p_tooltip.ShowToolTip( fcSingleton< fcGameText >.Instance.GetText( t, true ), string.Empty );
		}
		else if( name == _difficulty_noraml )
		{
			ChangeDifficulty( fcE_MISSION_DIFFICULTY_TYPE.Normal );
		}
		else if( name == _difficulty_hard )
		{
			ChangeDifficulty( fcE_MISSION_DIFFICULTY_TYPE.Hard );
		}
		else if( name == _difficulty_veryhard )
		{
			ChangeDifficulty( fcE_MISSION_DIFFICULTY_TYPE.VeryHard );
		}
	}
	
	#region Changedifficulty
	///////////////////////////////////////////////////////////////////////////////////////////
	public void ChangeDifficulty( fcE_MISSION_DIFFICULTY_TYPE type )
	{
		// Nothing happens if the difficulty is already selected or no mission data exists for the
		// same stage level and index at the new difficulty.
		if( _mi._difficulty_type == type )
			return;
		
		fcDataInfoMission mi = fcSingleton< fcDataManager >.Instance.GetNormalMissionData( _mi._stage_level, _mi._mission_index, type );
		if( mi == null )
			return;
		
		fcSingleton< fcBattleRecordManager >.Instance.GetMissionConditionKey( mi, true );
		fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data = mi;

		if( fcSingleton< fcUIManager >.Instance.p_stage_ui != null )
			fcSingleton< fcUIManager >.Instance.p_stage_ui.UpdateInfo( false );

		// Calls SetData without refresh, so the automatic search for the highest difficulty does
		// not override this choice.
		SetData();
		fcSingleton< fcUIManager >.Instance.p_stage_ui.p_mission_info.UpdateLabel();
	}
	#endregion
	
	#region Logic
	///////////////////////////////////////////////////////////////////////////////////////////
	void CloseSceneMove( bool close_by_mission = false )
	{
		fcSingleton< fcUIManager >.Instance.p_stage_ui.p_confirm.Show( false );
		
		_tp.Reverse( delegate
		{
			if( close_by_mission == false )
				fcSingleton< fcUIManager >.Instance.ChangeScene( fcE_UI_TYPE.M_Stage, ( int ) fcE_UI_PART.Mission );
		} );
	}
	
	public void CloseAni()
	{
		// Closes with no scene change and then lets the mission info panel run its own back
		// handling.
		CloseSceneMove( true );
		fcSingleton< fcUIManager >.Instance.p_stage_ui.p_mission_info.Onback();
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////
	public void StartBattle( bool skip = false, int skip_count = 0 )
	{
		if( fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data != null )
		{
			if( skip == false )
				fcSingleton< fcNetManager >.Instance.m_PacketHandler_Battle.Packet_StartBattleReq( fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data._key, false );
			else
				fcSingleton< fcNetManager >.Instance.m_PacketHandler_System.Packet_SkipMissionReq( fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data._key, skip_count );
		}
	}
	#endregion
	
	// 출력..
	void OnEnable()
	{
		_tp.Forward();
	}
	
	#region Tooltip
	///////////////////////////////////////////////////////////////////////////////////////////
	static public string GetRewardDesc( fcDataInfoSkill data )
	{
		if( data == null )
			return string.Empty;
		
		// 앙스톤
		string t = fcSingleton< fcGameText >.Instance.GetAngelStoneNameCount( data );
		
		// 스킬설명
		fcSkill skill = fcSingleton< fcPlayerInfo >.Instance.m_PlayerHero.p_skill_controller.FindSkill( data._key );
		string desc = string.Empty;
		string warning = data.ToGameText_Skill( fcSingleton< fcPlayerInfo >.Instance.m_PlayerHero.p_level, skill, out desc, false );
		
		// 정리
		t = t + "\n" + warning;
		
		return t;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////
	static public string GetRewardDesc( fcDataInfoItem data )
	{
		// Resets and fills the shared static fcGameText buffer, so calling it while ResetUILabel
		// is building text would replace that text.
		if( data == null )
			return string.Empty;
		
		// 이름
		fcGameText.Reset();
		// "[-]" ends the grade color tag, so only the name is colored.
		fcGameText.Append( fcItemManager.GetItemGradeColorString( data.p_item_grade ) + data.p_name + "[-]\n" );

		// 설명
		fcGameText.Append( data._desc );
		
		return fcGameText.p_temp_text;
	}
	#endregion
	
	#region fcMissionReward
	///////////////////////////////////////////////////////////////////////////////////////////
	void _SetRewardUI( int group_key )
	{
		fcRewardData reward = new fcRewardData( fcE_REWARD_TYPE.None, 0, 0 );
		if( fcSingleton< fcDataManager >.Instance._other_data.GetGroupKeyRewardOne( fcSingleton< fcPlayerInfo >.Instance.m_PlayerHero.p_data_character._character_type, group_key, ref reward ) == false )
			return;
		
		fcSingleton< fcUIManager >.Instance.SetUILabel( _go_reward_info, "Reward_Count_Label", fcSingleton< fcUIManager >.Instance.SetRewardItemUI( reward, _go_reward_info, true ), false );
		
		fcSingleton< fcUIManager >.Instance.SetUILabel( _go_reward_info, "Clear_Reward_Label", "GT_Mission_Step_First_Clear_Info", true );
	}
	#endregion
}
