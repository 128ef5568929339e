/*
 * Runs one slot of the play-time attendance list. SetData stores the entry, shows its time and
 * sets the check mark from the player's receive state. A click on "Icon" asks the play-time part,
 * reached through the UI manager, to select this entry and this GameObject.
 */
using UnityEngine;

public class fcUIM_Reward_PartAttendancePlayTime_Item : MonoBehaviour
{
	private const string TAG_BTN_INFO = "Icon";

	private AttendanceData _data = null;

	void Awake()
	{
		fcUIEventButton.EventClick( gameObject, TAG_BTN_INFO, fcE_SOUND_TYPE.Button );
	}

	public void SetData( AttendanceData data )
	{
		_data = data;

		string time = string.Empty;

		// The entry's time is multiplied by 60 before formatting, so a time of 30 is passed as
		// 1800.
		time = fcSingleton<fcGameText>.Instance.GetTimeString( _data._time * 60 );
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Time_Label", time );

		// The check is cleared first so a reused slot does not keep an old mark. Times below the
		// receivable time are checked, and an equal time is checked only once it has been
		// received.
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Check", false );
		if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time > _data._time )
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Check", true );
		}
		else if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time == _data._time )
		{
			if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time == fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time )
			{
				fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Check", true );
			}
		}
	}

	private void Event_Click( string strName )
	{
		if( strName == TAG_BTN_INFO )
		{
			fcSingleton<fcUIManager>.Instance.p_reward_ui.part_attendance_playtime.SelectItem( _data, gameObject );
		}
	}
}
