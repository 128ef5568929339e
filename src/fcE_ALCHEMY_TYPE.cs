/// <summary>
/// Alchemy kinds: None (0), then Grade, Mold and Skill.
/// </summary>
public enum fcE_ALCHEMY_TYPE
{
    None,
    Grade,
    Mold,
    Skill,
}
