/*
 * Keeps the character near its target. It idles within 1.5 times its radius and otherwise runs
 * toward the target at the speed in _param1, switching from BattleIdle back to BattleRun when it
 * starts moving again.
 */
using UnityEngine;

public class fcAIStateFollow : fcAIState
{
	public fcAIStateFollow()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.Follow;
    }

    public override void Start()
    {
        _character.Play("BattleRun");

		_character.SetTargetDir(true);
    }

    public override void Update()
    {
		bool b = _character.EnableTargetDistance(p_target, Vector3.zero, _character.p_fRadiusSize * 1.5f);
		if (true == b)
		{
			_character.Play("BattleIdle");
		}
		else
		{
			if(_character.m_AnimationController != null)
			{
				// The run is restarted only from idle, so a run clip that is already playing is
				// not replayed every frame.
				if(_character.m_AnimationController.p_CurrentAnimName == "BattleIdle")
				{
					_character.Play("BattleRun");
				}
			}

			_character.MoveToTarget(true, _param._param1);
		}
    }
}
