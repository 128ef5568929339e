/*
 * Holds one skill's definition, read from a data-sheet row, and turns it into behaviour flags,
 * attribute bits and localized tooltip text. Load reads the columns in a fixed order and returns
 * false at the first one that fails; a switch on the skill type then sets the runtime flags.
 * DoAfterLoad settles the skill stone type, sets the target/range bits in _skill_attribute and
 * registers the skill with the data manager. DoSubAfterLoad then collects apply-condition
 * abnormals, follows summon abnormals into the summoned character's skills and adds status bits.
 * The ToGameText methods fill text-table templates using those bits and the damage values from
 * GetDamageValue and GetDamageRate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 스킬 정보
/// </summary>
public class fcDataInfoSkill : fcDataInfoBase
{
	public fcE_SKILL_TYPE				_skill_type;										// 타입
	public string						_ani_name										= string.Empty;		// 애니이름
	public string						_wait_ani_name									= string.Empty;		// 대기 애니이름
	public string						_hitEffect										= string.Empty;		// 적용할 이펙트
	public fcE_Effect_Height_Pos_Type	_hit_effect_height_pos_type;						// 높이 위치 타입
	/// <summary>
	/// Starts as Bound. Load keeps this default when the column is empty and also falls back to
	/// Bound when the name does not parse.
	/// </summary>
	public fcE_Effect_Distance_Pos_Type _hit_effect_distance_pos_type					= fcE_Effect_Distance_Pos_Type.Bound;	// 거리 타입

	public string						_line_shader									= string.Empty;		// 라인 쉐이더

	// 스킬 이펙트 처리
	public string						_skill_effect									= string.Empty;
	public float						_skill_effect_time								= 0.0f;

	/// <summary>
	/// None of the flags from here to _is_change_target_dir are sheet columns. Load's switch on
	/// _skill_type sets them, and _is_range_skill is also set when _damage_range is above zero.
	/// </summary>
	public bool							_is_ready_skill									= false;		// REady 스킬 여부
	public bool							_is_move_my_self								= false;		// 내가 움직이는지
	public bool							_is_loop_skill									= false;		// 루프 스킬 여부
	public bool							_is_immediately_run								= false;		// 즉발 스킬 여부
	public bool							_is_use_target									= false;		// 타겟 사용 여부	
	public bool							_is_range_skill									= false;		// 범위 기술일경우
	public bool							_is_change_target_dir							= false;		// 타겟 방향 바꾸기
	
	/// <summary>
	/// Load divides both _set_attack_time and _attack_time by this value, so a faster attack speed
	/// shortens both stored times.
	/// </summary>
	public float						_attack_speed									= 1.0f;	
	public float						_attack_time									= 0.0f;			// 기술 시간
	public float						_set_attack_time								= 0.0f;			// 값셋 시간
	public bool							_is_reverse_target_dir							= false;		// 반대방향으로 셋팅하기

	public float						_cooltime										= 0;			// 쿨타임
	public int							_use_mana										= 0;			// 사용하는 마나
	public fcE_CHARACTER_TYPE			_character_type;								// 캐릭터 타입
	/// <summary>
	/// GetDamageValue combines the damage value with its per-level and per-grade (above 6) growth.
	/// GetDamageRate combines the rate with its per-grade growth.
	/// </summary>
	public int							_damage_value									= 0;			// 데미지 양
	public int							_damage_value_level								= 0;			// 강화마다 오르는 데미지
	public int							_damage_rate									= 0;			// 평타 대비 스킬 데미지 비율
	public int							_damage_rate_grade								= 0;			// 강화마다 오르는 데미지
	public int							_trancendence_damage_value						= 0;			// 초월마다 오르는 데미지
	public int							_run_rate										= 0;			// 발동 확률
	public int							_order = 0;
	public float						_distance										= 0.0f;			// 적용 할 거리
	public float						_damage_range									= 0.0f;		// 데미지 적용 범위
	public float						_ready_time										= 0.0f;		// 대기 시간
	public float						_force_move_target								= 0.0f;		// 강제 이동물체넉백, 범위에 해당하는 녀석만 움직임 range = 하나, 방향에 해당
	/// <summary>
	/// Its meaning depends on the skill type. ForceMove picks a variant from values 1 to 4, an Aura
	/// tooltip shows it with one decimal, and RangeMoving/MovingShoot tooltips show it as
	/// {WarpDistance}.
	/// </summary>
	public float						_param1											= 0.0f;			// 스킬 전용 파라메터 1
	public float						_param2											= 0.0f;			// 스킬 전용 파라메터 2

	public bool							_is_long_attack									= false;		// 원거리 캐릭터인지
	public bool							_is_use_bullet									= false;		// 투사체 사용여부
	/// <summary>
	/// Filled by Load from the same sheet row. A bullet speed of 0 on a self-moving RangeMoving
	/// skill makes p_is_teleport true.
	/// </summary>
	public fcDataBullet					_bullet_info									= new fcDataBullet();	// 탄 정보

	public List<int>					_group_index									= new List<int>();		// 해당 기술이 적용 될 몬스터 그룹 인덱스
	public bool							_show_guideline									= false;					// 가이드라인 보여줄지여부
	/// <summary>
	/// Load replaces this list only when HitSoundMain is non-empty, so an empty column leaves the
	/// initial empty list.
	/// </summary>
	public List<string>					_hit_sound_name_list							= new List<string>();	// 해당스킬 재생할 사운드 이름
	public bool							_show_shop										= false;					// 일반상점에보여줄 스킬 인지 

	/// <summary>
	/// Set to true in DoSubAfterLoad when any top-level abnormal is of type Hide. It is exposed
	/// read-only through p_is_hide_skill.
	/// </summary>
	private bool						_is_hide_skill									= false;				//  이펙트 받을 스킬 여부
	// 상태 이상	 몬스터가 가지고 있는 특수한것들 abnormal
	public List<fcDataInfoAbnormal>		_abnormal_list									= new List<fcDataInfoAbnormal>();		// 상태 이상 리스트

	/// <summary>
	/// Bit mask of fcE_SKILL_ATTRIBUTE values. SetAttribute only ORs bits in, and nothing in this
	/// class clears them.
	/// </summary>
	private int _skill_attribute = 0;
	/// <summary>
	/// True when any bit of value is also set in the mask. For example, with the mask holding
	/// Poison only, asking for Poison gives true and asking for Burn gives false.
	/// </summary>
	public bool IsAttribute( fcE_SKILL_ATTRIBUTE value )
	{
		return (_skill_attribute & (int)value) > 0;
	}

	/// <summary>
	/// Bits pile up across DoAfterLoad, DoSubAfterLoad and SetAttributeSkill, so a skill can hold
	/// both SingSkill and RangeSkill at once.
	/// </summary>
	public void SetAttribute( fcE_SKILL_ATTRIBUTE value )
	{
		_skill_attribute |= (int)value;
	}

	public string						_icon_name										= string.Empty;		// 아이콘 이름

	//스킬 즉발 적용조건 오브젝트일경우 목록, _abnormal_list에 즉발 아님 접근테러
	public List<fcDataInfoAbnormal>		_sub_apply_condition_abnormal_list				= new List<fcDataInfoAbnormal>();	//상태 이상이데 적용조건 스킬에서만사용

	// 처치시 미션 정보
	public bool							_is_drop_mission								= false;
	/// <summary>
	/// Filled only through AddDropMission, which skips duplicates, and sorted at the end of
	/// DoSubAfterLoad.
	/// </summary>
	public List<fcDataInfoMission>		_drop_mission_list								= new List<fcDataInfoMission>();

	// PVP 용 스킬인지
	public bool							_is_pvp											= false;

	// 강한공격일경우 
	public bool							_is_cc_ignore									= false;

	// 상점 or 히어로에서 사용하는 노출할 타입
	public fcE_ITEM_SKILLSTONE_TYPE		_item_skillstone_type;

	// 상점 랜덤 큐브로 얻을 수 있는 스킬일경우
	public List<fcE_RANDOMSHOP_BUY_TYPE> _drop_random_shop_list							= new List<fcE_RANDOMSHOP_BUY_TYPE>();

	public fcDataInfoSkill()
	{
	}

	public bool p_is_hide_skill
	{
		get{ return _is_hide_skill; }
	}

	/// <summary>
	/// All three conditions are needed. A RangeMoving skill that moves itself only when it has no
	/// bullet, and a zero bullet speed, marks the instant-move case that the tooltip shows with the
	/// teleport text.
	/// </summary>
	public bool p_is_teleport
	{
		get
		{
			return _skill_type == fcE_SKILL_TYPE.RangeMoving &&
					_is_move_my_self &&
					_bullet_info._bullet_speed == 0.0f;
		}	
	}

	/// <summary>
	/// 즉발아닌것중 적용조건 스킬이 존재하는가?
	/// </summary>
	public bool p_apply_condition_skill
	{
		// The list is filled by DoSubAfterLoad, so this stays false until that method has run.
		get { return _sub_apply_condition_abnormal_list.Count > 0 ? true : false; }
	}

	public bool p_is_drop_show
	{
		// True when the skill drops from at least one mission or one random-shop type, so it can
		// be shown as obtainable.
		get { return ( (_drop_mission_list.Count > 0) || (_drop_random_shop_list.Count > 0) ); }
	}

	//--------------------------------------------------------------------------------------------------------------
	/// <summary>
	/// 엑셀로부터 데이터를 로드한다.
	/// </summary>
	/// <param name="dataSheet"> fcDataSheet </param>
	public override bool Load(fcDataSheet dataSheet)
	{
		// The base class reads its shared columns first. If that fails, nothing of this class is
		// read.
		if(false == base.Load( dataSheet ) )
		{
			return false;
		}

		// 아이템 스킬 스톤 타입
		string type = string.Empty;
		// The scratch string type is reused for every enum-like column. Each column is read as
		// text and then mapped by an fcDataType helper.
		if( dataSheet.GetData<string>("ItemSkillStoneType", ref type, false) == false )
		{
			return false;
		}
		_item_skillstone_type = fcDataType.GetItemSkillStoneType(type);

		// 타입
		if( dataSheet.GetData<string>("SkillType", ref type, false) == false )
		{
			return false;
		}
		_skill_type = fcDataType.GetSkillType(type);
		
		// 캐릭터 타입
		if( dataSheet.GetData<string>("CharacterType", ref type, false) == false )
		{
			return false;
		}
		_character_type = fcDataType.GetCharacterType(type);

		// 원거리 캐릭터인지
		if (dataSheet.GetData<bool>("IsLongAttack", ref _is_long_attack, false) == false)
		{
			return false;
		}

		// 탄 사용여부
		if (dataSheet.GetData<bool>("IsUseBullet", ref _is_use_bullet, false) == false)
		{
			return false;
		}

		// 사용 마나
		if (dataSheet.GetData<int>("UseMana", ref _use_mana, false) == false)
		{
			return false;
		}

		// 쿨타임
		if( dataSheet.GetData<float>("Cooltime", ref _cooltime, false) == false )
		{
			return false;
		}

		// 스킬 공격 속도
		if (dataSheet.GetData<float>("AttackSpeed", ref _attack_speed, false) == false)
		{
			return false;
		}

		// 기술 시간
		if( dataSheet.GetData<float>("SetAttackTime", ref _set_attack_time, false) == false )
		{
			return false;
		}
		// Stored already scaled by attack speed. For example, SetAttackTime 1.2 with AttackSpeed 2
		// is stored as 0.6.
		_set_attack_time = _set_attack_time / _attack_speed;

		// 값셋 시간
		if( dataSheet.GetData<float>("AttackTime", ref _attack_time, false) == false )
		{
			return false;
		}
		// Scaled the same way as _set_attack_time, so both times are in the same sped-up
		// timescale.
		_attack_time = _attack_time / _attack_speed;

		// 데미지
		if( dataSheet.GetData<int>("DamageValue", ref _damage_value, false) == false )
		{
			return false;
		}

		// 레벨 데미지
		if (dataSheet.GetData<int>("DamageValueLevel", ref _damage_value_level, false) == false)
		{
			return false;
		}

		// 데미지 평타 대비
		if (dataSheet.GetData<int>("DamageRate", ref _damage_rate, false) == false)
		{
			return false;
		}

		// 강하 마다 오르는 평타 대비
		if (dataSheet.GetData<int>("DamageRateGrade", ref _damage_rate_grade, false) == false)
		{
			return false;
		}

		// 초월마다 오르는 데미지
		if (dataSheet.GetData<int>("TrancendenceDamageValue", ref _trancendence_damage_value, false) == false)
		{
			return false;
		}

		// 발동 확률
		if (dataSheet.GetData<int>("RunRate", ref _run_rate, false) == false)
		{
			return false;
		}

		// 거리
		if( dataSheet.GetData<float>("Distance", ref _distance, false) == false )
		{
			return false;
		}

		// 데미지 범위
		if( dataSheet.GetData<float>("DamageRange", ref _damage_range, false) == false )
		{
			return false;
		}

		// 범위 설정
		if (_damage_range > 0.0f)
		{
			// The flag is only ever turned on here. ForceMove can still clear it in the type
			// switch further down.
			_is_range_skill = true;
		}
		
		// 대기 시간
		if( dataSheet.GetData<float>("ReadyTime", ref _ready_time, false) == false )
		{
			return false;
		}

		// 강제 이동
		if( dataSheet.GetData<float>("ForceMoveTarget", ref _force_move_target, false) == false )
		{
			return false;
		}

		// 파라메터 1
		if( dataSheet.GetData<float>("Param1", ref _param1, false) == false )
		{
			return false;
		}

		// 파라메터 2
		if( dataSheet.GetData<float>("Param2", ref _param2, false) == false )
		{
			return false;
		}

		// 순위 결정
		if( dataSheet.GetData<int>("Order", ref _order, false) == false )
		{
			return false;
		}

		// 그룹 인덱스
		if (LoadGroupIndex(dataSheet, "GroupIndex", ref _group_index, true) == false)
		{
			return false;
		}

		// 상점보여주기
		if( dataSheet.GetData<bool>("ShowShop", ref _show_shop, false) == false )
		{
			return false;
		}

		// 가이드라인 보여줄지여부
		if( dataSheet.GetData<bool>("ShowGuideline", ref _show_guideline, false) == false )
		{
			return false;
		}

		// 애니이름
		if (dataSheet.GetData<string>("Ani", ref _ani_name, false) == false)
		{
			return false;
		}

		// 대기 애니이름
		if (dataSheet.GetData<string>("WaitAni", ref _wait_ani_name, false) == false)
		{
			return false;
		}

		// 적용할 이펙트
		if (dataSheet.GetData<string>("HitEffect", ref _hitEffect, false) == false)
		{
			return false;
		}

		// 높이 위치 타입
		type = string.Empty;
		// type is reset to empty before the read so that an empty or unread value skips parsing
		// below.
		if (dataSheet.GetData<string>("HitEffectHeightPosType", ref type, false) == false)
		{
			return false;
		}

		// An empty column leaves the field at its declared default, the enum's zero value.
		if(type.Length > 0)
		{
			try
			{
				// Enum.Parse with ignoreCase true accepts the name in any letter case.
				this._hit_effect_height_pos_type = (fcE_Effect_Height_Pos_Type)Enum.Parse(typeof(fcE_Effect_Height_Pos_Type), type, true);
			}
			catch(ArgumentException)
			{
				// A name that matches no member falls back to Center instead of failing the whole
				// load.
				this._hit_effect_height_pos_type = fcE_Effect_Height_Pos_Type.Center;
			}
		}

		// 거리 위치 타입
		type = string.Empty;
		if (dataSheet.GetData<string>("HitEffectDistancePosType", ref type, false) == false)
		{
			return false;
		}

		// Same pattern as the height type: empty keeps the default, and a bad name falls back to
		// Bound.
		if(type.Length > 0)
		{
			try
			{
				this._hit_effect_distance_pos_type = (fcE_Effect_Distance_Pos_Type)Enum.Parse(typeof(fcE_Effect_Distance_Pos_Type), type, true);
			}
			catch(ArgumentException)
			{
				this._hit_effect_distance_pos_type = fcE_Effect_Distance_Pos_Type.Bound;
			}
		}

		// 사용할 스킬 이펙트
		if (dataSheet.GetData<string>("SkillEffect", ref _skill_effect, false) == false)
		{
			return false;
		}

		// 사용할 스킬 이펙트 시간
		if (dataSheet.GetData<float>("SkillEffectTime", ref _skill_effect_time, false) == false)
		{
			return false;
		}

		// 라인 쉐이더
		if (dataSheet.GetData<string>("LineShader", ref _line_shader, false) == false)
		{
			return false;
		}

		// 탄 정보
		if (_bullet_info.Load(dataSheet, true) == false)
		{
			return false;
		}

		// 스킬에 대한 히트사운드 
		if (dataSheet.GetData<string>("HitSoundMain", ref type, false) == false)
		{
			return false;
		}


		// type still holds the sound column just read, so a non-empty value replaces the whole
		// list with its split pieces.
		if (0 < type.Length )
		{
			this._hit_sound_name_list = type.GetSplitStringList();
		}

		if (dataSheet.GetData<string>("Icon", ref _icon_name, false) == false)
		{
			return false;
		}

		if( false == dataSheet.GetData< bool >( "CC_Ignore", ref _is_cc_ignore, false ) )
		{
			return false;
		}

		// Derives the runtime flags from the type after every column is read, because some cases
		// depend on _is_use_bullet and _param1. Types without a case keep every flag at false.
		switch (_skill_type)
		{
			case fcE_SKILL_TYPE.Aura:
				{
					// Aura runs at once with no ready phase and no target.
					_is_immediately_run = true;
				}
				break;
			case fcE_SKILL_TYPE.Position:
				{
					// Position and Range get the same flags: a ready phase plus turning toward the
					// target.
					_is_ready_skill = true;
					_is_change_target_dir = true;
				}
				break;
			case fcE_SKILL_TYPE.Range:
				{
					_is_ready_skill = true;
					_is_change_target_dir = true;
				}
				break;
			case fcE_SKILL_TYPE.RangeMoving:
				{
					_is_immediately_run = true;
					_is_ready_skill = true;

					// Without a bullet the caster itself moves, and the loop flag follows that
					// choice. With a bullet, both stay false.
					if( _is_use_bullet == false )
					{
						_is_move_my_self = true;
					}

					_is_loop_skill = _is_move_my_self;
					_is_change_target_dir = true;
				}
				break;
			case fcE_SKILL_TYPE.MovingShoot:
				{
					_is_immediately_run = true;
					_is_ready_skill = true;
					_is_change_target_dir = true;

					// MovingShoot always moves the caster. When it fires bullets, the facing is
					// also set to be reversed.
					_is_move_my_self = true;

					if( _is_use_bullet == true )
					{
						_is_reverse_target_dir = true;
					}
				}
				break;
			case fcE_SKILL_TYPE.Rush:
				{
					// Rush moves the caster toward a required target and loops.
					_is_loop_skill = true;
					_is_use_target = true;
					
					_is_move_my_self = true;
				}
				break;
			case fcE_SKILL_TYPE.ForceMove:
				{
					// Variants 1 and 3 need a target and are forced to single-target, even when
					// DamageRange set _is_range_skill earlier.
					if (_param1 == 1.0f || _param1 == 3.0f)
					{
						_is_use_target = true;
						_is_range_skill = false;
					}

					// Only targeted variants turn toward the target. Variants 2 and 4 keep both
					// flags false.
					_is_change_target_dir = _is_use_target;
				}
				break;
			case fcE_SKILL_TYPE.Target:
				{
					// Target skills always need a target and turn toward it.
					_is_use_target = true;
					_is_change_target_dir = true;
				}
				break;
		}

		return true;
	}

	public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
	{
		// Only the Name column is localized here. The result of Load_Trans_String is not checked,
		// so this always returns true.
		Load_Trans_String(dataSheet, "Name", ref _name_key, ref _name, load_text);

		return true;
	}

	/// <summary>
	/// Appends to the caller's list, not to this skill's own list. DoSubAfterLoad uses this to
	/// gather abnormals from this skill and from summoned skills into one list.
	/// </summary>
	public void AddSubApplyConditionAbnormalList(ref List<fcDataInfoAbnormal> abn_list)
	{
		foreach(fcDataInfoAbnormal abn in _abnormal_list)
		{
			// An abnormal qualifies when either its apply type or its own-side apply type is set.
			if((abn._apply_type != fcE_ABNORMAL_TYPE.None) ||
				(abn._my_apply_type != fcE_ABNORMAL_TYPE.None))
			{
				abn_list.Add(abn);

				// Only direct children of a qualifying abnormal are checked, one level deep.
				// Children of an abnormal that does not qualify are never looked at.
				foreach(fcDataInfoAbnormal sub_abn in abn._sub_abnormal_list)
				{
					if((sub_abn._apply_type != fcE_ABNORMAL_TYPE.None) ||
						(sub_abn._my_apply_type != fcE_ABNORMAL_TYPE.None))
					{
						abn_list.Add(sub_abn);
					}
				}
			}
		}
	}

	/// <summary>
	/// 상태 이상에 따른 스킬 속성 설정
	/// </summary>
	private void SetAttributeSkill(fcDataInfoSkill base_skill)
	{
		// Each top-level abnormal is walked recursively, and every bit found is set on base_skill,
		// not necessarily on this instance.
		foreach(fcDataInfoAbnormal abnormal in _abnormal_list)
		{
			_SetAttributeAbnormal(abnormal, base_skill);
		}
	}

	/// <summary>
	/// Maps each damage-over-time abnormal, and its AddDamage twin, to one status attribute bit.
	/// Summons pull in the bits of the summoned character's skills too.
	/// </summary>
	private void _SetAttributeAbnormal(fcDataInfoAbnormal data_abnormal, fcDataInfoSkill base_skill)
	{
		switch (data_abnormal._abnormal_type)
		{
			case fcE_ABNORMAL_TYPE.Poison:
			case fcE_ABNORMAL_TYPE.PoisonAddDamage:
				{
					base_skill.SetAttribute(fcE_SKILL_ATTRIBUTE.Poison);
				}
				break;
			case fcE_ABNORMAL_TYPE.Bleeding:
			case fcE_ABNORMAL_TYPE.BleedingAddDamage:
				{
					base_skill.SetAttribute(fcE_SKILL_ATTRIBUTE.Bleeding);
				}
				break;
			case fcE_ABNORMAL_TYPE.Burn:
			case fcE_ABNORMAL_TYPE.BurnAddDamage:
				{
					base_skill.SetAttribute(fcE_SKILL_ATTRIBUTE.Burn);
				}
				break;
			case fcE_ABNORMAL_TYPE.Curse:
			case fcE_ABNORMAL_TYPE.CurseAddDamage:
				{
					base_skill.SetAttribute(fcE_SKILL_ATTRIBUTE.Curse);
				}
				break;
			case fcE_ABNORMAL_TYPE.Summon:
				{
					// 소환 몬스터 스킬의 속성도 포함
					fcDataInfoCharacter character_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>((int)data_abnormal._value, fcE_DATAINFO_TYPE.Character);
					// Summons use (int)_value as the character key. If no character is found, only
					// the sub-abnormal walk below runs.
					if (character_info != null)
					{
						// This skill's _is_pvp decides whether the summoned character's PVP or
						// normal skill list is scanned.
						List<fcDataInfoSkill> skill_info_list = _is_pvp ? character_info._base_pvp_skill_list : character_info._base_skill_list;
						foreach(fcDataInfoSkill skill_info in skill_info_list)
						{
							skill_info.SetAttributeSkill(base_skill);
						}
					}
				}
				break;
		}

		// Sub-abnormals are walked at any depth, each able to add its own bit.
		foreach(fcDataInfoAbnormal sub_abnormal in data_abnormal._sub_abnormal_list)
		{
			_SetAttributeAbnormal(sub_abnormal, base_skill);
		}
	}
	
	/// <summary>
	/// The sheet's skill stone type only survives when it is Ultimate. Every other value is
	/// rewritten to Passive or Active from the skill type.
	/// </summary>
	public override bool DoAfterLoad()
	{
		// 아이템 스킬 스톤 타입
		if (_item_skillstone_type != fcE_ITEM_SKILLSTONE_TYPE.Ultimate)
		{
			// Passive skills become Passive stones, and every other type, including unmapped ones,
			// becomes Active.
			if (_skill_type == fcE_SKILL_TYPE.Passive)
			{
				_item_skillstone_type = fcE_ITEM_SKILLSTONE_TYPE.Passive;
			}
			else
			{
				_item_skillstone_type = fcE_ITEM_SKILLSTONE_TYPE.Active;
			}
		}

		// 액티브 패시브는 박스 리스트에 들어가지만 이외는 안들어감
		if (_item_skillstone_type != fcE_ITEM_SKILLSTONE_TYPE.Passive)
		{
			// Non-passive skills always get exactly one of TargetSkill or NonTargetSkill, based on
			// the flag that Load's type switch set.
			if (_is_use_target)
			{
				SetAttribute(fcE_SKILL_ATTRIBUTE.TargetSkill);
			}
			else
			{
				SetAttribute(fcE_SKILL_ATTRIBUTE.NoneTargetSkill);
			}

			if (_damage_range > 0.0f)
			{
				// ForceMove variant 3 counts as single-target even when it has a damage range, in
				// line with Load clearing _is_range_skill for it.
				if (_skill_type == fcE_SKILL_TYPE.ForceMove && _param1 == 3.0f)
				{
					SetAttribute(fcE_SKILL_ATTRIBUTE.SingSkill);
				}
				else
				{
					SetAttribute(fcE_SKILL_ATTRIBUTE.RangeSkill);
				}
			}
			else
			{
				SetAttribute(fcE_SKILL_ATTRIBUTE.SingSkill);
			}
		}
		
		// PVP skills are left out of the skill stone type list, but every skill is offered to the
		// drop skill list below.
		if (false == _is_pvp)
		{
			// 스킬스톤 정보 넣어주기
			fcSingleton<fcDataManager>.Instance._other_data.AddSkillstoneTypeList(this);
		}

		//드랍 기술 리스트 추가
		fcSingleton<fcDataManager>.Instance._other_data.AddDropSkillList(this);
		
		return true;
	}

	/// <summary>
	/// 읽기 후 sub data 관련 처리
	/// </summary>
	/// <returns></returns>
	public override bool DoSubAfterLoad()
	{
		//적용조건 스킬 목록 추가
		this.AddSubApplyConditionAbnormalList(ref this._sub_apply_condition_abnormal_list);

		//abnormalList정렬
		this._abnormal_list.Sort(delegate(fcDataInfoAbnormal x,	fcDataInfoAbnormal y)
			{
				// Orders abnormals by ascending _key. List.Sort is not stable, so abnormals with
				// equal keys may be reordered.
				if (x._key < y._key)
				{
					return -1;
				}

				if (x._key > y._key)
				{
					return 1;
				}
				
				return 0;
			}
		);
		
		// Only top-level abnormals are checked here. Summons and Hide nested as sub-abnormals are
		// not seen by this loop.
		foreach(fcDataInfoAbnormal abnormal in _abnormal_list)
		{
			// 소환이 있는 경우
			if (abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Summon)
			{
				fcDataInfoCharacter character_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>((int)abnormal._value, fcE_DATAINFO_TYPE.Character);
				
				if (character_info == null)
				{
					continue;
				}
				
				// Only summoned characters flagged as skill monsters contribute their
				// apply-condition abnormals.
				if (character_info.p_is_skill_monster == false)
				{
					continue;
				}
				
				List<fcDataInfoSkill> skill_info_list = _is_pvp ? character_info._base_pvp_skill_list : character_info._base_skill_list;
				foreach(fcDataInfoSkill skill_info in skill_info_list)
				{
					// Summoned skills add their qualifying abnormals to this skill's own
					// apply-condition list, which p_apply_condition_skill then reflects.
					skill_info.AddSubApplyConditionAbnormalList(ref this._sub_apply_condition_abnormal_list);

					//범위와 단일이면 범위 보기
					if(this.IsAttribute(fcE_SKILL_ATTRIBUTE.SingSkill) &&
						skill_info._damage_range > 0.0f)
					{
						// A single-target skill whose summon deals area damage also gets
						// RangeSkill. The tooltip checks RangeSkill first, so it then shows as a
						// range skill. The SingSkill test relies on DoAfterLoad having already set
						// that bit.
						SetAttribute(fcE_SKILL_ATTRIBUTE.RangeSkill);
					}
				}
				
			}
			else if (abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Hide)
			{
				_is_hide_skill = true;
			}
		}
		
		//일반데미지 관련 처리영역 (다른타입과 다른점은 이펙트와 데미지의존재여부)
		if(this._character_type <= fcE_CHARACTER_TYPE.PlayerHero)
		{
			// Compares by enum order, so only character types declared at or before PlayerHero get
			// status bits from their abnormals.
			this.SetAttributeSkill(this);
		}
		
		// Sorts missions by difficulty, then stage level, then mission index, all ascending.
		_drop_mission_list.Sort(delegate(fcDataInfoMission x, fcDataInfoMission y)
			{
				int tmep = x._difficulty_type.CompareTo(y._difficulty_type);
				if (tmep == 0)
				{
					tmep = x._stage_level.CompareTo(y._stage_level);
					if (tmep == 0)
					{
						return x._mission_index.CompareTo(y._mission_index);
					}
					return tmep;
				}
				return tmep;
			}
		);

		return true;
	}

	//--------------------------------------------------------------------------------------------------------------
	/// <summary>
	/// // 게임용 텍스트 정보를 얻는다. ( 스킬 )
	/// </summary>
	/// <param name="hero_level">  </param>
	/// <param name="skill"> 몬스터 스킬 정보 or 히어로 스킬 정보 </param>
	/// <param name="title_text"> 타이틀 텍스트 출력 </param>
	public string ToGameText_Skill(int hero_level, fcSkill skill, out string title_text, bool remove_title = false)
	{
		// Without an fcSkill instance the text is built for level 1, grade 1 and no reinforcement.
		int skill_level = 1;
		int skill_grade = 1;
		int reinforce_level = 0;
		if (skill != null)
		{
			skill_level = skill.p_skill_level;
			skill_grade = skill.p_skill_grade;
			reinforce_level = skill.p_reinforce_level;
		}
		
		return this.ToGameText_Skill(hero_level, skill_level, skill_grade, reinforce_level, out title_text, remove_title);
	}

	//--------------------------------------------------------------------------------------------------------------
	public string GetEmoticonName()
	{
		// Appends one colored emoticon per status bit, always in the order Poison, Bleeding, Burn,
		// Curse. Each one is wrapped in a color tag closed by "[-]".
		System.Text.StringBuilder name = new System.Text.StringBuilder();
		name.Append(_name);

		if (IsAttribute(fcE_SKILL_ATTRIBUTE.Poison))
		{
			name.Append("[9ecf47]" + fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Poison) + "[-]");
		}

		if (IsAttribute(fcE_SKILL_ATTRIBUTE.Bleeding))
		{
			name.Append("[ff5d5d]" + fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Blood) + "[-]");
		}

		if (IsAttribute(fcE_SKILL_ATTRIBUTE.Burn))
		{
			name.Append("[Ffa53c]" + fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Burn) + "[-]");
		}

		if (IsAttribute(fcE_SKILL_ATTRIBUTE.Curse))
		{
			name.Append("[c470ff]" + fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Curse) + "[-]");
		}

		return name.ToString();
	}

	//--------------------------------------------------------------------------------------------------------------
	/// <summary>
	/// // 게임용 텍스트 정보를 얻는다. ( 스킬 )
	/// </summary>
	/// <param name="hero_level">  </param>
	/// <param name="skill_level"> 스킬레벨 </param>
	/// <param name="skill_grade"> 언락 단계 </param>
	/// <param name="reinforce_level"> 강화</param>
	/// <param name="title_text"> 타이틀 텍스트 출력 </param>
	public string ToGameText_Skill(int hero_level, int skill_level, int skill_grade, int reinforce_level, out string title_text, bool remove_title = false)
	{
		// Builds the tooltip body from several sections: type line, mana/cooldown line, CC line,
		// reinforcement line and the type description. Placeholders in the description are then
		// filled, and the abnormal list is expanded last.
		System.Text.StringBuilder strbuff = new System.Text.StringBuilder();

		// With remove_title, the title and the type and mana lines are all left out, and
		// title_text is set to empty.
		if (remove_title == false)
		{
			// Title 정보 이름정보
			//[FFffff][FF]Lv.10 범위 스킬[-]
			title_text =  "Lv." + skill_level.ToString() + " " + GetEmoticonName();
			
			// {Value} is filled from a text key built from the stone type's enum name. Renaming an
			// enum member therefore needs a matching text-table key.
			string skillstone_type = fcSingleton<fcGameText>.Instance.GetText( "GT_Skill_Tool_Tip_Type", true );
			skillstone_type = skillstone_type.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_SKILLSTONE_TYPE_" + _item_skillstone_type.ToString(), true ) );
			
			//타입이 액티브이거나 초월 인경우
			if( _item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Active ||
				_item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Ultimate )
			{
				// Active and Ultimate stones also state target or non-target and range or single.
				// RangeSkill wins when both range bits are set.
				string use_target_and_range = fcSingleton<fcGameText>.Instance.GetText( "GT_Skill_Tool_Tip_Use_Target_Use_Range", true );

				if( IsAttribute( fcE_SKILL_ATTRIBUTE.TargetSkill) )
				{
					use_target_and_range = use_target_and_range.Replace("{UseTarget}", fcSingleton<fcGameText>.Instance.GetText( "GT_Target", true));
				}
				else
				{
					use_target_and_range = use_target_and_range.Replace("{UseTarget}", fcSingleton<fcGameText>.Instance.GetText( "GT_NonTarget", true));
				}
				
				if( IsAttribute( fcE_SKILL_ATTRIBUTE.RangeSkill) )
				{
					use_target_and_range = use_target_and_range.Replace("{UseRange}", fcSingleton<fcGameText>.Instance.GetText( "GT_Range", true));
				}
				else
				{
					use_target_and_range = use_target_and_range.Replace("{UseRange}", fcSingleton<fcGameText>.Instance.GetText( "GT_Single", true));
				}
				
				skillstone_type += " " + use_target_and_range;
			}
			
			strbuff.Append( skillstone_type + "\n" );

			// 패시브 스킬이 아닐경우에만 보여준다.
			if( _skill_type != fcE_SKILL_TYPE.Passive )
			{

				string mana_type = fcSingleton<fcGameText>.Instance.GetText( "GT_Mana_Name_" + _character_type.ToString(), true );

				// The sign of _use_mana picks the text: zero gives the no-cost text, negative the
				// cost text and positive the gain text.
				if( _use_mana == 0 )
				{
					string mana_info = fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_HERO_MANA_COST_NONE", true );
					mana_info = mana_info.Replace( "{Type}", mana_type );

					fcGameText.Replace( "GT_Use_Mana", "{name}", mana_info );
				}
				else if( _use_mana < 0 )
				{
					string mana_info = fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_HERO_MANA_COST_SUB", true );
					mana_info = mana_info.Replace( "{Type}", mana_type );
					// Shown as a positive number. For example, _use_mana -20 fills {Value} with
					// "20".
					mana_info = mana_info.Replace( "{Value}", (-_use_mana).ToString() );
					fcGameText.Replace( "GT_Use_Mana", "{name}", mana_info );
				}
				else
				{
					string mana_info = fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_HERO_MANA_COST_ADD", true );
					mana_info = mana_info.Replace( "{Type}", mana_type );
					mana_info = mana_info.Replace( "{Value}", _use_mana.ToString() );
					fcGameText.Replace( "GT_Use_Mana", "{name}", mana_info );
				}

				// The mana line is built in fcGameText's shared temporary text through its static
				// Replace calls and read back through p_temp_text. These calls must stay in this
				// order.
				fcGameText.Replace( "{cooltime}", _cooltime.ToString() );

				strbuff.Append( fcGameText.p_temp_text + "\n" );
			}
		}
		else
		{
			title_text =  "";
		}

		if( _is_cc_ignore )
		{
			strbuff.Append( fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_CC_IGNORE", true) );
			strbuff.Append("\n");
		}

		if (reinforce_level > 0)
		{
			// The reinforcement line appears only when the lookup returns a positive bonus. Its
			// text key depends on whether the stone is Active, Passive or Ultimate.
			int reinforce_skill_power = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceAddValue(reinforce_level, _item_skillstone_type);
			if (reinforce_skill_power > 0)
			{
				string reinforce_info = string.Empty;
				if (_item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Active)
				{
					reinforce_info = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Increase_Attack", true);
				}
				else if (_item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Passive)
				{
					reinforce_info = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Increase_Defense", true);
				}
				else if (_item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Ultimate)
				{
					reinforce_info = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Reinforce_Increase_Hp", true);
				}

				reinforce_info = reinforce_info.Replace("{Value}", reinforce_skill_power.ToString());

				strbuff.Append(reinforce_info);
				strbuff.Append("\n");
			}
		}
		
		
		// 데이터에 스킬별 텍스트 입력
		string skill_type_description = string.Empty;
		// A text entry keyed by this skill's own _key overrides every type-based description.
		// Otherwise the first matching case below wins.
		if( fcSingleton<fcGameText>.Instance.IsHasText("GT_SKILL_TYPE_" + _key.ToString()) == true )
		{
			skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_" + _key.ToString(),true );
		}
		else if( _skill_type == fcE_SKILL_TYPE.Aura && 
				 _damage_range == 0.0f && 
				 _damage_value == 0 && 
				 _distance <= 0.0f )
		{
			// Order matters here. An Aura with no range, no damage and distance at most 0 gets
			// this text even when _param1 is positive.
			skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_AURA_NODAMAGE",true );	
		}
		else if(_skill_type == fcE_SKILL_TYPE.Aura &&
				_param1 > 0.0f)
		{
			skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_Aura_Param1",true );	
			skill_type_description = skill_type_description.Replace("{Param1}", _param1.ToString("F1"));
		}
		else if( _skill_type == fcE_SKILL_TYPE.Aura && 
				 _damage_value == 0 &&
				 _damage_range > 0.0f)
		{
			skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_AURA_NODAMAGE_Range",true );	
		}
		else if( _skill_type == fcE_SKILL_TYPE.Target && _damage_value == 0 )
		{
			// A Target skill with zero damage gets the no-damage text even when it has a damage
			// range, because this case comes before Target_DamageRange.
			skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_TAGET_NODAMAGE",true );	
		}
		//웨이포인트는 타입별로 처리
		else if( _skill_type == fcE_SKILL_TYPE.Position && _damage_value == 0 )
		{
			skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_Position_NODAMAGE",true );	
		}
		//타겟이며 범위 데미지가 들어가는 스킬 typeName =  Position{Value}
		else if( _skill_type == fcE_SKILL_TYPE.Target && _damage_range > 0.0f)
		{
			skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_Target_DamageRange",true );
		}
		//레인지 무빙 텔레포트
		else if( _skill_type == fcE_SKILL_TYPE.RangeMoving)
		{
			//탄으로 사용시 
			if(p_is_teleport)
			{
				// The teleport check comes before the bullet check. A teleport requires no bullet,
				// so the two cases do not overlap.
				skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_RangeMoving_Teleport",true );
			}
			else if(this._is_use_bullet)
			{
				skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_RangeMoving_LongAttack",true );
			}
			else
			{
				skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_RangeMoving",true );
			}
		}
		//이동 스킬
		else if( _skill_type == fcE_SKILL_TYPE.ForceMove)
		{
			// Each _param1 value from 1 to 4 picks its own text key. Any other value leaves the
			// description empty.
			if(_param1 == 1.0f)
			{
				skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_ForceMove_Pull_Single",true );
			}
			else if(_param1 == 2.0f)
			{ 
				skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_ForceMove_Pull_Range",true );
			}
			else if(_param1 == 3.0f)
			{
				skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_ForceMove_Push_Single",true );
			}
			else if(_param1 == 4.0f)
			{ 
				skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_ForceMove_Push_Range",true );
			}
		}
		else
		{
			// Default: a text key built from the skill type's enum name.
			skill_type_description = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_" + _skill_type.ToString(),true);
		}

		//상태이상에 대한처리도 적용
		string str_without_abnormal = skill_type_description.Replace("{AbnormalList}", string.Empty);
		// The bullet emoticon is added only when the description has content beyond the
		// {AbnormalList} placeholder.
		if(str_without_abnormal.Length > 0)
		{
			strbuff.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge));
		}
		
		strbuff.Append(skill_type_description);

		//강제 이동
		if(_force_move_target > 0.0f)
		{
			// Every placeholder in the buffer is handled here, including any that came from the
			// mana or reinforcement lines.
			strbuff.Replace("{ForceMoveTarget}", fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_FORCE_MOVE_TARGET", true));
		}
		else
		{
			strbuff.Replace("{ForceMoveTarget}", string.Empty);
		}

		// 설명 정보
		string attack_range_text = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_ATTACK_RANGE",true);
		string attack_damage_text = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_ATTACK_DAMAGE",true);
		string attack_distance_text = fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_ATTACK_DISTANCE",true);
		
		//범위를 가진 스킬타입
		if( _damage_range > 0.0f )
		{
			// Each info text is emptied when its value is not positive, so its placeholder is
			// removed instead of showing a zero.
			attack_range_text = attack_range_text.Replace( "{Range}", _damage_range.ToString() );
		}
		else
		{
			attack_range_text = string.Empty;
		}
		//데미지를 가진 스킬타입
		if(skill_grade == 0)
		{
			// Grade 0 is treated as grade 1. The changed value is also used for the abnormal grade
			// checks further down.
			skill_grade = 1;
		}
		
		// For example, damage 100 with level growth 10 at level 3 gives 120. The growth part is
		// colored only when growth per level is positive.
		int damage = GetDamageValue(skill_level, skill_grade);
		if( damage > 0 )
		{
			if (_damage_value_level > 0)
			{
				attack_damage_text = attack_damage_text.Replace("{DamageValue}", "[00ff00]" + damage.ToString() + "[-]");
			}
			else
			{
				attack_damage_text = attack_damage_text.Replace("{DamageValue}", damage.ToString());
			}

			// The rate is shown only inside the damage text. A skill with no positive damage shows
			// no rate either.
			int damge_rate = GetDamageRate(skill_grade);
			if (_damage_rate_grade > 0)
			{
				attack_damage_text = attack_damage_text.Replace("{DamageRateValue}", "[00ff00]" + damge_rate.ToString() + "[-]");
			}
			else
			{
				attack_damage_text = attack_damage_text.Replace("{DamageRateValue}", damge_rate.ToString());
			}
		}
		else
		{
			attack_damage_text = string.Empty;
		}
		//거리를 가진 스킬타입
		if( _distance > 0.0f )
		{
			attack_distance_text = attack_distance_text.Replace( "{Distance}", _distance.ToString() );
		}
		else
		{
			attack_distance_text = string.Empty;
		}

		//범위 스킬타입일경우 처리
		strbuff.Replace("{AttackRange}", attack_range_text);
		//데미지 스킬타입일경우 처리
		strbuff.Replace("{AttackDamage}", attack_damage_text);
		//거리를 가진 스킬타입
		strbuff.Replace("{AttackDistance}", attack_distance_text);

		//레인지무빙스킬 텔레포트일경우에만표시
		if( (_skill_type == fcE_SKILL_TYPE.RangeMoving && _is_move_my_self == true) ||
			(_skill_type == fcE_SKILL_TYPE.MovingShoot ) )
		{
			//워프거리
			strbuff.Replace("{WarpDistance}", _param1.ToString());
		}
		// A non-empty body always ends with a newline so the abnormal text and the caller's next
		// section start on their own line.
		if( strbuff.Length > 0 )
		{
			strbuff.Append( "\n" );
		}
		string tmp = strbuff.ToString();
		//버프디버프 표시
		if(tmp.Contains("{AbnormalList}"))
		{
			// Only abnormals enabled at the current grade are listed. Summons add the text from
			// ToGameText_Summon only when it returns true, and without an extra newline here.
			System.Text.StringBuilder strbuff_buff = new System.Text.StringBuilder();
			foreach(fcDataInfoAbnormal abnormal in _abnormal_list)
			{
				if(abnormal.IsEnableGrade(skill_grade))
				{
					if (abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Summon)
					{
						string text = string.Empty;
						if(abnormal.ToGameText_Summon(skill_level, skill_grade, this._is_pvp, true, ref text))
						{
							strbuff_buff.Append(text);
						}
					}
					else
					{
						strbuff_buff.Append(abnormal.ToGameText_Abnormal(hero_level, skill_level, skill_grade, true) + "\n");
					}
				}
			}

			strbuff.Replace("{AbnormalList}", strbuff_buff.ToString());
		}

		return strbuff.ToString();
	}

	//--------------------------------------------------------------------------------------------------------------
	/// <summary>
	/// // 게임용 텍스트 정보를 얻는다. ( 소환 스킬 보여주기용 )
	/// </summary>
	/// <param name="hero_level">  </param>
	/// <param name="skill_level"> 스킬레벨 </param>
	/// <param name="skill_grade"> 언락 단계 </param>
	/// <param name="summon_time"> 소환 시간 </param>
	public string ToGameText_SkillMonster(int hero_level, int skill_level, int skill_grade, float summon_time)
	{
		// Monster-skill text exists only as a per-key entry. Without one the method returns empty
		// and no abnormals are listed.
		System.Text.StringBuilder strbuff = new System.Text.StringBuilder();

		if( fcSingleton<fcGameText>.Instance.IsHasText("GT_SKILL_TYPE_" + _key.ToString()) == true )
		{
			strbuff.Append(fcSingleton<fcGameText>.Instance.GetText("GT_SKILL_TYPE_" + _key.ToString(), true));

			// 설명 정보
			if( strbuff.Length > 0 )
			{
				// Formatted with one decimal. For example, 12.34 seconds is shown as "12.3".
				strbuff.Replace("{SummonTime}", summon_time.ToString("F1"));
			}
		}
		else
		{
			return string.Empty;
		}

		//버프디버프 표시
		if(strbuff.ToString().Contains("{AbnormalList}"))
		{
			System.Text.StringBuilder strbuff_buff = new System.Text.StringBuilder();
			foreach(fcDataInfoAbnormal abnormal in _abnormal_list)
			{
				if(abnormal.IsEnableGrade(skill_grade))
				{
					// Each enabled abnormal becomes one arrow-prefixed line, built with the final
					// argument false, unlike the main tooltip's true.
					strbuff_buff.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Next_Arrow) + " " + abnormal.ToGameText_Abnormal(hero_level, skill_level, skill_grade, false) + "\n");
				}
			}

			if(strbuff_buff.Length > 0)
			{
				// The whole list is wrapped in one color tag. It is replaced only when at least
				// one line was produced.
				strbuff.Replace("{AbnormalList}", "[888888]" + strbuff_buff.ToString() + "[-]");
			}
		}

		return strbuff.ToString();
	}

	//--------------------------------------------------------------------------------------------------------------
	public int GetDamageRate(int skill_grade)
	{
		// Rate grows per grade up to grade 6. For example, rate 150 with growth 5 at grade 9 is
		// capped to 6 and gives 150 + 5×5 = 175. Grade 1 gives 150.
		int value_grade = _damage_rate_grade;
		int skill_grade_temp = skill_grade;
		if (skill_grade_temp > 6)
		{
			skill_grade_temp = 6;
		}
		
		int damage_value = _damage_rate + (skill_grade_temp - 1) * value_grade;
		return damage_value;
	}

	//--------------------------------------------------------------------------------------------------------------
	public int GetDamageValue(int skill_level, int skill_grade)
	{
		int skill_grade_temp = skill_grade;
		
		int damage_value = _damage_value;
		if (skill_grade_temp > 6)
		{
			// Only grades above 6 add bonus damage. For example, grade 8 with a bonus of 20 adds
			// 2×20 = 40.
			damage_value += (skill_grade_temp - 6) * _trancendence_damage_value;
		}
		
		// Level growth applies from level 2 on. With damage 100, level growth 10, level 5 and
		// grade 8 (bonus 20), the result is 100 + 40 + 40 = 180.
		damage_value += (skill_level - 1) * _damage_value_level;
		return damage_value;
	}

	//--------------------------------------------------------------------------------------------------------------
	public void AddDropMission(fcDataInfoMission data_mission)
	{
		// Missions in zones whose game content is switched off are dropped before any duplicate
		// check.
		if (data_mission._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone)
		{
			if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.NonePVPZone) == false)
			{
				return;
			}
		}
		
		if (data_mission._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
		{
			if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.GuildDungeon) == false)
			{
				return;
			}
		}
		
		//카운트 그룹이 있는 경우 이미 있는지 찾는다. 횟수 기반 미션이므로
		if (data_mission._clear_count_group_key > 0)
		{
			// Missions sharing a clear-count group are listed once. The first one added for a
			// group blocks the others, and a mission already in the list is not added again.
			if (_drop_mission_list.Find(item => item._clear_count_group_key == data_mission._clear_count_group_key) != null)
			{
				return;
			}
		}
		
		//이미 등록된 미션인지 한번 더 찾아서 있으면 등록안함.
		if (_drop_mission_list.Find(item => item == data_mission) == null)
		{
			//drop에 추가
			_drop_mission_list.Add(data_mission);
		}
	}
}
