/*
 * Hands the decoded quest list straight to the quest manager from SetData; Update has no follow-up
 * work and returns false.
 */
using UnityEngine;

/**
 * 퀘스트리스트(post 형태)_Ack
 * @since 2015.07.13
 * @version 1.0
 * @see NetWork
 */
public class fcGM_Packet_GetQuestListAck : fcGameMessage
{
	#region public
	public fcGM_Packet_GetQuestListAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetQuestListAck glp = new fcPacket_GetQuestListAck();
		glp.ByteToPacket(pData);
		
		fcSingleton<fcQuestManager>.Instance.SetQuestInfo(glp);
	}
	
	public override bool Update()
	{
		return false;
	}
	#endregion public

}
