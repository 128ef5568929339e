/*
 * Starts a skill, and once its attack time fires, releases any bullet and begins moving toward the
 * target at the _param1 speed. The state is marked done when MoveToTarget reports arrival.
 */
using UnityEngine;

public class fcAIStateSkillAttackMove : fcAIState
{
	float _move_speed = 0.0f;
	/// <summary>
	/// Stays false until the attack moment, so movement never begins before the skill triggers.
	/// </summary>
	bool _move_start = false;

	public fcAIStateSkillAttackMove()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.SkillAttackMove;
    }

    public override void Start()
    {
		if(p_use_skill != null)
		{
			_character.StartSkill(p_use_skill);

			SetAttackTime(p_use_skill.p_data_skill._set_attack_time);

			_move_start = false;
			_PlaySkillAnimation();

			if(p_use_skill.IsChangeTargetDir())
				_character.SetTargetDir(p_use_skill.IsUseTarget(), true);
		}

		_move_speed = _param._param1;

		// This call comes after the skill's own facing call, so it is the last SetTargetDir made
		// in Start.
		_character.SetTargetDir(false, true); //항상 먼저 쳐다보고 뛰도록
	}

    public override void Update()
    {
		if(true == UpdateSetAttackTime())
		{
			p_use_skill.RunStartSkill();

			if(p_use_skill.IsUseBullet() == true)
			{
				_character.CreateBullet(p_use_skill.p_data_skill._ani_name, p_use_skill, new Vector2(p_target_position.x, p_target_position.z));
			}
			_move_start = true;
		}

		if (true == _move_start)
		{
			bool b = _character.MoveToTarget(false, _move_speed);
			if (true == b)
			{
				_is_done = true;
			}
		}
    }
}
