/*
 * Spawns test attack effects aimed at an object named "TestTarget". TestAttackAction works out a
 * launch point from the parent's capsule collider or a named bone, creates the effect through the
 * effect manager and records it in _effect_list. Update moves missiles straight or homing and
 * moves parabolas along a quadratic Bezier curve through a raised peak. It also counts arrivals,
 * spawns damage effects at the target and drops entries whose effect is gone or whose life is
 * below zero. Start must find the target before any effect is added or moved.
 */
using UnityEngine;
using System.Collections.Generic;

public enum fcE_TestEffectAttack_Type
{
    Missile = 0,
    Parabola,
    ShortAttack,
}

public enum fcE_TestEffectDirection_Type
{
    NonFollow,
    Follow,
}


// 공격 이펙트 미사일
public class fcMakeFrameTestMissile : MonoBehaviour
{
	/// <summary>
	/// State for one spawned effect, updated each frame by Update.
	/// </summary>
	public class fcInnerTestEffectInfo
	{
		public fcE_TestEffectAttack_Type _attack_type = fcE_TestEffectAttack_Type.Missile;

		public GameObject	_test_effect = null;

		public string		_bone_name = string.Empty;

		public float		_life = 2.0f;
		public float		_speed = 2.0f;

		public Vector3		_dir	  = new Vector3(0,0,1);
		public Vector3		_start_pos  = Vector3.zero;
		public Vector3		_target_pos = Vector3.zero;

		/// <summary>
		/// Keeps a damage effect from being counted more than once for the same entry.
		/// </summary>
		public bool			_create_damage_effect = false;
	}

	public fcE_TestEffectAttack_Type _attack_type = fcE_TestEffectAttack_Type.Missile;


	public GameObject _test_effect = null;
	public float				_test_effect_scale = 1.0f;
	/// <summary>
	/// TestAttackAction uses the position of a non-empty bone name as the launch point for every
	/// attack type, as long as the child is found.
	/// </summary>
	public string				_bone_name		= string.Empty;	// 방향이 _Missile 인경우에만 사용
	/// <summary>
	/// Read from the component each frame, so changing it affects all live missiles.
	/// </summary>
	public fcE_TestEffectDirection_Type	_Direction = fcE_TestEffectDirection_Type.NonFollow;	// 방향
	public float				_life = 2.0f;	// 이펙트 생성후 수명시간
	public float				_speed = 2.0f;	// 발사체일 경우 사용

	public GameObject			_damage_effect = null;
	public float				_damage_life = 2.0f;

	private GameObject _target = null;

	private List<fcInnerTestEffectInfo> _effect_list = new List<fcInnerTestEffectInfo>();

	void Start()
	{
		// _target is used without a null check in Update and _AddList.
		_target = GameObject.Find("TestTarget");

		return;
	}

	void Update()
	{
		int				_damage_effect_count = 0;
		// Entries are removed after the loop, because the list cannot change while foreach runs
		// over it.
		List<fcInnerTestEffectInfo> _restore_list = new List<fcInnerTestEffectInfo>();

		foreach(fcInnerTestEffectInfo _info in _effect_list)
		{
			if( null == _info._test_effect)
			{
				_restore_list.Add(_info);
				continue;
			}

			if( 0 > _info._life )
			{
				_restore_list.Add(_info);
				continue;
			}
			
			if( fcE_TestEffectAttack_Type.Missile == _info._attack_type)
			{
				Vector3 _dir		= _info._dir;
				// Distance is taken before the move on this frame.
				Vector3 _target_dir	= _target.transform.position - _info._test_effect.transform.position;
				
				float _distance = _target_dir.magnitude;

				// 방향따라가기
				if( fcE_TestEffectDirection_Type.Follow == this._Direction )
					_dir = _target_dir.normalized;

				// 이동
				_info._test_effect.transform.position += _dir * Time.deltaTime * _info._speed;

				// 방향설정
				if( _dir != Vector3.zero )
				{
					Quaternion newRotation = Quaternion.LookRotation(_dir);
					_info._test_effect.transform.rotation = newRotation;
				}

				// 타격이펙트
				if( _distance < 0.1f && null != _damage_effect && false == _info._create_damage_effect )
				{
					_info._create_damage_effect = true;
					_damage_effect_count ++;
				}
			}
			else if( fcE_TestEffectAttack_Type.Parabola == _info._attack_type)
			{
				// The tangent of this value is about 1, so the peak rises by half the horizontal
				// distance.
				float f_default_constant = 0.7853982f;

				Vector3 _del_pos = _info._target_pos - _info._start_pos;
				_del_pos.y = 0.0f;

				float f_distance = _del_pos.magnitude;
				float f_height = 0.5f * _del_pos.magnitude;
				float _target_y = Mathf.Tan(f_default_constant);
				float _target_height = f_height * _target_y;
				_del_pos = _del_pos.normalized * f_height;

				// Start (0,0,0) and target (10,0,0) give f_distance 10, f_height 5 and a control
				// point at (5,5,0).
				Vector3 _top_pos = _del_pos + Vector3.up * _target_height;
				
				_top_pos += _info._start_pos;

				Vector3 _del_pos_new = _info._test_effect.transform.position - _info._start_pos;
				_del_pos_new.y = 0.0f;

				// Progress t is the horizontal distance already covered plus this frame's step,
				// divided by the total distance. The step uses the component's _speed field, and t
				// is capped at 1 below.
				float f_traveled_distance = (_del_pos_new.magnitude + (Time.deltaTime * _speed)) / f_distance;

				if( 1.0f < f_traveled_distance )
						f_traveled_distance = 1.0f;

				// Quadratic Bezier weights that sum to 1. With the example above, t=0.5 gives
				// 0.25*start + 0.5*(5,5,0) + 0.25*(10,0,0) = (5,2.5,0), so the curve's actual top
				// is 2.5.
				float _v = (1 - f_traveled_distance) * (1 - f_traveled_distance);
				float _m = 2 * f_traveled_distance * (1 - f_traveled_distance);
				float _n = f_traveled_distance * f_traveled_distance;

				Vector3 new_calculated_pos = _info._start_pos * _v + _top_pos * _m + _info._target_pos * _n;
				Vector3 new_position_diff = new_calculated_pos - _info._test_effect.transform.position;
				new_position_diff.Normalize();
				if( new_position_diff != Vector3.zero )
				{
					Quaternion newRotation = Quaternion.LookRotation( new_position_diff);
					_info._test_effect.transform.rotation = newRotation;
				}
				_info._test_effect.transform.position = new_calculated_pos;

				// 타격이펙트
				if( f_traveled_distance >= 1.0f && null != _damage_effect && false == _info._create_damage_effect )
				{
					_info._create_damage_effect = true;
					_damage_effect_count ++;

					// Life 0 minus this frame's deltaTime is negative, so the entry is removed
					// next frame. Without a damage prefab, the entry stays at the target until its
					// life runs out.
					_info._life = 0.0f;
				}
			}

			// Every type ages here; ShortAttack entries only wait for their life to end.
			_info._life -= Time.deltaTime;
		}

		for( int count=0; count < _damage_effect_count; count ++)
		{
			// Each hit spawns a damage effect at the target's current position, with scale 1 and
			// _damage_life.
			this._AddList(fcE_TestEffectAttack_Type.ShortAttack, this._damage_effect, 1.0f, this._damage_life, this._target.transform.position);
		}

		foreach(fcInnerTestEffectInfo _restore_info in _restore_list)
			_effect_list.Remove(_restore_info);

		_restore_list.Clear();

		return;

	}

	public void TestAttackAction(GameObject parent)
	{
		if( null == _test_effect )
		{
			return;
		}

		if(null == parent )
			return;

		// Only a CapsuleCollider passes; any other collider casts to null and nothing is spawned.
		var tempCollider = (parent.GetComponent<Collider>() as CapsuleCollider);

		if ( null == tempCollider)
			return;

		// 이펙트발사 위치
		Vector3 _pos = parent.transform.position + parent.transform.forward *
							tempCollider.radius * 2.0f +
							tempCollider.center;

		if( _bone_name.Length > 0 )
		{
			GameObject _parent = fcGameObject.FindChild( parent, _bone_name);

			if( null != _parent )
			{
				_pos = _parent.transform.position;
			}
		}

		Quaternion _rot = Quaternion.identity;
		
		// 특정 이펙트의 경우 특수처리
		switch( this._attack_type )
		{
			// ShortAttack adds the damage effect three radii ahead and then still adds the main
			// effect below.
			case fcE_TestEffectAttack_Type.ShortAttack:
				{
					if( null != _damage_effect)
					{
						// 이펙트발사 위치
						Vector3 _damage_pos = parent.transform.position + parent.transform.forward *
											  tempCollider.radius * 3.0f +
											  tempCollider.center;

						_AddList( fcE_TestEffectAttack_Type.ShortAttack, _damage_effect, 1.0f, _damage_life, _damage_pos);
					}
				}
				break;
			case fcE_TestEffectAttack_Type.Missile:
			case fcE_TestEffectAttack_Type.Parabola:
				{
					// 방향지정
					Vector3		_start_to_target_dir = (this.gameObject.transform.position - _pos).normalized;
					_rot = Quaternion.LookRotation( _start_to_target_dir );
				}
				break;
		}

		_AddList(this._attack_type, _test_effect, this._test_effect_scale, this._bone_name, this._life, this._speed, _pos, _rot);
	}

	void _AddList(fcE_TestEffectAttack_Type attack, GameObject obj_effect, float effect_scale, float life, Vector3 pos)
	{
		// Short form with no bone, a speed of 2 and identity rotation.
		_AddList(attack, obj_effect, effect_scale, string.Empty, life, 2.0f, pos, Quaternion.identity);
	}

	void _AddList(fcE_TestEffectAttack_Type attack, GameObject obj_effect, float effect_scale, string bone_name, float life, float speed, Vector3 pos, Quaternion rot)
	{
		if( null == obj_effect )
			return;

		// 이펙트 생성
		fcEffectObject create_effect_obj = fcSingleton<fcEffectManager>.Instance.CreateEffect(obj_effect, pos, rot, effect_scale, true);

		if( null == create_effect_obj )
			return;

		fcInnerTestEffectInfo _info = new fcInnerTestEffectInfo();

		_info._attack_type	= attack;
		_info._bone_name	= bone_name;
		_info._life			= life;
		_info._speed		= speed;

		// Direction toward the target is fixed at creation; NonFollow missiles keep it for their
		// whole life.
		_info._dir			= (_target.transform.position - pos).normalized;
		_info._start_pos	= pos;
		_info._target_pos	= _target.transform.position;
		
		// The created effect object receives the same life value that Update counts down.
		create_effect_obj.SetDestroyLoop(_info._life);

		_info._test_effect = create_effect_obj.gameObject;

		_effect_list.Add(_info);
	}
}
