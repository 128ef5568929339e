/*
 * Runs one character's AI as a state machine. The constructor builds one instance of each state
 * type in an array indexed by fcE_AI_STATE, gives every instance the same character, and enters
 * Wait. SetAIState ends the current state, switches to the stored instance for the requested type,
 * hands it the parameters and starts it; Update then ticks that state on each call until it
 * reports done. The p_ properties read the active state's parameters, and the Is...Enable checks
 * use the current state type and the character's abnormal states to decide whether new orders or a
 * return are accepted. State instances are reused rather than recreated, so any fields a subclass
 * keeps survive between entries.
 */
using UnityEngine;

public class fcAIController
{
    protected fcAIState         _current_state      = null;
    protected fcCharacter       _character          = null;
    /// <summary>
    /// One reusable state per fcE_AI_STATE value; Count sizes the array, so each value cast to int
    /// is its own slot.
    /// </summary>
    fcAIState [] _state = new fcAIState[(int)fcE_AI_STATE.Count];

    /// <summary>
    /// This constructor fills no slots and sets neither a character nor a current state; the p_
    /// properties then return their defaults.
    /// </summary>
    public fcAIController(){}
    public fcAIController( fcCharacter character )
    {
        _state[(int)fcE_AI_STATE.GameStart]		    = new fcAIStateGameStart();
        _state[(int)fcE_AI_STATE.Wait]			    = new fcAIStateWait();
        _state[(int)fcE_AI_STATE.Move] 			    = new fcAIStateMove();
        _state[(int)fcE_AI_STATE.ForceMove]         = new fcAIStateForceMove();
        _state[(int)fcE_AI_STATE.SearchMove] 	    = new fcAIStateSearchMove();
        _state[(int)fcE_AI_STATE.AttackMove]		= new fcAIStateAttackMove();
        _state[(int)fcE_AI_STATE.Attack]			= new fcAIStateAttack();		
        _state[(int)fcE_AI_STATE.Dead]			    = new fcAIStateDead();
        _state[(int)fcE_AI_STATE.SkillWait]         = new fcAIStateSkillWait();
        _state[(int)fcE_AI_STATE.SkillMove]		    = new fcAIStateSkillMove();
        _state[(int)fcE_AI_STATE.SkillAttack]	    = new fcAIStateSkillAttack();
        _state[(int)fcE_AI_STATE.SkillAttackMove]	= new fcAIStateSkillAttackMove();
        _state[(int)fcE_AI_STATE.Damage]			= new fcAIStateDamage();
        _state[(int)fcE_AI_STATE.Follow]			= new fcAIStateFollow();
        _state[(int)fcE_AI_STATE.Return]			= new fcAIStateReturn();
        _state[(int)fcE_AI_STATE.StartIdle]			= new fcAIStateStartIdle();
        _state[(int)fcE_AI_STATE.Spawn]			    = new fcAIStateSpawn();
        _state[(int)fcE_AI_STATE.Warp]              = new fcAIStateWarp();

        // The loop calls into every slot, so each value below Count must have been given an
        // instance above.
        for( int i=0;i<_state.Length;i++ )
        {
            _state[i].SetCharacter( character );
        }

        _character = character;

        // _current_state is still null here, so no End runs before Wait starts with empty
        // parameters.
        SetAIState( fcE_AI_STATE.Wait, new fcAIStateParam() );
    }
    
    public virtual fcCharacter p_target
    {
        // Each getter reads a copy of the active state's parameter struct and falls back to null,
        // zero or Vector3.zero when no state is active.
        get { return _current_state != null ? _current_state.GetParam()._target : null; }
    }
   
    public virtual Vector3 p_target_position
    {
        get { return _current_state != null ? _current_state.GetParam()._position : Vector3.zero; }
    }

    public virtual fcSkill p_skill
    {
        get { return _current_state != null ? _current_state.GetParam()._skill : null; }
    }

    public virtual float p_param1
    {
        get { return _current_state != null ? _current_state.GetParam()._param1 : 0.0f; }
    }

    public virtual float p_param2
    {
        get { return _current_state != null ? _current_state.GetParam()._param2 : 0.0f; }
    }

    /// <summary>
    /// Order matters: the old state's End runs before the new parameters are stored, and Start runs
    /// only after SetParam has also cleared the done flag. Choosing the current type again ends and
    /// restarts the same instance.
    /// </summary>
    public virtual void SetAIState( fcE_AI_STATE state_type, fcAIStateParam param, bool is_send = true, float delay_time = 0.0f )
    {
        if( _current_state != null )
        {
            _current_state.End();
        }

        _current_state = _state[(int)state_type];

        _current_state.SetParam( param );

        _current_state.Start();
    }

    public virtual void Update()
    {
        // A state that has set its done flag stays current but is no longer ticked until
        // SetAIState restarts or replaces it.
        if( _current_state != null && _current_state.p_is_done == false )
        {
            _current_state.Update();
        }
    }

    public fcE_AI_STATE GetCurrentAIState()
    {
        if( _current_state != null )
            return _current_state.GetStateType();

        // With no active state this reports Wait, matching the state the constructor enters.
        return fcE_AI_STATE.Wait;
    }

    public bool IsReserveAIState()
    {
        if( _current_state != null )
        {
            // True for SkillWait, SkillAttack, SkillAttackMove and Warp, and for ForceMove only
            // when its parameters carry a skill.
            if( _current_state.GetStateType() == fcE_AI_STATE.SkillWait ||
                _current_state.GetStateType() == fcE_AI_STATE.SkillAttack ||
                _current_state.GetStateType() == fcE_AI_STATE.SkillAttackMove ||
                _current_state.GetStateType() == fcE_AI_STATE.Warp ||
                (_current_state.GetStateType() == fcE_AI_STATE.ForceMove && _current_state.p_use_skill != null))
            {
                return true;
            }
        }

        return false;
    }

    public bool IsOrderEnable(bool check_cc=true)
    {
        // Provoke or Fear block orders unless the caller passes check_cc as false.
        if (check_cc)
        {
            if (_character.IsAbnormalState(fcE_ABNORMAL_TYPE.Provoke) || _character.IsAbnormalState(fcE_ABNORMAL_TYPE.Fear))
                return false;
        }

        // 명령 가능한 상태만 체크한다
        if( _current_state != null )
        {
            // GameStart, Damage, Dead, StartIdle, Spawn and ForceMove without a skill are not in
            // this list or in IsReserveAIState, so they fall through to false.
            if( _current_state.GetStateType() == fcE_AI_STATE.Wait           || 
                _current_state.GetStateType() == fcE_AI_STATE.Move           ||
                _current_state.GetStateType() == fcE_AI_STATE.SearchMove     || 
                _current_state.GetStateType() == fcE_AI_STATE.AttackMove     || 
                _current_state.GetStateType() == fcE_AI_STATE.Attack         ||
                _current_state.GetStateType() == fcE_AI_STATE.SkillMove      ||	
                _current_state.GetStateType() == fcE_AI_STATE.SkillWait      ||				
                _current_state.GetStateType() == fcE_AI_STATE.Follow         || 
                _current_state.GetStateType() == fcE_AI_STATE.Return         ||
				IsReserveAIState() == true)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Stricter than IsOrderEnable: Provoke and Fear are always checked, any attack, move or skill
    /// disable blocks it, and only Wait, Move, SearchMove, AttackMove and Attack qualify.
    /// </summary>
    public bool IsReturnEnable()
    {
    	if (_character.IsAbnormalState(fcE_ABNORMAL_TYPE.Provoke))
			return false;

		if (_character.IsAbnormalState(fcE_ABNORMAL_TYPE.Fear))
			return false;

        if (_character.IsDisableAttack(false) || _character.IsDisableMove(false) || _character.IsDisableSkill())
            return false;
        
        // 명령 가능한 상태만 체크한다
        if( _current_state != null )
        {
            if( _current_state.GetStateType() == fcE_AI_STATE.Wait           || 
                _current_state.GetStateType() == fcE_AI_STATE.Move           ||
                _current_state.GetStateType() == fcE_AI_STATE.SearchMove     || 
                _current_state.GetStateType() == fcE_AI_STATE.AttackMove     || 
                _current_state.GetStateType() == fcE_AI_STATE.Attack )
            {
                return true;
            }
        }

        return false;
    }
       
}
