/*
 * Plays the Spawn animation on entry and keeps a summoned skill monster on its summoner each tick.
 */
using UnityEngine;

public class fcAIStateSpawn : fcAIState
{
    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.Spawn;
    }

    public override void Start()
    {
        // The extra 0.2 Play argument is passed only when the character data does not mark it as
        // start-idle.
        if( _character.p_data_character._is_start_idle == true )
        {
            _character.Play( "Spawn", string.Empty, 1 );
        }
        else
        {
            _character.Play( "Spawn", string.Empty, 1, 0.2f );
        }
    }

    public override void Update()
    {
        _UpdateSkillMonsterMove();
    }
}
