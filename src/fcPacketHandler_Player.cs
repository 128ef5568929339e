/*
 * Maps the three player skill-point acknowledgements to message objects and sends requests that
 * set or clear a skill's points. No case sets flag, so every message created here has
 * _hide_indicator false.
 */
using UnityEngine;

public class fcPacketHandler_Player : fcPacketHandler
{
	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		switch (eType)
		{
		case fcPacketType.Packet_SetPlayerSkillPointAck:
			fcGameMessage = new fcGM_Packet_SetPlayerSkillPointAck();
			break;
		case fcPacketType.Packet_GetPlayerSkillPointAck:
			fcGameMessage = new fcGM_Packet_GetPlayerSkillPointAck();
			break;
		case fcPacketType.Packet_ClearPlayerSkillPointAck:
			fcGameMessage = new fcGM_Packet_ClearPlayerSkillPointAck();
			break;
		}
		if (fcGameMessage != null)
		{
			fcGameMessage._hide_indicator = flag;
		}
		return fcGameMessage;
	}

	/// <summary>
	/// Both ints are narrowed to short without a range check, so values outside -32768 to 32767
	/// wrap. For example, up_point 40000 is sent as -25536.
	/// </summary>
	public void Packet_SetPlayerSkillPointReq(int skill_key, int up_point)
	{
		fcPacket_SetPlayerSkillPointReq fcPacket_SetPlayerSkillPointReq = new fcPacket_SetPlayerSkillPointReq();
		fcPacket_SetPlayerSkillPointReq.player_skill.skill_key = (short)skill_key;
		fcPacket_SetPlayerSkillPointReq.player_skill.point = (short)up_point;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_SetPlayerSkillPointReq.PacketToByte(), false, 10f);
	}

	public void Packet_ClearPlayerSkillPointReq()
	{
		fcPacket_ClearPlayerSkillPointReq fcPacket_ClearPlayerSkillPointReq = new fcPacket_ClearPlayerSkillPointReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_ClearPlayerSkillPointReq.PacketToByte(), false, 10f);
	}
}
