/*
 * Records the training-zone host's battle uid in the training-zone manager during SetData, and
 * Update then refreshes the training-zone button on the battle UI if that UI exists. The message
 * is flagged as a battle message.
 */
using UnityEngine;

/**
 * 트레이닝존 호스크 배틀UID Ack
 * @since 2015.06.02
 * @version 1.0
 * @see NetWork
 */
public class fcGM_Packet_SetTrainingzoneHostUidAck : fcGameMessage
{
	#region public
	public fcGM_Packet_SetTrainingzoneHostUidAck() {

	}

	public override bool p_is_battle_message { get { return true; } }

	public override void SetData(byte[] pData)
	{
		fcPacket_SetTrainingzoneHostUidAck glp = new fcPacket_SetTrainingzoneHostUidAck();
		glp.ByteToPacket(pData);
		fcSingleton<fcTrainingzoneManager>.Instance.p_host_uid = glp.host_uid;
	}
	
	public override bool Update()
	{
		if(fcSingleton<fcUIManager>.Instance.p_battle_ui != null) fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateTrainingZoneButton();
		return false;
	}
	#endregion public
}
