/*
 * Starts a skill in its wait form and holds its wait animation, or BattleIdle when none is set. It
 * optionally faces the target at start, and each frame only runs the shared skill-monster
 * movement.
 */
using UnityEngine;

public class fcAIStateSkillWait : fcAIState
{
	public fcAIStateSkillWait()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.SkillWait;
    }

    public override void Start()
    {
		_character.StartSkill(p_use_skill, true);

		//설정된 종료 에니매이션이 없으면 가본 IdleAnimation을 재생
		string anim_name = p_use_skill.p_data_skill._wait_ani_name;
		_character.Play((anim_name.Length > 0) ? anim_name : "BattleIdle", string.Empty, 1, 0.0f);

        if (_character.p_is_no_rotation == false 
			&& p_use_skill.IsChangeTargetDir())
            _character.SetTargetDir(p_use_skill.IsUseTarget(), true);
    }

    public override void Update()
    {
        _UpdateSkillMonsterMove();
    }
}
