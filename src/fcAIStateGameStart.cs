/*
 * Hides the character's GameObject while this state is active and shows it again in End, which
 * SetAIState calls when switching away.
 */
using UnityEngine;

public class fcAIStateGameStart : fcAIState
{
    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.GameStart;
    }

    public override void Start()
    {
        _character.Play( "BattleIdle", string.Empty, 1, 0.2f );

        if( _character.m_GameObject != null )
            _character.m_GameObject.SetActive( false );
    }

    public override void End()
    {
        if( _character.m_GameObject != null )
            _character.m_GameObject.SetActive( true );
    }
}
