/*
 * Component that holds a file path and one map data object for editing.
 */
using UnityEngine;

public class fcMapDataEdit : MonoBehaviour
{
    public string _file_path = string.Empty;
    public fcMapData _map_data = new fcMapData();
}
