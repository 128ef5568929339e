/*
 * Loads a map description from XML and keeps it as sectors plus serializable event groups. Load
 * reads the MapData root's attributes into this object, then builds each Sector's tree of child
 * nodes from their Type names. It then parses each MapEventGroup into runtime event objects and
 * converts them at once with fcMapEventUtil, keeping only the fcMapEventGroupData. Every field is
 * filled through _LoadTypeField, which matches fcXmlMapData attribute names against XML
 * attributes. FindSector, GetSectorSpawn and GizmoRender then query the loaded sectors.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

[System.Serializable]
public class fcMapData
{
    [fcXmlMapData( "MapInfoName", true, MapEvent_Bind_Type.none )]
    //맵 로딩시 로딩할 씬이다.
    public string _map_info_load_name   = string.Empty;

    [fcXmlMapData( "BGM", false, MapEvent_Bind_Type.none )]
    //맵 로딩시 음악을 들려준다.
    public string _bgm_name = string.Empty;

    [fcXmlMapData( "BGM2", false, MapEvent_Bind_Type.none )]
    //BGM2
    public string _bgm2_name = string.Empty;

    // 섹터 정보
    public List<fcMapInfoSector> _sector_list    = new List<fcMapInfoSector>();

    public List<fcMapEventGroupData> _event_group_list   = new List<fcMapEventGroupData>();

    #region Function
    /// <summary>
    /// Recursively mirrors nested Node elements under parent. Each Type attribute must name a class
    /// in Assembly-CSharp that derives from fcMapInfoBase; an unknown or unsuitable type is skipped
    /// together with its whole subtree. Fields are filled before AddChild, and children load depth
    /// first after their parent is attached.
    /// </summary>
    private void _LoadMapDataChild(fcXmlNode xml_parent, fcMapInfoBase parent)
    {
        List<fcXmlNode> childs = xml_parent.GetChilds("Node");

        if (childs == null)
        {
            return;
        }

        foreach (fcXmlNode child in childs)
        {

            // 노드 생성.
            string type_name = string.Empty;

            child.GetAttr("Type", ref type_name);

            System.Type type = Types.GetType( type_name, "Assembly-CSharp" );

            if( type == null )
            {
                continue;
            }
            fcMapInfoBase map_info = System.Activator.CreateInstance( type ) as fcMapInfoBase;
            if( map_info == null )
            {
                continue;
            }

            // 타입 필드 값 얻기.
            _LoadTypeField( map_info, child );

            // 부모에 추가.
            parent.AddChild(map_info);

            // 자식로딩.
            _LoadMapDataChild(child, map_info);
        }
    }

    /// <summary>
    /// Builds runtime events straight from MapEvent elements: ConditionGroup children become
    /// groups, their ConditionNode children become conditions, and ExecutionNode children become
    /// executions. Here Type holds the full class name, such as fcMapEventCondition_KillEnemy,
    /// unlike the data path, which adds the prefix itself. Nodes without a Type attribute, or whose
    /// type does not resolve, are skipped. Neither Init nor _parent is set; Load only converts
    /// these objects to data, and that conversion reads neither.
    /// </summary>
    private fcMapEvent[] _LoadMapEventChild(fcXmlNode node_parent)
    {
        List<fcXmlNode> nodes   = node_parent.GetChilds( "MapEvent" );

        // Returns an empty array rather than null, so AddRange in Load still works when there are
        // no MapEvent children.
        if( nodes == null )
        {
            return new fcMapEvent[0];
        }

        var list    = new List<fcMapEvent>();

        foreach( var node in nodes )
        {
            var map_event   = new fcMapEvent();
            _LoadTypeField( map_event, node );

            var cond_nodes  = node.GetChilds( "ConditionGroup" );

            foreach( var cond_node in cond_nodes )
            {
                var group = new fcMapEventConditionGroup();
                _LoadTypeField( group, cond_node );

                var cond_childs = cond_node.GetChilds( "ConditionNode" );

                foreach( var cond_child in cond_childs )
                {
                    string type_name = string.Empty;
                    if( cond_child.GetAttr( "Type", ref type_name ) == false )
                    {
                        continue;
                    }

                    System.Type type    = Types.GetType( type_name, "Assembly-CSharp" );

                    if( type == null )
                    {
                        continue;
                    }

                    fcMapEventCondition condition_event    = System.Activator.CreateInstance( type ) as fcMapEventCondition;
                    if( condition_event == null )
                    {
                        continue;
                    }

                    _LoadTypeField( condition_event, cond_child );

                    group._list_conditions.Add( condition_event );
                }

                map_event._condition_groups.Add( group );
            }

            var execution_nodes = node.GetChilds( "ExecutionNode" );

            foreach( var execution_node in execution_nodes )
            {
                string type_name = string.Empty;
                if( execution_node.GetAttr( "Type", ref type_name ) == false )
                {
                    continue;
                }

                System.Type type    = Types.GetType( type_name, "Assembly-CSharp" );

                if( type == null )
                {
                    continue;
                }

                fcMapEventExecution execution_event    = System.Activator.CreateInstance( type ) as fcMapEventExecution;
                if( execution_event == null )
                {
                    continue;
                }

                _LoadTypeField( execution_event, execution_node );

                map_event._executions.Add( execution_event );
            }

            list.Add( map_event );
        }

        return list.ToArray();
    }

    /// <summary>
    /// Appends to _sector_list and _event_group_list without clearing them, so loading twice into
    /// one instance accumulates both. is_res_mgr is passed through to fcXml.Load. Returns true
    /// whenever it reaches the end.
    /// </summary>
    public bool Load( string file_name, bool is_res_mgr = false )
    {
        fcXml xml_file  = new fcXml();
        xml_file.Load( file_name, is_res_mgr );

        fcXmlNode node_root = xml_file.GetRootChild( "MapData" );

        _LoadTypeField( this, node_root );

        var sectors  = node_root.GetChilds( "Sector" );

        foreach( var node_sector in sectors )
        {
            var sector  = new fcMapInfoSector();
            _LoadTypeField( sector, node_sector );

            _LoadMapDataChild( node_sector, sector );

            _sector_list.Add( sector );
        }

        var event_group_nodes    = node_root.GetChilds( "MapEventGroup" );

        if( event_group_nodes != null )
        {
            foreach( var node_event_group in event_group_nodes )
            {
                var event_group     = new fcMapEventGroup();
                _LoadTypeField( event_group, node_event_group );

                // Condition and execution fields survive the conversion below only if their bind
                // type is not none, because _SetEventToData copies by bind type.
                var map_events   = _LoadMapEventChild( node_event_group );

                event_group._event_list.AddRange( map_events );

                var event_group_data    = fcMapEventUtil.CreateMapEventGroupData( event_group );

                if( event_group_data == null )
                {
                    continue;
                }

                _event_group_list.Add( event_group_data );
            }
        }

        return true;
    }

    /// <summary>
    /// For every public field carrying fcXmlMapData, asks fcMapInfoUtil.LoadValueField for the
    /// attribute named there, converted to the field's type. A null answer leaves the field
    /// unchanged, so field initializers act as defaults. The bind type plays no part here.
    /// </summary>
    private void _LoadTypeField(System.Object obj_data, fcXmlNode node)
    {
        var type = obj_data.GetType();
        
        FieldInfo [] m_fields   = type.GetFields();

        foreach( FieldInfo m_field in m_fields )
        {
            var m_atts  = m_field.GetCustomAttributes( true );

            foreach( var m_att in m_atts )
            {
                var m_data_att  = m_att as fcXmlMapDataAttribute;

                if( m_data_att == null )
                {
                    continue;
                }

                var m_data  = fcMapInfoUtil.LoadValueField( m_field.FieldType, m_data_att.p_attr_name, node );

                if( m_data == null )
                {
                    continue;
                }

                m_field.SetValue( obj_data, m_data );
            }
        }
    }

    /// <summary>
    /// Linear search by _index: the first match wins, and null means no sector has that index.
    /// </summary>
    public fcMapInfoSector FindSector( int sector )
    {
        foreach( var node in _sector_list )
        {
            if( node._index == sector )
            {
                return node;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the position of the index-th fcMapInfoSpawn child in the first sector with that
    /// index that has enough spawns, or Vector3.zero when none does; callers cannot tell that
    /// result from a real spawn at the origin. Example: index 2 in a sector holding two spawns is
    /// skipped, and the search moves on to any later sector with the same index.
    /// </summary>
    public Vector3 GetSectorSpawn( int sector, int index = 0 )
    {
        foreach( var node in _sector_list )
        {
            if( node._index == sector )
            {
                var childs  = node.GetChilds<fcMapInfoSpawn>();
                if( childs.Length == 0 )
                {
                    continue;
                }
                if( index >= childs.Length )
                {
                    continue;
                }

                return childs[index]._position;
            }
        }

        return Vector3.zero;
    }


    public void GizmoRender(int current_sector)
    {
        foreach (fcMapInfoSector sector in _sector_list)
        {
            sector.OnDrawGizmos();
        }
    }

    #endregion
}
