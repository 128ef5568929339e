/*
 * Sends ranking-match requests and maps the ranking-match acknowledgements to message objects. No
 * case sets flag, so _hide_indicator stays false on all of them. Every request except the deck
 * update is an empty packet. The deck update turns a list of skill slots into a fixed nine-entry
 * deck array.
 */
using System.Collections.Generic;

public class fcPacketHandler_RankingMatch : fcPacketHandler
{
	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		switch (eType)
		{
		case fcPacketType.Packet_GetRankingMatchInfoAck:
			fcGameMessage = new fcGM_Packet_GetRankingMatchInfoAck();
			break;
		case fcPacketType.Packet_UpdateRankingMatchDeckInfoAck:
			fcGameMessage = new fcGM_Packet_UpdateRankingMatchDeckInfoAck();
			break;
		case fcPacketType.Packet_GetRankingMatchHistoryAck:
			fcGameMessage = new fcGM_Packet_GetRankingMatchHistoryAck();
			break;
		case fcPacketType.Packet_RemoveRankingMatchCooltimeAck:
			fcGameMessage = new fcGM_Packet_RemoveRankingMatchCooltimeAck();
			break;
		case fcPacketType.Packet_RankingMatchCharacterListAck:
			fcGameMessage = new fcGM_Packet_RankingMatchCharacterListAck();
			break;
		case fcPacketType.Packet_RankingMatchResultAck:
			fcGameMessage = new fcGM_Packet_RankingMatchResultAck();
			break;
		case fcPacketType.Packet_PlayerRewardAck:
			fcGameMessage = new fcGM_Packet_PlayerRewardAck();
			break;
		}
		if (fcGameMessage != null)
		{
			fcGameMessage._hide_indicator = flag;
		}
		return fcGameMessage;
	}

	public void Packet_GetRankingMatchInfoReq()
	{
		fcPacket_GetRankingMatchInfoReq fcPacket_GetRankingMatchInfoReq = new fcPacket_GetRankingMatchInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRankingMatchInfoReq.PacketToByte(), false, 10f);
	}

	public void Packet_RefreshRankingMatchInfoReq()
	{
		fcPacket_RefreshRankingMatchInfoReq fcPacket_RefreshRankingMatchInfoReq = new fcPacket_RefreshRankingMatchInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_RefreshRankingMatchInfoReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Walks slot indices 0 to 8 and, for each, takes the first skill in skill_list whose
	/// _slot_index matches. Skills with other indices are ignored, and empty slots keep the
	/// packet's default entry. The slot field is written one-based, so _slot_index 0 becomes slot 1
	/// and 8 becomes 9. deck_info needs at least nine entries, and a null skill_list throws on the
	/// first Find.
	/// </summary>
	public void Packet_UpdateRankingMatchDeckInfoReq(List<fcSkillSlotInfo> skill_list, int deck_type)
	{
		fcPacket_UpdateRankingMatchDeckInfoReq fcPacket_UpdateRankingMatchDeckInfoReq = new fcPacket_UpdateRankingMatchDeckInfoReq();
		for (int i = 0; i < 9; i++)
		{
			fcSkillSlotInfo fcSkillSlotInfo = skill_list.Find((fcSkillSlotInfo item) => item._slot_index == i);
			if (fcSkillSlotInfo != null)
			{
				fcPacket_UpdateRankingMatchDeckInfoReq.deck_info[i].skill_key = fcSkillSlotInfo._skill_key;
				fcPacket_UpdateRankingMatchDeckInfoReq.deck_info[i].slot = (byte)(fcSkillSlotInfo._slot_index + 1);
			}
		}
		// deck_type is narrowed to ushort, so a negative value wraps: -1 becomes 65535.
		fcPacket_UpdateRankingMatchDeckInfoReq.item_deck_type = (ushort)deck_type;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_UpdateRankingMatchDeckInfoReq.PacketToByte(), false, 10f);
	}

	public void Packet_GetRankingMatchHistoryReq()
	{
		fcPacket_GetRankingMatchHistoryReq fcPacket_GetRankingMatchHistoryReq = new fcPacket_GetRankingMatchHistoryReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRankingMatchHistoryReq.PacketToByte(), false, 10f);
	}

	public void Packet_RemoveRankingMatchCooltimeReq()
	{
		fcPacket_RemoveRankingMatchCooltimeReq fcPacket_RemoveRankingMatchCooltimeReq = new fcPacket_RemoveRankingMatchCooltimeReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_RemoveRankingMatchCooltimeReq.PacketToByte(), false, 10f);
	}

	public void Packet_RankingMatchRewardReq()
	{
		fcPacket_RankingMatchRewardReq fcPacket_RankingMatchRewardReq = new fcPacket_RankingMatchRewardReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_RankingMatchRewardReq.PacketToByte(), false, 10f);
	}
}
