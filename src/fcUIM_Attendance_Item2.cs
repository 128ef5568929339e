/*
 * Shows one attendance reward row with up to three reward slots and a get button, and sets its
 * disabled and completed overlays from the player's attendance progress. SetData stores the row's
 * kind and time value, resets the overlays, writes the title and the slot contents, then calls
 * UpdateUI. UpdateUI can be called again later to re-check the overlays against current player
 * info. The get button first checks stamina rewards against the cap and then sends a receive
 * request for the row's kind; the slot buttons show the stored reward's contents.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Attendance_Item2 : MonoBehaviour
{
	const string		_btn_get		= "BTN_Get";
	const string		_btn_slot_1	= "Slot1";
	const string		_btn_slot_2	= "Slot2";
	const string		_btn_slot_3	= "Slot3";
	GameObject			_go_complete;
	GameObject			_go_disable;
	/// <summary>
	/// One entry per slot button, in Slot1 to Slot3 order; a null entry means the slot is empty and
	/// clicks on it do nothing.
	/// </summary>
	fcRewardData[]		_slot = new fcRewardData[3];
	fcE_ATTENDANCE_STATE_TYPE	_type;
	/// <summary>
	/// Compared in UpdateUI against the player's attendance count or play-time receive values to
	/// decide which overlays show.
	/// </summary>
	int					_time;		public int p_time	{	get { return _time; }	}
	
	void Awake()
	{
		_go_complete	= fcGameObject.FindChild( gameObject, "Completed" );
		_go_disable		= fcGameObject.FindChild( gameObject, "Disable" );
		
		fcUIEventButton.EventClick( gameObject, _btn_get, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_slot_1, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_slot_2, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( gameObject, _btn_slot_3, fcE_SOUND_TYPE.Button );
	}
	
	public void SetData( fcE_ATTENDANCE_STATE_TYPE type, int time, List<fcRewardData> Data )
	{
		_type = type;
		_time = time;
		
		// Default state before UpdateUI: disabled overlay on, completed overlay off. UpdateUI
		// leaves this unchanged for rows still ahead of the player's progress.
		_go_complete.SetActive( false );
		_go_disable.SetActive( true );		
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_get, "GT_Attendance_Button", true );
			
		string	strTitle = string.Empty;
		if( type != fcE_ATTENDANCE_STATE_TYPE.PlayTime )
		{
			fcGameText.SetText( "GT_Days" );
			fcGameText.Replace( "{Value}", time.ToString() );
			strTitle = fcGameText.p_temp_text;
		}
		else
		{
			// Play-time rows pass time*60 to the time formatter, so a value of 30 is formatted
			// from 1800.
			strTitle = fcSingleton<fcGameText>.Instance.GetTimeString( time*60 );
		}
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Title_Label", strTitle, false );
		
		for( int i = 0; i < 3; i++ )
		{
			fcRewardData	reward = null;
			// Fewer than three rewards leave the trailing slots null and hidden, and rewards past
			// the third are not shown. For example, two rewards fill Slot1 and Slot2 and clear
			// Slot3.
			if( (i + 1) <= Data.Count )
			{
				reward = Data[i];
			}
			
			_slot[i] = reward;		
			SetRewardUI( fcGameObject.FindChild( gameObject, "Slot" + (i+1).ToString() ), reward );
		}

		UpdateUI();
	}

	public void UpdateUI()
	{
		// A count equal to the row's time makes both overlays follow the claimed flag. A smaller
		// count returns without touching the overlays, and a larger count shows both. Example:
		// with count 5, row 3 shows both overlays; row 5 with the flag false shows neither, so its
		// button is usable.
		if( _type == fcE_ATTENDANCE_STATE_TYPE.New )
		{
			if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_attendance_count == _time )
			{
				_go_disable.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_is_attendance );		
				_go_complete.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_is_attendance );		
			}
			else if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_attendance_count < _time )
			{
				return;
			}
			else
			{
				_go_disable.SetActive( true );		
				_go_complete.SetActive( true );	
			}
		}
		else if( _type == fcE_ATTENDANCE_STATE_TYPE.PlayTime )
		{
			// Play-time rows start disabled. The completed overlay shows when the receive time is
			// past this row, or equals it and matches the received time. The disabled overlay is
			// lifted only when the row equals the receive time, is not yet received, and the stack
			// time is zero or below.
			if( null == _go_disable ) return;
			
			_go_disable.SetActive( true );
			
			if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time > _time )
			{
				_go_complete.SetActive( true );
			}
			else if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time == _time )
			{
				if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time == fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time )
				{
					_go_complete.SetActive( true );
				}
				else if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_stack_time <= 0 )
				{
					_go_disable.SetActive( false );
				}
			}
		}
		else if( _type == fcE_ATTENDANCE_STATE_TYPE.Event )
		{
			if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._event_attendance_count == _time )
			{
				_go_disable.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._event_is_attendance );		
				_go_complete.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._event_is_attendance );		
			}
			else if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._event_attendance_count < _time )
			{
				return;
			}
			else
			{
				_go_disable.SetActive( true );		
				_go_complete.SetActive( true );				
			}			
		}
	}
	
	void SetRewardUI( GameObject root, fcRewardData data )
	{
		GameObject		go_reward = fcGameObject.FindChild( root, "Reward" );
		// An empty slot hides its reward widget and clears its label; otherwise the label text
		// comes from SetRewardItemUI, which also fills the widget.
		if( null == data )
		{
			go_reward.SetActive( false );
			fcSingleton<fcUIManager>.Instance.SetUILabel( root, "Value_Label", string.Empty, false );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel( root, "Value_Label", fcSingleton<fcUIManager>.Instance.SetRewardItemUI( data, go_reward, false ), false );
		}
	}

	void Event_Click( string strName )
	{
		if( strName == _btn_get )
		{
			// A single stamina reward that would push its stamina entry over the maximum stops the
			// claim with a message, and no request is sent. Example: 90 held plus 20 granted
			// against a maximum of 100 gives 110, so the request is not sent.
			foreach( fcRewardData data in _slot )
			{
				if( null == data ) continue;
				
				if( data.type == fcE_REWARD_TYPE.Stamina )
				{
					int		cur_stamina = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[data.value];
					int		total_stamina = cur_stamina + data.count;
					if( fcSingleton<fcDataManager>.Instance._other_data._max_stamina_count < total_stamina )
					{
						fcGameText.SetText( "GT_MaxStamina_Error" );
						fcGameText.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( fcSingleton<fcDataManager>.Instance._other_data._max_stamina_count ) );
						fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null );
						return;
					}
				}
			}
			
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_AttendanceReceiveReq( _type );
		}
		else if( strName == _btn_slot_1 )
		{
			_ShowMessage( _slot[0] );
		}
		else if( strName == _btn_slot_2 )
		{
			_ShowMessage( _slot[1] );
		}
		else if( strName == _btn_slot_3 )
		{
			_ShowMessage( _slot[2] );
		}
	}

	void _ShowMessage( fcRewardData data )
	{
		if( null == data ) return;
	
		data.ShowContents();
	}
}
