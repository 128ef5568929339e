/*
 * Runs the play-time attendance panel. ChangePart only sets the button label and sends a request
 * for play-time attendance. SetData builds one entry per time key of the player's play-time table,
 * sorts the entries by time and binds them to the children "Slot1", "Slot2" and so on. It then
 * selects the entry whose time equals _playtime_receive_time. SelectItem caches up to three
 * rewards in _slot, fills the reward buttons, moves the arrow and selection marker, and calls
 * UpdateTime, which sets the time label and the "Disable" object. The Get click checks the cached
 * stamina rewards against the cap before it sends the receive request.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Reward_PartAttendancePlayTime : fcUIPart
{
	private const string TAG_BTN_GET = "BTN_Get";
	private const string TAG_BTN_SLOT1 = "RewardSlot1";
	private const string TAG_BTN_SLOT2 = "RewardSlot2";
	private const string TAG_BTN_SLOT3 = "RewardSlot3";

	/// <summary>
	/// Rewards shown in RewardSlot1 to RewardSlot3 for the selected entry. A null element marks an
	/// empty slot. SelectItem writes this array, and Event_Click reads it.
	/// </summary>
	private fcRewardData[] _slot = new fcRewardData[3];
	/// <summary>
	/// Time key of the entry last passed to SelectItem; UpdateTime compares it with the receivable
	/// time.
	/// </summary>
	private int _select_time = 0;

	void Awake()
	{
		// The names registered here match the string checks in Event_Click.
		fcUIEventButton.EventClick( gameObject, TAG_BTN_GET, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, TAG_BTN_SLOT1, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, TAG_BTN_SLOT2, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, TAG_BTN_SLOT3, fcE_SOUND_TYPE.Button );
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, TAG_BTN_GET, "GT_Attendance_Button" );
	}

	public override void ChangePart()
	{
		ResetUILabel();

		fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_UpdatePlayerTimeAttendReq();
	}

	public override void ClosePart(){}

	public override bool OnBack() {	return	false; }

	private void Event_Click( string strName )
	{
		// 2014.05.29 보상 획득 버튼 클릭
		if( strName == TAG_BTN_GET )
		{
			// Only stamina rewards are checked. The first one that would push its stamina slot
			// past the maximum shows an error and returns, so no request is sent; with stamina 95,
			// reward 10 and max 100, 105 > 100 blocks the claim.
			foreach( fcRewardData data in _slot )
			{
				if( data != null && data.type == fcE_REWARD_TYPE.Stamina )
				{
					// The reward's value selects which stamina counter in _stamina is checked.
					int s = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[data.value];
					int t = s + data.count;

					if( fcSingleton<fcDataManager>.Instance._other_data._max_stamina_count < t ) // 스테미나 수량 초과
					{
						fcGameText.SetText( "GT_MaxStamina_Error" );
						fcGameText.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( fcSingleton<fcDataManager>.Instance._other_data._max_stamina_count ) );
						fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK );
						return;
					}
				}
			}

			// Reached only when no cached stamina reward would exceed the cap.
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_AttendanceReceiveReq( fcE_ATTENDANCE_STATE_TYPE.PlayTime );
		}
		else if( strName == TAG_BTN_SLOT1 )
		{
			_ShowMessage( _slot[0] );
		}
		else if( strName == TAG_BTN_SLOT2 )
		{
			_ShowMessage( _slot[1] );
		}
		else if( strName == TAG_BTN_SLOT3 )
		{
			_ShowMessage( _slot[2] );
		}
	}

	public void SetData()
	{
		Dictionary<int,int> list_data = new Dictionary<int,int>();
		// The dictionary created above is replaced by TryGetValue; when there is no table for the
		// key, the method returns and leaves the slots as they were.
		if( !fcSingleton<fcDataManager>.Instance._other_data.p_attendance_list.TryGetValue( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_table_key, out list_data ) ) return;

		List<AttendanceData> list = new List<AttendanceData>();
		
		// Each key is a play time, and its value is the random-group key that holds that time's
		// rewards.
		foreach( int time in list_data.Keys )
		{
			AttendanceData add = new AttendanceData();
			add._time = time;

			fcDataRandomGroup random_group = fcSingleton<fcDataManager>.Instance._other_data.GetRandomGroupData( list_data[time] );
			if( random_group == null )
			{
				// Times whose group cannot be found get no entry, so later entries move up into
				// lower-numbered slots.
				continue;
			}
				
			List<fcDataInfoRandomGroup> group_list  = new List<fcDataInfoRandomGroup>();
			random_group.GetDataInfoRandomGroupList( ref group_list );
			
			foreach( fcDataInfoRandomGroup group in group_list )
			{
				List<fcRewardData> rewards = new List<fcRewardData>();
				// Rewards are resolved for the hero's character type, and groups that yield none
				// for it are skipped.
				if( !group.GetRewardInfoList( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type, ref rewards ) )
				{
					continue;
				}

				// Only the first reward of each group is taken, and one already in the list is not
				// added again.
				if( !add._rewards.Contains( rewards[0] ) )
				{
					add._rewards.Add( rewards[0] );
				}
			}

			list.Add( add );
		}

		// Sorting by ascending time puts the shortest play time in Slot1, whatever order the
		// dictionary enumerates in.
		list.Sort( delegate( AttendanceData x, AttendanceData y )
		           {
			if( x._time < y._time )
			{
				return -1;
			}

			if( x._time > y._time )
			{
				return 1;
			}

			return 0;
		});

		int count = 0;
		foreach( AttendanceData data in list )
		{
			// count is the 1-based slot index, so the third sorted entry goes to "Slot3" and its
			// number appears in the message text.
			count++;

			GameObject item = fcGameObject.FindChild( gameObject, "Slot" + count );
			fcUIM_Reward_PartAttendancePlayTime_Item script = item.GetComponent<fcUIM_Reward_PartAttendancePlayTime_Item>();
			script.SetData( data );

			// Only the entry whose time equals the receivable time sets the message. It shows the
			// completed text when that time was already received, and otherwise the slot number.
			if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time == data._time ) // 가능
			{
				if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time == fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time )
				{
					fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Message_Label", "GT_PlayTime_Complete" );
				}
				else
				{
					fcGameText.SetText( "GT_PlayTime_Message" );
					fcGameText.Replace( "{Value}", count.ToString() );

					fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Message_Label", fcGameText.p_temp_text );
				}
					
				// The receivable entry becomes the default selection; when no entry matches, _slot
				// and _select_time keep their previous values.
				SelectItem( data, item );
			}
		}
	}

	/// <summary>
	/// Called from SetData for the receivable entry and from a slot item's click with that item's
	/// GameObject.
	/// </summary>
	public void SelectItem( AttendanceData data, GameObject go )
	{
		_select_time = data._time;

		for( int i=0; i<3; ++i )
		{
			fcRewardData reword = null;
			// Slots beyond the entry's reward count stay null; with two rewards, RewardSlot3 has
			// its reward object hidden and an empty value label.
			if( (i+1) <= data._rewards.Count )
			{
				reword = data._rewards[i];
			}

			_slot[i] = reword;

			GameObject btn = fcGameObject.FindChild( gameObject, "RewardSlot" + (i+1) );

			GameObject item = fcGameObject.FindChild( btn, "Reward" );
			if( reword == null )
			{
				item.SetActive( false );
				fcSingleton<fcUIManager>.Instance.SetUILabel( btn, "Value_Label", string.Empty );
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetUILabel( btn, "Value_Label", fcSingleton<fcUIManager>.Instance.SetRewardItemUI( reword, item, false ) );
			}
		}

		GameObject arrow = fcGameObject.FindChild( gameObject, "MoveArrow" );
		GameObject select = fcGameObject.FindChild( gameObject, "MoveSelect" );

		// Only the x position is taken from the chosen slot, so the arrow and marker slide
		// horizontally and keep their own height.
		arrow.transform.localPosition	= new Vector3( go.transform.localPosition.x, arrow.transform.localPosition.y, 0 );
		select.transform.localPosition	= new Vector3( go.transform.localPosition.x, select.transform.localPosition.y, 0 );

		UpdateTime();
	}

	public void UpdateTime()
	{
		// "Disable" is shown by default and hidden only in the single case checked below.
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Disable", true );

		string time = string.Empty;
		// While stack time is positive, the label shows the remaining time; once the reward for
		// the receivable time has been received, it shows the init time instead.
		if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_stack_time > 0 )
		{
			if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time != fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time )
			{
				fcGameText.SetText( "GT_Remain_Time" );
				fcGameText.Replace( "{Time}", fcSingleton<fcGameText>.Instance.GetTimeString( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_stack_time ) );
				time = fcGameText.p_temp_text;
			}
			else
			{
				time = fcSingleton<fcPlayerInfo>.Instance.GetInitTime();
			}
		}
		else
		{
			time = fcSingleton<fcPlayerInfo>.Instance.GetInitTime();

			// "Disable" is hidden only when the selected entry is the receivable one, it has not
			// been received yet and no stack time remains.
			if( _select_time == fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time
			   && fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time != fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time
			   && fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_stack_time <= 0 )
			{
				fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Disable", false );
			}
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "PlayTime_Label", time );
	}

	private void _ShowMessage( fcRewardData data )
	{
		// Clicks on empty reward slots do nothing.
		if( data == null )
		{
			return;
		}

		data.ShowContents();
	}
}
