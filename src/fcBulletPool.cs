using UnityEngine;

public class fcBulletPool : fcObjectPool<fcBullet>
{
	private string		_effect_name				= string.Empty;	//생성할 이펙트 리소스 이름
	private float		_effect_scale				= 1.0f;			//이펙트 사이즈

	/// <summary>
	/// 데이터 생성
	/// </summary>
	public fcBullet Create( fcAttackInfo attack_info, fcBulletInfo bullet_info , float attacker_scale)
	{
		//생성할 이펙트 리소스 설정
		_effect_name = bullet_info._effect_name;
		// Effect size scales with the attacker, for example 1.5 × 2 gives 3.
		_effect_scale = bullet_info._effect_scale * attacker_scale;

		//데이터 생성
		fcBullet bullet = Create();

		if( bullet != null )
		{
			//총알 초기 설정
			bullet.Init( attack_info, bullet_info );
		}

		return bullet;
	}

	/// <summary>
	/// 데이터 생성시 연출
	/// </summary>
	protected override void OnCreate( fcBullet obj )
	{
		// OnCreate reads the name and scale set by the last Create call, so they must be set
		// before Create() runs.
		obj.p_effect_object = fcSingleton<fcEffectManager>.Instance.CreateEffect(_effect_name, _effect_scale, true);
	}

	/// <summary>
	/// 데이터 삭제시 연출
	/// </summary>
	protected override void OnDestroy( fcBullet obj )
	{
		if( obj.p_effect_object != null )
		{
			// The effect's loop is ended and the reference dropped so a reused bullet does not
			// keep the old effect.
			obj.p_effect_object.SetDestroyLoop(0);
			obj.p_effect_object = null;
		}
	}

}
