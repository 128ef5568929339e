/*
 * Models timed status effects placed on a character by an attacker. CreateAbnormal picks a
 * subclass from the effect data, then SetInfo fills it. Apply(true) puts the effect on the target
 * and Apply(false) takes it off, and Update counts the remaining time down. Subclasses change
 * state that the target owns: the per-type reference counts in p_abnormal_ref_count, the per-kind
 * counters in p_character_disable, stats, layers, shaders and animation. Several Apply overrides
 * return false to reject or end the effect early.
 */
using UnityEngine;
using System;

public class fcAbnormal
{
    protected fcDataInfoAbnormal _data_abnormal;
    protected fcCharacter _target;
    protected fcCharacter _attacker;
    protected UInt64 _abnormal_uid;
    /// <summary>
    /// Remaining seconds; SetInfo sets it and Update lowers it.
    /// </summary>
    protected float _time;
    protected bool _is_passive;
    protected bool _is_remove;

    /// <summary>
    /// Starts true and is cleared by SetInfo only when target and attacker are on different teams.
    /// </summary>
    protected bool _is_buff = true;

    protected int _skill_level = 1;
    protected int _skill_grade = 1;

    protected int _stack_count;

    public UInt64 p_abnormal_uid { get { return _abnormal_uid; } }
    public fcDataInfoAbnormal p_data_abnormal { get { return _data_abnormal; } }
    public fcCharacter p_target { get { return _target; } }
    public fcCharacter p_attacker { get { return _attacker; } }
    public float p_time { get { return _time; } }

    public bool p_is_buff { get { return _is_buff; } }
    public bool p_is_passive { get { return _is_passive; } }
    public bool p_is_remove { get { return _is_remove; } set { _is_remove = value; } }

    public int p_skill_level { get { return _skill_level; } }
    public int p_skill_grade { get { return _skill_grade; } }

    public int p_stack_count { get { return _stack_count; } set { _stack_count = value; } }

    /// <summary>
    /// Reads through _data_abnormal, so it throws until SetInfo has run.
    /// </summary>
    public bool p_not_remove_buff { get { return _data_abnormal._not_remove_buff; } }
    public bool p_buff_item_abnormal { get { return _data_abnormal._buff_item_abnormal; } }

    /// <summary>
    /// Records who applied the effect and to whom; the stack count always restarts at 1 here.
    /// </summary>
    public void SetInfo(fcDataInfoAbnormal data_abn, UInt64 abnormal_uid, int skill_level, int grade, fcCharacter target, fcCharacter attacker, float apply_time)
    {
        _data_abnormal = data_abn;
        _abnormal_uid = abnormal_uid;
        _target = target;
        _attacker = attacker;
        _time = apply_time;
        _skill_level = skill_level;
        _skill_grade = grade;

        // Both target and attacker must be non-null, since their team ids are compared.
        if (target.p_team_id != _attacker.p_team_id)
        {
            _is_buff = false;
        }

        // With zero or negative time the effect is marked passive; Update would report it expired
        // on its first call.
        if (apply_time <= 0)
        {
            _is_passive = true;
        }

        _stack_count = 1;
    }

    public static fcAbnormal CreateAbnormal(fcDataInfoAbnormal data_abn, UInt64 abnormal_uid, int skill_level, int grade, fcCharacter target, fcCharacter attacker, float apply_time)
    {
        fcAbnormal abnormal_c = null;
        // A stat type other than None takes precedence over the abnormal type, so even a Dispel
        // with a stat type becomes fcAbnormal_Stat.
        if (data_abn._character_stat_type != fcE_CHARACTER_STAT_TYPE.None)
        {
            abnormal_c = new fcAbnormal_Stat();
        }
        else
        {
            switch (data_abn._abnormal_type)
            {
                case fcE_ABNORMAL_TYPE.Dispel:
                    {
                        abnormal_c = new fcAbnormal_OneRun();
                    } break;
                case fcE_ABNORMAL_TYPE.SetAgentObject:
                    {
                        abnormal_c = new fcAbnormal_SetAgentObject();
                    } break;
                case fcE_ABNORMAL_TYPE.Hide:
                    {
                        abnormal_c = new fcAbnormal_Hide();
                    } break;
                case fcE_ABNORMAL_TYPE.Fear:
                    {
                        abnormal_c = new fcAbnormal_Fear();
                    } break;
                default:
                    {
                        // Types not matched above become fcAbnormal_CharacterDiable when the data
                        // flags them as disabling, and the plain base class otherwise.
                        if (data_abn._is_character_disable_abnormal)
                        {
                            abnormal_c = new fcAbnormal_CharacterDiable();
                        }
                        else
                        {
                            abnormal_c = new fcAbnormal();
                        }
                    } break;

            }
        }

        abnormal_c.SetInfo(data_abn, abnormal_uid, skill_level, grade, target, attacker, apply_time);

        return abnormal_c;
    }

    public virtual bool Apply(bool is_set,bool is_apply_stack = false, bool send = true ,bool is_remove_only = false)
    {

        SetAbnormalCount(is_set,is_apply_stack);

        return true;
    }

    /// <summary>
    /// Returns whether time remains; for example, 1.0 seconds at 0.5 seconds per frame gives true,
    /// then false on the second call.
    /// </summary>
    public virtual bool Update()
    {
        _time -= Time.deltaTime;

        return _time > 0;
    }

    /// <summary>
    /// Keeps the per-type reference count and the visual effect in step with set and removal.
    /// </summary>
    protected virtual void SetAbnormalCount(bool is_set, bool is_apply_stack)
    {
        // Stack applications skip this so a restack neither adds a second effect nor counts twice.
        if (is_apply_stack)
        {
            return;
        }

        if (is_set)
        {
            _target.CreateAbnormalEffect(this);


            ++_target.p_abnormal_ref_count[(int)p_data_abnormal._abnormal_type];
        }
        else
        {
            // The count does not go below zero, but the effect is still removed even when the
            // count was already zero.
            if (_target.p_abnormal_ref_count[(int)p_data_abnormal._abnormal_type] > 0)
                --_target.p_abnormal_ref_count[(int)p_data_abnormal._abnormal_type];

            _target.RemoveAbnormalEffect(this);

        }

     
    }
}

public class fcAbnormal_Stat : fcAbnormal
{
    public override bool Apply(bool is_set, bool is_apply_stack = false, bool send = true, bool is_remove_only = false)
    {

        // A dead target cannot receive a new stat effect, but removal still goes ahead.
        if (is_set && _target.p_live == false)
            return false;

        SetAbnormalCount(is_set, is_apply_stack);

        // Passes the current stack count along so the target can scale the stat change by stacks.
        _target.AddStatAbnormal(_data_abnormal, _skill_level, _skill_grade, is_set, _stack_count);

        // Totals are recomputed except when removing a single stack.
        if(is_set || !is_apply_stack)
            _target.ComputeTotalStates(false);

        return true;

    }
}

public class fcAbnormal_CharacterDiable : fcAbnormal
{
    protected void SetDisable(bool is_set, fcE_CHARACTER_DISABLE_TYPE type)
    {
        // A counter rather than a flag, so overlapping effects add up: two stuns give 2, and
        // removing one leaves 1, still disabled.
        _target.p_character_disable[(int)type] += is_set ? 1 : -1;
    }

    public override bool Apply(bool is_set, bool is_apply_stack = false, bool send = true, bool is_remove_only = false)
    {
        SetAbnormalCount(is_set, is_apply_stack);

        // Snare blocks movement, Silence blocks skills, and Sleep, Stun and Ice block all three;
        // other types change only the reference count.
        switch (_data_abnormal._abnormal_type)
        {
            case fcE_ABNORMAL_TYPE.Snare:
                SetDisable(is_set, fcE_CHARACTER_DISABLE_TYPE.Move);
                break;
            case fcE_ABNORMAL_TYPE.Silence:
                SetDisable(is_set, fcE_CHARACTER_DISABLE_TYPE.Skill);
                break;
            case fcE_ABNORMAL_TYPE.Sleep:
            case fcE_ABNORMAL_TYPE.Stun:
            case fcE_ABNORMAL_TYPE.Ice:
                SetDisable(is_set, fcE_CHARACTER_DISABLE_TYPE.Move);
                SetDisable(is_set, fcE_CHARACTER_DISABLE_TYPE.Attack);
                SetDisable(is_set, fcE_CHARACTER_DISABLE_TYPE.Skill);
                break;
        }



        if (_data_abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Ice)
        {
            if (_target.m_AnimationController != null)
            {
                string current_anim_name = _target.m_AnimationController.p_CurrentAnimName;

                if (is_set)
                {
                    _target.m_AnimationController.SetAnimationSpeedZero(current_anim_name, true);
                    // Stores the frozen clip name so removal unfreezes that same clip, even if the
                    // current animation has changed since.
                    _target.p_ice_animation_name = current_anim_name;
                

                    fcChanger_CharacterShader.Change(_target.m_GameObject, "FC_Character/IBL_DIFF_Ice");
                }
                else
                {

                    _target.m_AnimationController.SetAnimationSpeedZero(_target.p_ice_animation_name, false);

                    fcChanger_CharacterShader.RollBack(_target.m_GameObject);
                 

                    // After the shader rollback, a target that is still hidden has
                    // fcTimer_CharacterAlpha started on it again.
                    if (_target.IsAbnormalState(fcE_ABNORMAL_TYPE.Hide))
                    {
                        fcTimer_CharacterAlpha.Begin(_target.m_GameObject, 0f, 0.4f);
                    }

                }

            }
        }



        return true;
    }

   
}

public class fcAbnormal_OneRun : fcAbnormal
{
    public override bool Apply(bool is_set, bool is_apply_stack = false, bool send = true, bool is_remove_only = false)
    {
        // Only spawns the effect; the reference count is untouched and the false result holds for
        // both set and removal.
        _target.CreateAbnormalEffect(this);


        return false;
    }
}

public class fcAbnormal_SetAgentObject : fcAbnormal
{

    public override bool Apply(bool is_set, bool is_apply_stack = false, bool send = true, bool is_remove_only = false)
    {
        if (is_set)
        {
            // The data value selects a mode: 1 clears the count and restores the character layer
            // for other players only, 2 sets the count to 1 and moves the target to the
            // non-picking layer, and any other value changes nothing.
            switch ((int)_data_abnormal._value)
            {
                case 1:
                    {
                        _target.p_abnormal_ref_count[(int)p_data_abnormal._abnormal_type] = 0;
                        if (_target.p_is_other_player)
                            _target.m_GameObject.layer = fcSingleton<fcLayer>.Instance.p_character;
                        
                    } break;
                case 2:
                    {
                        _target.p_abnormal_ref_count[(int)p_data_abnormal._abnormal_type] = 1;
                        _target.m_GameObject.layer = fcSingleton<fcLayer>.Instance.p_not_picking;
                    
                    } break;

            }
        }

        // Effects with no positive duration return false right after the set step and never reach
        // the removal branch.
        if (_data_abnormal._time <= 0)
            return false;


        // The inner reset runs only on a full removal, meaning not set and not a stack
        // application.
        if (is_set || !is_apply_stack)
        {
            if (!is_set)
            {
                _target.p_abnormal_ref_count[(int)p_data_abnormal._abnormal_type] = 0;
                _target.m_GameObject.layer = fcSingleton<fcLayer>.Instance.p_character;
            }
        }

        return true;
    }
}

public class fcAbnormal_Hide : fcAbnormal
{


    public override bool Apply(bool is_set, bool is_apply_stack = false, bool send = true, bool is_remove_only = false)
    {
        // Setting is refused only when the target is dead and already hidden.
        if (is_set && _target.p_live == false && _target.p_abnormal_ref_count[(int)p_data_abnormal._abnormal_type] >= 1)
            return false;


        // The hide message is queued on both set and removal, before the duration check.
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Packet_Process_Hide(_target.p_battle_uid, is_set));
        

        if (is_set)
        {
            _target.p_abnormal_ref_count[(int)p_data_abnormal._abnormal_type] = 1;
            _target.m_GameObject.layer = fcSingleton<fcLayer>.Instance.p_not_picking;
        }


        if (_data_abnormal._time <= 0)
            return false;



        if (is_set || !is_apply_stack)
        {
            if (!is_set)
            {

                _target.p_abnormal_ref_count[(int)p_data_abnormal._abnormal_type] = 0;


                // Targets on the player hero's team keep the non-picking layer after unhiding.
                if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id != _target.p_team_id)
                    _target.m_GameObject.layer = fcSingleton<fcLayer>.Instance.p_character;
            }
        }

        return true;
    }
}

public class fcAbnormal_Fear : fcAbnormal
{
    protected void SetDisable(bool is_set, fcE_CHARACTER_DISABLE_TYPE type)
    {
        _target.p_character_disable[(int)type] += is_set ? 1 : -1;
    }

    public override bool Apply(bool is_set, bool is_apply_stack = false, bool send = true, bool is_remove_only = false)
    {
        SetAbnormalCount(is_set, is_apply_stack);

        // Unlike Stun, fear leaves movement enabled and blocks only attack and skill.
        SetDisable(is_set, fcE_CHARACTER_DISABLE_TYPE.Attack);
        SetDisable(is_set, fcE_CHARACTER_DISABLE_TYPE.Skill);

        return true;
    }
}
