/*
 * Shows a sector's box and number in the scene and copies the sector to and from a record.
 * SetMapInfoData restores every field that GetMapInfoData stores except the object name.
 */
using UnityEngine;

public class fcMapInfoSectorEdit : MonoBehaviour
{
	public int _index = -1;
	public Vector3 _size = Vector3.one;
	public string _BGM = string.Empty;
	public string _BGM2 = string.Empty;
	public bool _is_show_size = true;

	void OnDrawGizmos()
	{
		if (_is_show_size)
			Gizmos.DrawWireCube(this.transform.position, _size);
		
		// Number icons exist only for indexes 1 to 15; for example index 3 draws "3.png", while -1
		// or 16 draws none.
		if (_index > 0 && _index <= 15)
		    Gizmos.DrawIcon(this.transform.position, _index.ToString() + ".png", false);
	}
	
	public fcMapInfoBase GetMapInfoData()
	{
		return new fcMapInfoSector {
			_name = this.gameObject.name,
			_index = this._index,
			_size = this._size,
			_position = this.gameObject.transform.position,
			_BGM = this._BGM,
			_BGM2 = this._BGM2,
			_show_size = this._is_show_size
		};
	}
	
	public void SetMapInfoData (fcMapInfoBase info_data, fcFilePath file_path)
	{	
		fcMapInfoSector sector_info = info_data as fcMapInfoSector;
		_index = sector_info._index;
		_size = sector_info._size;
		_BGM = sector_info._BGM;
		_BGM2 = sector_info._BGM2;
		_is_show_size = sector_info._show_size;
		this.gameObject.transform.position = sector_info._position;
	}
}
