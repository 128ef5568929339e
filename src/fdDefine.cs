/// <summary>
/// Protocol definitions: MSG_TYPE holds packet type numbers under their CG_/GC_ names; each is the
/// fcPacketType number of the same packet.
/// </summary>
public static class fdDefine
{
	public static class MSG_TYPE
	{
		public const int GC_GAME_PLAYER_INFO_CHANGE_ACK            = (int)fcPacketType.Packet_PlayerInfoChangeAck;
		public const int CG_GAME_GET_PLAYER_RANKING_REQ            = (int)fcPacketType.Packet_GetPlayerRankingReq;
		public const int GC_GAME_GET_PLAYER_RANKING_ACK            = (int)fcPacketType.Packet_GetPlayerRankingAck;
		public const int CG_GAME_GET_PLAYER_ENDLESS_SCORE_REQ      = (int)fcPacketType.Packet_GetPlayerEndlessScoreReq;
		public const int GC_GAME_GET_PLAYER_ENDLESS_SCORE_ACK      = (int)fcPacketType.Packet_GetPlayerEndlessScoreAck;
		public const int GC_POST_REVIEW_ACK                        = (int)fcPacketType.Packet_ReviewAck;
		public const int CG_POST_REVIEW_WRITE_REQ                  = (int)fcPacketType.Packet_ReviewWriteReq;
		public const int GC_POST_REVIEW_WRITE_ACK                  = (int)fcPacketType.Packet_ReviewWriteAck;
		public const int GC_GAME_COMBINATION_REMAIN_TIME_LIST_ACK  = (int)fcPacketType.Packet_CombinationRemainTimeListAck;
		public const int CG_GAME_UPDATE_FRAME_INFO_REQ             = (int)fcPacketType.Packet_UpdateFrameInfoReq;
		public const int GC_GAME_UPDATE_FRAME_INFO_ACK             = (int)fcPacketType.Packet_UpdateFrameInfoAck;
		public const int GC_GAME_PLAYER_REWARD_ACK                 = (int)fcPacketType.Packet_PlayerRewardAck;
		public const int CG_GAME_GET_RANKING_LIST_REQ              = (int)fcPacketType.Packet_GetRankingListReq;
		public const int GC_GAME_GET_RANKING_LIST_ACK              = (int)fcPacketType.Packet_GetRankingListAck;
		public const int CG_GAME_GET_GUILD_RANKING_LIST_REQ        = (int)fcPacketType.Packet_GetGuildRankingListReq;
		public const int GC_GAME_GET_GUILD_RANKING_LIST_ACK        = (int)fcPacketType.Packet_GetGuildRankingListAck;
		public const int CG_GAME_GET_GUILD_MEMBER_RANKING_LIST_REQ = (int)fcPacketType.Packet_GetGuildMemberRankingListReq;
		public const int GC_GAME_GET_GUILD_MEMBER_RANKING_LIST_ACK = (int)fcPacketType.Packet_GetGuildMemberRankingListAck;
		public const int CG_GAME_UPDATE_PLAYER_TIME_ATTEND_REQ     = (int)fcPacketType.Packet_UpdatePlayerTimeAttendReq;
		public const int GC_GAME_UPDATE_PLAYER_TIME_ATTEND_ACK     = (int)fcPacketType.Packet_UpdatePlayerTimeAttendAck;
		public const int GC_GAME_GET_PLAYER_PENSION_INFO_LIST_ACK  = (int)fcPacketType.Packet_GetPlayerPensionInfoAck;
		public const int GC_GAME_NOTIFY_REWARD_RECEIVED_ACK        = (int)fcPacketType.Packet_NotifyRewardReceivedAck;
		public const int CG_GAME_GET_PLAYER_RANKING_MATCH_REQ      = (int)fcPacketType.Packet_GetPlayerRankingMatchReq;
		public const int GC_GAME_GET_PLAYER_RANKING_MATCH_ACK      = (int)fcPacketType.Packet_GetPlayerRankingMatchAck;
		public const int GC_GAME_SEND_SERVER_UTC_ACK               = (int)fcPacketType.Packet_SendServerUtcAck;
		public const int CG_GAME_GET_QUEST_LIST_REQ                = (int)fcPacketType.Packet_GetQuestListReq;
		public const int GC_GAME_GET_QUEST_LIST_ACK                = (int)fcPacketType.Packet_GetQuestListAck;
		public const int CG_GAME_REWARD_QUEST_REQ                  = (int)fcPacketType.Packet_RewardQuestReq;
		public const int GC_GAME_REWARD_QUEST_ACK                  = (int)fcPacketType.Packet_RewardQuestAck;
		public const int GC_GAME_COMPLETE_QUEST_ACK                = (int)fcPacketType.Packet_CompleteQuestAck;
		public const int CG_GAME_GET_RECEIVED_PLAYER_INFO_REQ      = (int)fcPacketType.Packet_GetRecivedPlayerInfoReq;
		public const int GC_GAME_GET_RECEIVED_PLAYER_INFO_ACK      = (int)fcPacketType.Packet_GetRecivedPlayerInfoAck;
		public const int CG_GAME_GET_PLAYER_SKILL_RANK_LIST_REQ    = (int)fcPacketType.Packet_GetPlayerSkillRankListReq;
		public const int GC_GAME_GET_PLAYER_SKILL_RANK_LIST_ACK    = (int)fcPacketType.Packet_GetPlayerSkillRankListAck;
		public const int CG_GAME_GET_WORLD_BOSS_INFO_REQ           = (int)fcPacketType.Packet_GetWorldBossInfoReq;
		public const int CG_GAME_TRADE_LIST_REQ                    = (int)fcPacketType.Packet_GetTradeListReq;
		public const int GC_GAME_TRADE_LIST_ACK                    = (int)fcPacketType.Packet_GetTradeListAck;
		public const int CG_GAME_GET_TRADE_ITEM_REQ                = (int)fcPacketType.Packet_GetTradeItemReq;
		public const int GC_GAME_GET_TRADE_ITEM_ACK                = (int)fcPacketType.Packet_GetTradeItemAck;
		public const int CG_GAME_BUY_TRADE_ITEM_REQ                = (int)fcPacketType.Packet_BuyTradeItemReq;
		public const int GC_GAME_BUY_TRADE_ITEM_ACK                = (int)fcPacketType.Packet_BuyTradeItemAck;
		public const int CG_GAME_SELL_TRADE_ITEM_REQ               = (int)fcPacketType.Packet_SellTradeItemReq;
		public const int GC_GAME_SELL_TRADE_ITEM_ACK               = (int)fcPacketType.Packet_SellTradeItemAck;
		public const int CG_GAME_SELL_TRADE_LIST_REQ               = (int)fcPacketType.Packet_GetTradeSellListReq;
		public const int GC_GAME_SELL_TRADE_LIST_ACK               = (int)fcPacketType.Packet_GetTradeSellListAck;
		public const int CG_GAME_CANCEL_TRADE_REQ                  = (int)fcPacketType.Packet_CancelTradeReq;
		public const int GC_GAME_CANCEL_TRADE_ITEM_ACK             = (int)fcPacketType.Packet_CancelTradeAck;
		public const int CG_GAME_TRADE_HISTORY_REQ                 = (int)fcPacketType.Packet_GetTradeHistoryReq;
		public const int GC_GAME_TRADE_HISTORY_ACK                 = (int)fcPacketType.Packet_GetTradeHistoryAck;
	}
}
