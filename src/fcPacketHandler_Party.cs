/*
 * Builds and sends the raid, death-match and help-raid party requests, and maps the server's party
 * acknowledgement packet types to message objects. Each request method fills a packet from the
 * fcPlayerInfo and fcPartyManager singletons, turns it into bytes with PacketToByte and hands them
 * to fcNetManager.Send. Replies come back through FindPaketMessage, which only creates the
 * matching message object. Most follow-up requests read the current party number from
 * fcPartyManager.p_party_info, so a party has to be created or joined first. Some requests clear
 * fcPartyManager before sending, and two are skipped while the connection is down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcPacketHandler_Party : fcPacketHandler
{
	/// <summary>
	/// Returns a new message for each party acknowledgement type and null for any other type. flag
	/// starts false, and only the death-match info and reward cases set it. It is copied into
	/// _hide_indicator only when a message was created, so a null result is never touched.
	/// </summary>
	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		switch (eType)
		{
		case fcPacketType.Packet_CreateRaidPartyAck:
			fcGameMessage = new fcGM_Packet_CreateRaidPartyAck();
			break;
		case fcPacketType.Packet_GetRaidPartyPlayersAck:
			fcGameMessage = new fcGM_Packet_GetRaidPartyPlayersAck();
			break;
		case fcPacketType.Packet_AddRaidPartyPlayerAck:
			fcGameMessage = new fcGM_Packet_AddRaidPartyPlayerAck();
			break;
		case fcPacketType.Packet_RemoveRaidPartyPlayerAck:
			fcGameMessage = new fcGM_Packet_RemoveRaidPartyPlayerAck();
			break;
		case fcPacketType.Packet_FindRaidPartyPlayersAck:
			fcGameMessage = new fcGM_Packet_FindRaidPartyPlayersAck();
			break;
		case fcPacketType.Packet_CancelFindingRaidPartyPlayersAck:
			fcGameMessage = new fcGM_Packet_CancelFindingRaidPartyPlayersAck();
			break;
		case fcPacketType.Packet_RaidPartyPlayerReadyAck:
			fcGameMessage = new fcGM_Packet_RaidPartyPlayerReadyAck();
			break;
		case fcPacketType.Packet_CreateDeathMatchPartyAck:
			fcGameMessage = new fcGM_Packet_CreateDeathMatchPartyAck();
			break;
		case fcPacketType.Packet_GetDeathMatchPartyPlayersAck:
			fcGameMessage = new fcGM_Packet_GetDeathMatchPartyPlayersAck();
			break;
		case fcPacketType.Packet_AddDeathMatchPartyPlayerAck:
			fcGameMessage = new fcGM_Packet_AddDeathMatchPartyPlayerAck();
			break;
		case fcPacketType.Packet_RemoveDeathMatchPartyPlayerAck:
			fcGameMessage = new fcGM_Packet_RemoveDeathMatchPartyPlayerAck();
			break;
		// The enum label and the message class name differ here (FindDeathMatchPartyAck builds
		// ...FindDeathMatchPartyPlayersAck), so trace replies by case label, not by class name.
		case fcPacketType.Packet_FindDeathMatchPartyAck:
			fcGameMessage = new fcGM_Packet_FindDeathMatchPartyPlayersAck();
			break;
		case fcPacketType.Packet_NotifyFindingDeathMatchPartyAck:
			fcGameMessage = new fcGM_Packet_NotifyFindDeathMatchPartyPlayersAck();
			break;
		case fcPacketType.Packet_CancelFindingDeathMatchPartyAck:
			fcGameMessage = new fcGM_Packet_CancelFindingDeathMatchPartyPlayersAck();
			break;
		case fcPacketType.Packet_DeathMatchCharacterListAck:
			fcGameMessage = new fcGM_Packet_DeathMatchCharacterListAck();
			break;
		case fcPacketType.Packet_DeathMatchInfoAck:
			fcGameMessage = new fcGM_Packet_DeathMatchInfoAck();
			flag = true;
			break;
		case fcPacketType.Packet_GetDeathMatchRewardAck:
			fcGameMessage = new fcGM_Packet_GetDeathMatchRewardAck();
			flag = true;
			break;
		case fcPacketType.Packet_DeathMatchPartyPlayerReadyAck:
			fcGameMessage = new fcGM_Packet_DeathMatchPartyPlayerReadyAck();
			break;
		case fcPacketType.Packet_NotifyPartyMasterChangedAck:
			fcGameMessage = new fcGM_Packet_NotifyPartyMasterChangedAck();
			break;
		case fcPacketType.Packet_NotifyPartyChangedAck:
			fcGameMessage = new fcGM_Packet_NotifyPartyChangedAck();
			break;
		case fcPacketType.Packet_StartRaidBattleAck:
			fcGameMessage = new fcGM_Packet_StartRaidBattleAck();
			break;
		case fcPacketType.Packet_NotifyFindingRaidPartyPlayersAck:
			fcGameMessage = new fcGM_Packet_NotifyFindingRaidPartyPlayersAck();
			break;
		case fcPacketType.Packet_NotifyPartyPlayerReadyAck:
			fcGameMessage = new fcGM_Packet_NotifyPartyPlayerReadyAck();
			break;
		case fcPacketType.Packet_PartyPlayerConnectedAck:
			fcGameMessage = new fcGM_Packet_PartyPlayerConnectedAck();
			break;
		case fcPacketType.Packet_PartyPlayerBattleAck:
			fcGameMessage = new fcGM_Packet_PartyPlayerBattleAck();
			break;
		case fcPacketType.Packet_NotifyPartyPlayerBattleAck:
			fcGameMessage = new fcGM_Packet_NotifyPartyPlayerBattleAck();
			break;
		case fcPacketType.Packet_NotifyPartyPlayerConnectedAck:
			fcGameMessage = new fcGM_Packet_NotifyPartyPlayerConnectedAck();
			break;
		case fcPacketType.Packet_GetNeedsOfHelpRaidAck:
			fcGameMessage = new fcGM_Packet_GetNeedsOfHelpRaidAck();
			break;
		case fcPacketType.Packet_HelpRaidAck:
			fcGameMessage = new fcGM_Packet_HelpRaidAck();
			break;
		case fcPacketType.Packet_CancelHelpRaidAck:
			fcGameMessage = new fcGM_Packet_CancelHelpRaidAck();
			break;
		case fcPacketType.Packet_NotifyFindingHelpRaidPartyPlayersAck:
			fcGameMessage = new fcGM_Packet_NotifyFindingHelpRaidPartyPlayersAck();
			break;
		case fcPacketType.Packet_GetRaidWaitingPlayerCountAck:
			fcGameMessage = new fcGM_Packet_GetRaidWaitingPlayerCountAck();
			break;
		}
		if (fcGameMessage != null)
		{
			fcGameMessage._hide_indicator = flag;
		}
		return fcGameMessage;
	}

	/// <summary>
	/// Creates a raid party for map_key with the local player as its first member. gameplay_no is
	/// always sent as 0, and the stored account number is cast to ulong. fcPlayerInfo.m_PlayerHero
	/// must be set, because its character key is read for hero_key.
	/// </summary>
	public void Packet_CreateRaidPartyReq(int map_key)
	{
		fcPacket_CreateRaidPartyReq fcPacket_CreateRaidPartyReq = new fcPacket_CreateRaidPartyReq();
		fcPacket_CreateRaidPartyReq.party_player_info.player_no = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;
		fcPacket_CreateRaidPartyReq.party_player_info.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
		fcPacket_CreateRaidPartyReq.party_player_info.gameplay_no = 0;
		fcPacket_CreateRaidPartyReq.content_map_key = map_key;
		fcPacket_CreateRaidPartyReq.party_player_info.hero_key = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._key;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_CreateRaidPartyReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Calls Clear on fcPartyManager before asking for party_no's member list, so whatever the
	/// manager held is reset before the reply is handled.
	/// </summary>
	public void Packet_GetRaidPartyPlayersReq(ulong party_no)
	{
		fcPacket_GetRaidPartyPlayersReq fcPacket_GetRaidPartyPlayersReq = new fcPacket_GetRaidPartyPlayersReq();
		fcPacket_GetRaidPartyPlayersReq.party_no = party_no;
		fcSingleton<fcPartyManager>.Instance.Clear();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRaidPartyPlayersReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Joins raid party party_no with the same player fields used at creation. map_key comes from
	/// the mission already stored in fcPartyManager.p_party_info, so p_party_info._mission has to
	/// be filled before this call.
	/// </summary>
	public void Packet_AddRaidPartyPlayerReq(ulong party_no)
	{
		fcPacket_AddRaidPartyPlayerReq fcPacket_AddRaidPartyPlayerReq = new fcPacket_AddRaidPartyPlayerReq();
		fcPacket_AddRaidPartyPlayerReq.party_no = party_no;
		fcPacket_AddRaidPartyPlayerReq.party_player_info.player_no = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;
		fcPacket_AddRaidPartyPlayerReq.party_player_info.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
		fcPacket_AddRaidPartyPlayerReq.party_player_info.gameplay_no = 0;
		fcPacket_AddRaidPartyPlayerReq.party_player_info.hero_key = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._key;
		fcPacket_AddRaidPartyPlayerReq.map_key = fcSingleton<fcPartyManager>.Instance.p_party_info._mission._key;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_AddRaidPartyPlayerReq.PacketToByte(), false, 10f);
	}

	public void Packet_RemoveRaidPartyPlayerReq()
	{
		fcPacket_RemoveRaidPartyPlayerReq fcPacket_RemoveRaidPartyPlayerReq = new fcPacket_RemoveRaidPartyPlayerReq();
		// The party number is copied into the packet before Clear runs below, so the request still
		// names the party being left.
		fcPacket_RemoveRaidPartyPlayerReq.party_no = fcSingleton<fcPartyManager>.Instance.p_party_info._no;
		fcPacket_RemoveRaidPartyPlayerReq.reason = 0;
		// Clears the members and mission before sending; the party number goes when the removal
		// comes back (fcGM_Packet_RemovePartyPlayerAck).
		fcSingleton<fcPartyManager>.Instance.Clear();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_RemoveRaidPartyPlayerReq.PacketToByte(), false, 10f);
	}

	public void Packet_FindRaidPartyPlayersReq(fcDataInfoMission mi)
	{
		fcPacket_FindRaidPartyPlayersReq fcPacket_FindRaidPartyPlayersReq = new fcPacket_FindRaidPartyPlayersReq();
		// mi serves only as a null guard: when it is null the method returns without sending. None
		// of its fields go into the packet, which carries just the current party number.
		if (mi == null)
		{
			return;
		}
		fcPacket_FindRaidPartyPlayersReq.party_no = fcSingleton<fcPartyManager>.Instance.p_party_info._no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_FindRaidPartyPlayersReq.PacketToByte(), false, 10f);
	}

	public void Packet_CancelFindingRaidPartyPlayersReq()
	{
		fcPacket_CancelFindingRaidPartyPlayersReq fcPacket_CancelFindingRaidPartyPlayersReq = new fcPacket_CancelFindingRaidPartyPlayersReq();
		fcPacket_CancelFindingRaidPartyPlayersReq.party_no = fcSingleton<fcPartyManager>.Instance.p_party_info._no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_CancelFindingRaidPartyPlayersReq.PacketToByte(), false, 10f);
	}

	public void Packet_StartRaidBattleReq(int mission_key)
	{
		fcPacket_StartRaidBattleReq fcPacket_StartRaidBattleReq = new fcPacket_StartRaidBattleReq();
		// mission_key is looked up only to confirm that a Mission data entry exists. An unknown
		// key sends nothing, and the key itself is not put in the packet, which carries only the
		// party number.
		fcDataInfoMission dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
		if (dataInfo == null)
		{
			return;
		}
		fcPacket_StartRaidBattleReq.party_no = fcSingleton<fcPartyManager>.Instance.p_party_info._no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_StartRaidBattleReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// is_ready is passed through unchanged, so this one method reports both ready and not-ready
	/// for the current raid party.
	/// </summary>
	public void Packet_RaidPartyPlayerReadyReq(bool is_ready)
	{
		fcPacket_RaidPartyPlayerReadyReq fcPacket_RaidPartyPlayerReadyReq = new fcPacket_RaidPartyPlayerReadyReq();
		fcPacket_RaidPartyPlayerReadyReq.party_no = fcSingleton<fcPartyManager>.Instance.p_party_info._no;
		fcPacket_RaidPartyPlayerReadyReq.ready = is_ready;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_RaidPartyPlayerReadyReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Death-match counterpart of the raid ready request. It also takes the party number from
	/// fcPartyManager.
	/// </summary>
	public void Packet_DeathMatchPartyPlayerReadyReq(bool is_ready)
	{
		fcPacket_DeathMatchPartyPlayerReadyReq fcPacket_DeathMatchPartyPlayerReadyReq = new fcPacket_DeathMatchPartyPlayerReadyReq();
		fcPacket_DeathMatchPartyPlayerReadyReq.party_no = fcSingleton<fcPartyManager>.Instance.p_party_info._no;
		fcPacket_DeathMatchPartyPlayerReadyReq.ready = is_ready;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_DeathMatchPartyPlayerReadyReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Fills only the player number, the account number and a zero gameplay_no. No hero key or map
	/// key is sent when creating a death-match party.
	/// </summary>
	public void Packet_CreateDeathMatchPartyReq()
	{
		fcPacket_CreateDeathMatchPartyReq fcPacket_CreateDeathMatchPartyReq = new fcPacket_CreateDeathMatchPartyReq();
		fcPacket_CreateDeathMatchPartyReq.party_player_info.player_no = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;
		fcPacket_CreateDeathMatchPartyReq.party_player_info.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
		fcPacket_CreateDeathMatchPartyReq.party_player_info.gameplay_no = 0;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_CreateDeathMatchPartyReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Sends only party_no, and fcPartyManager is left as it is while the member list is requested.
	/// </summary>
	public void Packet_GetDeathMatchPartyPlayersReq(ulong party_no)
	{
		fcPacket_GetDeathMatchPartyPlayersReq fcPacket_GetDeathMatchPartyPlayersReq = new fcPacket_GetDeathMatchPartyPlayersReq();
		fcPacket_GetDeathMatchPartyPlayersReq.party_no = party_no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetDeathMatchPartyPlayersReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Joins death-match party party_no with the local player's numbers and a zero gameplay_no. No
	/// map key or hero key is sent.
	/// </summary>
	public void Packet_AddDeathMatchPartyPlayerReq(ulong party_no)
	{
		fcPacket_AddDeathMatchPartyPlayerReq fcPacket_AddDeathMatchPartyPlayerReq = new fcPacket_AddDeathMatchPartyPlayerReq();
		fcPacket_AddDeathMatchPartyPlayerReq.party_no = party_no;
		fcPacket_AddDeathMatchPartyPlayerReq.party_player_info.player_no = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;
		fcPacket_AddDeathMatchPartyPlayerReq.party_player_info.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
		fcPacket_AddDeathMatchPartyPlayerReq.party_player_info.gameplay_no = 0;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_AddDeathMatchPartyPlayerReq.PacketToByte(), false, 10f);
	}

	public void Packet_RemoveDeathMatchPartyPlayerReq()
	{
		fcPacket_RemoveDeathMatchPartyPlayerReq fcPacket_RemoveDeathMatchPartyPlayerReq = new fcPacket_RemoveDeathMatchPartyPlayerReq();
		// The party number is captured before Clear runs, the same order the raid removal uses.
		// This packet carries no reason field.
		fcPacket_RemoveDeathMatchPartyPlayerReq.party_no = fcSingleton<fcPartyManager>.Instance.p_party_info._no;
		fcSingleton<fcPartyManager>.Instance.Clear();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_RemoveDeathMatchPartyPlayerReq.PacketToByte(), false, 10f);
	}

	public void Packet_FindDeathMatchPartyPlayersReq(fcDataInfoMission mi)
	{
		fcPacket_FindDeathMatchPartyReq fcPacket_FindDeathMatchPartyReq = new fcPacket_FindDeathMatchPartyReq();
		// Same null guard as the raid search: mi only decides whether anything is sent.
		if (mi == null)
		{
			return;
		}
		fcPacket_FindDeathMatchPartyReq.party_no = fcSingleton<fcPartyManager>.Instance.p_party_info._no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_FindDeathMatchPartyReq.PacketToByte(), false, 10f);
	}

	public void Packet_CancelFindingDeathMatchPartyPlayersReq()
	{
		fcPacket_CancelFindingDeathMatchPartyReq fcPacket_CancelFindingDeathMatchPartyReq = new fcPacket_CancelFindingDeathMatchPartyReq();
		fcPacket_CancelFindingDeathMatchPartyReq.party_no = fcSingleton<fcPartyManager>.Instance.p_party_info._no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_CancelFindingDeathMatchPartyReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// DeathMatchInfoReq and GetDeathMatchRewardReq are the only requests here that pass true as
	/// Send's second argument. Their acknowledgements are also the only party replies with
	/// _hide_indicator set.
	/// </summary>
	public void DeathMatchInfoReq()
	{
		fcPacket_DeathMatchInfoReq fcPacket_DeathMatchInfoReq = new fcPacket_DeathMatchInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_DeathMatchInfoReq.PacketToByte(), true, 10f);
	}

	public void GetDeathMatchRewardReq()
	{
		fcPacket_GetDeathMatchRewardReq fcPacket_GetDeathMatchRewardReq = new fcPacket_GetDeathMatchRewardReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetDeathMatchRewardReq.PacketToByte(), true, 10f);
	}

	public void GetNeedsOfHelpRaidReq()
	{
		// While fcNetManager reports no connection the call is silently dropped, so callers need
		// no connection check of their own.
		if (fcSingleton<fcNetManager>.Instance.IsConnected())
		{
			fcPacket_GetNeedsOfHelpRaidReq fcPacket_GetNeedsOfHelpRaidReq = new fcPacket_GetNeedsOfHelpRaidReq();
			fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetNeedsOfHelpRaidReq.PacketToByte(), false, 10f);
		}
	}

	/// <summary>
	/// HelpRaidReq and CancelHelpRaidReq send empty packets with no party number, and neither
	/// checks the connection first.
	/// </summary>
	public void HelpRaidReq()
	{
		fcPacket_HelpRaidReq fcPacket_HelpRaidReq = new fcPacket_HelpRaidReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_HelpRaidReq.PacketToByte(), false, 10f);
	}

	public void CancelHelpRaidReq()
	{
		fcPacket_CancelHelpRaidReq fcPacket_CancelHelpRaidReq = new fcPacket_CancelHelpRaidReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_CancelHelpRaidReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Sends the count request only when three conditions hold: a connection exists, the raid skill
	/// deck has at least one slot, and at least one raid mission for the hero's level is not stored
	/// as false in the saved options.
	/// </summary>
	public void GetRaidWaitingPlayerCountReq()
	{
		if (!fcSingleton<fcNetManager>.Instance.IsConnected())
		{
			return;
		}
		List<fcSkillSlotInfo> skillDeckList = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(fcE_DECK_TYPE.Raid);
		if (skillDeckList == null || skillDeckList.Count == 0)
		{
			return;
		}
		List<fcDataInfoMission> list = new List<fcDataInfoMission>();
		int num = 0;
		// num counts the missions whose option key (p_save_option_key + "PartyReqActive_" +
		// mission key) is found and stored as false. flag starts true, so a missing key never
		// counts. If the lookup returns false, the loop is skipped and num stays 0.
		if (fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE.Raid, ref list, 0))
		{
			foreach (fcDataInfoMission current in list)
			{
				bool flag = true;
				if (fcGameConfig.Get(fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PartyReqActive_" + current._key.ToString(), ref flag) && !flag)
				{
					num++;
				}
			}
		}
		// Skips the request when the list is empty or every mission in it is stored as false.
		// Example: 3 missions, two stored false and one missing, gives num 2, and 3 > 2 sends.
		// With all three stored false, 3 <= 3 returns.
		if (list.Count <= num)
		{
			return;
		}
		fcPacket_GetRaidWaitingPlayerCountReq fcPacket_GetRaidWaitingPlayerCountReq = new fcPacket_GetRaidWaitingPlayerCountReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRaidWaitingPlayerCountReq.PacketToByte(), false, 10f);
	}
}
