/*
 * Plays a basic attack and lands its hit at a timed point. When _param1 is zero, the animation and
 * hit delay come from character data, with _param2 choosing the first or a later swing. Any
 * nonzero _param1 only holds BattleIdle and turns toward the target, with no hit.
 */
using UnityEngine;

public class fcAIStateAttack : fcAIState
{
    string _ani_name = string.Empty;
    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.Attack;
    }

    public override void Start()
    {
        if( _param._param1 == 0.0f )
        {
            // Example: data speed 1.0 and play speed 2.0 give 0.5, so a set time of 0.4 becomes a
            // 0.8 second countdown.
            float play_attack_speed = _character.p_data_character._attack_speed / _character.p_play_attack_speed;

            if( _param._param2 == 0.0f )
            {
                SetAttackTime( _character.p_data_character._set_attack_time1 / play_attack_speed );
            }
            else
            {
                SetAttackTime( _character.p_data_character._set_attack_time2 / play_attack_speed );
            }

            // _param2 is truncated and offset by one, so 0 plays "Att1" and 1 plays "Att2"; any
            // nonzero _param2 uses set time 2 above.
            int attack_count    = (int)_param._param2 + 1;
            _ani_name = "Att" + attack_count;
            _character.Play( _ani_name, "BattleIdle", 1 );
        }
        else
        {
            _character.Play( "BattleIdle", string.Empty, 1, 0.2f );
        }
    }

    public override void Update()
    {
        _UpdateSkillMonsterMove();

        // The hit fires once per entry. Melee applies the hit effect when a target exists; ranged
        // spawns a bullet toward the x and z of the stored position.
        if( _param._param1 == 0 && UpdateSetAttackTime() == true )
        {
            if( _character.p_is_long_attack == false )
            {
                if( p_target != null )
                    fcSingleton<fcBattleManager>.Instance.AttackHitEffect( _character, p_target, _character.p_Position, false );
            }
            else
            {
                _character.CreateBullet( _ani_name, null, new Vector2( p_target_position.x, p_target_position.z ) );
            }
        }

        // Turning goes on every tick unless the character has rotation turned off, with different
        // SetTargetDir flags for attacking and idling.
        if( _character.p_is_no_rotation == false )
        {
            if( _param._param1 == 0 )
            {
                _character.SetTargetDir( true, true, false );
            }
            else
            {
                _character.SetTargetDir( true, false, false );
            }
        }
    }
}
