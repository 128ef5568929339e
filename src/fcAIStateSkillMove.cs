/*
 * Closes in on a skill's target until within the skill's range, then idles. It uses the target
 * character when the skill is target-based, and otherwise only the stored position.
 */
using UnityEngine;

public class fcAIStateSkillMove : fcAIState
{
	public fcAIStateSkillMove()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.SkillMove;
    }

    public override void Start()
    {
		_character.Play("BattleRun");
		_character.SetTargetDir(true); //스킬을 사용하기 싶으면 반드시 Target을 보도록 설정
	}

    public override void Update()
    {
		fcCharacter target = null;
		Vector3 target_position = p_target_position;
        if (p_use_skill == null)
            return;

		if (p_use_skill.IsUseTarget() == true)
			target = p_target;
		else
			target = null;

		// With no target character and a zero position vector there is nothing to approach, so the
		// frame is skipped. A real point at the world origin is skipped the same way.
		if (null == target && target_position.magnitude == 0.0f)
			return;

        // Range comes from the skill data's _distance.
        bool is_check = _character.EnableTargetDistance(target, target_position, p_use_skill.p_data_skill._distance);
        if (true == is_check)
        {
            _character.Play("BattleIdle");
        }
        else
        {
            if (_character.m_AnimationController != null)
            {
                // BattleRun is restarted only from BattleIdle, so the run clip is not replayed
                // every frame.
                if (_character.m_AnimationController.p_CurrentAnimName == "BattleIdle")
                {
                    _character.Play("BattleRun");
                }
            }
            _character.MoveToTarget(p_use_skill.IsUseTarget(), 0);
        }
    }
}
