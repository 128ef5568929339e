/*
 * Holds one character's runtime state for a single skill: level, grade, reinforce level, cooldown,
 * the abnormal list in effect and any looping effect object. Each frame, Update charges the
 * cooldown up to a cap reduced by the attacker's cooldown-reduction stat, runs the UpdateSkill
 * hook, and destroys a looping effect once its configured lifetime passes. RunStartSkill calls the
 * StartSkill hook and spawns the effect. EnableSkill and IsUseSkillTime allow use only once the
 * cooldown is full. AddAbnormalList must run after the grade is set, because it filters by grade,
 * and ApplyPassiveSkill reads the list it fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcSkill {

	protected fcDataInfoSkill	_data_skill;

	protected fcCharacter _attacker;

	protected List<fcDataInfoAbnormal> _abnormal_list = new List<fcDataInfoAbnormal> ();

	protected int				_skill_level = 1;

	protected int				_reinforce_level;

	/// <summary>
	/// Counts up from 0 after the skill is used. The skill is ready when this value reaches
	/// p_max_cooltime.
	/// </summary>
	protected float				_current_cooltime;
	/// <summary>
	/// The base cooldown from data. The stat reduction is never stored here; it is applied each
	/// time p_max_cooltime is read.
	/// </summary>
	private float				_max_cooltime;

	protected float				_pull_push_speed = 10f;

	// 스킬 스톤 관련
	protected int				_skill_grade;
	protected int				_skill_point;

	public int					skill_position;		// 스킬 위치.

	// 이펙트 처리.
	private fcEffectObject		_skill_effect;
	private float				_skill_effect_time;

	private fcBullet			_bullet;

	public int p_reinforce_level {
		get{ return _reinforce_level;}
		set{ _reinforce_level = value;}
	}

	public fcCharacter p_attacker {
		get{ return _attacker;}
	}

	public int p_skill_level {
		get{ return _skill_level;}
		set{ _skill_level = value;}
	}

	public int	p_skill_grade {
		get{ return _skill_grade;}
		set{ _skill_grade = value;}
	}

	public int	p_skill_point {
		get{ return _skill_point;}
		set{ _skill_point = value;}
	}

	public fcDataInfoSkill p_data_skill {
		get{ return _data_skill;}
	}

	public float p_current_cooltime {
		get{ return _current_cooltime;}
		set{ _current_cooltime = value;}
	}

	public float p_max_cooltime {
		// Percentage reduction, e.g. a base of 10 with a stat of 20 gives 10 - 10*20*0.01 = 8
		// seconds. It is recomputed on every read, so stat changes take effect at once; it needs a
		// non-null attacker.
		get{ return (_max_cooltime - _max_cooltime*_attacker.GetStatApplyMinMaxValue(fcE_CHARACTER_STAT_TYPE.DecSkillCooltime)*0.01f);}
	}

	public fcE_SKILL_TYPE p_skill_type {
		get{ return _data_skill._skill_type;}
	}

	public bool	p_is_ready_skill {
		get{ return _data_skill._is_ready_skill;}
	}

	// 상대를 체크할지.
	public bool p_is_not_check_target{
		// Aura skills, and ForceMove skills whose _param1 equals 4, report that no opponent check
		// is needed.
		get{ return ((p_skill_type == fcE_SKILL_TYPE.Aura) || (p_skill_type == fcE_SKILL_TYPE.ForceMove && _data_skill._param1 == 4f));}
	}

	public List<fcDataInfoAbnormal>	p_abnormal_list{
		get{ return _abnormal_list;}
	}

	public fcBullet p_bullet {
		get{ return _bullet;}
		set{ _bullet = value;}
	}

	public fcSkill(fcDataInfoSkill data_skill, int skill_level, fcCharacter character) {
		_data_skill = data_skill;
		_attacker = character;
		_skill_level = skill_level;

		_max_cooltime = p_data_skill._cooltime;
		// Starts fully charged, so a new skill is usable at once. Update clamps it down to the
		// reduced cap on the first frame.
		_current_cooltime = _max_cooltime;
	}

	public virtual void Update() {
		_current_cooltime += Time.deltaTime;

		float cooltime = p_max_cooltime;

		// The clamp keeps the value exactly at the cap. Without it the value would overshoot, and
		// IsUseSkillTime's near-equality test would never pass.
		if (_current_cooltime > cooltime) {
			_current_cooltime = cooltime;
		}

		UpdateSkill ();

		// Only looping effects are kept by RunStartSkill, so only they are timed here. Each one is
		// destroyed after _skill_effect_time seconds and the timer is reset for the next use.
		if (_skill_effect != null) {
			_skill_effect_time += Time.deltaTime;
			if (_skill_effect_time > _data_skill._skill_effect_time) {
				GameObject.Destroy (_skill_effect.gameObject);
				_skill_effect = null;
				_skill_effect_time = 0f;
			}
		}
	}

	public virtual void ResetCooltime(bool skill_use = false) {
		if (skill_use) {
			// true starts a fresh cooldown from zero; false leaves the skill ready to use.
			_current_cooltime = 0f;
		} else {
			_current_cooltime = p_max_cooltime;
		}
	}

	// 스킬을 사용할 수 있는 시간인지 여부 - 쿨타임.
	public bool IsUseSkillTime() {
		// Ready when the charge is within 0.01 of the cap. If the cap grows because the reduction
		// stat drops, the skill stays unready until the charge catches up.
		return (Mathf.Abs (p_max_cooltime - _current_cooltime) <= 0.01f);
	}

	// 텔래포트를 하는지 여부.
	public virtual bool IsTeleport() {
		return _data_skill.p_is_teleport;
	}

	// 자신을 이동시키는지 여부.
	public virtual bool IsMoveMySelf() {
		return _data_skill._is_move_my_self;
	}

	public virtual bool IsLoopSkill() {
		return _data_skill._is_loop_skill;
	}

	public virtual bool IsUseTarget() {
		return _data_skill._is_use_target;
	}

	public virtual bool IsChangeTargetDir() {
		return _data_skill._is_change_target_dir;
	}

	public virtual bool IsUseBullet() {
		return _data_skill._is_use_bullet;
	}

	public virtual bool IsLongAttack() {
		return _data_skill._is_long_attack;
	}

	// 실제로 발동하면서 처리할 것.
	protected virtual void StartSkill() {
		
	}

	protected virtual void UpdateSkill() {
	}

	public virtual void Reset () {
		
	}

	// 내가 가져야할 디버프 구분 : 현재 그레이드에서 사용 가능한 것만 추가.
	public void AddAbnormalList() {
		// Clearing first keeps repeated calls, such as after a grade change, from duplicating
		// entries. It also drops anything added earlier through AddAbnormal.
		_abnormal_list.Clear ();

		foreach (fcDataInfoAbnormal item in _data_skill._abnormal_list) {
			if (item.IsEnableGrade (_skill_grade)) {	
				_abnormal_list.Add (item);
			}
		}
	}

	// 패시브 스킬을 적용.
	public void ApplyPassiveSkill() {
		// Only passive skills push their abnormals onto the attacker, each scaled by this skill's
		// level and grade.
		if (_data_skill._skill_type != fcE_SKILL_TYPE.Passive) {
			return;
		}

		foreach (fcDataInfoAbnormal item in _abnormal_list) {
			_attacker.ApplySkillPassiveAbnormal(item, _skill_level, _skill_grade);
		}
	}

	// 별도로 그뒤에 디버프 추가하기.
	public void AddAbnormal(fcDataInfoAbnormal data_abnormal) {
		// Uses the same grade filter as AddAbnormalList but does not check for duplicates.
		if (!data_abnormal.IsEnableGrade(_skill_grade)) {
			return;
		}

		_abnormal_list.Add (data_abnormal);
	}

	// 내부에서 호출하는 함수 구분.
	public void RunStartSkill() {
		StartSkill ();

		// The effect is parented to the attacker so it follows them. Effects that are not looping
		// are released right away and are not timed by Update.
		if (_data_skill._skill_effect.Length > 0) {
			_skill_effect = fcSingleton<fcEffectManager>.Instance.CreateEffect (_data_skill._skill_effect, p_attacker.p_Position, Quaternion.identity, 1f, true);
			if (_attacker != null) {
				_skill_effect.gameObject.transform.parent = (_attacker.m_GameObject.transform);
			}

			if (!_skill_effect.p_is_loop_effect) {
				_skill_effect = null;
			}
		}
	}
	// 스킬 안걸리는 녀석은 그냥 발동시에 무조건 체크하기.
	public bool EnableSkill() {
		// 살아 있어야 하고, 시간이 충족되야 한다.
		if (((_attacker.IsOrderEnable (true)) && (IsUseSkillTime ()))) {
			return true;
		}

		return false;
	}
	// 타겟을 기준으로 요구가 충족될때. 
	public bool IsUsefulSkillToTarget() {
		// Returns true for the first grade-enabled entry where the living target has _apply_type,
		// or the living attacker has _my_apply_type. A type of None skips that side; an empty list
		// gives false.
		for (int i = 0; i < _data_skill._sub_apply_condition_abnormal_list.Count; i++) {
			fcDataInfoAbnormal abnormal_info = _data_skill._sub_apply_condition_abnormal_list [i];

			if (abnormal_info.IsEnableGrade (p_skill_grade)) {
				// 타겟을 기준으로 체크.
				if (abnormal_info._apply_type != fcE_ABNORMAL_TYPE.None) {
					if ((_attacker.p_Target != null) 
						&& (_attacker.p_Target.p_live) 
						&& _attacker.p_Target.IsAbnormalState (abnormal_info._apply_type) ){												
						return true;
					}
				}
				if (abnormal_info._my_apply_type != fcE_ABNORMAL_TYPE.None) {
					if (_attacker.p_live
						&& _attacker.IsAbnormalState (abnormal_info._my_apply_type) ){
						return true;
					}
				}
			}
		}

		return false;
	}

	// 스킬 발동 완료시 처리.
	public void CompleteConditionSkill() {
		// Only the player hero notifies the battle UI, and only while that UI exists.
		if (_attacker == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero) {
			if (IsUsefulSkillToTarget ()) {
				if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null) {
					fcSingleton<fcUIManager>.Instance.p_battle_ui.ConditionSkillComplete (this);
				}
			}
		}
	}

	public void ApplyReinforceLevelStat() {
		// The stone type picks the stat that gets the reinforce bonus: Active adds Attack, Passive
		// adds Defense, Ultimate adds HP. Values of zero or less, and any other type, add nothing.
		int stat_value = fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceAddValue( _reinforce_level, p_data_skill._item_skillstone_type );

		if( (p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Active) && (stat_value > 0) ) {
			_attacker.p_stat_add.AddStat( fcE_CHARACTER_STAT_TYPE.Attack, stat_value, true );
		} else if( (p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Passive) && (stat_value > 0) ) {
			_attacker.p_stat_add.AddStat( fcE_CHARACTER_STAT_TYPE.Defense, stat_value, true );
		} else if( (p_data_skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Ultimate) && (stat_value > 0) ) {
			_attacker.p_stat_add.AddStat( fcE_CHARACTER_STAT_TYPE.HP, stat_value, true );
		}
	}

	public int	GetSkillBattlePoint()
	{
		// Grade points plus level times the per-level factor, truncated to an int, plus reinforce
		// points when the reinforce level is above 0. For example, level 5 with a factor of 2.5
		// adds 12.
		int point = 0;

		point += fcSingleton<fcDataManager>.Instance._other_data.GetAngelstoneBattlePoint( _skill_grade );
		point += (int)(_skill_level * fcSingleton<fcDataManager>.Instance._other_data._battle_point_per_skill_level);
		if( _reinforce_level > 0 )
		{
			point += fcSingleton<fcDataManager>.Instance._other_data.GetSkillReinforceBattlePoint( _reinforce_level, p_data_skill._item_skillstone_type );
		}

		return point;
	}
}
