/// <summary>
/// Packet type numbers of the player/system packets; each is the fcPacketType number of the same packet.
/// </summary>
public static class EnPacketType
{
	/// <summary>
	/// CretePlayer carries the number of Packet_CreatePlayerAck, the answer packet, so a handler
	/// comparing a received packet number with it matches that Ack.
	/// </summary>
	public const int CretePlayer                              = (int)fcPacketType.Packet_CreatePlayerAck;
	/// <summary>
	/// Every member is a const int cast from fcPacketType, so it can serve as a case label in a
	/// switch over a raw packet number, and its value is compiled into each place that uses it.
	/// </summary>
	public const int GetStandardData                          = (int)fcPacketType.Packet_GetPlayerBasicInfoReq;
	public const int GetStandardAckData                       = (int)fcPacketType.Packet_GetPlayerBasicInfoAck;
	/// <summary>
	/// The MoreInfo names map to the PlayerAdditoryInfo packets and the ExtraInfo names to
	/// PlayerExpandableInfo; trace a packet by its fcPacketType member, since the names here
	/// differ.
	/// </summary>
	public const int GetPlayerMoreInfo                        = (int)fcPacketType.Packet_GetPlayerAdditoryInfoReq;
	public const int GetPlayerMoreInfoAckData                 = (int)fcPacketType.Packet_GetPlayerAdditoryInfoAck;
	public const int GetExtraInfo                             = (int)fcPacketType.Packet_GetPlayerExpandableInfoReq;
	public const int GetExtraInfoAckData                      = (int)fcPacketType.Packet_GetPlayerExpandableInfoAck;
	/// <summary>
	/// GetPlayerInfoComplete is an Ack number with no request constant beside it in this class.
	/// </summary>
	public const int GetPlayerInfoComplete                    = (int)fcPacketType.Packet_PlayerInfoFinishAck;
	public const int GetLatestActivity                        = (int)fcPacketType.Packet_GetLatestActivityReq;
	public const int GetLatestActivityAckData                 = (int)fcPacketType.Packet_GetLatestActivityAck;
	/// <summary>
	/// The list Ack is a separate number from the single-activity Ack above, so the two need
	/// separate handling.
	/// </summary>
	public const int GetLatestActivityListAckData             = (int)fcPacketType.Packet_GetLatestActivityListAck;
	public const int ConsumeActivityAckData                   = (int)fcPacketType.Packet_ConsumeActivityAck;
	public const int NotifyOutOfSync                          = (int)fcPacketType.Packet_NotifyOutOfSyncAck;
	/// <summary>
	/// AddPlayerSkillPoint names the Set skill point request, and ClearAllPoint below names the
	/// Clear skill point request.
	/// </summary>
	public const int AddPlayerSkillPoint                      = (int)fcPacketType.Packet_SetPlayerSkillPointReq;
	public const int AddPlayerSkillPointAckData               = (int)fcPacketType.Packet_SetPlayerSkillPointAck;
	public const int GetPlayerSkillPoint                      = (int)fcPacketType.Packet_GetPlayerSkillPointReq;
	public const int GetPlayerSkillPointAckData               = (int)fcPacketType.Packet_GetPlayerSkillPointAck;
	public const int ClearAllPoint                            = (int)fcPacketType.Packet_ClearPlayerSkillPointReq;
	public const int ClearAllPointAckData                     = (int)fcPacketType.Packet_ClearPlayerSkillPointAck;
	public const int DisconnectReq                            = (int)fcPacketType.Packet_DisconnectReq;
	public const int GetEventDataInfoAck                      = (int)fcPacketType.Packet_EventDataInfoAck;
	/// <summary>
	/// ExpandItemReq and ExpandItemAckData map to the item slot expansion packets.
	/// </summary>
	public const int ExpandItemReq                            = (int)fcPacketType.Packet_ExpandItemSlotReq;
	public const int ExpandItemAckData                        = (int)fcPacketType.Packet_ExpandItemSlotAck;
	/// <summary>
	/// The battle record constants are all Ack numbers; the Grade, PlayCount and InitCount updates
	/// each have their own number.
	/// </summary>
	public const int GetPlayerBattleRecordAckData             = (int)fcPacketType.Packet_GetPlayerBattleRecordAck;
	public const int UpdatePlayerBattleRecordGradeAckData     = (int)fcPacketType.Packet_UpdatePlayerBattleRecordGradeAck;
	public const int UpdatePlayerBattleRecordPlayCountAckData = (int)fcPacketType.Packet_UpdatePlayerBattleRecordPlayCountAck;
	public const int UpdatePlayerBattleRecordInitCountAckData = (int)fcPacketType.Packet_UpdatePlayerBattleRecordInitCountAck;
	public const int UpdateDeckInfo                           = (int)fcPacketType.Packet_UpdateDeckInfoReq;
	public const int UpdateDeckAckData                        = (int)fcPacketType.Packet_UpdateDeckInfoAck;
	public const int UpdateDeckListAckData                    = (int)fcPacketType.Packet_UpdateDeckInfoListAck;
	/// <summary>
	/// TutorialCompleteData is the request number despite its Data suffix, while the two Ack names
	/// below are the single and list answers.
	/// </summary>
	public const int TutorialCompleteData                     = (int)fcPacketType.Packet_TutorialCompleteReq;
	public const int TutorialCompleteAckData                  = (int)fcPacketType.Packet_TutorialCompleteAck;
	public const int TutorialCompleteAckList                  = (int)fcPacketType.Packet_TutorialCompleteListAck;
	/// <summary>
	/// The Buff constants end in Data, but all three are Ack numbers: list, add and remove.
	/// </summary>
	public const int BuffInfoListData                         = (int)fcPacketType.Packet_BuffListAck;
	public const int BuffInfoAddData                          = (int)fcPacketType.Packet_BuffAddAck;
	public const int BuffInfoRemoveData                       = (int)fcPacketType.Packet_BuffRemoveAck;
	/// <summary>
	/// From here to PurchaseSkipCountData, the Data suffix marks request numbers, not answers.
	/// </summary>
	public const int SkipMissionData                          = (int)fcPacketType.Packet_SkipMissionReq;
	public const int BattleRecordInitData                     = (int)fcPacketType.Packet_BattleRecordInitReq;
	public const int ReceiveAttendanceRewardData              = (int)fcPacketType.Packet_AttendanceReceiveReq;
	public const int PurchaseSkipCountData                    = (int)fcPacketType.Packet_PurchaseSkipCntReq;
	public const int UseCouponReq                             = (int)fcPacketType.Packet_UseCouponReq;
	public const int UseCouponAck                             = (int)fcPacketType.Packet_UseCouponAck;
	public const int ReLoadContentsReq                        = (int)fcPacketType.Packet_ReLoadContentsReq;
	public const int ReceiveStaminaReq                        = (int)fcPacketType.Packet_ReceiveStaminaReq;
	public const int ReceiveStaminaAck                        = (int)fcPacketType.Packet_ReceiveStaminaAck;
	public const int AddEvaluationReq                         = (int)fcPacketType.Packet_AddEvaluationReq;
	public const int AddEvaluationAck                         = (int)fcPacketType.Packet_AddEvaluationAck;
	public const int PlayerInfoChangeReq                      = (int)fcPacketType.Packet_PlayerInfoChangeReq;
	/// <summary>
	/// UpdatePlayerLevelAndExp is an Ack number although its name has no Ack suffix.
	/// </summary>
	public const int UpdatePlayerLevelAndExp                  = (int)fcPacketType.Packet_UpdatePlayerLevelAndExpAck;
}
