using System;

/// <summary>
/// Level of one guild skill, with the skill's sheet row.
/// </summary>
public class fcPlayerGuildSkillInfo
{
	public int _point;
	public fcDataInfoGuildSkill _data;
}
