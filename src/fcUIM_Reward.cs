/*
 * Hosts the reward screen's side menu of eight parts, which cover the attendance kinds and several
 * quest kinds. Awake resolves each part and registers its menu button. A click asks the UI manager
 * to change to this scene with that part, which comes back through _ChangeScene to highlight the
 * matching button and refresh the notice markers. Init sets the labels and requests the quest
 * list; UpdatePart then shows or hides menu buttons from player and quest state, re-lays the menu
 * and resets its scroll. UpdateInfo and GetRewardInfo pass refreshes and completed keys only to
 * the part that is open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class fcUIM_Reward : fcUIScene
{
	/// <summary>
	/// Button names must be "Btn_Part_" plus the fcE_UI_PART name, because _ChangeScene and
	/// UpdateGetUI match the Select and IsNotice children by their parent's name in that form.
	/// </summary>
	const string _btn_attendance_monthly	= "Btn_Part_AttendanceMonthly";
	const string _btn_attendance_playtime	= "Btn_Part_AttendancePlayTime";
	const string _btn_attendance_new		= "Btn_Part_AttendanceNew";
	const string _btn_levelup				= "Btn_Part_LevelUpRewardQuest";
	const string _btn_firstpurchase_quest	= "Btn_Part_FirstPurchaseQuest";
	const string _btn_stackpurchase_quest	= "Btn_Part_StackPurchaseQuest";
	const string _btn_dailypurchase_quest	= "Btn_Part_DailyPurchaseQuest";
	const string _btn_usecarat_quest		= "Btn_Part_UseCaratQuest";
	
	public fcUIM_Reward_PartAttendaceMonthly		part_attendance_monthly;
	public fcUIM_Reward_PartAttendancePlayTime		part_attendance_playtime;
	public fcUIM_Reward_PartAttendanceNew			part_attendance_new;	
	public fcUIM_Reward_PartFirstPurchaseQuest		part_firstpurchase_quest;
	public fcUIM_Reward_PartStackPurchaseQuest		part_stackpurchase_quest;
	public fcUIM_Reward_PartDailyPurchaseQuest		part_dailypurchase_quest;
	public fcUIM_Reward_PartUseCaratQuest			part_usecarat_quest;
	public fcUIM_Reward_PartLevelUpReward			part_levelup;

	UIScrollView				_part_scr = null;
	/// <summary>
	/// Set on each part change and read by OnBack to catch back presses made within a second of it.
	/// </summary>
	DateTime				    _check_time;
	
	List<GameObject>			_select = new List<GameObject>();
	List<GameObject>			_notice = new List<GameObject>();
	
	void Awake()
	{
		part_attendance_monthly			= FindPart<fcUIM_Reward_PartAttendaceMonthly>( (int)fcE_UI_PART.AttendanceMonthly, "Part_AttendanceMonthly" );
		part_attendance_playtime		= FindPart<fcUIM_Reward_PartAttendancePlayTime>( (int)fcE_UI_PART.AttendancePlayTime, "Part_AttendancePlayTime" );
		part_attendance_new				= FindPart<fcUIM_Reward_PartAttendanceNew>( (int)fcE_UI_PART.AttendanceNew, "Part_AttendanceNew" );
		part_firstpurchase_quest		= FindPart<fcUIM_Reward_PartFirstPurchaseQuest>( (int)fcE_UI_PART.FirstPurchaseQuest, "Part_FirstPurchaseQuest" );
		part_stackpurchase_quest		= FindPart<fcUIM_Reward_PartStackPurchaseQuest>( (int)fcE_UI_PART.StackPurchaseQuest, "Part_StackPurchaseQuest" );
		part_dailypurchase_quest		= FindPart<fcUIM_Reward_PartDailyPurchaseQuest>( (int)fcE_UI_PART.DailyPurchaseQuest, "Part_DailyPurchaseQuest" );
		part_usecarat_quest				= FindPart<fcUIM_Reward_PartUseCaratQuest>( (int)fcE_UI_PART.UseCaratQuest, "Part_UseCaratQuest" );
		part_levelup					= FindPart<fcUIM_Reward_PartLevelUpReward>( (int)fcE_UI_PART.LevelUpRewardQuest, "Part_LevelUpRewardQuest" );
	
		fcUIEventButton.EventClick( gameObject, _btn_attendance_monthly, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_attendance_playtime, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_attendance_new, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_levelup, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_firstpurchase_quest, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_stackpurchase_quest, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_dailypurchase_quest, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_usecarat_quest, fcE_SOUND_TYPE.Button );
	
		fcGameObject.FindChilds( gameObject, "Select", ref _select );
		fcGameObject.FindChilds( gameObject, "IsNotice", ref _notice );
		fcGameObject.FindComponent<UIScrollView>(gameObject, "PartScrollView", ref _part_scr );
	
		// Every notice starts hidden until UpdateGetUI asks the quest manager about each part.
		foreach( GameObject notice in _notice )
		{
			notice.SetActive(false);
		}
	}
	
	public override void _ChangeScene( int iPartType )
	{
		fcE_UI_PART		part_type = (fcE_UI_PART)iPartType;
	
		foreach( GameObject select in _select )
		{
			// Only the Select child under the button named for the new part is shown. Example:
			// part AttendancePlayTime turns on the Select under Btn_Part_AttendancePlayTime and
			// turns all the others off.
			select.SetActive( select.transform.parent.name == "Btn_Part_" + part_type.ToString() ? true : false );
		}
		
		_check_time = DateTime.Now;
		UpdateGetUI( false );
	}
	
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_attendance_monthly, "GT_Attendance_Monthly", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_attendance_playtime, "GT_Attendance_PlayTime", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_attendance_new, "GT_Attendance_NewUser", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_firstpurchase_quest, "GT_FirstPurchase_Quest", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_stackpurchase_quest, "GT_StackPurchase_Quest", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_dailypurchase_quest, "GT_DailyPurchase_Quest", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_usecarat_quest, "GT_UesCarat_Quest", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_levelup, "GT_LevelUpReward_Quest", true );
	}
	
	public override bool OnBack()
	{
        // Returns true for less than one second after the last _ChangeScene: 0.4 s gives true and
        // 1.2 s gives false. Before any part change, _check_time holds its default value, so the
        // difference is large and the result is false.
        if(DateTime.Now.Subtract(_check_time).TotalSeconds < 1.0) 
            return true;
		return false;
	}
		
	public override void _CloseScene()
	{
		
	}
	
	/// <summary>
	/// Every button reopens this same scene type with a different part, so switching tabs goes
	/// through the UI manager rather than toggling parts here.
	/// </summary>
	void Event_Click( string strName )
	{
		if ( strName == _btn_attendance_monthly )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.AttendanceMonthly );
		}
		else if ( strName == _btn_attendance_playtime )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.AttendancePlayTime );
		}
		else if ( strName == _btn_attendance_new )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.AttendanceNew );
		}
		else if ( strName == _btn_levelup )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.LevelUpRewardQuest );
		}
		else if ( strName == _btn_firstpurchase_quest )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.FirstPurchaseQuest );			
		}
		else if ( strName == _btn_stackpurchase_quest )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.StackPurchaseQuest );			
		}
		else if ( strName == _btn_dailypurchase_quest )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.DailyPurchaseQuest );			
		}
		else if ( strName == _btn_usecarat_quest )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Reward, (int)fcE_UI_PART.UseCaratQuest );			
		}
	}
	
	public void Init()
	{
		ResetUILabel();
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetQuestListReq();
	}
	
	public void UpdatePart()
	{
		// Walks the numeric range from AttendanceMonthly to UseCaratQuest, so a part reaches these
		// checks only if its enum value falls within that range. Only the new-player attendance,
		// level-up and first-purchase buttons change visibility here; the others keep their state.
		for( int i = (int)fcE_UI_PART.AttendanceMonthly; i <= (int)fcE_UI_PART.UseCaratQuest; i++ )
		{
			fcE_UI_PART		part = (fcE_UI_PART)i;
			
			if( fcE_UI_PART.AttendanceNew == part )
			{
				fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, _btn_attendance_new, fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._is_new_player );
			}
			
			if( fcE_UI_PART.LevelUpRewardQuest == part )
			{
				// The level-up button is hidden only when both the LevelUpReward and
				// LevelUpPackage quest sets are all complete.
				bool isAllComplete = fcSingleton<fcQuestManager>.Instance.IsAllCompleteQeust( fcE_SUB_QUEST_TYPE.LevelUpReward ) && fcSingleton<fcQuestManager>.Instance.IsAllCompleteQeust( fcE_SUB_QUEST_TYPE.LevelUpPackage);
				fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, _btn_levelup, ( isAllComplete ) ? false : true );
			}
			else if( fcE_UI_PART.FirstPurchaseQuest == part )
			{
				fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, _btn_firstpurchase_quest, ( fcSingleton<fcQuestManager>.Instance.IsAllCompleteQeust( fcE_SUB_QUEST_TYPE.LevelUpReward ) ) ? false : true );
			}
		}
		
		UITable		pScr = null;
		fcGameObject.FindComponent<UITable>( _part_scr.gameObject, "Grid", ref pScr );
		// The grid is told to reposition because buttons may have just been shown or hidden;
		// UpdateGetUI(true) then snaps the menu back to the top.
		pScr.repositionNow = true;
		
		UpdateGetUI( true );
	}
	
	public void UpdateGetUI( bool pivot = false )
	{
		for( int i = (int)fcE_UI_PART.AttendanceMonthly; i <= (int)fcE_UI_PART.UseCaratQuest; i++ )
		{
			fcE_UI_PART		part = (fcE_UI_PART)i;
			
			foreach( GameObject notice in _notice )
			{
				// Each notice is matched to a part by its parent button's name, so one part can
				// drive several notices.
				if( notice.transform.parent.name != "Btn_Part_" + part.ToString() )
					continue;
				
				notice.SetActive( fcSingleton<fcQuestManager>.Instance.GetNoticeActive( part ) );				
			}
		}
		
		// Only callers passing true reset the scroll position. Part changes and reward receipt
		// pass false, so the menu stays where it was scrolled.
		if( pivot )
		{
			_part_scr.contentPivot = UIWidget.Pivot.Top;
			_part_scr.ResetPosition();
		}
	}
	
	public void UpdateInfo()
	{
		// Each check compares against the UI manager's current part, so only the open part is
		// refreshed.
		if( fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.LevelUpRewardQuest )
		{
			part_levelup.p_package.RefleshUI();
			part_levelup.p_quest.RefleshUI();
		}
		
		if( fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.StackPurchaseQuest )
		{
			part_stackpurchase_quest.RefleshUI();
		}
		
		if( fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.DailyPurchaseQuest )
		{
			part_dailypurchase_quest.RefleshUI();
		}
		
		if( fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.UseCaratQuest )
		{
			part_usecarat_quest.RefleshUI();
		}
		
		if( fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.FirstPurchaseQuest )
		{
			part_firstpurchase_quest.RefleshUI();
		}
	}
	
	public void GetRewardInfo( int key )
	{
		// The received key is marked complete on the open part's list, while the first-purchase
		// part is refreshed as a whole instead. The notices are refreshed afterwards in every case
		// so the menu markers follow the change.
		if( fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.LevelUpRewardQuest )
		{
			part_levelup.p_package.p_scr.SetComplete( key );
			part_levelup.p_quest.p_scr.SetComplete( key );
		}
		
		if( fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.FirstPurchaseQuest )
		{
			part_firstpurchase_quest.RefleshUI();
		}
		
		if( fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.StackPurchaseQuest )
		{
			part_stackpurchase_quest.p_scr.SetComplete( key );
		}	
		
		if( fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.DailyPurchaseQuest )
		{
			part_dailypurchase_quest.p_scr.SetComplete( key );
		}
		
		if( fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.UseCaratQuest )
		{
			part_usecarat_quest.p_scr.SetComplete( key );
		}

		UpdateGetUI( false );
	}
}
