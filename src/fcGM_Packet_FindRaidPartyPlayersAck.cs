/*
 * Reads the result of a raid party search; every nonzero result closes the loading window and
 * shows a message.
 */
using UnityEngine;

public class fcGM_Packet_FindRaidPartyPlayersAck : fcGameMessage
{
	private int _result;

	public fcGM_Packet_FindRaidPartyPlayersAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_FindRaidPartyPlayersAck fcPacketFindRaidPartyPlayersAck = new fcPacket_FindRaidPartyPlayersAck();
		fcPacketFindRaidPartyPlayersAck.ByteToPacket(pData);
		this._result = fcPacketFindRaidPartyPlayersAck.result;
	}

	public override bool Update()
	{
		// Unlike the death match search, any nonzero value counts, so results 1 and 5 both end the
		// search, while 0 leaves the window open.
		if (this._result != 0)
		{
			fcSingleton<fcUIManager>.Instance.p_party_loading.Close();
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_10", true), fcE_MESSAGE_BOX_TYPE.OK, null);
		}
		return false;
	}
}
