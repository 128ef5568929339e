/*
 * Marks a field with the XML name it is loaded from, plus a server flag and a bind type. Of these
 * three values, the loader in fcMapInfo reads only p_attr_name.
 */
using System;

/// <summary>
/// xml的属性 option
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
public class fcXmlMapDataAttribute : System.Attribute
{
    private string _name;
    private bool _server;
    private MapEvent_Bind_Type _bind_type = MapEvent_Bind_Type.none;

    public fcXmlMapDataAttribute(string name, bool server = false, MapEvent_Bind_Type bind_type = MapEvent_Bind_Type.none)
    {
        _name = name;
        _bind_type = bind_type;
        _server = server;
    }

    public string p_attr_name
    {
        get
        {
            return _name;
        }
    }

    public bool p_server
    {
        get
        {
            return _server;
        }
    }

    public MapEvent_Bind_Type p_bind_type
    {
        get
        {
            return _bind_type;
        }
    }
}
