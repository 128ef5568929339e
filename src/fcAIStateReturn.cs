/*
 * Plays the ReTurn animation and counts _param1 down by frame time, clamping it at zero; the state
 * never marks itself done.
 */
using UnityEngine;

/// <summary>
///  복귀 Idle 상태
/// </summary>
public class fcAIStateReturn : fcAIState
{
	public fcAIStateReturn()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.Return;
    }

    public override void Start()
    {
		_character.Play("ReTurn");
    }

    public override void Update()
    {
		_param._param1 -= Time.deltaTime;
		if(_param._param1 <= 0)
		{
			_param._param1 = 0;
		}
    }
}
