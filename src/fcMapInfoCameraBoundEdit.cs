/*
 * Marks a camera bound point in the scene and copies it to and from a record. The gizmo draws a
 * small cube at the object's position, and the Get and Set methods carry only its name and
 * position.
 */
using UnityEngine;

public class fcMapInfoCameraBoundEdit : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Color save_color = Gizmos.color;
        // A half blend of magenta and red tells this marker apart from the plain magenta mini map
        // marker. The saved color is put back afterwards so later gizmos are not tinted.
        Gizmos.color = Color.Lerp(Color.magenta, Color.red, 0.5f);
        Gizmos.DrawCube(this.gameObject.transform.position, Vector3.one * 0.5f);
        Gizmos.color = save_color;
    }
    
    public fcMapInfoBase GetMapInfoData()
    {
        fcMapInfoCameraBound info_data = new fcMapInfoCameraBound();
        info_data._name = this.gameObject.name;
        info_data._position = this.gameObject.transform.position;

        return info_data;
    }
    
    public void SetMapInfoData(fcMapInfoBase info_data, fcFilePath file_path)
    {   
        fcMapInfoCameraBound info = info_data as fcMapInfoCameraBound;
        
        this.gameObject.name = info._name;
        this.gameObject.transform.position = info._position;
    }
}
