
/// <summary>
/// Plain holder pairing a stage number and a mission number with a mission record.
/// </summary>
public class fcMissionInfo
{
    public int stage;
    public int mission;
    public fcDataInfoMission mi;
}
