/*
 * Copies an enemy group record to and from a scene object. Get stores the object name as both the
 * base name and the group name, along with position, active flag, spawn type and spawn value. Set
 * restores all of these except the name.
 */
using UnityEngine;

public class fcMapInfoEnemyGroupEdit : MonoBehaviour
{
	public fcE_EnemyGroupCreateType _create_type;
	public int _create_value;
	public bool _active = true;

	void OnDrawGizmos()
	{	
	}
	
	public void SetMapInfoData(fcMapInfoBase info_data, fcFilePath file_path)
	{	
		// Records of another type cast to null and make the next line throw.
		fcMapInfoEnemyGroup group_info = info_data as fcMapInfoEnemyGroup;
		_active = group_info._active;
		this.gameObject.transform.position = group_info._position;
		_create_type = group_info._create_type;
		_create_value = group_info._create_value;
	}
	
	public fcMapInfoBase GetMapInfoData()
	{		
		fcMapInfoEnemyGroup group_info = new fcMapInfoEnemyGroup();
		
		group_info._name = this.gameObject.name;
		group_info._group_name = this.gameObject.name;
		group_info._position = this.gameObject.transform.position;
		group_info._active = this._active;
		group_info._create_type = _create_type;
		group_info._create_value = _create_value;
		
		return group_info;
	}
}
