/*
 * Reads the result of a death match party search and, on result 1, closes the loading window and
 * shows a message box with the GT_DeathMatch_Diabel_Time text.
 */
using UnityEngine;

public class fcGM_Packet_FindDeathMatchPartyPlayersAck : fcGameMessage
{
	private int _result;

	public fcGM_Packet_FindDeathMatchPartyPlayersAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_FindDeathMatchPartyAck fcPacketFindDeathMatchPartyAck = new fcPacket_FindDeathMatchPartyAck();
		fcPacketFindDeathMatchPartyAck.ByteToPacket(pData);
		this._result = fcPacketFindDeathMatchPartyAck.result;
	}

	public override bool Update()
	{
		// Result 0, and any value other than 1, leaves the loading window open with no message.
		if (this._result == 0)
		{
			return false;
		}
		if (this._result == 1)
		{
			fcSingleton<fcUIManager>.Instance.p_party_loading.Close();
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_DeathMatch_Diabel_Time", true), fcE_MESSAGE_BOX_TYPE.OK, null);
		}
		return false;
	}
}
