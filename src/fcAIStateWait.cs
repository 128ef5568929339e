/*
 * Idles in BattleIdle and, each frame, only runs the shared skill-monster movement update.
 */
using UnityEngine;

public class fcAIStateWait : fcAIState
{
	public fcAIStateWait()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.Wait;
    }

    public override void Start()
    {
		_character.Play("BattleIdle");
    }

    public override void Update()
    {
		_UpdateSkillMonsterMove();
    }
}
