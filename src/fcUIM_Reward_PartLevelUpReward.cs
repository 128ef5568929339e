/*
 * Holds the level-up package and level-up reward-quest sections, found on the children
 * "LevelUpPackageQuest" and "LevelUpRewardQuest". ChangePart refreshes the package section first
 * and then the quest list.
 */
using UnityEngine;

public class fcUIM_Reward_PartLevelUpReward : fcUIPart
{
	private fcUIM_Reward_PartLevelUpPackageQuest _package = null;
	public fcUIM_Reward_PartLevelUpPackageQuest p_package { get { return _package; } set { _package = value; } }
	
	private fcUIM_Reward_PartLevelUpRewardQuest _quest= null;
	public fcUIM_Reward_PartLevelUpRewardQuest p_quest { get { return _quest; } set { _quest = value; } }

	void Awake()
	{
		// Both components must be found here, because ChangePart calls them without a null check.
		fcGameObject.FindComponent<fcUIM_Reward_PartLevelUpPackageQuest>( gameObject, "LevelUpPackageQuest", ref _package );
		fcGameObject.FindComponent<fcUIM_Reward_PartLevelUpRewardQuest>( gameObject, "LevelUpRewardQuest", ref _quest );
	}
	
	public void ResetUILabel()
	{
	}
	
	public override void ChangePart()
	{
		_package.RefleshUI();
		_quest.RefleshUI();
	}
	
	public override void ClosePart(){}
	
	public override bool OnBack() {	return	false; }
	
	private void Event_Click( string strName )
	{
	}
}
