/*
 * Runs toward the move target with a speed argument of 0. Once MoveToTarget reports arrival, it
 * marks the state done and returns to BattleIdle.
 */
using UnityEngine;

public class fcAIStateSearchMove : fcAIState
{
	public fcAIStateSearchMove()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.SearchMove;
    }

    public override void Start()
    {
		_character.Play("BattleRun");
		_character.SetTargetDir(false);
    }

    public override void Update()
    {
        if (_character.MoveToTarget(false, 0))
        {
            _is_done = true;
            _character.Play("BattleIdle");
        }
    }
}
