/*
 * Carries out a skill attack. Start starts the skill, arms the attack timer from the skill data
 * and plays the skill animation. Update fires the skill when UpdateSetAttackTime reports the
 * timer: it applies a direct hit effect to the target or spawns a bullet toward p_target_position,
 * and it keeps facing updated unless rotation is disabled.
 */
using UnityEngine;

public class fcAIStateSkillAttack : fcAIState
{
	public fcAIStateSkillAttack()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.SkillAttack;
    }

    public override void Start()
    {
		SetAttackTime(p_use_skill.p_data_skill._set_attack_time);
		_character.StartSkill(p_use_skill);

		_PlaySkillAnimation();

        if (_character.p_is_no_rotation == false 
			&& p_use_skill.IsChangeTargetDir()
			&& p_use_skill.p_data_skill._ready_time == 0.0f)
        {
			_character.SetTargetDir(p_use_skill.IsUseTarget(), true);
        }
    }

    public override void Update()
    {
		_UpdateSkillMonsterMove();

		if(true == UpdateSetAttackTime())
		{
			p_use_skill.RunStartSkill();

			// A non-bullet skill hits only when it uses a target and a target is still set.
			if (p_use_skill.IsUseBullet() == false)
			{
				if (p_use_skill.IsUseTarget() && p_target != null)
				{
					fcSingleton<fcBattleManager>.Instance.AttackHitEffect(_character, p_target, _character.p_Position, false, p_use_skill);
				}
			}
			else
			{
				_character.CreateBullet(p_use_skill.p_data_skill._ani_name, p_use_skill, new Vector2(p_target_position.x, p_target_position.z));
			}
		}

        // Characters flagged with no rotation skip the per-frame facing update.
        if (_character.p_is_no_rotation == true)
            return;

        if (p_use_skill.IsChangeTargetDir()
            && p_use_skill.p_data_skill._ready_time == 0.0f)
        {
            _character.SetTargetDir(p_use_skill.IsUseTarget(), true);
        }
    }
}
