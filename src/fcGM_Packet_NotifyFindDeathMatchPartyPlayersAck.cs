/*
 * Reacts to a death match search notice by showing the party loading window in its death match
 * mode; the packet is parsed, but none of its fields are kept.
 */
using UnityEngine;

public class fcGM_Packet_NotifyFindDeathMatchPartyPlayersAck : fcGameMessage
{
	public fcGM_Packet_NotifyFindDeathMatchPartyPlayersAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyFindingDeathMatchPartyAck fcPacketNotifyFindingDeathMatchPartyAck = new fcPacket_NotifyFindingDeathMatchPartyAck();
		fcPacketNotifyFindingDeathMatchPartyAck.ByteToPacket(pData);
	}

	public override bool Update()
	{
		fcSingleton<fcUIManager>.Instance.p_party_loading.Show(fcE_Party_Loading_Type.DeathMatch, true);
		return false;
	}
}
