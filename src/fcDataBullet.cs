/*
 * Reads a bullet's speed and launch angle from a data sheet, returning false at the first value
 * that cannot be read.
 */
using UnityEngine;

public class fcDataBullet
{
	public float	_bullet_speed = 0f;
	public float	_launch_angle = 0f;

	public bool Load(fcDataSheet dataSheet, bool is_bone)
	{
		if ( !dataSheet.GetData( "BulletSpeed", ref _bullet_speed, false ) )
		{
			return false;
		}

		if ( !dataSheet.GetData( "BulletAngle", ref _launch_angle, false ) )
		{
			return false;
		}

		return true;
	}
}
