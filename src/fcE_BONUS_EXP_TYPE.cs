/*
 * Bonus experience sources; the trailing count equals 4, their number.
 */
#region Bonus Exp Type
public enum fcE_BONUS_EXP_TYPE
{
    Event,
    GuildSkill,
    PlayerSkill,
    MissionAdd,

    count,
}

#endregion Bonus Exp Type
