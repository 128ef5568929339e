/*
 * One skill's enable conditions as filled by fcAIFileInfo.Load; any condition the file omits keeps
 * the default here. IsCheckValue compares a supplied value with check_value using
 * check_value_type.
 */
using UnityEngine;
public class fcSkillEnableInfo
{
    public int              start_time              = 0;
    /// <summary>
    /// Stays 100 when the file gives no HP condition.
    /// </summary>
    public int              hp                      = 100;
    public int              die_character_key       = 0;
    public bool             apply_end_myself        = false;
    public bool             is_not_use              = false;
    public fcE_AI_COMPARE_TYPE check_value_type     = fcE_AI_COMPARE_TYPE.Equal;
    public int              check_value             = 0;
    public string           use_message             = string.Empty;
    public string           use_position            = string.Empty;
    public string           check_value_name        = string.Empty;

    /// <summary>
    /// The supplied value is the left operand: with check_value 50 and Greater, 60 gives true and
    /// 50 gives false. Compare types not listed in the switch return false.
    /// </summary>
    public bool IsCheckValue( int value )
    {
        switch( check_value_type )
        {
            case fcE_AI_COMPARE_TYPE.Equal:
                if( value == check_value )
                {
                    return true;    
                }
                break;

            case fcE_AI_COMPARE_TYPE.NotEqual:
                if( value != check_value )
                {
                    return true;    
                }
                break;

            case fcE_AI_COMPARE_TYPE.Greater:
                if( value > check_value )
                {
                    return true;    
                }
                break;

            case fcE_AI_COMPARE_TYPE.Smaller:
                if( value < check_value )
                {
                    return true;    
                }
                break;

            case fcE_AI_COMPARE_TYPE.GreaterEqual:
                if( value >= check_value )
                {
                    return true;   
                }
                break;

            case fcE_AI_COMPARE_TYPE.SmallerEqual:
                if( value <= check_value )
                {
                    return true;    
                }
                break;

        }

        return false;
    }
}
