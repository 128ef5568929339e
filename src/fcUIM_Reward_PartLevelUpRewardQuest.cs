/*
 * Runs the level-up reward quest section. Awake finds the scroll view and sets the title, and
 * RefleshUI, called by the level-up reward part, fills the scroll view with LevelUpReward quests.
 */
using UnityEngine;

public class fcUIM_Reward_PartLevelUpRewardQuest : MonoBehaviour
{
	private fcUIM_Quest_ScrollView _scr = null;
	public fcUIM_Quest_ScrollView p_scr { get { return _scr; } set { _scr = value; } }

	void Awake()
	{
		fcGameObject.FindComponent<fcUIM_Quest_ScrollView>( gameObject, "ScrollView", ref _scr );

		ResetUILabel();
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Title_Label", "GT_LevelUpReward_Quest" );
	}
	
	public void RefleshUI()
	{
		_scr.CreateItem( fcE_SUB_QUEST_TYPE.LevelUpReward );
	}

	private void Event_Click( string strName )
	{
	}
}
