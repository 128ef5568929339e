/*
 * Wraps the reward scroll view. Init sets the view's type and optional mission and clears old
 * items before rebuilding, because the view's Init reads both values.
 */
using UnityEngine;

public class fcUIM_Reward_UI : MonoBehaviour 
{
	fcUIM_Reward_ScrollView _sv;

	public bool p_show
	{
		get { return gameObject.activeSelf; }
	}
	
	void Awake()
	{
    	_sv = gameObject.GetComponentInChildren<fcUIM_Reward_ScrollView>();
	}	
	
	public void Init( fcE_SUB_MISSION_TYPE type, fcDataInfoMission select_data_mission = null)
	{
		_sv._type = type;
		_sv.DeleteItemAll();
		_sv.p_data_mission = select_data_mission;
		_sv.Init();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}	
}
