/*
 * Runs the monthly attendance part. ChangePart sets the labels and a title built from the current
 * local month, shows the disabled overlay if the player has already attended, and builds the grid
 * for the player's table key. The get button checks the selected item's stamina reward against the
 * cap and sends a receive request. GetAttendanceUI then marks the selected item and disables the
 * button.
 */
using UnityEngine;
using System;

public class fcUIM_Reward_PartAttendaceMonthly : fcUIPart
{
	const string	_btn_get	= "Btn_Get";

	fcUIM_Attendance_ScrollView	ScrollView;
	GameObject					_go_disable;
	fcUIM_Attendance_Item		_select_item;		public fcUIM_Attendance_Item		p_select_item { get { return _select_item; } set { _select_item = value; } }
	
	
	void Awake()
	{
		fcUIEventButton.EventClick( gameObject, _btn_get, fcE_SOUND_TYPE.Button );
		
		fcGameObject.FindComponent<fcUIM_Attendance_ScrollView>( gameObject, "ScrollView", ref ScrollView );
		
		_go_disable = fcGameObject.FindChild( gameObject, "Disable" );
	}
	
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_get, "GT_Attendance_Button", true );
		
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Contents_Label", fcSingleton<fcPlayerInfo>.Instance.GetInitTime(), false );

		int			month = DateTime.Now.Month;
		fcGameText.SetText( "GT_Attendance_Title" );
		fcGameText.Replace( "{Month}", month.ToString() );
		fcSingleton<fcUIManager>.Instance.p_titlebar.SetTilteLabel( fcGameText.p_temp_text );
	}
	
	public override void ChangePart()
	{
		ResetUILabel();
	
		_go_disable.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._is_attendance );
		ScrollView.SetData( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._table_key, fcE_ATTENDANCE_STATE_TYPE.Nomal );
	}
	
	public override void ClosePart()
	{
	}		
	
	public override bool OnBack()
	{
		return false;
	}
	
	void Event_Click( string strName )
	{
		if( strName == _btn_get )
		{
			// The overlay also serves as the claimed flag, so clicks are ignored while it is
			// shown.
			if( _go_disable.activeSelf ) return;
			
			// Reads _select_item without a null check, so it must be set through p_select_item
			// before the button can be used.
			if( _select_item.p_reward.type == fcE_REWARD_TYPE.Stamina )
			{
				int		cur_stamina = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[_select_item.p_reward.value];
				int		total_stamina = cur_stamina + _select_item.p_reward.count;
				if( fcSingleton<fcDataManager>.Instance._other_data._max_stamina_count < total_stamina )
				{
					fcGameText.SetText( "GT_MaxStamina_Error" );
					fcGameText.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( fcSingleton<fcDataManager>.Instance._other_data._max_stamina_count ) );
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null );
					return;
				}
			}
			
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_AttendanceReceiveReq( fcE_ATTENDANCE_STATE_TYPE.Nomal );
		}
	}
	
	public void GetAttendanceUI()
	{
		if( null != _select_item )
		{
			_select_item.GetItemUI();
		}
		
		_go_disable.SetActive( true );
	}
}
