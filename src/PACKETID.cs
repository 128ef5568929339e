/// <summary>
/// Packet type numbers of the buddy, guild, death match and event packets; each is the fcPacketType number of the same packet.
/// </summary>
public static class PACKETID
{
	/// <summary>
	/// Each constant is a const int cast from fcPacketType, usable as a switch case label on a raw
	/// packet number; each upper snake case name follows its enum member with the Packet_ prefix
	/// dropped.
	/// </summary>
	public const int GET_BUDDY_REQUEST_LIST_ACK           = (int)fcPacketType.Packet_GetBuddyRequestListAck;
	/// <summary>
	/// The receive list and the request list above are distinct packets with distinct numbers.
	/// </summary>
	public const int GET_BUDDY_RECEIVE_LIST_REQ           = (int)fcPacketType.Packet_GetBuddyReceiveListReq;
	public const int GET_BUDDY_RECEIVE_LIST_ACK           = (int)fcPacketType.Packet_GetBuddyReceiveListAck;
	public const int ACCEPT_BUDDY_REQ                     = (int)fcPacketType.Packet_AcceptBuddyReq;
	public const int ACCEPT_BUDDY_ACK                     = (int)fcPacketType.Packet_AcceptBuddyAck;
	public const int REFUSE_BUDDY_REQ                     = (int)fcPacketType.Packet_RefuseBuddyReq;
	public const int REFUSE_BUDDY_ACK                     = (int)fcPacketType.Packet_RefuseBuddyAck;
	public const int CANCEL_BUDDY_REQUEST_REQ             = (int)fcPacketType.Packet_CancelBuddyRequestReq;
	public const int CANCEL_BUDDY_REQUEST_ACK             = (int)fcPacketType.Packet_CancelBuddyRequestAck;
	/// <summary>
	/// SEARCH_BUDDY and RECOMMEND_BUDDY_LIST are separate exchanges, each with its own Req and Ack
	/// number.
	/// </summary>
	public const int SEARCH_BUDDY_REQ                     = (int)fcPacketType.Packet_SearchBuddyReq;
	public const int SEARCH_BUDDY_ACK                     = (int)fcPacketType.Packet_SearchBuddyAck;
	public const int HELP_BUDDY_REQ                       = (int)fcPacketType.Packet_HelpBuddyReq;
	public const int HELP_BUDDY_ACK                       = (int)fcPacketType.Packet_HelpBuddyAck;
	/// <summary>
	/// HELP_BUDDY and RECEIVE_BUDDY_HELP are two different exchanges, so their numbers must not be
	/// swapped when matching a reply.
	/// </summary>
	public const int RECEIVE_BUDDY_HELP_REQ               = (int)fcPacketType.Packet_ReceiveBuddyHelpReq;
	public const int RECEIVE_BUDDY_HELP_ACK               = (int)fcPacketType.Packet_ReceiveBuddyHelpAck;
	/// <summary>
	/// BUDDY_REWARD_REQ is the only buddy reward number in this class.
	/// </summary>
	public const int BUDDY_REWARD_REQ                     = (int)fcPacketType.Packet_BuddyRewardReq;
	public const int RECOMMEND_BUDDY_LIST_REQ             = (int)fcPacketType.Packet_RecommendBuddyListReq;
	public const int RECOMMEND_BUDDY_LIST_ACK             = (int)fcPacketType.Packet_RecommendBuddyListAck;
	/// <summary>
	/// GET_GUILD_LIST, SEARCH_GUILD and SEARCH_GUILD_ADVANCED are three separate requests, each
	/// answered by the Ack with the same stem.
	/// </summary>
	public const int GET_GUILD_LIST_REQ                   = (int)fcPacketType.Packet_GetGuildListReq;
	public const int GET_GUILD_LIST_ACK                   = (int)fcPacketType.Packet_GetGuildListAck;
	public const int SEARCH_GUILD_REQ                     = (int)fcPacketType.Packet_SearchGuildReq;
	public const int SEARCH_GUILD_ACK                     = (int)fcPacketType.Packet_SearchGuildAck;
	public const int SEARCH_GUILD_ADVANCED_REQ            = (int)fcPacketType.Packet_SearchGuildAdvancedReq;
	public const int SEARCH_GUILD_ADVANCED_ACK            = (int)fcPacketType.Packet_SearchGuildAdvancedAck;
	public const int CREATE_GUILD_REQ                     = (int)fcPacketType.Packet_CreateGuildReq;
	/// <summary>
	/// The death match party constants come in Req and Ack pairs with matching names, so the reply
	/// to a request is the member with the same stem and an ACK suffix.
	/// </summary>
	public const int CREATE_DEATH_MATCH_PARTY_REQ         = (int)fcPacketType.Packet_CreateDeathMatchPartyReq;
	public const int CREATE_DEATH_MATCH_PARTY_ACK         = (int)fcPacketType.Packet_CreateDeathMatchPartyAck;
	public const int GET_DEATH_MATCH_PARTY_PLAYERS_REQ    = (int)fcPacketType.Packet_GetDeathMatchPartyPlayersReq;
	public const int GET_DEATH_MATCH_PARTY_PLAYERS_ACK    = (int)fcPacketType.Packet_GetDeathMatchPartyPlayersAck;
	public const int ADD_DEATH_MATCH_PARTY_PLAYER_REQ     = (int)fcPacketType.Packet_AddDeathMatchPartyPlayerReq;
	public const int ADD_DEATH_MATCH_PARTY_PLAYER_ACK     = (int)fcPacketType.Packet_AddDeathMatchPartyPlayerAck;
	public const int REMOVE_DEATH_MATCH_PARTY_PLAYER_REQ  = (int)fcPacketType.Packet_RemoveDeathMatchPartyPlayerReq;
	public const int REMOVE_DEATH_MATCH_PARTY_PLAYER_ACK  = (int)fcPacketType.Packet_RemoveDeathMatchPartyPlayerAck;
	public const int DEATH_MATCH_PARTY_PLAYER_READY_REQ   = (int)fcPacketType.Packet_DeathMatchPartyPlayerReadyReq;
	public const int DEATH_MATCH_PARTY_PLAYER_READY_ACK   = (int)fcPacketType.Packet_DeathMatchPartyPlayerReadyAck;
	public const int FIND_DEATH_MATCH_PARTY_REQ           = (int)fcPacketType.Packet_FindDeathMatchPartyReq;
	public const int FIND_DEATH_MATCH_PARTY_ACK           = (int)fcPacketType.Packet_FindDeathMatchPartyAck;
	/// <summary>
	/// NOTIFY_FINDING_DEATH_MATCH_PARTY_ACK is a different number from FIND_DEATH_MATCH_PARTY_ACK,
	/// so a switch on the packet number routes the two to different cases.
	/// </summary>
	public const int NOTIFY_FINDING_DEATH_MATCH_PARTY_ACK = (int)fcPacketType.Packet_NotifyFindingDeathMatchPartyAck;
	public const int CANCEL_FINDING_DEATH_MATCH_PARTY_REQ = (int)fcPacketType.Packet_CancelFindingDeathMatchPartyReq;
	public const int CANCEL_FINDING_DEATH_MATCH_PARTY_ACK = (int)fcPacketType.Packet_CancelFindingDeathMatchPartyAck;
	/// <summary>
	/// DEATH_MATCH_CHARACTER_LIST_ACK has no request constant paired with it in this class.
	/// </summary>
	public const int DEATH_MATCH_CHARACTER_LIST_ACK       = (int)fcPacketType.Packet_DeathMatchCharacterListAck;
	public const int DEATH_MATCH_INFO_REQ                 = (int)fcPacketType.Packet_DeathMatchInfoReq;
	public const int DEATH_MATCH_INFO_ACK                 = (int)fcPacketType.Packet_DeathMatchInfoAck;
	public const int GET_DEATH_MATCH_REWARD_REQ           = (int)fcPacketType.Packet_GetDeathMatchRewardReq;
	public const int GET_DEATH_MATCH_REWARD_ACK           = (int)fcPacketType.Packet_GetDeathMatchRewardAck;
	public const int GET_ACTIVE_EVENTS_REQ                = (int)fcPacketType.Packet_GetActiveEventsReq;
	public const int GET_ACTIVE_EVENTS_ACK                = (int)fcPacketType.Packet_GetActiveEventsAck;
	/// <summary>
	/// The two event notifications are Ack numbers with no request pair, one for activation and one
	/// for deactivation.
	/// </summary>
	public const int NOTIFY_EVENT_ACTIVATED_ACK           = (int)fcPacketType.Packet_NotifyEventActivatedAck;
	public const int NOTIFY_EVENT_DEACTIVATED_ACK         = (int)fcPacketType.Packet_NotifyEventDeactivatedAck;
}
