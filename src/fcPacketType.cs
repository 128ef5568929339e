	/// <summary>
	/// 패킷 타입
	/// </summary>
	public enum fcPacketType
	{
		#region Defines
		/// <summary>
		/// Zero is also the default value of any fcPacketType field or array element left
		/// unassigned, so Packet_None is what an uninitialised packet type reads as.
		/// </summary>
		Packet_None = 0,

		/// <summary>
		/// The explicit 9001 sits below Packet_Start's 10000 and outside every other range. The
		/// next member is pinned again, so nothing counts on from 9001.
		/// </summary>
		Packet_AuthorizeReq = 9001, 

		/// <summary>
		/// Packet_Start is 10000, and no member takes 10001 through 10100, because the next one is
		/// pinned to 10101.
		/// </summary>
		Packet_Start = 10000,
		/// <summary>
		/// From here each member without an initializer is one above the previous member, so this
		/// run counts 10101 to 10107 (Packet_PlayerLoginAck is 10102, Packet_KeepAliveReq is
		/// 10107). Inserting a line in the middle of any implicit run renumbers every member after
		/// it in that run.
		/// </summary>
		Packet_PlayerLoginReq = 10101,
		Packet_PlayerLoginAck,
		Packet_PlayerLogoutReq,
		Packet_PlayerLogoutAck,
		Packet_CheckCredentialsReq,
		Packet_CheckCredentialsAck,
		Packet_KeepAliveReq,
		/// <summary>
		/// A new run starts at 10201. Its 91 implicit members climb to 10291 at
		/// Packet_GetPlayerSkillRankListAck, leaving 10292 to 10400 unused before
		/// Packet_AdminCommandReq.
		/// </summary>
		Packet_Nak = 10201,
		/// <summary>
		/// Packet_DisconnectAck is 10202, while Packet_DisconnectReq further down is 10228. An Ack
		/// can be declared before its Req and far from it.
		/// </summary>
		Packet_DisconnectAck,
		Packet_PlayerConnectedReq,
		Packet_PlayerDisconnectedReq,
		Packet_CreatePlayerReq,
		Packet_CreatePlayerAck,
		Packet_GetPlayerListReq,
		Packet_GetPlayerListAck,
		/// <summary>
		/// Most Req/Ack pairs sit on adjacent lines, so the Ack is the Req plus one:
		/// Packet_GetPlayerBasicInfoReq is 10209 and Packet_GetPlayerBasicInfoAck is 10210.
		/// </summary>
		Packet_GetPlayerBasicInfoReq,
		Packet_GetPlayerBasicInfoAck,
		Packet_GetPlayerAdditoryInfoReq,
		Packet_GetPlayerAdditoryInfoAck,
		Packet_GetPlayerExpandableInfoReq,
		Packet_GetPlayerExpandableInfoAck,
		Packet_PlayerInfoFinishAck,
		Packet_GetLatestActivityReq,
		Packet_GetLatestActivityAck,
		Packet_GetLatestActivityListAck,
		Packet_NotEnoughEnergyStaminaAck,
		Packet_ConsumeActivityAck,
		Packet_NotifyOutOfSyncAck,
		Packet_SetPlayerSkillPointReq,
		Packet_SetPlayerSkillPointAck,
		Packet_GetPlayerSkillPointReq,
		Packet_GetPlayerSkillPointAck,
		Packet_ClearPlayerSkillPointReq,
		Packet_ClearPlayerSkillPointAck,
		Packet_DisconnectReq,
		Packet_EventDataInfoAck,
		Packet_ExpandItemSlotReq,
		Packet_ExpandItemSlotAck,
		Packet_GetPlayerBattleRecordAck,
		Packet_UpdatePlayerBattleRecordGradeAck,
		Packet_UpdatePlayerBattleRecordPlayCountAck,
		Packet_UpdatePlayerBattleRecordInitCountAck,
		Packet_UpdateDeckInfoReq,
		Packet_UpdateDeckInfoAck,
		Packet_UpdateDeckInfoListAck,
		Packet_TutorialCompleteReq,
		Packet_TutorialCompleteAck,
		Packet_TutorialCompleteListAck,
		Packet_BuffListAck,
		Packet_BuffAddAck,
		Packet_BuffRemoveAck,
		Packet_SkipMissionReq,
		Packet_BattleRecordInitReq,
		Packet_AttendanceReceiveReq,
		Packet_PurchaseSkipCntReq,
		Packet_UseCouponReq,
		Packet_UseCouponAck,
		Packet_ApplyCouponReq,
		Packet_ReLoadContentsReq,
		Packet_ReceiveStaminaReq,
		Packet_ReceiveStaminaAck,
		Packet_AddEvaluationReq,
		Packet_AddEvaluationAck,
		Packet_PlayerInfoChangeReq,
		Packet_PlayerInfoChangeAck,
		Packet_GetPlayerRankingReq,
		Packet_GetPlayerRankingAck,
		Packet_GetPlayerEndlessScoreReq,
		Packet_GetPlayerEndlessScoreAck,
		Packet_ReviewAck,
		Packet_ReviewWriteReq,
		Packet_ReviewWriteAck,
		Packet_CombinationRemainTimeListAck,
		Packet_UpdateFrameInfoReq,
		Packet_UpdateFrameInfoAck,
		Packet_PlayerRewardAck,
		Packet_GetRankingListReq,
		Packet_GetRankingListAck,
		Packet_GetGuildRankingListReq,
		Packet_GetGuildRankingListAck,
		Packet_GetGuildMemberRankingListReq,
		Packet_GetGuildMemberRankingListAck,
		Packet_UpdatePlayerTimeAttendReq,
		Packet_UpdatePlayerTimeAttendAck,
		Packet_GetPlayerPensionInfoAck,
		Packet_NotifyRewardReceivedAck,
		Packet_GetPlayerRankingMatchReq,
		Packet_GetPlayerRankingMatchAck,
		Packet_SendServerUtcAck,
		Packet_GetQuestListReq,
		Packet_GetQuestListAck,
		Packet_RewardQuestReq,
		Packet_RewardQuestAck,
		Packet_CompleteQuestAck,
		Packet_GetRecivedPlayerInfoReq,
		Packet_GetRecivedPlayerInfoAck,
		Packet_GetPlayerSkillRankListReq,
		Packet_GetPlayerSkillRankListAck,

		/// <summary>
		/// Packet_AdminCommandReq is a lone explicit 10401. The next line resets to 11001, so no
		/// implicit member follows it.
		/// </summary>
		Packet_AdminCommandReq = 10401,
		/// <summary>
		/// This run has 56 members, from 11001 to 11056 at Packet_StartRankingMatchReq. It can take
		/// 44 more members before its last one reaches 11101. C# accepts duplicate enum values
		/// without any error, so such an overlap would go unreported.
		/// </summary>
		Packet_StartBattleReq = 11001,
		Packet_StartBattleAck,
		Packet_BattleClientStateReq,
		Packet_FinishBattleReq,
		Packet_FinishBattleAck,
		Packet_StartBattleInfoEndAck,
		Packet_BattleRoomStateAck,
		Packet_CharacterListAck,
		Packet_PlayerHeroBattleInfoListAck,
		Packet_ChangeTargetReq,
		Packet_ChangeTargetAck,
		Packet_AttackListAck,
		Packet_MovePositionReq,
		Packet_UseSkillReq,
		Packet_AbnormalInfoAck,
		Packet_UpdateHpAndManaAck,
		Packet_BattleSpeedAck,
		Packet_UpdateStatInfoAck,
		Packet_CharacterAIInfoAck,
		Packet_SkillListInfoAck,
		Packet_BattleRewardAck,
		Packet_BattleRewardListAck,
		Packet_BattleRewardExpAck,
		Packet_MovePathAck,
		Packet_HeroEnterOrLeaveInfoAck,
		Packet_AutoTargetReq,
		Packet_AutoSkillReq,
		Packet_AutoSkillAck,
		Packet_NormalAttackTargetReq,
		Packet_SetNextTargetReq,
		Packet_ResurrectionReq,
		Packet_ResurrectionAck,
		Packet_UsePotionReq,
		Packet_SetPotionInfoAck,
		Packet_PlayCutSceneAck,
		Packet_EndCutSceneReq,
		Packet_EndCutSceneAck,
		Packet_SetBattleSpeedReq,
		Packet_ActiveObstacleAck,
		Packet_ActiveObstacleListAck,
		Packet_WarpPositionAck,
		Packet_BattleScoreReq,
		Packet_BattleScoreAck,
		Packet_BattleZoneReturnReq,
		Packet_BattleZoneRemainTimeAck,
		Packet_ActiveMapEventAck,
		Packet_ActiveMapEventListAck,
		Packet_BattleRunAck,
		Packet_SetNormalPlayTimeAck,
		Packet_NotifyUpdateTeamScoreAck,
		Packet_NotifyFinishedDeathMatchAck,
		Packet_MoveDirectionReq,
		Packet_SetBattleLocationPointReq,
		Packet_SetBattleLocationPointAck,
		Packet_FirstClearMissionRewardAck,
		Packet_StartRankingMatchReq,

		/// <summary>
		/// This run covers 11101 to 11115, and 85 unused values remain before 11201.
		/// </summary>
		Packet_GetHeroListReq = 11101,
		Packet_GetHeroListAck,
		Packet_CreateHeroReq,
		Packet_CreateHeroAck,
		Packet_DeleteHeroReq,
		Packet_DeleteHeroAck,
		Packet_AddHeroAck,
		Packet_ChangeHeroReq,
		Packet_ChangeHeroAck,
		Packet_UpdateHeroLevelAndExpAck,
		Packet_UpdatePlayerLevelAndExpAck,
		Packet_SetLeaderHeroReq,
		Packet_SetLeaderHeroAck,
		Packet_RestoreHeroReq,
		Packet_RestoreHeroAck,

		/// <summary>
		/// This run has 60 members, from 11201 to 11260. For example, Packet_EquipOnReq is 11205
		/// and Packet_EquipOnAck is 11206.
		/// </summary>
		Packet_ItemListAck = 11201,
		Packet_AddItemAck,
		Packet_AddItemListAck,
		Packet_RemoveItemAck,
		Packet_EquipOnReq,
		Packet_EquipOnAck,
		Packet_EquipOffReq,
		Packet_EquipOffAck,
		Packet_SellItemReq,
		Packet_SellItemAck,
		Packet_DismantleReq,
		Packet_DismantleAck,
		Packet_ReinforceReq,
		Packet_ReinforceAck,
		Packet_CharacterEquipListReq,
		Packet_CharacterEquipListAck,
		Packet_SelectPlayerInfoReq,
		Packet_SelectPlayerInfoAck,
		Packet_GetPlayerInfoAck,
		Packet_GetPlayerGuildInfoAck,
		Packet_GetHeroInfoAck,
		Packet_GetHeroEquipItemListAck,
		Packet_GetHeroSkillListReq,
		Packet_GetHeroSkillListAck,
		Packet_UseItemReq,
		Packet_UseItemAck,
		Packet_MoveItemPositionReq,
		Packet_MoveItemPositionAck,
		Packet_SellItemMultiReq,
		Packet_SellItemMultiAck,
		Packet_CombinationItemReq,
		Packet_CombinationItemAck,
		Packet_UpdateStateItemReq,
		Packet_UpdateStateItemAck,
		Packet_SellEquipItemMultiReq,
		Packet_SellEquipItemMultiAck,
		Packet_ArtifactLevelUpReq,
		Packet_ArtifactLevelUpAck,
		Packet_ArtifactCombinationReq,
		Packet_ArtifactCombinationAck,
		Packet_ArtifactGradeUpReq,
		Packet_ArtifactGradeUpAck,
		Packet_ArtifactTranscendenceReq,
		Packet_ArtifactTranscendenceAck,
		Packet_CombinationConsumableReq,
		Packet_CombinationConsumableAck,
		Packet_CostumeReinforceReq,
		Packet_CostumeReinforceAck,
		Packet_CostumeGradeUpReq,
		Packet_CostumeGradeUpAck,
		Packet_CostumeShapeExchangeReq,
		Packet_CostumeShapeExchangeAck,
		Packet_CostumeOptionExchangeReq,
		Packet_CostumeOptionExchangeAck,
		Packet_JumpingBoxPurchaseCashAck,
		Packet_ItemDeckListAck,
		Packet_UpdateItemDeckReq,
		Packet_UpdateItemDeckAck,
		Packet_EquipOptionExchangeReq,
		Packet_EquipOptionExchangeAck,

		/// <summary>
		/// This run covers 19001 to 19024. The jump from 11260 leaves every value in between
		/// unassigned.
		/// </summary>
		Packet_RegisterGatewayReq = 19001,
		Packet_UpdateGatewayStatusReq,
		Packet_UpdateGatewayStatusAck,
		Packet_GetGatewayInfoReq,
		Packet_GetGatewayInfoAck,
		Packet_WaitingInfoAck,
		Packet_PlayerConnectedAck,
		Packet_PlayerDisconnectedAck,
		Packet_RegisterGameplayReq,
		Packet_UpdateGameplayStatusReq,
		Packet_UpdateGameplayStatusAck,
		Packet_MoveToGameplayReq,
		Packet_MoveToGameplayAck,
		Packet_CheckGameplayReq,
		Packet_CheckGameplayAck,
		Packet_GetAccountGameplayReq,
		Packet_GetAccountGameplayAck,
		Packet_NotifyEnterBattleRoomAck,
		Packet_NotifyLeaveBattleRoomAck,
		Packet_GetPlayerGameplayAck,
		Packet_RetryMoveToGameplayReq,
		Packet_RetryMoveToGameplayAck,
		Packet_CompleteMoveToGameplayReq,
		Packet_CompleteMoveToGameplayAck,

		/// <summary>
		/// This run does not stop at the present members. It continues unbroken through the buddy
		/// members below, 94 members in all, from 19101 to 19194.
		/// </summary>
		Packet_RegisterCommunityGatewayReq = 19101,
		Packet_UpdateCommunityGatewayStatusReq,
		Packet_UpdateCommunityGatewayStatusAck,
		Packet_GetCommunityGatewayInfoReq,
		Packet_GetCommunityGatewayInfoAck,
		Packet_RegisterToStringGroupReq,
		Packet_RegisterToStringGroupAck,
		Packet_RegisterToScalarGroupReq,
		Packet_RegisterToScalarGroupAck,
		Packet_NotifyRegisteredToStringGroupAck,
		Packet_NotifyRegisteredToScalarGroupAck,
		Packet_UnregisterFromAllGroupsReq,
		Packet_UnregisterFromStringGroupReq,
		Packet_UnregisterFromStringGroupAck,
		Packet_UnregisterFromScalarGroupReq,
		Packet_UnregisterFromScalarGroupAck,
		Packet_NotifyUnregisteredFromStringGroupAck,
		Packet_NotifyUnregisteredFromScalarGroupAck,
		Packet_EnableNotificationToStringGroupReq,
		Packet_EnableNotificationToStringGroupAck,
		Packet_EnableNotificationToScalarGroupReq,
		Packet_EnableNotificationToScalarGroupAck,
		Packet_UnicastStringReq,
		Packet_UnicastStringAck,
		Packet_UnicastScalarReq,
		Packet_UnicastScalarAck,
		Packet_UnicastBinary16Req,
		Packet_UnicastBinary16Ack,
		Packet_StringGroupcastStringReq,
		Packet_StringGroupcastStringAck,
		Packet_StringGroupcastScalarReq,
		Packet_StringGroupcastScalarAck,
		Packet_ScalarGroupcastStringReq,
		Packet_ScalarGroupcastStringAck,
		Packet_ScalarGroupcastScalarReq,
		Packet_ScalarGroupcastScalarAck,
		/// <summary>
		/// The binary groupcast variants each take a Req/Ack pair.
		/// Packet_ScalarGroupcastBinary16Req is 19137 and Packet_ScalarGroupcastBinary256Ack is
		/// 19146.
		/// </summary>
		Packet_ScalarGroupcastBinary16Req,
		Packet_ScalarGroupcastBinary16Ack,
		Packet_ScalarGroupcastBinary32Req,
		Packet_ScalarGroupcastBinary32Ack,
		Packet_ScalarGroupcastBinary64Req,
		Packet_ScalarGroupcastBinary64Ack,
		Packet_ScalarGroupcastBinary128Req,
		Packet_ScalarGroupcastBinary128Ack,
		Packet_ScalarGroupcastBinary256Req,
		Packet_ScalarGroupcastBinary256Ack,
		Packet_BroadcastStringReq,
		Packet_BroadcastStringAck,
		Packet_BroadcastScalarReq,
		Packet_BroadcastScalarAck,
		Packet_BroadcastBinary32Req,
		Packet_BroadcastBinary32Ack,
		Packet_BroadcastBinary64Req,
		Packet_BroadcastBinary64Ack,
		Packet_GetStringGroupSessionListReq,
		Packet_GetStringGroupSessionListAck,
		Packet_GetScalarGroupSessionListReq,
		Packet_GetScalarGroupSessionListAck,
		Packet_RegisterListenerReq,
		Packet_UnregisterListenerReq,
		Packet_RegisterNotifyListenerReq,
		Packet_UnregisterNotifyListenerReq,
		Packet_GetPresentListReq,
		Packet_GetPresentListAck,
		Packet_GetNewPresentAck,
		Packet_SendPresentReq,
		Packet_SendPresentAck,
		Packet_OpenPresentReq,
		Packet_OpenPresentAck,

		/// <summary>
		/// There is no initializer here, so the blank line above does not start a new range.
		/// Packet_BuddyListReq is 19170, one above Packet_OpenPresentAck at 19169, and
		/// Packet_RecommendBuddyListAck ends the run at 19194. Adding or removing any member from
		/// Packet_RegisterCommunityGatewayReq down shifts every buddy value.
		/// </summary>
		Packet_BuddyListReq,
		Packet_BuddyListAck,
		Packet_RequestBuddyReq,
		Packet_RequestBuddyAck,
		Packet_DeleteBuddyReq,
		Packet_DeleteBuddyAck,
		Packet_GetBuddyRequestListReq,
		Packet_GetBuddyRequestListAck,
		Packet_GetBuddyReceiveListReq,
		Packet_GetBuddyReceiveListAck,
		Packet_AcceptBuddyReq,
		Packet_AcceptBuddyAck,
		Packet_RefuseBuddyReq,
		Packet_RefuseBuddyAck,
		Packet_CancelBuddyRequestReq,
		Packet_CancelBuddyRequestAck,
		Packet_SearchBuddyReq,
		Packet_SearchBuddyAck,
		Packet_HelpBuddyReq,
		Packet_HelpBuddyAck,
		Packet_ReceiveBuddyHelpReq,
		Packet_ReceiveBuddyHelpAck,
		Packet_BuddyRewardReq,
		Packet_RecommendBuddyListReq,
		Packet_RecommendBuddyListAck,

		/// <summary>
		/// This run covers 19301 to 19345. The 106 unused values from 19195 to 19300 are the room
		/// the run above has to grow before it would collide with this one.
		/// </summary>
		Packet_GetGuildListReq = 19301,
		Packet_GetGuildListAck,
		Packet_SearchGuildReq,
		Packet_SearchGuildAck,
		Packet_SearchGuildAdvancedReq,
		Packet_SearchGuildAdvancedAck,
		Packet_CreateGuildReq,
		Packet_CreateGuildAck,
		Packet_RequestToJoinGuildReq,
		Packet_RequestToJoinGuildAck,
		Packet_AcceptRequestToJoinGuildReq,
		Packet_AcceptRequestToJoinGuildAck,
		Packet_QuitGuildReq,
		Packet_QuitGuildAck,
		Packet_DeleteGuildReq,
		Packet_DeleteGuildAck,
		Packet_GetGuildInfoReq,
		Packet_GetGuildInfoAck,
		Packet_GetGuildSymbolAck,
		Packet_GetGuildMemberListAck,
		Packet_SetGuildMemberGradeReq,
		Packet_SetGuildMemberGradeAck,
		Packet_HandOverGuildMasterReq,
		Packet_HandOverGuildMasterAck,
		Packet_SetGuildInfoReq,
		Packet_SetGuildInfoAck,
		Packet_GetRequestsToJoinGuildReq,
		Packet_GetRequestsToJoinGuildAck,
		Packet_RejectRequestToJoinGuildReq,
		Packet_RejectRequestToJoinGuildAck,
		Packet_SetGuildIntroductionReq,
		Packet_SetGuildIntroductionAck,
		Packet_SetGuildNoticeReq,
		Packet_SetGuildNoticeAck,
		Packet_SetGuildNationCodeReq,
		Packet_SetGuildNationCodeAck,
		Packet_GetNewRequestToJoinGuildAck,
		Packet_GuildLevelUpReq,
		Packet_GuildLevelUpAck,
		Packet_GuildSkillListReq,
		Packet_GuildSkillListAck,
		Packet_GuildSkillLevelUpReq,
		Packet_GuildSkillLevelUpAck,
		Packet_TakeOverGuildMasterReq,
		Packet_TakeOverGuildMasterAck,

		/// <summary>
		/// This run covers 19401 to 19423. The five Consume...CashItemReq members occupy 19405
		/// through 19409 in declaration order.
		/// </summary>
		Packet_PurchaseShopItemReq = 19401,
		Packet_ChargeActivityAck,
		Packet_PurchaseCashItemReq,
		Packet_PurchaseCashItemAck,
		Packet_ConsumeGooglePlayCashItemReq,
		Packet_ConsumeAppStoreCashItemReq,
		Packet_ConsumeFacebookCashItemReq,
		Packet_ConsumeOneStoreCashItemReq,
		Packet_ConsumeAnySdkCashItemReq,
		Packet_FailPurchaseCashItemReq,
		Packet_ConsumePurchaseCashItemReq,
		Packet_ConsumePurchaseCashItemAck,
		Packet_RandomShopListReq,
		Packet_RandomShopListAck,
		Packet_RandomShopPurchaseReq,
		Packet_RandomShopPurchaseAck,
		Packet_RandomShopRefreshReq,
		Packet_RandomShopRefreshAck,
		Packet_PackagePurchaseListAck,
		Packet_UpdatePackagePurchaseAck,
		Packet_ItemPurchaseMultiAck,
		Packet_GetPurchaseDataReq,
		Packet_GetPurchaseDataAck,

		/// <summary>
		/// From here most ranges start on a multiple of 100. This run covers 20000 to 20008.
		/// </summary>
		Packet_NotifyPartyChangedAck = 20000,
		Packet_NotifyPartyMasterChangedAck,
		Packet_NotifyPartyPlayerReadyAck,
		Packet_PartyPlayerBattleReq,
		Packet_PartyPlayerBattleAck,
		Packet_NotifyPartyPlayerBattleAck,
		Packet_PartyPlayerConnectedReq,
		Packet_PartyPlayerConnectedAck,
		Packet_NotifyPartyPlayerConnectedAck,

		/// <summary>
		/// This run covers 20100 to 20127.
		/// </summary>
		Packet_CreateRaidPartyReq = 20100,
		Packet_CreateRaidPartyAck,
		Packet_GetRaidPartyPlayersReq,
		Packet_GetRaidPartyPlayersAck,
		Packet_AddRaidPartyPlayerReq,
		Packet_AddRaidPartyPlayerAck,
		Packet_RemoveRaidPartyPlayerReq,
		Packet_RemoveRaidPartyPlayerAck,
		Packet_RaidPartyPlayerReadyReq,
		Packet_RaidPartyPlayerReadyAck,
		Packet_FindRaidPartyPlayersReq,
		Packet_FindRaidPartyPlayersAck,
		Packet_NotifyFindingRaidPartyPlayersAck,
		Packet_CancelFindingRaidPartyPlayersReq,
		Packet_CancelFindingRaidPartyPlayersAck,
		Packet_StartRaidBattleReq,
		Packet_StartRaidBattleAck,
		Packet_ReserveRaidBattleRoomReq,
		Packet_ReserveRaidBattleRoomAck,
		Packet_GetNeedsOfHelpRaidReq,
		Packet_GetNeedsOfHelpRaidAck,
		/// <summary>
		/// Req and Ack are not always adjacent. Packet_HelpRaidReq is 20121 but Packet_HelpRaidAck
		/// is 20123, with the notify member at 20122 between them, so an Ack value cannot be
		/// computed as its Req plus one.
		/// </summary>
		Packet_HelpRaidReq,
		Packet_NotifyFindingHelpRaidPartyPlayersAck,
		Packet_HelpRaidAck,
		Packet_CancelHelpRaidReq,
		Packet_CancelHelpRaidAck,
		Packet_GetRaidWaitingPlayerCountReq,
		Packet_GetRaidWaitingPlayerCountAck,
		
		/// <summary>
		/// This run covers 20200 to 20221. The values 20300 to 20399 are unused because the next
		/// range begins at 20400.
		/// </summary>
		Packet_CreateDeathMatchPartyReq = 20200,
		Packet_CreateDeathMatchPartyAck,
		Packet_GetDeathMatchPartyPlayersReq,
		Packet_GetDeathMatchPartyPlayersAck,
		Packet_AddDeathMatchPartyPlayerReq,
		Packet_AddDeathMatchPartyPlayerAck,
		Packet_RemoveDeathMatchPartyPlayerReq,
		Packet_RemoveDeathMatchPartyPlayerAck,
		Packet_DeathMatchPartyPlayerReadyReq,
		Packet_DeathMatchPartyPlayerReadyAck,
		Packet_FindDeathMatchPartyReq,
		Packet_FindDeathMatchPartyAck,
		Packet_NotifyFindingDeathMatchPartyAck,
		Packet_CancelFindingDeathMatchPartyReq,
		Packet_CancelFindingDeathMatchPartyAck,
		Packet_ReserveDeathMatchBattleRoomReq,
		Packet_ReserveDeathMatchBattleRoomAck,
		Packet_DeathMatchCharacterListAck,
		Packet_DeathMatchInfoReq,
		Packet_DeathMatchInfoAck,
		Packet_GetDeathMatchRewardReq,
		Packet_GetDeathMatchRewardAck,

		/// <summary>
		/// This run covers 20400 to 20409.
		/// </summary>
		Packet_UpdateTrainingzoneAck = 20400,
		Packet_UpdateTrainingzoneListAck,
		Packet_EnterTrainingzoneReq,
		Packet_EnterTrainingzoneAck,
		Packet_EnterTrainingzoneServerReq,
		Packet_EnterTrainingzoneServerAck,
		Packet_SetTrainingzoneHostUidAck,
		Packet_SetTrainingzoneHeroInfoReq,
		Packet_SetTrainingzoneHeroInfoAck,
		Packet_AddMonsterTrainingzoneReq,

		/// <summary>
		/// This run covers 20500 to 20507. Its eight members exactly fill the space before the
		/// pinned 20508 below, so it has no room to grow.
		/// </summary>
		Packet_GetWorldBossInfoReq = 20500,
		Packet_GetWorldBossInfoAck,
		Packet_GetPlayerWorldBossInfoAck,
		Packet_RequestWorldBossRewardReq,
		Packet_RequestWorldBossRewardAck,
		Packet_RequestWorldBossRankingInfoReq,
		Packet_RequestWorldBossRankingInfoAck,
		Packet_RequestWorldBossGuildRankingInfoAck,

		/// <summary>
		/// 20508 is exactly the value the implicit count would give, because
		/// Packet_RequestWorldBossGuildRankingInfoAck is 20507, so the two runs are contiguous. A
		/// member added in the run above would also take 20508, a duplicate C# accepts silently.
		/// This run continues to 20516.
		/// </summary>
		Packet_AngelStoneListReq = 20508,
		Packet_AngelStoneListAck,
		Packet_AngelStoneUpdateAck,
		Packet_AngelStoneGradeUpReq,
		Packet_AngelStoneGradeUpAck,
		Packet_AngelStoneLevelUpReq,
		Packet_AngelStoneLevelUpAck,
		Packet_AngelStoneReinforceReq,
		Packet_AngelStoneReinforceAck,

		/// <summary>
		/// This run covers 20600 to 20603.
		/// </summary>
		Packet_GetActiveEventsReq = 20600,
		Packet_GetActiveEventsAck,
		Packet_NotifyEventActivatedAck,
		Packet_NotifyEventDeactivatedAck,

		/// <summary>
		/// This run covers 20700 to 20705.
		/// </summary>
		Packet_RegisterWorldManagerReq = 20700,
		Packet_RegisterWorldManagerAck,
		Packet_ReloadEventsAck,
		Packet_AnnounceAck,
		Packet_KickPlayerAck,
		Packet_BlockChatAck,

		/// <summary>
		/// This run has 31 members, from 20800 to 20830. The five GetGuildWarInfo...Ack members
		/// after the Req take 20801 to 20805.
		/// </summary>
		Packet_GetGuildWarInfoReq = 20800,
		Packet_GetGuildWarInfoNoneAck,
		Packet_GetGuildWarInfoQueuedAck,
		Packet_GetGuildWarInfoMatchedAck,
		Packet_GetGuildWarInfoBattleAck,
		Packet_GetGuildWarInfoBattleMembersAck,
		Packet_RequestGuildWarReq,
		Packet_RequestGuildWarAck,
		Packet_CancelGuildWarReq,
		Packet_CancelGuildWarAck,
		Packet_GetGuildWarMembersReq,
		Packet_GetGuildWarMembersAck,
		Packet_CreateGuildWarBattleRoomReq,
		Packet_CreateGuildWarBattleRoomAck,
		Packet_EnterGuildWarReq,
		Packet_ReserveGuildWarBattleRoomReq,
		Packet_ReserveGuildWarBattleRoomAck,
		Packet_NotifyGuildWarBuffPointChangedAck,
		Packet_NotifyGuildWarBuffPointAck,
		Packet_NotifyGuildWarTowerCreatedAck,
		Packet_NotifyGuildWarScoreChangedAck,
		Packet_NotifyGuildWarKillPointChangedAck,
		Packet_NotifyGuildWarKillPointAck,
		Packet_NotifyGuildWarFinishedAck,
		Packet_NotifyGuildWarPlayerEnteredAck,
		Packet_NotifyGuildWarPlayerLeftAck,
		Packet_NotifyGuildWarFinishedToWorldManagerAck,
		Packet_GetGuildWarBattleRoomTotalMissionTimeReq,
		Packet_GetGuildWarBattleRoomTotalMissionTimeAck,
		Packet_GetGuildWarBattleZoneTeamScoreReq,
		Packet_GetGuildWarBattleZoneTeamScoreAck,

		/// <summary>
		/// This run covers 20900 to 20911.
		/// </summary>
		Packet_GetRankingMatchInfoReq = 20900,
		Packet_GetRankingMatchInfoAck,
		Packet_RefreshRankingMatchInfoReq,
		Packet_UpdateRankingMatchDeckInfoReq,
		Packet_UpdateRankingMatchDeckInfoAck,
		Packet_GetRankingMatchHistoryReq,
		Packet_GetRankingMatchHistoryAck,
		Packet_RemoveRankingMatchCooltimeReq,
		Packet_RemoveRankingMatchCooltimeAck,
		Packet_RankingMatchCharacterListAck,
		Packet_RankingMatchResultAck,
		Packet_RankingMatchRewardReq,

		/// <summary>
		/// The last run covers 21000 to 21013 at Packet_GetTradeHistoryAck, the highest value in
		/// the enum. Members appended after it continue from 21014 without affecting any earlier
		/// value.
		/// </summary>
		Packet_GetTradeListReq = 21000,
		Packet_GetTradeListAck,
		Packet_GetTradeItemReq,
		Packet_GetTradeItemAck,
		Packet_BuyTradeItemReq,
		Packet_BuyTradeItemAck,
		Packet_SellTradeItemReq,
		Packet_SellTradeItemAck,
		Packet_GetTradeSellListReq,
		Packet_GetTradeSellListAck,
		Packet_CancelTradeReq,
		Packet_CancelTradeAck,
		Packet_GetTradeHistoryReq,
		Packet_GetTradeHistoryAck,
		#endregion Defines
	}
