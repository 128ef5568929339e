/*
 * Stores the death match reward state from the packet on the player info and refreshes the death
 * match label when that UI exists.
 */
using UnityEngine;

public class fcGM_Packet_DeathMatchInfoAck : fcGameMessage
{
	public fcGM_Packet_DeathMatchInfoAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_DeathMatchInfoAck fcPacketDeathMatchInfoAck = new fcPacket_DeathMatchInfoAck();
		fcPacketDeathMatchInfoAck.ByteToPacket(pData);
		fcSingleton<fcPlayerInfo>.Instance.p_death_match_reward_type = fcPacketDeathMatchInfoAck.rewarded;
		// Both checks are needed because either the stage UI or its death match panel may be
		// absent; the reward state is saved either way.
		if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_deathmatch != null)
		{
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_deathmatch.UpdateLabel(fcPacketDeathMatchInfoAck);
		}
	}

	public override bool Update()
	{
		return false;
	}
}
