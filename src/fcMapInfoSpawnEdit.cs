/*
 * Scene component standing for one spawn point: it draws a spawn icon at its position and converts
 * itself to and from an fcMapInfoSpawn carrying name, index and position.
 */
using UnityEngine;

public class fcMapInfoSpawnEdit : MonoBehaviour
{
    public int _index;

    #region Funtession
    void OnDrawGizmos() 
    {
        string name = "spawn.png";

        Gizmos.DrawIcon ( transform.position, name, false );
    }
    #endregion

    #region Load/Save

    public fcMapInfoBase GetMapInfoData()
    {
        fcMapInfoSpawn m_map_info = new fcMapInfoSpawn();

        m_map_info._name    = gameObject.name;
        m_map_info._index   = _index;
        m_map_info._position= gameObject.transform.position;

        return m_map_info;
    }

    /// <summary>
    /// info_data must be an fcMapInfoSpawn; any other type makes the as-cast null and the next line
    /// throw.
    /// </summary>
    public void SetMapInfoData( fcMapInfoBase info_data, fcFilePath file_path )
    {
        fcMapInfoSpawn m_map_info_data = info_data as fcMapInfoSpawn ;

        this.gameObject.name            = m_map_info_data._name;
        this.gameObject.transform.position  = m_map_info_data._position;
        _index  = m_map_info_data._index;
    }
    #endregion
}
