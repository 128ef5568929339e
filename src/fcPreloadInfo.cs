/*
 * fcPreloadInfo is one cached object with its type, its upper-case key and the preload group it
 * belongs to. fcAsyncLoadQueueInfo is an asynchronous load request whose callback and parameter
 * lists are filled in pairs, so index i of one matches index i of the other.
 */
using UnityEngine;

public class fcPreloadInfo
{
    public fcE_Preload_Type        m_ePreloadType;
    public System.Type      m_ResType;
    public UnityEngine.Object        m_obj;
    public string           m_strFileName = string.Empty;
}
//---------------------------------------------------------------
// 본게임 들어가기전
public class fcAsyncLoadQueueInfo
{
    public System.Type _type;
    public string _file_name = string.Empty;
    public System.Collections.Generic.List<LoadAsyncCallback> _complete_call_list = new System.Collections.Generic.List<LoadAsyncCallback>();
    public System.Collections.Generic.List<object> _param_list = new System.Collections.Generic.List<object>();
}
