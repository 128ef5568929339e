/*
 * Reports a failed raid battle start: during SetData, any nonzero result shows a message box with
 * GT_Raid_System_Message_9, and Update does nothing.
 */
using UnityEngine;

public class fcGM_Packet_StartRaidBattleAck : fcGameMessage
{
	public fcGM_Packet_StartRaidBattleAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_StartRaidBattleAck fcPacketStartRaidBattleAck = new fcPacket_StartRaidBattleAck();
		fcPacketStartRaidBattleAck.ByteToPacket(pData);
		if (fcPacketStartRaidBattleAck.result != 0)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_9", true), fcE_MESSAGE_BOX_TYPE.OK, null);
		}
	}

	public override bool Update()
	{
		return false;
	}
}
