/// <summary>
/// Attendance states None through PlayTime; Count equals 5, their number.
/// </summary>
public enum fcE_ATTENDANCE_STATE_TYPE
{
    None,
    Nomal,
    New,
    Event,
    PlayTime,
    Count,
}
