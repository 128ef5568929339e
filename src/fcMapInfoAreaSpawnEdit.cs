/*
 * Copies an area spawn record to and from a scene object. GetMapInfoData builds a new record from
 * the object's name, position, index and range, and SetMapInfoData writes a record's values back.
 */
using UnityEngine;

public class fcMapInfoAreaSpawnEdit : MonoBehaviour
{
	public int _index = 0;
	public float _range = 0f;

	void OnDrawGizmos()
	{
	}
	
	public fcMapInfoBase GetMapInfoData()
	{
		fcMapInfoAreaSpawn info_data = new fcMapInfoAreaSpawn();
		// The object name fills both the area name and the base name.
		info_data._area_name = info_data._name = this.gameObject.name;
		info_data._index = _index;
		info_data._position = this.gameObject.transform.position;
		info_data._range = _range;

		return info_data;
	}
	
	public void SetMapInfoData(fcMapInfoBase info_data, fcFilePath file_path)
	{	
		// Any record of another type casts to null, and the next line then throws.
		fcMapInfoAreaSpawn area_info = info_data as fcMapInfoAreaSpawn;
		
		this.gameObject.name = area_info._name;
		this.gameObject.transform.position = area_info._position;
		_index = area_info._index;
		_range = area_info._range;
	}
}
