/*
 * Runs toward the target until it is within attack distance, then idles in place, and switches
 * back to running once the target is out of range again.
 */
using UnityEngine;

public class fcAIStateAttackMove : fcAIState
{
    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.AttackMove;
    }

    public override void Start()
    {
        _character.Play( "BattleRun", string.Empty, 1, 0.2f );
        _character.SetTargetDir( true, false, false );
    }

    public override void Update()
    {
        if( _character.EnableTargetDistance( p_target, Vector3.zero, _character.p_attack_distance ) == true )
        {
            _character.Play( "BattleIdle", string.Empty, 1, 0.2f );
        }
        else
        {
            // The run animation restarts only when BattleIdle is showing, so an ongoing run is not
            // replayed every frame.
            if( _character.m_AnimationController != null && 
                _character.m_AnimationController.p_CurrentAnimName == "BattleIdle" )
            {
                _character.Play( "BattleRun", string.Empty, 1, 0.2f );
            }

            _character.MoveToTarget( true, 0, false );
        }
    }
}
