/*
 * Pushes the character to a position at a set speed, optionally while a skill animation plays. The
 * state is marked done, with BattleIdle played, once ForceMoveToPosition reports arrival.
 */
using UnityEngine;

public class fcAIStateForceMove : fcAIState
{
	float _move_speed;

	public fcAIStateForceMove()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.ForceMove;
    }

    public override void Start()
    {
		if(p_use_skill == null)
		{
			_character.Play("BattleIdle");
			_character.SetTargetDir(false);
		}
		else
		{
            // A one-shot skill clip chains into BattleIdle; a looping skill clip plays with no
            // follow-up.
            if (p_use_skill.IsLoopSkill() == false)
            {
                _character.Play(p_use_skill.p_data_skill._ani_name, "BattleIdle", 1, 0.0f);
            }
            else
            {
                _character.Play(p_use_skill.p_data_skill._ani_name, string.Empty, 1, 0.0f);
            }

            if (p_use_skill.IsChangeTargetDir())
                _character.SetTargetDir(p_use_skill.IsUseTarget(), true);
		}

		// A _param1 of 0 selects the shared default force-move speed from the data manager; any
		// other value is used as the speed.
		_move_speed = (GetParam()._param1 == 0) ? fcSingleton<fcDataManager>.Instance._other_data._force_move_speed : GetParam()._param1;
    }

    public override void Update()
    {
        if (_character.ForceMoveToPosition(_move_speed, true))
        {
            _is_done = true;
            _character.Play("BattleIdle");
        }
    }
}
