/*
 * Runs the new-user attendance panel. Awake finds the attendance scroll view, and ChangePart sets
 * the labels and then hands the scroll view the player's new-user table key. UpdateSlot paints the
 * day slots, children named "Slot" plus the day number, from a list of attendance entries. Each
 * slot gets its day-count text, the last reward of the entry and a check mark that tracks how far
 * the player has attended. Awake must have run before ChangePart, because ChangePart uses the
 * scroll view that Awake resolves.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Reward_PartAttendanceNew : fcUIPart
{
	private fcUIM_Attendance_ScrollView ScrollView = null;

	public fcUIM_Attendance_ScrollView p_scr
	{
		get { return ScrollView; }
		set { ScrollView = value; }
	}
	
	void Awake()
	{
		fcGameObject.FindComponent<fcUIM_Attendance_ScrollView>( gameObject, "ScrollView", ref ScrollView );
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Contents_Label", "GT_Attendance_NewUser_Contents" );
		// The time label shows the player's init time as returned, with no further formatting.
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Time_Label", fcSingleton<fcPlayerInfo>.Instance.GetInitTime() );
	}

	public override void ChangePart()
	{
		ResetUILabel();

		// A table key of zero or below leaves the scroll view with whatever it held before.
		if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_table_key > 0 )
		{
			ScrollView.SetData( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_table_key, fcE_ATTENDANCE_STATE_TYPE.New );
		}
	}

	public override void ClosePart(){}

	public override bool OnBack() {	return	false; }

	private void Event_Click( string strName )
	{
	}

	////

	public void UpdateSlot( List<AttendanceData> list )
	{
		foreach( AttendanceData data in list )
		{
			// Slot names are built from the day, so day 5 looks up the child "Slot5".
			string slot = "Slot" + data._time;
			GameObject item = fcGameObject.FindChild( gameObject, slot );

			fcUIEventButton.EventClick( gameObject, slot, fcE_SOUND_TYPE.Button );

			fcGameText.SetText( "GT_Days" );
			fcGameText.Replace( "{Value}", data._time.ToString() );
			fcSingleton<fcUIManager>.Instance.SetUILabel( item, "Count_Label", fcGameText.p_temp_text );

			// Each entry must hold at least one reward, and the slot shows only the last one.
			fcRewardData reward = data._rewards[data._rewards.Count-1];
			fcSingleton<fcUIManager>.Instance.SetUILabel( item, "Name_Label", fcSingleton<fcUIManager>.Instance.SetRewardItemUI( reward, fcGameObject.FindChild( item, "Reward" ) ) );
			
			// 2014.05.29 보상 수령 여부 체크
			if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_attendance_count == data._time )
			{
				// For the player's current day the check follows the claimed flag; with count 3,
				// day 3 shows a check only if _new_is_attendance is true.
				fcSingleton<fcUIManager>.Instance.SetGameObjectActive( item, "Check", fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_is_attendance );
			}
			else
			{
				// Other days are checked when they are at or below the count; with count 3, day 2
				// is checked and day 4 is not.
				fcSingleton<fcUIManager>.Instance.SetGameObjectActive( item, "Check", fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_attendance_count >= data._time );
			}
		}
	}
}
