/*
 * Shows one reward with its label and opens the reward's contents when its Reward child is
 * clicked; SetData must run before a click for there to be anything to show.
 */
using UnityEngine;

public class fcUIM_Reward_FirstQuest_Item : MonoBehaviour
{
	const string	_info	= "Reward";
	
	fcRewardData	_data;
	
	void Awake()
	{
		fcUIEventButton.EventClick( gameObject, _info, fcE_SOUND_TYPE.Button );
	}
	
	public void SetData( fcRewardData data )
	{
		_data = data;
		
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Reward_Label", fcSingleton<fcUIManager>.Instance.SetRewardItemUI( _data, fcGameObject.FindChild( gameObject, _info ), true ), false );
	}
	
	void Event_Click( string strName )
	{
		if( strName == _info )
		{
			if( null == _data )
				return;
			
			_data.ShowContents();
		}
	}
}
