/*
 * Replaces the party manager's death match loading list with the players from the packet; all the
 * work happens in SetData, and Update does nothing.
 */
using UnityEngine;

public class fcGM_Packet_DeathMatchCharacterListAck : fcGameMessage
{
	public fcGM_Packet_DeathMatchCharacterListAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_DeathMatchCharacterListAck fcPacketDeathMatchCharacterListAck = new fcPacket_DeathMatchCharacterListAck();
		fcPacketDeathMatchCharacterListAck.ByteToPacket(pData);
		// Clearing first keeps players from an earlier packet from piling up alongside the new
		// ones.
		fcSingleton<fcPartyManager>.Instance.p_death_match_loading_info.Clear();
		foreach (DeathMatchPlayer player in fcPacketDeathMatchCharacterListAck.players)
		{
			fcSingleton<fcPartyManager>.Instance.p_death_match_loading_info.Add(player);
		}
	}

	public override bool Update()
	{
		return false;
	}
}
