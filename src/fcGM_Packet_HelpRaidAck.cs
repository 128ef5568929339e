/*
 * Reads the result of a raid help request and reports only the no_gameplay_server failure, by
 * showing GT_Helper_Request_Error; every other result passes silently.
 */
using UnityEngine;

public class fcGM_Packet_HelpRaidAck : fcGameMessage
{
	private fcPacket_HelpRaidAck.result_type _type;

	public fcGM_Packet_HelpRaidAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_HelpRaidAck fcPacketHelpRaidAck = new fcPacket_HelpRaidAck();
		fcPacketHelpRaidAck.ByteToPacket(pData);
		this._type = (fcPacket_HelpRaidAck.result_type)fcPacketHelpRaidAck.result;
	}

	public override bool Update()
	{
		if (this._type == fcPacket_HelpRaidAck.result_type.no_gameplay_server)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Helper_Request_Error", fcE_MESSAGE_BOX_TYPE.OK, null);
		}
		return false;
	}
}
