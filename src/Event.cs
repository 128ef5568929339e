/*
 * Defines the map event model in two parallel forms: runtime objects (fcMapEvent, condition
 * groups, condition and execution subclasses) and [System.Serializable] data records, with
 * fcMapEventUtil converting between them. Conversion works by reflection: each public field tagged
 * with fcXmlMapData carries a MapEvent_Bind_Type that picks one slot of the flat
 * fcMapEventConditionData record. Concrete subclasses are found by joining a prefix to an enum
 * value name. At runtime each condition caches its own result, and condition groups and events
 * combine those results as an OR of AND-runs built by Init. RunEvent fires executions once their
 * delays count down.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runtime event: its condition groups decide when it is complete, and its executions run
/// afterwards through RunEvent. Init must be called after _condition_groups is filled, because
/// IsComplete reads only the runs that Init builds.
/// </summary>
public class fcMapEvent
{
    [fcXmlMapData( "DisplayType", true, MapEvent_Bind_Type.none )]
    public fcE_MapEvent_Display_Type _display_type = fcE_MapEvent_Display_Type.Fade;

    /// <summary>
    /// Filled from _event_name.Hash() by fcMapEventUtil. It has no fcXmlMapData attribute, so
    /// attribute-driven loading never sets it.
    /// </summary>
    public uint _hash_code = 0;

    [fcXmlMapData( "EventName", true, MapEvent_Bind_Type.none )]
    public string _event_name = string.Empty;

    [fcXmlMapData( "Loop", true, MapEvent_Bind_Type.none )]
    public bool _is_loop    = true;

    [fcXmlMapData( "State", true, MapEvent_Bind_Type.none )]
    public fcE_MapEvent_State _state    = fcE_MapEvent_State.Active;

    [fcXmlMapData( "Position", true, MapEvent_Bind_Type.none )]
    public Vector3 _position    = Vector3.zero;

    [fcXmlMapData( "DisplayName", false, MapEvent_Bind_Type.none )]
    public string _display_name = string.Empty;

    /// <summary>
    /// fcMapEventUtil sets _is_start_condition when any condition is SectorStart. Neither it nor
    /// _battle_id is written into fcMapEventData.
    /// </summary>
    public bool _is_start_condition     = false;
    public int  _battle_id              = 0;

    public List<fcMapEventConditionGroup> _condition_groups  = new List<fcMapEventConditionGroup>();
    public List<fcMapEventExecution> _executions    = new List<fcMapEventExecution>();

    /// <summary>
    /// Runs built by Init: each inner list is a stretch of groups joined by And, and the event
    /// counts as complete when any one run is fully complete.
    /// </summary>
    private List<List<fcMapEventConditionGroup>> _collect_operator= new List<List<fcMapEventConditionGroup>>();

    /// <summary>
    /// Splits _condition_groups into runs at every group whose operator is not And; the first
    /// group's operator is ignored because that group always opens the first run. Example: [A And,
    /// B And, C Or, D And] gives [[A, B], [C, D]], read as (A and B) or (C and D). An empty list
    /// yields no runs.
    /// </summary>
    public void Init()
    {
        _collect_operator.Clear();

        var temp_list = new List<fcMapEventConditionGroup>();

        for( int i = 0; i < _condition_groups.Count; ++i )
        {
            var condition = _condition_groups[i];

            if( i == 0 )
            {
                temp_list.Add( condition );
            }
            else
            {
                if( condition._operator_type == fcE_MapEvent_Operator_Type.And )
                {
                    temp_list.Add( condition );
                }
                else
                {
                    if( temp_list.Count > 0 )
                    {
                        _collect_operator.Add( temp_list );
                    }

                    temp_list   = new List<fcMapEventConditionGroup>();
                    temp_list.Add( condition );
                }
            }
        }

        // Pushes the last open run, which the loop itself never pushes.
        if( temp_list.Count > 0 )
        {
            _collect_operator.Add( temp_list );
        }
    }

    /// <summary>
    /// Returns true as soon as one run has every group complete. With no runs, including before
    /// Init has been called, it returns false. Example: runs [[A, B], [C]] with A done, B not done
    /// and C done fail on the first run and succeed on the second.
    /// </summary>
    public bool IsComplete()
    {
        foreach( var temp in _collect_operator )
        {
            bool is_complate = true;

            foreach( var node in temp )
            {
                if( node.IsComplete() == true )
                {
                    continue;
                }

                is_complate = false;
                break;
            }

            if( is_complate == true )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Advances every execution's countdown by delta_time and fires each one, in list order, on the
    /// first call where its delay is zero or below. Returns true once all have fired, so an empty
    /// list returns true at once. Example: delays 0 and 1.5 with delta 0.5 fire the first on call
    /// one and the second on call three, when 1.5 minus three steps reaches 0.0.
    /// </summary>
    public bool RunEvent( float delta_time )
    {
        bool is_end = true;

        for( var i = 0; i < _executions.Count; ++i )
        {
            var execution   = _executions[i];
            // The delay keeps dropping even after an execution has fired. Neither _delay_time nor
            // _is_execution is restored here, so running the same instances again fires nothing
            // new.
            execution._delay_time  -= delta_time;

            if( execution._is_execution == false)
            {
                if (execution._delay_time <= 0.0f)
                {
                    execution.Execution();

                    execution._is_execution = true;
                }
            }

            if( execution._is_execution == false )
            {
                is_end = false;
            }
        }

        return is_end;
    }
}

/// <summary>
/// Base for one condition: CheckUpdate asks the subclass, passing the owning event and a
/// caller-supplied value, and caches the answer. IsComplete returns that cached answer without
/// rechecking until the next CheckUpdate or Reset. _parent should be set before CheckUpdate;
/// fcMapEventUtil sets it while building.
/// </summary>
public abstract class fcMapEventCondition
{
    /// <summary>
    /// Bound through operator_, so it travels in fcMapEventConditionData._operator_type.
    /// fcMapEventConditionGroup.Init uses it to decide where a new run starts.
    /// </summary>
    [fcXmlMapData( "OperatorType", true, MapEvent_Bind_Type.operator_ )]
    public fcE_MapEvent_Operator_Type _operator_type = fcE_MapEvent_Operator_Type.And;
    public abstract fcE_MapEvent_Condition_Type p_condition_type { get; }

    public fcMapEvent _parent   = null;

    bool _is_complete   = false;

    public void Reset()
    {
        _is_complete    = false;
    }

    abstract protected bool _CheckUpdate( fcMapEvent map_event, object custom_value );

    public bool IsComplete()
    {
        return _is_complete;
    }

    public bool CheckUpdate( object custom_value )
    {
        _is_complete    = _CheckUpdate( _parent, custom_value );

        return _is_complete;
    }
}

/// <summary>
/// Flat record shared by conditions and executions. _condition_type or _execution_type holds an
/// enum value name, and the typed slots are filled by whichever fields of the concrete class are
/// bound to them. Example: WarpPosition stores _warp_type in _int_param and _position in
/// _vector3_param, and all other slots keep their defaults.
/// </summary>
[System.Serializable]
public class fcMapEventConditionData
{
    public fcE_MapEvent_Operator_Type _operator_type    = fcE_MapEvent_Operator_Type.And;
    /// <summary>
    /// Stored as enum value names. fcMapEventUtil prefixes them with fcMapEventCondition_ or
    /// fcMapEventExecution_ to find the class, so renaming an enum value or a class breaks that
    /// lookup.
    /// </summary>
    public string _condition_type   = fcE_MapEvent_Condition_Type.SectorStart.ToString();
    public string _execution_type   = fcE_MapEvent_Execution_Type.MonsterActive.ToString();

    public int _int_param           = 0;
    public int _int_param1          = 0;

    public float _float_param       = 0;
    public bool _bool_param         = false;

    public string _string_param    = string.Empty;
    public string _string_param1    = string.Empty;

    public Vector2 _vector2_param   = Vector2.zero;
    public Vector2 _vector2_param1  = Vector2.zero;
    public Vector3 _vector3_param   = Vector3.zero;

    public float _delay_time        = 0;
}

/// <summary>
/// Uses the same OR-of-AND-runs scheme as fcMapEvent, one level down: Init splits _list_conditions
/// at each condition whose operator is not And, and IsComplete is true when any run has every
/// condition complete. Init must run again after any change to _list_conditions.
/// </summary>
public class fcMapEventConditionGroup
{
    [fcXmlMapData( "OperatorType", true, MapEvent_Bind_Type.operator_ )]
    public fcE_MapEvent_Operator_Type _operator_type    = fcE_MapEvent_Operator_Type.And;
    public List<fcMapEventCondition> _list_conditions   = new List<fcMapEventCondition>();

    private List<List<fcMapEventCondition>> _collect_operator= new List<List<fcMapEventCondition>>();

    public void Init()
    {
        _collect_operator.Clear();

        var temp_list   = new List<fcMapEventCondition>();

        for( int i = 0; i < _list_conditions.Count; ++i )
        {
            var condition   = _list_conditions[i];

            if( i == 0 )
            {
                temp_list.Add( condition );
            }
            else
            {
                if( condition._operator_type == fcE_MapEvent_Operator_Type.And )
                {
                    temp_list.Add( condition );
                }
                else
                {
                    if( temp_list.Count > 0 )
                    {
                        _collect_operator.Add( temp_list );
                    }

                    temp_list   = new List<fcMapEventCondition>();
                    temp_list.Add( condition );
                }
            }
        }

        if( temp_list.Count > 0 )
        {
            _collect_operator.Add( temp_list );
        }
    }

    /// <summary>
    /// Reads the results cached by each condition's last CheckUpdate. It never calls CheckUpdate
    /// itself, so results are only as fresh as the caller's last update pass.
    /// </summary>
    public bool IsComplete()
    {
        foreach( var temp in _collect_operator )
        {
            bool is_complate    = true;

            foreach( var node in temp )
            {
                if( node.IsComplete() == true )
                {
                    continue;
                }

                is_complate = false;
                break;
            }

            if( is_complate == true )
            {
                return true;
            }
        }

        return false;
    }
}

/// <summary>
/// Serializable form of a condition group. AddCondition appends one record holding default values:
/// And and SectorStart.
/// </summary>
[System.Serializable]
public class fcMapEventConditionGroupData
{
    public fcE_MapEvent_Operator_Type _operator_type = fcE_MapEvent_Operator_Type.And;
    public List<fcMapEventConditionData> _list_conditions = new List<fcMapEventConditionData>();

    public void AddCondition()
    {
        _list_conditions.Add( new fcMapEventConditionData() );
    }
}

public class fcMapEventCondition_InBoundCircle : fcMapEventCondition
{
    /// <summary>
    /// Bound to float_0, so it round-trips through _float_param.
    /// </summary>
    [fcXmlMapData( "Radius", true, MapEvent_Bind_Type.float_0 )]
    public float _radius = 0.5f;

    public override fcE_MapEvent_Condition_Type p_condition_type
    {
        get { return fcE_MapEvent_Condition_Type.InBoundCircle; }
    }

    protected override bool _CheckUpdate( fcMapEvent map_event, object custom_value )
    {
        bool is_condition = false;

        return is_condition;
    }
}

public class fcMapEventCondition_SectorStart : fcMapEventCondition
{
    public override fcE_MapEvent_Condition_Type p_condition_type
    {
        get { return fcE_MapEvent_Condition_Type.SectorStart; }
    }

    protected override bool _CheckUpdate( fcMapEvent map_event, object custom_value )
    {
        bool is_condition    = false;

        return is_condition;
    }
}

public class fcMapEventCondition_SectorEnd : fcMapEventCondition
{
    public override fcE_MapEvent_Condition_Type p_condition_type
    {
        get { return fcE_MapEvent_Condition_Type.SectorEnd; }
    }

    protected override bool _CheckUpdate( fcMapEvent map_event, object custom_value )
    {
        bool is_condition    = false;

        return is_condition;
    }
}

public class fcMapEventCondition_KillEnemy : fcMapEventCondition
{
    public override fcE_MapEvent_Condition_Type p_condition_type
    {
        get { return fcE_MapEvent_Condition_Type.KillEnemy; }
    }

    /// <summary>
    /// Bound to string_0, so it is saved in _string_param.
    /// </summary>
    [fcXmlMapData( "EnemyName", true, MapEvent_Bind_Type.string_0 )]
    public string _enemy_name = string.Empty;

    protected override bool _CheckUpdate( fcMapEvent map_event, object custom_value )
    {
        bool is_condition    = false;

        return is_condition;
    }
}

public class fcMapEventCondition_NotExistEnemyGroup : fcMapEventCondition
{
    public override fcE_MapEvent_Condition_Type p_condition_type
    {
        get { return fcE_MapEvent_Condition_Type.NotExistEnemyGroup; }
    }

    /// <summary>
    /// Bound to string_0, so it is saved in _string_param.
    /// </summary>
    [fcXmlMapData( "EnemyGroupName", true, MapEvent_Bind_Type.string_0 )]
    public string _enemy_group_name = string.Empty;

    protected override bool _CheckUpdate( fcMapEvent map_event, object custom_value )
    {
        bool is_condition    = false;

        return is_condition;
    }
}

/// <summary>
/// Serializable form of fcMapEvent. Its executions reuse fcMapEventConditionData and are identified
/// by _execution_type instead of _condition_type.
/// </summary>
[System.Serializable]
public class fcMapEventData
{
    public List<fcMapEventConditionGroupData> _condition_groups  = new List<fcMapEventConditionGroupData>();
    public List<fcMapEventConditionData> _executions = new List<fcMapEventConditionData>();

    public string _event_name   = "Event";
    public bool _is_loop        = false;
    public fcE_MapEvent_State _state    = fcE_MapEvent_State.Active;
    public fcE_MapEvent_Display_Type _display_type = fcE_MapEvent_Display_Type.Fade;

    public Vector3 _position     = Vector3.zero;
    public string _display_name = string.Empty;

    /// <summary>
    /// Recomputed from _event_name whenever fcMapEventUtil builds this record. CreateMapEvent does
    /// not read it back; it derives the hash from the name again.
    /// </summary>
    public uint _hash_code      = 0;

    /// <summary>
    /// A new group starts with one default condition, so it is never empty when first added.
    /// </summary>
    public void AddConditionGroup()
    {
        var group   = new fcMapEventConditionGroupData();
        group.AddCondition();

        _condition_groups.Add( group );
    }

    public void AddExecution()
    {
        _executions.Add( new fcMapEventConditionData() );
    }
}

/// <summary>
/// Base for one action. RunEvent on the owning event counts _delay_time down and then calls
/// Execution once, which passes _parent to the subclass. _is_execution marks it as fired.
/// </summary>
public abstract class fcMapEventExecution
{
    public abstract fcE_MapEvent_Execution_Type p_execution_type { get; }

    public fcMapEvent _parent   = null;

    /// <summary>
    /// GetFields on a subclass includes this inherited public field, so every execution's delay
    /// round-trips through fcMapEventConditionData._delay_time.
    /// </summary>
    [fcXmlMapData( "DelayTime", true, MapEvent_Bind_Type.delay_time )]
    public float _delay_time    = 0.0f;

    public bool _is_execution   = false;

    public void Execution()
    {
        _Execution( _parent );
    }

    abstract protected void _Execution( fcMapEvent map_event );
}

public class fcMapEventExecution_WarpPosition : fcMapEventExecution
{
    public override fcE_MapEvent_Execution_Type p_execution_type
    {
        get { return fcE_MapEvent_Execution_Type.WarpPosition; }
    }

    [fcXmlMapData( "WarpType", true, MapEvent_Bind_Type.int_0 )]
    public int _warp_type   = 0;

    [fcXmlMapData( "Position", true, MapEvent_Bind_Type.vector3_0 )]
    public Vector3 _position    = Vector3.zero;

    protected override void _Execution( fcMapEvent map_event )
    {
    }
}

public class fcMapEventExecution_ActiveObstacle : fcMapEventExecution
{
    public override fcE_MapEvent_Execution_Type p_execution_type
    {
        get { return fcE_MapEvent_Execution_Type.ActiveObstacle; }
    }

    /// <summary>
    /// The two gate indexes use int_0 and int_1 so they land in separate slots. Two fields bound to
    /// the same type in one class would both read from the same slot and both write to it.
    /// </summary>
    [fcXmlMapData( "GateIndexFirst", true, MapEvent_Bind_Type.int_0 )]
    public int _gate_index_first = 0;

    [fcXmlMapData( "GateIndexSecond", true, MapEvent_Bind_Type.int_1 )]
    public int _gate_index_second= 0;

    [fcXmlMapData( "Active", true, MapEvent_Bind_Type.bool_0 )]
    public bool _active = true;

    protected override void _Execution( fcMapEvent map_event )
    {
    }
}

public class fcMapEventExecution_MonsterActive : fcMapEventExecution
{
    public override fcE_MapEvent_Execution_Type p_execution_type
    {
        get { return fcE_MapEvent_Execution_Type.MonsterActive; }
    }

    [fcXmlMapData( "EnemyGroupName", true, MapEvent_Bind_Type.string_0 )]
    public string _enemy_group_name  = string.Empty;

    protected override void _Execution( fcMapEvent map_event )
    {
    }
}

public class fcMapEventExecution_ProcessClear : fcMapEventExecution
{
    public override fcE_MapEvent_Execution_Type p_execution_type
    {
        get { return fcE_MapEvent_Execution_Type.ProcessClear; }
    }

    [fcXmlMapData( "KillMonster", true, MapEvent_Bind_Type.bool_0 )]
    public bool _kill_monster = false;

    protected override void _Execution( fcMapEvent map_event )
    {
    }
}

public class fcMapEventExecution_CutScene : fcMapEventExecution
{
    public override fcE_MapEvent_Execution_Type p_execution_type
    {
        get { return fcE_MapEvent_Execution_Type.CutScene; }
    }

    /// <summary>
    /// The four fields use four distinct slots: float_0, bool_0, string_0 and string_1.
    /// </summary>
    [fcXmlMapData( "PlayTime", true, MapEvent_Bind_Type.float_0 )]
    public float _play_time  = 0;

    [fcXmlMapData( "ApplyRotation", false, MapEvent_Bind_Type.bool_0 )]
    public bool _apply_rotation  = false;

    [fcXmlMapData( "CutSceneName", true, MapEvent_Bind_Type.string_0 )]
    public string _cut_scene_name    = string.Empty;

    [fcXmlMapData( "TargetName", false, MapEvent_Bind_Type.string_1 )]
    public string _target_name = string.Empty;

    protected override void _Execution( fcMapEvent map_event )
    {
    }
}

public class fcMapEventExecution_EventActive : fcMapEventExecution
{
    public override fcE_MapEvent_Execution_Type p_execution_type
    {
        get { return fcE_MapEvent_Execution_Type.EventActive; }
    }

    /// <summary>
    /// Bound to string_0 under the XML attribute name EventName, even though the field is called
    /// _active_name.
    /// </summary>
    [fcXmlMapData( "EventName", true, MapEvent_Bind_Type.string_0 )]
    public string _active_name  = string.Empty;

    protected override void _Execution( fcMapEvent map_event )
    {
    }
}

/// <summary>
/// Runtime set of events for one sector index. fcMapEventUtil converts it to and from
/// fcMapEventGroupData.
/// </summary>
public class fcMapEventGroup
{
    [fcXmlMapData( "Sector", true, MapEvent_Bind_Type.none )]
    public int _sector_index    = 0;

    [fcXmlMapData( "EventGroupName", true, MapEvent_Bind_Type.none )]
    public string _event_group_name = string.Empty;

    [fcXmlMapData( "State", true, MapEvent_Bind_Type.none )]
    public fcE_MapEvent_State _state    = fcE_MapEvent_State.Active;

    [fcXmlMapData( "Position", false, MapEvent_Bind_Type.none )]
    public Vector3 _position    = Vector3.zero;

    public List<fcMapEvent> _event_list  = new List<fcMapEvent>();
}

[System.Serializable]
public class fcMapEventGroupData
{
    public int _sector_index    = 0;
    public List<fcMapEventData> _event_data_list = new List<fcMapEventData>();

    public string _event_group_name = "EventGroup";
    public fcE_MapEvent_State _state    = fcE_MapEvent_State.Active;

    public Vector3 _position     = Vector3.zero;
}

public class fcMapEventUtil
{
    /// <summary>
    /// Builds a runtime event from data: copies the scalar fields, derives _hash_code from the
    /// name, then creates the condition groups and executions. Execution records whose
    /// _execution_type names no class, or names a class not derived from fcMapEventExecution, are
    /// dropped silently, so positions can shift against the data list. Init is not called on the
    /// event here; CreateMapEvent leaves that to CreateMapEventGroup or any other caller.
    /// </summary>
    public static fcMapEvent CreateMapEvent( fcMapEventData data )
    {
        fcMapEvent map_event    = new fcMapEvent();

        map_event._event_name   = data._event_name;
        map_event._is_loop      = data._is_loop;
        map_event._state        = data._state;
        map_event._position     = data._position;
        map_event._display_type = data._display_type;
        map_event._display_name = data._display_name;
        map_event._hash_code    = map_event._event_name.Hash();

        foreach( fcMapEventConditionGroupData group_data in data._condition_groups )
        {
            var condition   = _CreateConditionGroup( group_data, map_event );

            if( condition == null )
            {
                continue;
            }

            map_event._condition_groups.Add( condition );
        }

        foreach( fcMapEventConditionData execution_data in data._executions )
        {
            // Example: an _execution_type of "CutScene" resolves fcMapEventExecution_CutScene in
            // the Assembly-CSharp assembly.
            System.Type type    = Types.GetType( "fcMapEventExecution_" + execution_data._execution_type.ToString(), "Assembly-CSharp" );

            if( type == null )
            {
                continue;
            }

            fcMapEventExecution execution = System.Activator.CreateInstance( type ) as fcMapEventExecution;
            if( execution == null )
            {
                continue;
            }

            // Copies the bound slots, including _delay_time, onto the new instance before _parent
            // is linked.
            _SetDataToEvent( execution_data, execution );

            execution._parent   = map_event;

            map_event._executions.Add( execution );
        }

        return map_event;
    }

    /// <summary>
    /// Reverse of CreateMapEvent: each condition and each execution becomes one
    /// fcMapEventConditionData tagged with its enum name, and its bound fields are copied into
    /// slots. _battle_id and _is_start_condition are not written; _CreateConditionGroup recomputes
    /// the latter when the data is turned back into an event.
    /// </summary>
    public static fcMapEventData CreateMapEventData( fcMapEvent map_event )
    {
        fcMapEventData data = new fcMapEventData();

        data._event_name    = map_event._event_name;
        data._is_loop       = map_event._is_loop;
        data._state         = map_event._state;
        data._position      = map_event._position;
        data._display_type  = map_event._display_type;
        data._display_name  = map_event._display_name;

        data._hash_code     = data._event_name.Hash();
            
        foreach( fcMapEventConditionGroup condition_group in map_event._condition_groups )
        {
            fcMapEventConditionGroupData group_data = new fcMapEventConditionGroupData();

            group_data._operator_type   = condition_group._operator_type;

            foreach( fcMapEventCondition condition in condition_group._list_conditions )
            {
                fcMapEventConditionData condition_data  = new fcMapEventConditionData();
                // The type name comes from p_condition_type, the same name that
                // _CreateConditionGroup later prefixes to find the class again.
                condition_data._condition_type          = condition.p_condition_type.ToString();

                _SetEventToData( condition, condition_data );

                group_data._list_conditions.Add( condition_data );
            }

            data._condition_groups.Add( group_data );
        }

        foreach( fcMapEventExecution execution in map_event._executions )
        {
            fcMapEventConditionData execution_data  = new fcMapEventConditionData();
            execution_data._execution_type          = execution.p_execution_type.ToString();

            // _delay_time is read at its current value, so an event that RunEvent has already
            // advanced saves its reduced delay.
            _SetEventToData( execution, execution_data );

            data._executions.Add( execution_data );
        }

        return data;
    }

    /// <summary>
    /// Creates each condition from its record, skipping names that do not resolve. Marks the parent
    /// event as start-conditioned when any condition reports SectorStart. Init runs last because it
    /// builds its runs from the list as it is at that moment; calling it earlier would leave later
    /// conditions out of every run.
    /// </summary>
    private static fcMapEventConditionGroup _CreateConditionGroup( fcMapEventConditionGroupData data, fcMapEvent map_event )
    {
        fcMapEventConditionGroup group_event    = new fcMapEventConditionGroup();
        group_event._operator_type              = data._operator_type;

        foreach( fcMapEventConditionData condition_data in data._list_conditions )
        {
            System.Type type    = Types.GetType( "fcMapEventCondition_" + condition_data._condition_type.ToString(), "Assembly-CSharp" );

            if( type == null )
            {
                continue;
            }

            fcMapEventCondition condition_event    = System.Activator.CreateInstance( type ) as fcMapEventCondition;
            if( condition_event == null )
            {
                continue;
            }

            if( condition_event.p_condition_type == fcE_MapEvent_Condition_Type.SectorStart )
            {
                map_event._is_start_condition   = true;
            }

            _SetDataToEvent( condition_data, condition_event );

            condition_event._parent   = map_event;

            group_event._list_conditions.Add( condition_event );
        }

        group_event.Init();

        return group_event;
    }

    /// <summary>
    /// Copies the group fields and builds every event, calling Init on each so its IsComplete
    /// works. Events keep the order of _event_data_list.
    /// </summary>
    public static fcMapEventGroup CreateMapEventGroup( fcMapEventGroupData data )
    {
        fcMapEventGroup group   = new fcMapEventGroup();

        group._event_group_name = data._event_group_name;
        group._sector_index     = data._sector_index;
        group._state            = data._state;
        group._position         = data._position;

        foreach( fcMapEventData event_data in data._event_data_list )
        {
            fcMapEvent map_event    = CreateMapEvent( event_data );

            if( map_event == null )
            {
                continue;
            }

            map_event.Init();

            group._event_list.Add( map_event );
        }

        return group;
    }

    public static fcMapEventGroupData CreateMapEventGroupData( fcMapEventGroup event_group )
    {
        fcMapEventGroupData group_data  = new fcMapEventGroupData();

        group_data._event_group_name    = event_group._event_group_name;
        group_data._sector_index        = event_group._sector_index;
        group_data._state               = event_group._state;
        group_data._position            = event_group._position;

        foreach( fcMapEvent map_event in event_group._event_list )
        {
            fcMapEventData event_data    = CreateMapEventData( map_event );

            if( event_data == null )
            {
                continue;
            }

            group_data._event_data_list.Add( event_data );
        }

        return group_data;
    }

    /// <summary>
    /// Walks every public field of the object, inherited ones included. For each fcXmlMapData
    /// attribute it copies the slot chosen by the bind type into the field. Fields bound as none
    /// match no case and are left alone. SetValue needs the slot's type to fit the field, so an
    /// int_0 binding on a field that is not an int throws at runtime.
    /// </summary>
    private static void _SetDataToEvent( fcMapEventConditionData data, System.Object map_event )
    {
        var m_type      = map_event.GetType();
        var m_fields    = m_type.GetFields();

        foreach( var m_field in m_fields )
        {
            var m_atts  = m_field.GetCustomAttributes( true );

            foreach( var m_att in m_atts )
            {
                var m_var_att   = m_att as fcXmlMapDataAttribute;
                if( m_var_att == null )
                {
                    continue;
                }

                switch( m_var_att.p_bind_type )
                {
                case    MapEvent_Bind_Type.operator_:
                    m_field.SetValue( map_event, data._operator_type );
                    break;

                case    MapEvent_Bind_Type.condition:
                    // Enum.Parse throws when the string is not a defined name of the enum.
                    m_field.SetValue( map_event, System.Enum.Parse( typeof( fcE_MapEvent_Condition_Type ), data._condition_type ) );
                    break;

                case    MapEvent_Bind_Type.execution:
                    m_field.SetValue( map_event, System.Enum.Parse( typeof( fcE_MapEvent_Execution_Type ), data._execution_type ) );
                    break;

                case    MapEvent_Bind_Type.int_0:
                    m_field.SetValue( map_event, data._int_param );
                    break;

                case    MapEvent_Bind_Type.int_1:
                    m_field.SetValue( map_event, data._int_param1 );
                    break;

                case    MapEvent_Bind_Type.float_0:
                    m_field.SetValue( map_event, data._float_param );
                    break;

                case    MapEvent_Bind_Type.bool_0:
                    m_field.SetValue( map_event, data._bool_param );
                    break;

                case    MapEvent_Bind_Type.string_0:
                    m_field.SetValue( map_event, data._string_param );
                    break;

                case    MapEvent_Bind_Type.string_1:
                    m_field.SetValue( map_event, data._string_param1 );
                    break;

                case    MapEvent_Bind_Type.vector2_0:
                    m_field.SetValue( map_event, data._vector2_param );
                    break;

                case    MapEvent_Bind_Type.vector2_1:
                    m_field.SetValue( map_event, data._vector2_param1 );
                    break;

                case    MapEvent_Bind_Type.vector3_0:
                    m_field.SetValue( map_event, data._vector3_param );
                    break;

                case    MapEvent_Bind_Type.delay_time:
                    m_field.SetValue( map_event, data._delay_time );
                    break;

                }
            }
        }
    }

    /// <summary>
    /// Mirror of _SetDataToEvent: reads each bound field and unboxes it into the matching slot.
    /// Each cast must match the boxed type exactly, so a float field bound as int_0 fails here with
    /// an invalid cast.
    /// </summary>
    private static void _SetEventToData( System.Object map_event, fcMapEventConditionData data )
    {
        var m_type      = map_event.GetType();
        var m_fields    = m_type.GetFields();

        foreach( var m_field in m_fields )
        {
            var m_atts  = m_field.GetCustomAttributes( true );

            foreach( var m_att in m_atts )
            {
                var m_var_att   = m_att as fcXmlMapDataAttribute;
                if( m_var_att == null )
                {
                    continue;
                }

                var m_value = m_field.GetValue( map_event );

                switch( m_var_att.p_bind_type )
                {
                case    MapEvent_Bind_Type.operator_:
                    data._operator_type = (fcE_MapEvent_Operator_Type)m_value;
                    break;

                case    MapEvent_Bind_Type.condition:
                    data._condition_type = ((fcE_MapEvent_Condition_Type)m_value).ToString();
                    break;

                case    MapEvent_Bind_Type.execution:
                    data._execution_type = ((fcE_MapEvent_Execution_Type)m_value).ToString();
                    break;

                case    MapEvent_Bind_Type.int_0:
                    data._int_param = (int)m_value;
                    break;

                case    MapEvent_Bind_Type.int_1:
                    data._int_param1 = (int)m_value;
                    break;

                case    MapEvent_Bind_Type.float_0:
                    data._float_param = (float)m_value;
                    break;

                case    MapEvent_Bind_Type.bool_0:
                    data._bool_param = (bool)m_value;
                    break;

                case    MapEvent_Bind_Type.string_0:
                    data._string_param = (string)m_value;
                    break;

                case    MapEvent_Bind_Type.string_1:
                    data._string_param1 = (string)m_value;
                    break;

                case    MapEvent_Bind_Type.vector2_0:
                    data._vector2_param = (Vector2)m_value;
                    break;

                case    MapEvent_Bind_Type.vector2_1:
                    data._vector2_param1 = (Vector2)m_value;
                    break;

                case    MapEvent_Bind_Type.vector3_0:
                    data._vector3_param = (Vector3)m_value;
                    break;

                case    MapEvent_Bind_Type.delay_time:
                    data._delay_time = (float)m_value;
                    break;
                }
            }
        }
    }
}
