using System;

/// <summary>
/// Attendance state of the player: the monthly, new-player and event attendance (checked today,
/// count, table key) and the play-time attendance (rewards received / receivable, seconds left).
/// </summary>
public class fcPlayerAttendanceInfo
{
	public bool _is_attendance;
	public int _attendance_count;
	public int _table_key;

	public bool _new_is_attendance;
	public int _new_attendance_count;
	public int _new_table_key;

	public bool _event_is_attendance;
	public int _event_attendance_count;
	public int _event_tabel_key;

	public int _playtime_received_time;
	public int _playtime_receive_time;
	public int _playtime_table_key;
	public int _playtime_stack_time;

	/// <summary>
	/// A player has the new-player attendance while the server gives a table for it.
	/// </summary>
	public bool _is_new_player
	{
		get { return _new_table_key > 0; }
	}

	public void Clear()
	{
		_is_attendance = false;
		_attendance_count = 0;
		_table_key = 0;
		_new_is_attendance = false;
		_new_attendance_count = 0;
		_new_table_key = 0;
		_event_is_attendance = false;
		_event_attendance_count = 0;
		_event_tabel_key = 0;
		_playtime_received_time = 0;
		_playtime_receive_time = 0;
		_playtime_table_key = 0;
		_playtime_stack_time = 0;
	}
}
