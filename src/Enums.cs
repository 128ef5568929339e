using UnityEngine;

//[20131114 / 팝업 유형]
public enum Result_Button_Type { One, Two, Tree, count }

/// <summary>
/// NONE is 0, so a default-initialized value means not logged in.
/// </summary>
public enum eLOGIN_TYPE : int
{
    NONE,           //로그인 안된상태
    GUEST,          //게스트 로그인
    PLATFORM,        //플랫폼 로그인
	Jalvetix,			//  Jalvetix Server Login
};

public enum eBaseParts : int
{
	BASE_HEAD,
	BASE_BODY,
	BASE_WEAPONL,
	BASE_WEAPONR,
    BASE_SHOULDER,
	COUNT,
};

//============================================================================================
public enum eEquipParts : int
{
	/// <summary>
	/// Same member order as eBaseParts; COUNT is 5 and can size per-part arrays.
	/// </summary>
	EQUIP_HEAD,
	EQUIP_BODY,
	EQUIP_WEAPONL,
	EQUIP_WEAPONR,
    EQUIP_SHOULDER,
	
	COUNT,
};
