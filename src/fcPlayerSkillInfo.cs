using System;

/// <summary>
/// Points the player has put into one player skill, with the skill's sheet row.
/// </summary>
public class fcPlayerSkillInfo
{
	public int _point;
	public fcDataInfoPlayerSkill _data;
}
