/*
 * Pairs a skill title type with a total and a point; type and total are set only by the
 * constructor, while the point is a public field.
 */
using UnityEngine;

public class PlayerSkillTitleInfo
{
	private int _total					=	0;
	public int _point					=	0;
	private fcE_PLAYERSKILL_TITLE _type = fcE_PLAYERSKILL_TITLE.Count;

	public PlayerSkillTitleInfo( fcE_PLAYERSKILL_TITLE type, int total, int point )
	{
		_type		=	type;
		_total	=	total;
		_point	=	point;
	}

	public fcE_PLAYERSKILL_TITLE p_type
	{
		get{	return	_type;	}
	}

	public int p_total
	{	
		get{	return	_total;		}
	}
}
