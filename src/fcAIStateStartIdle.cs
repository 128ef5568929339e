/*
 * Plays the StartIdle animation on entry and keeps a summoned skill monster on its summoner each
 * tick.
 */
using UnityEngine;

public class fcAIStateStartIdle : fcAIState
{
    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.StartIdle;
    }

    public override void Start()
    {
        _character.Play( "StartIdle", string.Empty, 1 );
    }

    public override void Update()
    {
        _UpdateSkillMonsterMove();
    }
}
