/*
 * Builds the attendance list for one table key. It reads the key's time-to-group map and turns
 * each entry into an AttendanceData holding the time and the first reward of each of its random
 * groups. The rows are sorted by time in ascending order before layout. Nomal uses
 * fcUIM_Attendance_Item rows placed on a fixed grid; New, Event and PlayTime add
 * fcUIM_Attendance_Item2 rows through the scroll view, ordered by the player's progress.
 * UpdateTime later re-runs UpdateUI on every Item2 row so the overlays track progress without a
 * rebuild.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AttendanceData
{
	public int							_time;
	public List<fcRewardData>			_rewards = new List<fcRewardData>();
}

public class fcUIM_Attendance_ScrollView : fcUIScrollView
{
	List<fcUIM_Attendance_Item>		_items	= new List<fcUIM_Attendance_Item>();
	List<fcUIM_Attendance_Item2>	_items2	= new List<fcUIM_Attendance_Item2>();

	public void SetData( int key, fcE_ATTENDANCE_STATE_TYPE type )
	{		
		// Once the Nomal grid has been built, later calls return at once. Only the Nomal path
		// fills _items, so the other kinds are cleared and rebuilt on each call.
		if( _items.Count > 0 ) return;
		
		DeleteItemAll();
		_items2.Clear();
	
		Dictionary<int, int>		_time = new Dictionary<int, int>();
		// An unknown key returns after the old Item2 rows were cleared, which leaves the list
		// empty.
		if( false == fcSingleton<fcDataManager>.Instance._other_data.p_attendance_list.TryGetValue( key, out _time ) )
			return;


		GameObject		itmes_root = fcGameObject.FindChild( gameObject, "Items" );

		List<AttendanceData>	temp_list = new List<AttendanceData>();
		foreach( int _key in _time.Keys )
		{
			AttendanceData	data = new AttendanceData();
			data._time = _key;
		
			fcDataRandomGroup	check_data = fcSingleton<fcDataManager>.Instance._other_data.GetRandomGroupData( _time[_key] );
			// Times whose group id has no group data are dropped. Times whose groups yield no
			// rewards are still added, but the Count checks skip them later.
			if( null == check_data ) continue;
		
			List<fcDataInfoRandomGroup>	item_list = new List<fcDataInfoRandomGroup>();
		
			check_data.GetDataInfoRandomGroupList( ref item_list );
		
			foreach( fcDataInfoRandomGroup info in item_list )
			{
				List<fcRewardData>		reward_data_list = new List<fcRewardData>();
			
				if( false == info.GetRewardInfoList( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type, ref  reward_data_list ) )
					continue;
			
				// Only the first reward from each group's list is used, and it is added only if
				// the row's list does not already Contain it.
				if( data._rewards.Contains( reward_data_list[0] ) == false )
					data._rewards.Add( reward_data_list[0] );
			}
			
			temp_list.Add( data );
		}
		
		temp_list.Sort( delegate( AttendanceData x, AttendanceData y ) {
			if( x._time < y._time )
				return -1;
			
			if( x._time > y._time )
				return 1;
			
			return 0;
		});
		
		if( type == fcE_ATTENDANCE_STATE_TYPE.Nomal )
		{
			for( int i = 0; i < temp_list.Count; i++ )
			{
				AttendanceData	check_data = temp_list[i];
				if( check_data._rewards.Count <= 0 ) continue;
				
				fcUIM_Attendance_Item	item = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Attendance_Item>( itmes_root.transform, "UIM_Attendance_Item", true );
				item.SetData( check_data._time, check_data._rewards );
				_items.Add( item );
			}				
		
			// Rows step 260 across and wrap 170 down once x reaches 1100, so five fit on a line: x
			// = 0, 260, 520, 780 and 1040, then the sixth goes to (0, -170).
			int x = 0;
			int y = 0;		
			for( int i = 0; i < _items.Count; i++ )
			{
				if( x >= 1100 )	
				{
					x = 0;	y -= 170;
				}

				_items[i].transform.localPosition = new Vector3( x, y );
				x = x + 260;
			}
		}
		else if( type == fcE_ATTENDANCE_STATE_TYPE.New )
		{
			CreateItem( temp_list, fcE_ATTENDANCE_STATE_TYPE.New );
			fcSingleton<fcUIManager>.Instance.p_reward_ui.part_attendance_new.UpdateSlot( temp_list );
		}
		else if( type == fcE_ATTENDANCE_STATE_TYPE.Event )
		{
			CreateItem( temp_list, fcE_ATTENDANCE_STATE_TYPE.Event );
		}
		else if( type == fcE_ATTENDANCE_STATE_TYPE.PlayTime )
		{
			CreateItem( temp_list );
		}
		
		// The list is reset to the top only while the object is active.
		if( gameObject.activeSelf )
			AfterDo( UIWidget.Pivot.Top );
	}
	
	/// <summary>
	/// Rows not yet claimed are listed first and claimed rows after them. With a count of 3 and the
	/// claimed flag set, times 1 to 3 go to before_list and 4 onward to after_list; with the flag
	/// clear, time 3 moves to after_list as well. Any other type leaves the count at 0 and the flag
	/// false, so every row is placed in after_list.
	/// </summary>
	void CreateItem( List<AttendanceData> temp_list, fcE_ATTENDANCE_STATE_TYPE type )
	{
		int		check_attendance_count = 0;
		bool	isCheck = false;
		
		if( type == fcE_ATTENDANCE_STATE_TYPE.New )
		{
			check_attendance_count = fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_attendance_count;
			isCheck = fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._new_is_attendance;
		}
		else if( type == fcE_ATTENDANCE_STATE_TYPE.Event )
		{
			check_attendance_count = fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._event_attendance_count;
			isCheck = fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._event_is_attendance;
		}		
			
		List<AttendanceData>	before_list = new List<AttendanceData>();
		List<AttendanceData>	after_list = new List<AttendanceData>();		
		for( int i = 0; i < temp_list.Count; i++ )
		{
			AttendanceData	check_data = temp_list[i];
			if( check_data._rewards.Count <= 0 ) continue;

			if( check_attendance_count == check_data._time )
			{
				if( isCheck == true )
				{
					before_list.Add( check_data );
				}
				else
				{
					after_list.Add( check_data );
				}
			}
			else if( check_attendance_count < check_data._time )
			{
				after_list.Add( check_data );
			}
			else
			{
				before_list.Add( check_data );
			}
		}
		
		foreach( AttendanceData data in after_list )
		{				
			fcUIM_Attendance_Item2	item2 = null;
			item2 = this.AddItem<fcUIM_Attendance_Item2>("UIM_Attendance_Item2");
			item2.SetData( type, data._time, data._rewards );
			_items2.Add( item2 );
		}

		foreach( AttendanceData data in before_list )
		{				
			fcUIM_Attendance_Item2	item2 = null;
			item2 = this.AddItem<fcUIM_Attendance_Item2>("UIM_Attendance_Item2");
			item2.SetData( type, data._time, data._rewards );
			_items2.Add( item2 );
		}		
	}
	
	/// <summary>
	/// Play-time rows are ordered the other way round. Rows at or past the receive time that are
	/// not yet received come first; then come rows the receive time has passed, or whose time
	/// matches both the receive and received times.
	/// </summary>
	void CreateItem( List<AttendanceData> temp_list )
	{
		List<AttendanceData>	before_list = new List<AttendanceData>();
		List<AttendanceData>	after_list = new List<AttendanceData>();		
		for( int i = 0; i < temp_list.Count; i++ )
		{
			AttendanceData	check_data = temp_list[i];
			if( check_data._rewards.Count <= 0 ) continue;

			if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time > check_data._time )
			{
				after_list.Add( check_data );
			}
			else if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time == check_data._time )
			{
				if( fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_received_time == fcSingleton<fcPlayerInfo>.Instance.p_attendance_info._playtime_receive_time )
				{					
					after_list.Add( check_data );
				}
				else
				{
					before_list.Add( check_data );
				}
			}
			else
			{
				before_list.Add( check_data );
			}
		}
				
		foreach( AttendanceData data in before_list )
		{				
			fcUIM_Attendance_Item2	item2 = null;
			item2 = this.AddItem<fcUIM_Attendance_Item2>("UIM_Attendance_Item2");
			item2.SetData( fcE_ATTENDANCE_STATE_TYPE.PlayTime, data._time, data._rewards );
			_items2.Add( item2 );
		}
		
		foreach( AttendanceData data in after_list )
		{				
			fcUIM_Attendance_Item2	item2 = null;
			item2 = this.AddItem<fcUIM_Attendance_Item2>("UIM_Attendance_Item2");
			item2.SetData( fcE_ATTENDANCE_STATE_TYPE.PlayTime, data._time, data._rewards );
			_items2.Add( item2 );
		}		
	}
	
	public void UpdateTime()
	{
		foreach( fcUIM_Attendance_Item2 itme in _items2 )
		{
			itme.UpdateUI();
		}
	}
}
