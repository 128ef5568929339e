/*
 * Chooses one of three eight-frame sprite name sets (equipment, artifact or avatar) and passes it
 * to the fcUISpriteEffect on the child "E1". OnEnable resets that effect, so reactivating the slot
 * effect restarts it.
 */
using UnityEngine;

//---------------------------------------------------------------------------------
public class fcUIM_ItemSlotEffect : MonoBehaviour
{
	//---------------------------------------------------------------------------------
	public enum fcE_SLOT_EFFECT_TYPE
	{
		None			= 0,
		Equip			= 1,
		Artifact		= 2,
		Avatar			= 3
	}

	//---------------------------------------------------------------------------------
	// private : 
	//---------------------------------------------------------------------------------
	private string[] _str_name_equip	= new string[] { "UI_e_s_0018_00", "UI_e_s_0018_01", "UI_e_s_0018_02", "UI_e_s_0018_03", "UI_e_s_0018_04", "UI_e_s_0018_05", "UI_e_s_0018_06", "UI_e_s_0018_07" };
	private string[] _str_name_avatar	= new string[] { "UI_e_s_0019_00", "UI_e_s_0019_01", "UI_e_s_0019_02", "UI_e_s_0019_03", "UI_e_s_0019_04", "UI_e_s_0019_05", "UI_e_s_0019_06", "UI_e_s_0019_07" };
	private string[] _str_name_artifact	= new string[] { "UI_e_s_0020_00", "UI_e_s_0020_01", "UI_e_s_0020_02", "UI_e_s_0020_03", "UI_e_s_0020_04", "UI_e_s_0020_05", "UI_e_s_0020_06", "UI_e_s_0020_07" };
	private string[] _str_eff_name		= null;
	private fcUISpriteEffect _se			= null;




	//---------------------------------------------------------------------------------
	void Awake()
	{
		fcGameObject.FindComponent<fcUISpriteEffect>( gameObject, "E1", ref _se );
	}

	//---------------------------------------------------------------------------------
	void OnEnable()
	{
		if( _se != null )
		{
			_se.Reset();
		}
	}

	//---------------------------------------------------------------------------------
	public void Init( fcE_SLOT_EFFECT_TYPE type )
	{
		// None matches no branch, so the array chosen earlier (null on first use) is passed on.
		if( type == fcE_SLOT_EFFECT_TYPE.Equip )
		{
			_str_eff_name = _str_name_equip;
		}
		else if( type == fcE_SLOT_EFFECT_TYPE.Artifact )
		{
			_str_eff_name = _str_name_artifact;
		}
		else if( type == fcE_SLOT_EFFECT_TYPE.Avatar )
		{
			_str_eff_name = _str_name_avatar;
		}

		// Needs the "E1" child found in Awake.
		_se.Init( _str_eff_name, 0.1f );
	}
}
