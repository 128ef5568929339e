/*
 * Marks the mini map size point with a magenta cube. Its Get and Set methods copy only the
 * object's name and position to and from a record.
 */
using UnityEngine;

public class fcMapInfoMiniMapSizeEdit : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Color save_color = Gizmos.color;
        // The previous gizmo color is saved above and restored below, so other gizmos keep their
        // own color.
        Gizmos.color = Color.magenta;
        Gizmos.DrawCube(this.gameObject.transform.position, Vector3.one * 0.5f);
        Gizmos.color = save_color;
    }

    public fcMapInfoBase GetMapInfoData()
    {
        fcMapInfoMiniMapSize info_data = new fcMapInfoMiniMapSize();
        info_data._name = this.gameObject.name;
        info_data._position = this.gameObject.transform.position;
        return info_data;
    }
    
    public void SetMapInfoData(fcMapInfoBase info_data, fcFilePath file_path)
    {   
        fcMapInfoMiniMapSize info = info_data as fcMapInfoMiniMapSize;
        
        this.gameObject.name = info._name;
        this.gameObject.transform.position = info._position;
    }
}
