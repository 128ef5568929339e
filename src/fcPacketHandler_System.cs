/*
 * Maps system-category acknowledgement packet types to new message objects and builds and sends
 * the matching request packets. Each sender fills a fresh fcPacket_* object, sometimes from the
 * fcPlayerInfo, fcDataManager or fcQuestManager singletons, serializes it with PacketToByte and
 * hands the bytes to the fcNetManager singleton's Send. FindPaketMessage is the receive side: it
 * returns a new message per call, or null for types it does not list, and marks a subset of them
 * with _hide_indicator. Some senders check preconditions first and return silently, sending
 * nothing, when a check fails.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcPacketHandler_System : fcPacketHandler
{
	public fcPacketHandler_System()
	{
	}

	/// <summary>
	/// Takes a received packet type and creates a new instance of the matching message class on
	/// each call, so no message object is shared between packets.
	/// </summary>
	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		// flag stays false unless a case assigns true, and its final value is copied into
		// _hide_indicator below.
		bool flag = false;
		switch (eType)
		{
			// Nak, the player basic, create, finish, additory and expandable info acks, deck
			// update, item slot, init count, out-of-sync, player info change, the three ranking
			// acks, reward quest and skill rank set flag; every other case leaves it false.
			case fcPacketType.Packet_Nak:
			{
				fcGameMessage = new fcGM_Packet_Nak();
				flag = true;
				break;
			}
			case fcPacketType.Packet_GetPlayerBasicInfoAck:
			{
				fcGameMessage = new fcGM_Packet_GetPlayerBasicInfoAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_CreatePlayerAck:
			{
				fcGameMessage = new fcGM_Packet_CreatePlayerAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_PlayerInfoFinishAck:
			{
				fcGameMessage = new fcGM_Packet_PlayerInfoFinishAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_GetPlayerAdditoryInfoAck:
			{
				fcGameMessage = new fcGM_Packet_GetPlayerAdditoryInfoAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_GetPlayerExpandableInfoAck:
			{
				fcGameMessage = new fcGM_Packet_GetPlayerExpandableInfoAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_GetLatestActivityAck:
			{
				fcGameMessage = new fcGM_Packet_GetLatestActivityAck();
				break;
			}
			case fcPacketType.Packet_GetLatestActivityListAck:
			{
				fcGameMessage = new fcGM_Packet_GetLatestActivityListAck();
				break;
			}
			case fcPacketType.Packet_ConsumeActivityAck:
			{
				fcGameMessage = new fcGM_Packet_ConsumeActivityAck();
				break;
			}
			case fcPacketType.Packet_EventDataInfoAck:
			{
				fcGameMessage = new fcGM_Packet_EventDataInfoAck();
				break;
			}
			case fcPacketType.Packet_GetPlayerBattleRecordAck:
			{
				fcGameMessage = new fcGM_Packet_GetPlayerBattleRecordAck();
				break;
			}
			case fcPacketType.Packet_UpdatePlayerBattleRecordGradeAck:
			{
				fcGameMessage = new fcGM_Packet_UpdatePlayerBattleRecordGradeAck();
				break;
			}
			case fcPacketType.Packet_UpdateDeckInfoAck:
			{
				fcGameMessage = new fcGM_Packet_UpdateDeckInfoAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_UpdateDeckInfoListAck:
			{
				fcGameMessage = new fcGM_Packet_UpdateDeckInfoListAck();
				break;
			}
			case fcPacketType.Packet_TutorialCompleteAck:
			{
				fcGameMessage = new fcGM_Packet_TutorialCompleteAck();
				break;
			}
			case fcPacketType.Packet_TutorialCompleteListAck:
			{
				fcGameMessage = new fcGM_Packet_TutorialCompleteListAck();
				break;
			}
			case fcPacketType.Packet_ExpandItemSlotAck:
			{
				fcGameMessage = new fcGM_Packet_ExpandItemSlotAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_UpdatePlayerBattleRecordPlayCountAck:
			{
				fcGameMessage = new fcGM_Packet_UpdatePlayerBattleRecordPlayCountAck();
				break;
			}
			case fcPacketType.Packet_UpdatePlayerBattleRecordInitCountAck:
			{
				fcGameMessage = new fcGM_Packet_UpdatePlayerBattleRecordInitCountAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_BuffListAck:
			{
				fcGameMessage = new fcGM_Packet_BuffListAck();
				break;
			}
			case fcPacketType.Packet_BuffAddAck:
			{
				fcGameMessage = new fcGM_Packet_BuffAddAck();
				break;
			}
			case fcPacketType.Packet_BuffRemoveAck:
			{
				fcGameMessage = new fcGM_Packet_BuffRemoveAck();
				break;
			}
			case fcPacketType.Packet_NotifyOutOfSyncAck:
			{
				fcGameMessage = new fcGM_Packet_NotifyOutOfSyncAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_UseCouponAck:
			{
				fcGameMessage = new fcGM_Packet_UseCouponAck();
				break;
			}
			case fcPacketType.Packet_ReceiveStaminaAck:
			{
				fcGameMessage = new fcGM_Packet_ReceiveStaminaAck();
				break;
			}
			case fcPacketType.Packet_AddEvaluationAck:
			{
				fcGameMessage = new fcGM_AddEvaluationAck();
				break;
			}
			case fcPacketType.Packet_PlayerInfoChangeAck:
			{
				fcGameMessage = new fcGM_PlayerInfoChangeAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_ReviewAck:
			{
				fcGameMessage = new fcGM_Packet_ReviewAck();
				break;
			}
			case fcPacketType.Packet_CombinationRemainTimeListAck:
			{
				fcGameMessage = new fcGM_Packet_CombinationRemainTimeListAck();
				break;
			}
			case fcPacketType.Packet_UpdateFrameInfoAck:
			{
				fcGameMessage = new fcGM_Packet_UpdateFrameInfoAck();
				break;
			}
			case fcPacketType.Packet_GetRankingListAck:
			{
				fcGameMessage = new fcGM_Packet_GetRankingListAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_GetGuildRankingListAck:
			{
				fcGameMessage = new fcGM_Packet_GetGuildRankingListAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_UpdatePlayerTimeAttendAck:
			{
				fcGameMessage = new fcGM_Packet_UpdatePlayerTimeAttendAck();
				break;
			}
			case fcPacketType.Packet_GetPlayerPensionInfoAck:
			{
				fcGameMessage = new fcGM_Packet_GetPlayerPensionInfoAck();
				break;
			}
			case fcPacketType.Packet_NotifyRewardReceivedAck:
			{
				fcGameMessage = new fcGM_Packet_NotifyRewardReceivedAck();
				break;
			}
			case fcPacketType.Packet_SendServerUtcAck:
			{
				fcGameMessage = new fcGM_Packet_SendServerUtcAck();
				break;
			}
			case fcPacketType.Packet_GetQuestListAck:
			{
				fcGameMessage = new fcGM_Packet_GetQuestListAck();
				break;
			}
			case fcPacketType.Packet_RewardQuestAck:
			{
				fcGameMessage = new fcGM_Packet_RewardQuestAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_CompleteQuestAck:
			{
				fcGameMessage = new fcGM_Packet_CompleteQuestAck();
				break;
			}
			case fcPacketType.Packet_GetGuildMemberRankingListAck:
			{
				fcGameMessage = new fcGM_Packet_GetGuildMemberRankingListAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_GetPlayerSkillRankListAck:
			{
				fcGameMessage = new fcGM_Packet_GetPlayerSkillRankListAck();
				flag = true;
				break;
			}
		}
		// A type with no case leaves fcGameMessage null, and the null check keeps the flag
		// assignment from throwing before null is returned.
		if (fcGameMessage != null)
		{
			fcGameMessage._hide_indicator = flag;
		}
		return fcGameMessage;
	}

	/// <summary>
	/// Sends a field-less disconnect notice, passing false as Send's second argument, as
	/// Packet_DisconnectReq does.
	/// </summary>
	public void Packet_PlayerDisconnectedReq()
	{
		fcPacket_PlayerDisconnectedReq _fcPacketPlayerDisconnectedReq = new fcPacket_PlayerDisconnectedReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketPlayerDisconnectedReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Creates a player with fixed publisher_type 0 and game_id 1, the country from fcPlayerInfo,
	/// and the name and device language encoded into fields with sizes 16 and 20.
	/// </summary>
	public void Packet_CreatePlayerReq(string name, string recommand)
	{
		fcPacket_CreatePlayerReq _fcPacketCreatePlayerReq = new fcPacket_CreatePlayerReq();
		_fcPacketCreatePlayerReq.publisher_type = 0;
		_fcPacketCreatePlayerReq.game_id = 1;
		_fcPacketCreatePlayerReq.nation_code = (uint)fcSingleton<fcPlayerInfo>.Instance._user_country;
		fcNetManager.EncodeString(ref _fcPacketCreatePlayerReq.name, name, 16);
		// Application.systemLanguage is the device setting, sent as its enum name such as English,
		// not the player's stored language.
		fcNetManager.EncodeString(ref _fcPacketCreatePlayerReq.language, Application.systemLanguage.ToString(), 20);
		// Passes 99999f as Send's third argument, where every other request in this class passes
		// 10f.
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketCreatePlayerReq.PacketToByte(), true, 99999f);
	}

	public void Packet_GetPlayerBasicInfoReq()
	{
		fcPacket_GetPlayerBasicInfoReq _fcPacketGetPlayerBasicInfoReq = new fcPacket_GetPlayerBasicInfoReq();
		// The player number is read from the fcPlayerInfo singleton's p_base_info, so that must
		// already hold this player's data.
		_fcPacketGetPlayerBasicInfoReq.player_no = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetPlayerBasicInfoReq.PacketToByte(), true, 10f);
	}

	public void Packet_GetPlayerAdditoryInfoReq()
	{
		fcPacket_GetPlayerAdditoryInfoReq _fcPacketGetPlayerAdditoryInfoReq = new fcPacket_GetPlayerAdditoryInfoReq();
		// Additory info is requested with false as Send's second argument, while expandable info
		// below uses true.
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetPlayerAdditoryInfoReq.PacketToByte(), false, 10f);
	}

	public void Packet_GetPlayerExpandableInfoReq()
	{
		fcPacket_GetPlayerExpandableInfoReq _fcPacketGetPlayerExpandableInfoReq = new fcPacket_GetPlayerExpandableInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetPlayerExpandableInfoReq.PacketToByte(), true, 10f);
	}

	public void Packet_DisconnectReq()
	{
		fcPacket_DisconnectReq _fcPacketDisconnectReq = new fcPacket_DisconnectReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketDisconnectReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Sends the deck for one deck type as up to nine slots, only when fcDataManager reports that
	/// deck type enabled and info_list is non-null; otherwise nothing is sent.
	/// </summary>
	public void Packet_UpdateDeckInfoReq(List<fcSkillSlotInfo> info_list, fcE_DECK_TYPE type)
	{
		if (!fcDataManager.EnableDeckList(type))
		{
			return;
		}
		if (info_list == null)
		{
			return;
		}
		fcPacket_UpdateDeckInfoReq _fcPacketUpdateDeckInfoReq = new fcPacket_UpdateDeckInfoReq();
		_fcPacketUpdateDeckInfoReq.mission_type = (ushort)type;
		// Slots 0 to 8 are looked up by _slot_index; entries with any other index are never read,
		// and for duplicate indices List.Find returns the first match.
		for (int i = 0; i < 9; i++)
		{
			fcSkillSlotInfo _fcSkillSlotInfo = info_list.Find((fcSkillSlotInfo item) => item._slot_index == i);
			if (_fcSkillSlotInfo != null)
			{
				_fcPacketUpdateDeckInfoReq.deck_info[i].skill_key = _fcSkillSlotInfo._skill_key;
				// The slot sent is one-based: _slot_index 0 becomes 1 and 8 becomes 9. Slots with
				// no matching entry are left as the packet was created.
				_fcPacketUpdateDeckInfoReq.deck_info[i].slot = (byte)(_fcSkillSlotInfo._slot_index + 1);
			}
		}
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketUpdateDeckInfoReq.PacketToByte(), true, 10f);
	}

	/// <summary>
	/// skill_type is a deck type, cast to ushort and sent as skill_key next to hero_type as
	/// hero_key.
	/// </summary>
	public void Packet_GetPlayerSkillRankListReq(fcE_CHARACTER_TYPE hero_type, fcE_DECK_TYPE skill_type)
	{
		fcPacket_GetPlayerSkillRankListReq _fcPacketGetPlayerSkillRankListReq = new fcPacket_GetPlayerSkillRankListReq();
		_fcPacketGetPlayerSkillRankListReq.hero_key = (ushort)hero_type;
		_fcPacketGetPlayerSkillRankListReq.skill_key = (ushort)skill_type;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetPlayerSkillRankListReq.PacketToByte(), true, 10f);
	}

	public void Packet_TutorialCompleteReq(int key)
	{
		fcPacket_TutorialCompleteReq _fcPacketTutorialCompleteReq = new fcPacket_TutorialCompleteReq();
		// The int key is sent as uint.
		_fcPacketTutorialCompleteReq.key = (uint)key;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketTutorialCompleteReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// count defaults to 1 and is sent as uint.
	/// </summary>
	public void Packet_ExpandItemSlotReq(byte expand_type, int count = 1)
	{
		fcPacket_ExpandItemSlotReq _fcPacketExpandItemSlotReq = new fcPacket_ExpandItemSlotReq();
		_fcPacketExpandItemSlotReq.expand_type = expand_type;
		_fcPacketExpandItemSlotReq.expand_count = (uint)count;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketExpandItemSlotReq.PacketToByte(), true, 10f);
	}

	/// <summary>
	/// Looks up the mission first and returns without resetting or sending anything when
	/// fcDataManager has no Mission data for mission_key.
	/// </summary>
	public void Packet_SkipMissionReq(int mission_key, int skip_cnt = 0)
	{
		fcDataInfoMission dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
		if (dataInfo == null)
		{
			return;
		}
		// The four bonus-exp fields on fcPlayerInfo are zeroed before the skip request goes out,
		// whatever the server later answers.
		fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_mission_add = 0;
		fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_event = 0;
		fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_guild_skill = 0;
		fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_player_skill = 0;
		fcPacket_SkipMissionReq _fcPacketSkipMissionReq = new fcPacket_SkipMissionReq();
		_fcPacketSkipMissionReq.mission_key = mission_key;
		_fcPacketSkipMissionReq.skip_count = skip_cnt;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketSkipMissionReq.PacketToByte(), true, 10f);
	}

	public void Packet_BattleRecordInitReq(int mission_key, int count)
	{
		// count is sent as add_init_count for mission_key with no local check of the mission.
		fcPacket_BattleRecordInitReq _fcPacketBattleRecordInitReq = new fcPacket_BattleRecordInitReq();
		_fcPacketBattleRecordInitReq.mission_key = mission_key;
		_fcPacketBattleRecordInitReq.add_init_count = count;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketBattleRecordInitReq.PacketToByte(), true, 10f);
	}

	public void Packet_AttendanceReceiveReq(fcE_ATTENDANCE_STATE_TYPE type)
	{
		fcPacket_AttendanceReceiveReq _fcPacketAttendanceReceiveReq = new fcPacket_AttendanceReceiveReq();
		_fcPacketAttendanceReceiveReq.attend_type = (byte)type;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketAttendanceReceiveReq.PacketToByte(), false, 10f);
	}

	public void Packet_PurchaseSkipCntReq(int expand)
	{
		fcPacket_PurchaseSkipCntReq _fcPacketPurchaseSkipCntReq = new fcPacket_PurchaseSkipCntReq();
		// expand is cast to ushort, so only 0 to 65535 arrive unchanged; 65536 would become 0.
		_fcPacketPurchaseSkipCntReq.expand_skip_cnt = (ushort)expand;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketPurchaseSkipCntReq.PacketToByte(), true, 10f);
	}

	public void Packet_ReLoadContentsReq()
	{
		fcPacket_ReLoadContentsReq _fcPacketReLoadContentsReq = new fcPacket_ReLoadContentsReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketReLoadContentsReq.PacketToByte(), false, 10f);
	}

	public void Packet_UseCouponReq(string coupon_no)
	{
		fcPacket_UseCouponReq _fcPacketUseCouponReq = new fcPacket_UseCouponReq();
		// The coupon string is encoded into coupon_id with a size of 16.
		fcNetManager.EncodeString(ref _fcPacketUseCouponReq.coupon_id, coupon_no, 16);
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketUseCouponReq.PacketToByte(), false, 10f);
	}

	public void Packet_ReceiveStaminaReq()
	{
		fcPacket_ReceiveStaminaReq _fcPacketReceiveStaminaReq = new fcPacket_ReceiveStaminaReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketReceiveStaminaReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Unlike the create and rename requests, the language here comes from
	/// fcPlayerInfo._user_language, not the device setting; credentials come from
	/// p_auth_credentials and the post text is encoded with size 200.
	/// </summary>
	public void Packet_AddEvaluationReq(fcE_EVALUATION_BOARD_TYPE type, int key, string post)
	{
		fcPacket_AddEvaluationReq _fcPacketAddEvaluationReq = new fcPacket_AddEvaluationReq();
		_fcPacketAddEvaluationReq.evaluation_type = (short)type;
		_fcPacketAddEvaluationReq.key = key;
		_fcPacketAddEvaluationReq.credentials = fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials;
		fcNetManager.EncodeString(ref _fcPacketAddEvaluationReq.language, fcSingleton<fcPlayerInfo>.Instance._user_language.ToString(), 20);
		fcNetManager.EncodeString(ref _fcPacketAddEvaluationReq.contents, post, 200);
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketAddEvaluationReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// The change type is sent as a byte, with name in string_value at size 16 plus the device
	/// language at size 20, as in Packet_CreatePlayerReq.
	/// </summary>
	public void Packet_PlayerInfoChangeReq(fcE_PLAYER_INFO_CHANGE_TYPE type, string name)
	{
		fcPacket_PlayerInfoChangeReq _fcPacketPlayerInfoChangeReq = new fcPacket_PlayerInfoChangeReq();
		_fcPacketPlayerInfoChangeReq.change_type = (byte)type;
		fcNetManager.EncodeString(ref _fcPacketPlayerInfoChangeReq.string_value, name, 16);
		fcNetManager.EncodeString(ref _fcPacketPlayerInfoChangeReq.language, Application.systemLanguage.ToString(), 20);
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketPlayerInfoChangeReq.PacketToByte(), true, 10f);
	}

	public void Packet_UpdateFrameInfoReq(int key)
	{
		fcPacket_UpdateFrameInfoReq _fcPacketUpdateFrameInfoReq = new fcPacket_UpdateFrameInfoReq();
		// The int key is widened to the ulong frame_no.
		_fcPacketUpdateFrameInfoReq.frame_no = (ulong)key;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketUpdateFrameInfoReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Ranking type and page are sent as ints; the guild variant below has the same shape, while
	/// the guild member variant sends no page.
	/// </summary>
	public void Packet_GetRankingListReq(fcE_RANKING_TYPE type, int page)
	{
		fcPacket_GetRankingListReq _fcPacketGetRankingListReq = new fcPacket_GetRankingListReq();
		_fcPacketGetRankingListReq.rank_type = (int)type;
		_fcPacketGetRankingListReq.page_no = page;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetRankingListReq.PacketToByte(), true, 10f);
	}

	public void Packet_GetGuildRankingListReq(fcE_RANKING_GUILD_TYPE type, int page)
	{
		fcPacket_GetGuildRankingListReq _fcPacketGetGuildRankingListReq = new fcPacket_GetGuildRankingListReq();
		_fcPacketGetGuildRankingListReq.rank_type = (int)type;
		_fcPacketGetGuildRankingListReq.page_no = page;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetGuildRankingListReq.PacketToByte(), true, 10f);
	}

	public void Packet_GetGuildMemberRankingListReq(fcE_RANKING_GUILDMEMBER_TYPE type)
	{
		fcPacket_GetGuildMemberRankingListReq _fcPacketGetGuildMemberRankingListReq = new fcPacket_GetGuildMemberRankingListReq();
		_fcPacketGetGuildMemberRankingListReq.rank_type = (int)type;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetGuildMemberRankingListReq.PacketToByte(), true, 10f);
	}

	public void Packet_UpdatePlayerTimeAttendReq()
	{
		fcPacket_UpdatePlayerTimeAttendReq _fcPacketUpdatePlayerTimeAttendReq = new fcPacket_UpdatePlayerTimeAttendReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketUpdatePlayerTimeAttendReq.PacketToByte(), false, 10f);
	}

	public void Packet_GetLatestActivityReq()
	{
		fcPacket_GetLatestActivityReq _fcPacketGetLatestActivityReq = new fcPacket_GetLatestActivityReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetLatestActivityReq.PacketToByte(), false, 10f);
	}

	public void Packet_GetQuestListReq()
	{
		fcPacket_GetQuestListReq _fcPacketGetQuestListReq = new fcPacket_GetQuestListReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetQuestListReq.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// The packet is built before the lookup; if fcQuestManager's p_quest_list has no entry for
	/// type, the method returns and nothing is sent.
	/// </summary>
	public void Packet_RewardQuestReq(fcE_QUEST_TYPE type)
	{
		fcPacket_RewardQuestReq _fcPacketRewardQuestReq = new fcPacket_RewardQuestReq();
		QuestInfo questInfo = null;
		if (!fcSingleton<fcQuestManager>.Instance.p_quest_list.TryGetValue(type, out questInfo))
		{
			return;
		}
		// quest_key, reward_step and count are copied from the stored QuestInfo, so the request
		// carries the client's current record of that quest.
		_fcPacketRewardQuestReq.quest_key = questInfo.quest_key;
		_fcPacketRewardQuestReq.reward_step = questInfo.reward_step;
		_fcPacketRewardQuestReq.count = questInfo.count;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketRewardQuestReq.PacketToByte(), true, 10f);
	}
}
