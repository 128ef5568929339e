/*
 * Defines the parameter bundle passed into AI states and the base class that every state derives
 * from. The controller calls SetCharacter once, then SetParam, Start, repeated Update and End on
 * each state change. The base versions do nothing, and GetStateType returns Count until a subclass
 * overrides it. Subclasses use the timer helpers to fire one hit per entry, and the other helpers
 * for skill animation and summoner following.
 */
using UnityEngine;

/// <summary>
/// A struct, so GetParam hands out a copy; changing that copy does not change the state's
/// parameters.
/// </summary>
public struct fcAIStateParam
{
    public fcCharacter _target;
    public fcSkill _skill;
    public Vector3 _position;
    public float _param1;
    public float _param2;

    public fcAIStateParam( fcCharacter target, fcSkill skill, Vector3 position, float param1 = 0.0f, float param2 = 0.0f )
    {
        _target     = target;
        _skill      = skill;
        _position   = position;
        _param1     = param1;
        _param2     = param2;
    }

    public void Reset()
    {
        _target     = null;
        _skill      = null;
        _position   = Vector3.zero;
        _param1     = 0.0f;
        _param2     = 0.0f;
    }
}

public class fcAIState
{
    protected bool                  _is_done                = false;

    protected fcCharacter           _character              = null;

    protected float                 _set_attack_time        = 0.0f;
    protected bool                  _is_set_attack          = false;
    
    protected fcAIStateParam         _param                  = new fcAIStateParam();

    /// <summary>
    /// Arms a one-shot countdown that UpdateSetAttackTime runs down.
    /// </summary>
    protected void SetAttackTime( float set_attack_time )
    {
        _set_attack_time    = set_attack_time;
        _is_set_attack      = false;
    }

    /// <summary>
    /// Subtracts the frame time and returns true exactly once, when the countdown reaches zero or
    /// below; after that it returns false until SetAttackTime re-arms it. Example: 0.25 with 0.1
    /// per frame goes 0.15, 0.05, -0.05, so the third call returns true. If SetAttackTime was never
    /// called, the first call returns true.
    /// </summary>
    protected bool UpdateSetAttackTime()
    {
        if( _is_set_attack == false )
        {
            _set_attack_time -= Time.deltaTime;
            if( _set_attack_time <= 0.0f )
            {
                _is_set_attack = true;
                return true;
            }
        }

        return false;
    }

    public void SetCharacter( fcCharacter character )
    {
        _character = character;
    }

    public virtual fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.Count;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void End()
    {
    }

    public bool p_is_done       { get { return _is_done; } }

    /// <summary>
    /// Clearing the done flag lets a reused instance run again.
    /// </summary>
    public void SetParam( fcAIStateParam param )
    {
        _param      = param;
        _is_done    = false;
    }

    public fcAIStateParam GetParam()
    {
        return _param;
    }

    public fcCharacter p_target         { get { return _param._target; } }
    public fcSkill p_use_skill          { get { return _param._skill; } }
    public Vector3 p_target_position    { get { return _param._position; } }

    /// <summary>
    /// Needs a skill in the parameters. Non-loop skills fall back to BattleIdle afterward, loop
    /// skills get no follow-up animation, and both take their animation speed from the skill data.
    /// </summary>
    protected void _PlaySkillAnimation()
    {
        if( p_use_skill.IsLoopSkill() == false )
        {
            _character.Play( p_use_skill.p_data_skill._ani_name, "BattleIdle", 1 );
            _character.SetAnimationSpeed( p_use_skill.p_data_skill._ani_name, p_use_skill.p_data_skill._attack_speed );
        }
        else 
        {
            _character.Play( p_use_skill.p_data_skill._ani_name, string.Empty, 1 );
            _character.SetAnimationSpeed( p_use_skill.p_data_skill._ani_name, p_use_skill.p_data_skill._attack_speed );
        }
    }

    /// <summary>
    /// For a summoned skill monster with a positive move speed, this snaps it onto its summoner's x
    /// and z every tick; nothing happens once the summoner can't be found.
    /// </summary>
    protected virtual void _UpdateSkillMonsterMove()
    {
        if( _character.p_is_skill_monster == true &&
            _character.p_summoner_id > 0 &&
            _character.p_play_move_speed > 0.0f )
        {
            fcCharacter summoner = fcSingleton<fcBattleManager>.Instance.GetCharacter( _character.p_summoner_id );
            if( summoner != null )
            {
                _character.SetPosition( summoner.p_Position.x, summoner.p_Position.z, false );    
            }
        }
    }
}
