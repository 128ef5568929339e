/*
 * Copies an enemy spawn record to and from a scene object. SetMapInfoData applies the record's
 * key, position, facing, respawn time, spawn range, agent flag, spawn rate and count to this
 * component and its transform. GetMapInfoData reads the same values back into a new record, with
 * the name taken from the object.
 */
using UnityEngine;

public class fcMapInfoEnemyEdit : MonoBehaviour
{
	public int _data_key = 0;
	public float _respawn_time = 0f;
	public float _create_range = 0f;
	public bool _no_agent = false;
    public int _create_rate = 100;
    public int _create_count = 1;
    
	void OnDrawGizmos ()
	{
	    // Draws the named icon from the gizmo icon folder, so the spawn point shows without a
	    // mesh.
	    Gizmos.DrawIcon(transform.position, "Enemy.png", false);
	}
	
	/// <summary>
	/// The object name is left unchanged here, although GetMapInfoData reads it.
	/// </summary>
	public void SetMapInfoData (fcMapInfoBase info_data, fcFilePath file_path)
	{
		fcMapInfoEnemy enemy_info_data = info_data as fcMapInfoEnemy;
		this._data_key = enemy_info_data._data_key;
		this.gameObject.transform.position = enemy_info_data._position;
		this._respawn_time = enemy_info_data._respawn_time;
		// Setting forward rebuilds the rotation from one direction, so roll about that axis is not
		// restored.
		this.gameObject.transform.forward = enemy_info_data._forward;
		this._create_range = enemy_info_data._create_range;
		this._no_agent = enemy_info_data._no_agent;
        this._create_rate = enemy_info_data._create_rate;
        this._create_count = enemy_info_data._create_count;
	}

	public fcMapInfoBase GetMapInfoData ()
	{		
		fcMapInfoEnemy enemy_info_data = new fcMapInfoEnemy ();
		
		// Both the enemy name and the base name come from the scene object's name.
		enemy_info_data._enemy_name = enemy_info_data._name = this.gameObject.name;
		enemy_info_data._position = this.gameObject.transform.position;
		enemy_info_data._data_key = this._data_key;
		enemy_info_data._respawn_time = this._respawn_time;
		enemy_info_data._forward = this.gameObject.transform.forward;
		enemy_info_data._create_range = this._create_range;
		enemy_info_data._no_agent = this._no_agent;
        enemy_info_data._create_rate = this._create_rate;
        enemy_info_data._create_count = this._create_count;

		return enemy_info_data as fcMapInfoBase;
	}
}
