public class fcSkillSlotInfo
{
    /// <summary>
    /// Both fields default to zero.
    /// </summary>
    public int _skill_key = 0;
    public int _slot_index = 0;
}; //public class fcSkillSlotInfo {
