/*
 * Applies a quest-completion notice as soon as it is decoded; Update does no further work.
 */
using UnityEngine;

/**
 * 퀘스트완료체크(post 형태)_Ack
 * @since 2015.07.13
 * @version 1.0
 * @see NetWork
 */
public class fcGM_Packet_CompleteQuestAck : fcGameMessage
{
	#region public
	public fcGM_Packet_CompleteQuestAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_CompleteQuestAck glp = new fcPacket_CompleteQuestAck();
		glp.ByteToPacket(pData);
		
		// The step is shifted by one, so a received step of 0 is passed on as 1.
		fcSingleton<fcQuestManager>.Instance.CompleteQuest( glp.quest_key, (int)glp.step + 1 );
	}
	
	public override bool Update()
	{
		return false;
	}
	#endregion public

}
