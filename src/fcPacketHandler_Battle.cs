/*
 * Turns incoming battle acknowledgement types into message objects, and builds and sends the
 * client's battle requests. FindPaketMessage maps a received packet type to a new message
 * instance. Each request method reads state from the singleton battle manager and player info, may
 * return without sending, and otherwise fills a request packet and passes its bytes to the net
 * manager's Send. Many in-battle requests first require the room state to be Run and
 * IsControlMission to be true, so calls made at other times are dropped without any message.
 * Packet_ChangeTargetReq turns into a move request when the chosen character is on the player's
 * team.
 */
using UnityEngine;

public class fcPacketHandler_Battle : fcPacketHandler
{
	public fcPacketHandler_Battle()
	{
	}

	/// <summary>
	/// Returns null for any packet type not listed here, so callers must handle null; the indicator
	/// flag is then not touched. Only StartBattleAck, BattleRewardListAck and ResurrectionAck get
	/// _hide_indicator set to true, and every other listed type gets false.
	/// </summary>
	public override fcGameMessage FindPaketMessage( fcPacketType eType )
	{
		fcGameMessage pMessage = null;
		bool isHide = false;

		switch (eType)
		{
		case fcPacketType.Packet_StartBattleAck:
			pMessage = new fcGM_Packet_StartBattleAck();
			isHide = true;
			break;
		case fcPacketType.Packet_FinishBattleAck:
			pMessage = new fcGM_Packet_FinishBattleAck();
			break;
		case fcPacketType.Packet_StartBattleInfoEndAck:
			pMessage = new fcGM_Packet_StartBattleInfoEndAck();
			break;
		case fcPacketType.Packet_BattleRoomStateAck:
			pMessage = new fcGM_Packet_BattleRoomStateAck();
			break;
		case fcPacketType.Packet_CharacterListAck:
			pMessage = new fcGM_Packet_CharacterListAck();
			break;
		case fcPacketType.Packet_PlayerHeroBattleInfoListAck:
			pMessage = new fcGM_Packet_PlayerHeroBattleInfoListAck();
			break;
		case fcPacketType.Packet_AttackListAck:
			pMessage = new fcGM_Packet_AttackListAck();
			break;
		case fcPacketType.Packet_AbnormalInfoAck:
			pMessage = new fcGM_Packet_AbnormalInfoAck();
			break;
		case fcPacketType.Packet_BattleSpeedAck:
			pMessage = new fcGM_Packet_BattleSpeedAck();
			break;
		case fcPacketType.Packet_UpdateHpAndManaAck:
			pMessage = new fcGM_Packet_UpdateHpAndManaAck();
			break;
		case fcPacketType.Packet_UpdateStatInfoAck:
			pMessage = new fcGM_Packet_UpdateStatInfoAck();
			break;
		case fcPacketType.Packet_CharacterAIInfoAck:
			pMessage = new fcGM_Packet_CharacterAIInfoAck();
			break;
		case fcPacketType.Packet_SkillListInfoAck:
			pMessage = new fcGM_Packet_SkillListInfoAck();
			break;
		case fcPacketType.Packet_BattleRewardAck:
			pMessage = new fcGM_Packet_BattleRewardAck();
			break;
		case fcPacketType.Packet_BattleRewardListAck:
			pMessage = new fcGM_Packet_BattleRewardListAck();
			isHide = true;
			break;
		case fcPacketType.Packet_BattleRewardExpAck:
			pMessage = new fcGM_Packet_BattleRewardExpAck();
			break;
		case fcPacketType.Packet_MovePathAck:
			pMessage = new fcGM_Packet_MovePathAck();
			break;
		case fcPacketType.Packet_HeroEnterOrLeaveInfoAck:
			pMessage = new fcGM_Packet_HeroEnterOrLeaveInfoAck();
			break;
		case fcPacketType.Packet_AutoSkillAck:
			pMessage = new fcGM_Packet_AutoSkillAck();
			break;
		case fcPacketType.Packet_ResurrectionAck:
			pMessage = new fcGM_Packet_ResurrectionAck();
			isHide = true;
			break;
		case fcPacketType.Packet_SetPotionInfoAck:
			pMessage = new fcGM_Packet_SetPotionInfoAck();
			break;
		case fcPacketType.Packet_PlayCutSceneAck:
			pMessage = new fcGM_Packet_PlayCutSceneAck();
			break;
		case fcPacketType.Packet_EndCutSceneAck:
			pMessage = new fcGM_Packet_EndCutSceneAck();
			break;
		case fcPacketType.Packet_ActiveObstacleAck:
			pMessage = new fcGM_Packet_ActiveObstacleAck();
			break;
		case fcPacketType.Packet_ActiveObstacleListAck:
			pMessage = new fcGM_Packet_ActiveObstacleListAck();
			break;
		case fcPacketType.Packet_WarpPositionAck:
			pMessage = new fcGM_Packet_WarpPositionAck();
			break;
		case fcPacketType.Packet_ActiveMapEventAck:
			pMessage = new fcGM_Packet_ActiveMapEventAck();
			break;
		case fcPacketType.Packet_ActiveMapEventListAck:
			pMessage = new fcGM_Packet_ActiveMapEventListAck();
			break;
		case fcPacketType.Packet_BattleScoreAck:
			pMessage = new fcGM_Packet_BattleScoreAck();
			break;
		case fcPacketType.Packet_BattleZoneRemainTimeAck:
			pMessage = new fcGM_Packet_BattleZoneRemainTimeAck();
			break;
		case fcPacketType.Packet_BattleRunAck:
			pMessage = new fcGM_Packet_BattleRunAck();
			break;
		case fcPacketType.Packet_SetNormalPlayTimeAck:
			pMessage = new fcGM_Packet_SetNormalPlayTimeAck();
			break;
		case fcPacketType.Packet_NotifyUpdateTeamScoreAck:
			pMessage = new fcGM_Packet_NotifyUpdateTeamScoreAck();
			break;
		case fcPacketType.Packet_NotifyFinishedDeathMatchAck:
			pMessage = new fcGM_Packet_NotifyFinishedDeathMatchAck();
			break;
		case fcPacketType.Packet_ChangeTargetAck:
			pMessage = new fcGM_Packet_ChangeTargetAck();
			break;
		case fcPacketType.Packet_SetBattleLocationPointAck:
			pMessage = new fcGM_Packet_SetBattleLocationPointAck();
			break;
		case fcPacketType.Packet_FirstClearMissionRewardAck:
			pMessage = new fGM_Packet_FirstClearMissionRewardAck();
			break;
		}

		if (pMessage != null)
		{
			pMessage._hide_indicator = isHide;
		}

		return pMessage;
	}

	public void Packet_StartBattleReq( int mission_key, bool is_restart = false )
	{
		// The load flag is cleared before any check, so it is false afterwards even when the
		// method returns early without sending.
		fcSingleton<fcBattleManager>.Instance.p_mission_load_start = false;

		fcDataInfoMission pMission = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>( mission_key, fcE_DATAINFO_TYPE.Mission );
		// An unknown mission key sends nothing and reports nothing.
		if (pMission == null)
			return;
			
		if (is_restart)
		{
			bool restart_possible = false;
			// A restart is allowed for Normal, DailyDungeon, EndlessDungeon and Treasure missions,
			// and for BattleZone missions whose sub type is NonePVPZone; any other restart returns
			// without sending.
			if (pMission._mission_type == fcE_MISSION_TYPE.Normal || pMission._mission_type == fcE_MISSION_TYPE.DailyDungeon
			 || pMission._mission_type == fcE_MISSION_TYPE.EndlessDungeon || pMission._mission_type == fcE_MISSION_TYPE.Treasure) {
				restart_possible = true;
			} else if (pMission._mission_type == fcE_MISSION_TYPE.BattleZone && pMission._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone) {
				restart_possible = true;
			}
			if (restart_possible == false) return;
		}
		

		// 보너스 경험치 초기화
		fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_mission_add = 0;
		// These resets run before the BattleZone time check below, so a refused entry still leaves
		// all four bonus values at zero.
		fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_event = 0;
		fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_guild_skill = 0;
		fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_player_skill = 0;

		fcPacket_StartBattleReq pPacket = new fcPacket_StartBattleReq();

		// This check is applied only when both the mission type and the sub type are BattleZone,
		// and it applies to restarts as well as first entries.
		if (pMission._mission_type == fcE_MISSION_TYPE.BattleZone && pMission._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone) {
			// 차원의 틈 선물 포인트/가드 제한시간 이후에 입장 시도시 입장 불가 메시지 출력
			if (fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.BattlePointTotal, false) == true) {
				((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Time_NoEnter", fcE_MESSAGE_BOX_TYPE.OK, null);
				return;
			}
		}

		pPacket.mission_key = mission_key;
		// The restart flag goes on the wire as a byte, 1 for a restart and 0 otherwise.
		pPacket.is_restart = (byte) ( is_restart ? 1 : 0 );


		// Unlike most requests here, this one passes true as the second argument to Send, as
		// Packet_StartRankingMatchReq does.
		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), true, 10f);
	}

	public void Packet_FinishBattleReq()
	{
		fcPacket_FinishBattleReq pPacket = new fcPacket_FinishBattleReq();
		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), false, 10f);
	}

	public void Packet_BattleClientStateReq( fcE_BATTLE_CLIENT_STATE state )
	{
		fcPacket_BattleClientStateReq pPacket = new fcPacket_BattleClientStateReq();
		pPacket.state = (byte) state;
		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Nothing is sent if the room is not running, the mission is not controlled, the target is
	/// null, is the player's own hero or is dead, or the player's hero is dead.
	/// </summary>
	public void Packet_ChangeTargetReq( fcCharacter target )
	{
		if (fcSingleton<fcBattleManager>.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.Run)
			return;

		if (fcSingleton<fcBattleManager>.Instance.IsControlMission() == false)
			return;

		if (target == null || fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero == target || target.p_live == false)
			return;
		// 플레이어가 사망했을땐 타겟을 지정할 수 없다
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_live == false)
			return;

		// A character on the player's own team is not targeted. The player moves to its position
		// instead, and that request goes through the distance filter in
		// Send_Packet_MovePositionReq.
		if (target.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
		{
			Packet_MovePositionReq(target.p_Position);
			return;
		}

		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Target == target){
			if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_current_ai_state == fcE_AI_STATE.AttackMove ||
				fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_current_ai_state == fcE_AI_STATE.Attack) {
				// 공격중이면 타겟 패킷 보내지 않겠다
				return;
			}
		}


		fcPacket_ChangeTargetReq pPacket = new fcPacket_ChangeTargetReq();

		// The packet holds the battle uid as a 16-bit unsigned value.
		pPacket.target_uid = (ushort)target.p_battle_uid;

		fcSingleton<fcNetManager>.Instance.Send( pPacket.PacketToByte(), false, 10f );
	}

	/// <summary>
	/// Drops requests that would barely change where the player is heading. The distance is
	/// measured on x and z only, y is ignored, and the threshold is 0.3. While moving, the new
	/// point is compared with the current move target. While waiting, it is compared with the
	/// current position. For example, a player waiting at (1, 0, 1) who taps (1.2, 5, 1.1) is 0.224
	/// away, so nothing is sent. In any other AI state the request is always sent.
	/// </summary>
	public void Send_Packet_MovePositionReq(Vector3 target_postion)
	{
		if (fcSingleton<fcBattleManager>.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.Run)
			return;

		if (fcSingleton<fcBattleManager>.Instance.IsControlMission() == false)
			return;

		fcCharacter pPlayer = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;
		if (pPlayer.p_current_ai_state == fcE_AI_STATE.Move)
		{
			Vector2 target_distance = new Vector2( pPlayer.p_target_position.x, pPlayer.p_target_position.z )
				- new Vector2( target_postion.x, target_postion.z );
			if (target_distance.magnitude < 0.3f)
			{
				return;
			}
		} else if (pPlayer.p_current_ai_state == fcE_AI_STATE.Wait){
			Vector2 target_distance = new Vector2( pPlayer.p_Position.x, pPlayer.p_Position.z )
				- new Vector2( target_postion.x, target_postion.z );
			if (target_distance.magnitude < 0.3f)
			{
				return;
			}
		}

	
		fcPacket_MovePositionReq pPacket = new fcPacket_MovePositionReq();
		
		pPacket.pos_x = target_postion.x;
		pPacket.pos_z = target_postion.z;

		fcSingleton<fcNetManager>.Instance.Send( pPacket.PacketToByte(), false, 10f );
		// Called only after a move request has actually been sent, never when the request was
		// filtered out.
		fcSingleton<fcNetManager>.Instance.SetCheckSendTime( 0f );
	}
	public void Packet_MoveDirectionReq(float move_direction)
	{
		if (fcSingleton<fcBattleManager>.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.Run)
			return;
		if (fcSingleton<fcBattleManager>.Instance.IsControlMission() == false)
			return;

		// Needs a camera reachable through Camera.main, or this line throws. The camera's forward
		// vector is flattened onto the x-z plane and normalized, so camera pitch does not change
		// the yaw.
		Vector3 playerDir = new Vector3( Camera.main.transform.transform.forward.x, 0.0f, Camera.main.transform.transform.forward.z );
		playerDir.Normalize();

		// Values of -1 or less are sent untouched. Larger values get the camera yaw added so the
		// direction is relative to the view. The yaw is measured clockwise from world forward and
		// lies between 0 and 360, so a camera turned 90 degrees right adds 90 and one turned 90
		// degrees left adds 270.
		if (move_direction > -1f) {
			// The sum is not wrapped back into 0 to 360. An input of 90 with a camera yaw of 270
			// sends 360.
			move_direction += Mathf.Repeat( Mathf.Atan2( playerDir.x, playerDir.z ) * Mathf.Rad2Deg, 360f );
		}

		fcPacket_MoveDirectionReq pPacket = new fcPacket_MoveDirectionReq();

		pPacket.direction = move_direction;

		fcSingleton<fcNetManager>.Instance.Send( pPacket.PacketToByte(), false, 10f );
	}
	/// <summary>
	/// A plain pass-through to Send_Packet_MovePositionReq, so it applies the same room-state,
	/// mission and distance checks. Packet_ChangeTargetReq uses it for same-team targets.
	/// </summary>
	public void Packet_MovePositionReq(Vector3 target_postion)
	{
		Send_Packet_MovePositionReq(target_postion);
	}

	public void Packet_UseSkillReq( int skill_key, Vector2 pos, bool use_target )	// target_postion자리에 좌표가 들어온다
	{
		if (fcSingleton<fcBattleManager>.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.Run)
			return;

		if (fcSingleton<fcBattleManager>.Instance.IsControlMission() == false)
			return;

		fcPacket_UseSkillReq pPacket = new fcPacket_UseSkillReq();
		pPacket.skill_key = skill_key;
		pPacket.pos_x = pos.x;
		// The Vector2 carries the world x in x and the world z in y, so pos.y becomes pos_z.
		pPacket.pos_z = pos.y;
		pPacket.is_use_target = use_target;

		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Checks only IsControlMission and not the room state, so it can be sent before the battle
	/// reaches Run.
	/// </summary>
	public void Packet_AutoTargetReq(bool is_auto_target)
	{
		if (fcSingleton<fcBattleManager>.Instance.IsControlMission() == false)
			return;

		fcPacket_AutoTargetReq pPacket = new fcPacket_AutoTargetReq();

		pPacket.is_atuto_target = is_auto_target;

		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), false, 10f);
	}

	/// <summary>
	/// Returns false only when the mission is not controlled. True means the packet was handed to
	/// the net manager, not that the server accepted it.
	/// </summary>
	public bool Packet_AutoSkillReq(bool is_auto_skill, bool is_auto_resurrection = false)
	{
		if (fcSingleton<fcBattleManager>.Instance.IsControlMission() == false)
			return false;

		fcPacket_AutoSkillReq pPacket = new fcPacket_AutoSkillReq();

		pPacket.is_auto_skill = is_auto_skill;

		pPacket.is_auto_resurrection = is_auto_resurrection;

		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), false, 10f);

		return true;
	}

	// 노말 어택 할 수 있는지 판단
	public bool IsNormalAttack()
	{
		// The checks run in a set order. A dead hero returns false. No target returns true without
		// consulting IsOrderEnable. A hero in Attack or AttackMove returns false. Otherwise
		// IsOrderEnable(true) decides.
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_live == false)
			return false;
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Target == null)
			return true;
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_current_ai_state == fcE_AI_STATE.Attack ||
			fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_current_ai_state == fcE_AI_STATE.AttackMove)
			return false;
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsOrderEnable(true) == true)
			return true;

		return false;
	}

	public void Packet_NormalAttackTargetReq()
	{
		if (fcSingleton<fcBattleManager>.Instance.IsControlMission() == false)
			return;

		if (this.IsNormalAttack() == false)
			return;

		// The request carries no fields and names no target.
		fcPacket_NormalAttackTargetReq Packet = new fcPacket_NormalAttackTargetReq();

		fcSingleton<fcNetManager>.Instance.Send(Packet.PacketToByte(), false, 10f);
	}

	public void Packet_SetNextTargetReq( bool is_only_change_target )
	{
		if (fcSingleton<fcBattleManager>.Instance.IsControlMission() == false)
			return;
		// Unlike the move and skill requests, this does not check the room state, only the
		// controlled mission and a living hero.
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_live == false)
			return;

		fcPacket_SetNextTargetReq Packet = new fcPacket_SetNextTargetReq();
		Packet.is_only_chanage_target = is_only_change_target;

		fcSingleton<fcNetManager>.Instance.Send(Packet.PacketToByte(), false, 10f);
	}

	public void Packet_ResurrectionReq()
	{
		// The hero's life state is not checked here, only whether the mission is controlled.
		if (fcSingleton<fcBattleManager>.Instance.IsControlMission() == false)
			return;

		fcPacket_ResurrectionReq Packet = new fcPacket_ResurrectionReq();
		fcSingleton<fcNetManager>.Instance.Send(Packet.PacketToByte(), false, 10f);
	}

	public void Packet_EndCutSceneReq()
	{
		fcPacket_EndCutSceneReq Packet = new fcPacket_EndCutSceneReq();
		fcSingleton<fcNetManager>.Instance.Send(Packet.PacketToByte(), false, 10f);
	}

	public void Packet_SetBattleSpeedReq( fcE_BATTLE_SPEED_TYPE speed_type )
	{
		// 전투방이 만들어지기 전에 설정하지 요청하면 안된다
		if (fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.None)
			return;

		fcPacket_SetBattleSpeedReq Packet = new fcPacket_SetBattleSpeedReq();
		// The speed type goes on the wire as a 16-bit short.
		Packet.speed_type = (short) speed_type;

		fcSingleton<fcNetManager>.Instance.Send(Packet.PacketToByte(), false, 10f);
	}

	public void Packet_BattleZoneReturnReq()
	{
		if (fcSingleton<fcBattleManager>.Instance.IsControlMission() == false)
			return;

		fcPacket_BattleZoneReturnReq pPacket = new fcPacket_BattleZoneReturnReq();
		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), false, 10f);
	}

	public void Packet_BattleScoreReq()
	{
		fcPacket_BattleScoreReq pPacket = new fcPacket_BattleScoreReq();
		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), false, 10f);
	}

	public void Packet_UsePotionReq()
	{
		// The cooldown is checked before HP, so a hero at full HP during a cooldown gets the
		// cooldown Nak. In both refusals no packet is sent. A Nak for Packet_UsePotionReq is built
		// locally and queued on the game message manager instead.
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsUsePotionTime() == false) {
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Packet_Nak( fcPacketType.Packet_UsePotionReq, fcE_NAK_TYPE.NotUsePotion_Cooltime, true ));
			return;
		}
		// At or above max HP counts as full, so a potion request at exactly max HP is refused.
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_hp >= fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_max_hp ) {
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Packet_Nak( fcPacketType.Packet_UsePotionReq, fcE_NAK_TYPE.NotUsePotion_HP, true ));
			return;
		}

		fcPacket_UsePotionReq pPacket = new fcPacket_UsePotionReq();
		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), false, 10f);
	}

	public void Packet_SetBattleLocationPointReq( int battle_uid )
	{
		// No room-state, mission or player checks are made, and the uid goes out as given.
		fcPacket_SetBattleLocationPointReq pPacket = new fcPacket_SetBattleLocationPointReq();
		pPacket.battle_uid = battle_uid;
		
		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), false, 10f);
	}

	public void Packet_StartRankingMatchReq( int key, int rank )
	{
		fcPacket_StartRankingMatchReq pPacket = new fcPacket_StartRankingMatchReq();
		// The key and rank go out unchecked, and the second argument to Send is true, as it is for
		// Packet_StartBattleReq.
		pPacket.mission_key = key;
		pPacket.rank = rank;
		
		fcSingleton<fcNetManager>.Instance.Send(pPacket.PacketToByte(), true, 10f);
	}
}
