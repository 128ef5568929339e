/*
 * Applies a quest reward grant. SetData looks up the quest's data record, updates the quest
 * manager with the rewarded step and refreshes the quest items, keeping the record and step for
 * Update. Update then picks the reward group for that step and, if one reward can be resolved for
 * the player hero's character type, shows it in the reward popup.
 */
using UnityEngine;

/**
 * 퀘스트완료보상(post 형태)_Ack
 * @since 2015.07.13
 * @version 1.0
 * @see NetWork
 */
public class fcGM_Packet_RewardQuestAck : fcGameMessage
{
	#region private var
	private fcDataInfoQuest _data;
	private int _step;
	#endregion private var
	#region public
	public fcGM_Packet_RewardQuestAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		fcPacket_RewardQuestAck glp = new fcPacket_RewardQuestAck();
		glp.ByteToPacket(pData);
		
		_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>( glp.quest_key, fcE_DATAINFO_TYPE.Quest );
		_step = glp.reward_step;
		fcSingleton<fcQuestManager>.Instance.SetQuestInfo(glp.quest_key, glp.reward_step);
		fcSingleton<fcQuestManager>.Instance.GetRewardQuestItemUpdate(glp.quest_key);
	}
	
	public override bool Update()
	{
		// A missing quest record or a step with no group key skips the popup.
		if( _data != null && _data.groupkey_list.ContainsKey(_step) == true )
		{
			fcRewardData reward = null;
			if( fcSingleton<fcDataManager>.Instance._other_data.GetGroupKeyRewardOne(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type, _data.groupkey_list[_step], ref reward) == true )
            {
				fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(reward);
			}
		}
		
		return false;
	}
	#endregion public

}
