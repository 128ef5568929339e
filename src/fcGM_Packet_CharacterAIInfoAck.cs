/*
 * Applies server AI state updates to battle characters and retries characters that aren't ready
 * yet. SetData or the constructor fill a pending list. Each Update pass corrects positions, sets
 * paths and AI states, and drives the target, boss HP, skill message, death and kill-notice UI. It
 * also updates skill guide lines through CheckSkillGuilde. Entries leave the list once applied, or
 * when their character, target or skill can't be found; entries whose character has no GameObject
 * stay, and while any remain Update sets a 0.2 delay and returns true so the message runs again.
 */
using System.Collections.Generic;
using UnityEngine;



public class fcGM_Packet_CharacterAIInfoAck : fcGameMessage
{
	/// <summary>
	/// Pending entries; the list shrinks each pass as entries are applied or dropped.
	/// </summary>
	private List<CharacterAIInfoData> _ai_info_list = null;
	/// <summary>
	/// Counts passes that left entries pending. Once it passes 500, Update returns false and the
	/// leftover entries are never applied.
	/// </summary>
	private int _check_count = 0;

	public fcGM_Packet_CharacterAIInfoAck()
	{
	}

	public fcGM_Packet_CharacterAIInfoAck(List<CharacterAIInfoData> ai_info_list)
	{
		// Copies the list, since Update removes entries from it.
		_ai_info_list = new List<CharacterAIInfoData>(ai_info_list);
	}

	public override bool p_is_battle_message	{ get { return true; } }

	public override void SetData(byte[] pData)
	{
		fcPacket_CharacterAIInfoAck CharacterAIInfoAck = new fcPacket_CharacterAIInfoAck();
		CharacterAIInfoAck.ByteToPacket(pData);

		_ai_info_list = new List<CharacterAIInfoData>();

		int info_count = CharacterAIInfoAck.info_count;
		for (int i = 0; i < info_count; ++i)
			_ai_info_list.Add(CharacterAIInfoAck.info_list[i]);
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
		{
			return false;
		}

		List<CharacterAIInfoData> del_info_list = new List<CharacterAIInfoData>();

		foreach(CharacterAIInfoData ai_info in _ai_info_list)
		{
			// 캐릭터 삭제되었거나 생성 안되었을 경우 넘어감
			fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(ai_info.battle_uid);
			if (character == null)
			{
				del_info_list.Add(ai_info);
				continue;
			}

			// Kept in the list for the next pass, unlike an entry whose character is missing,
			// which is dropped.
			if (character.m_GameObject == null)
			{
				continue;
			}

			// Target이 존재할 경우 타겟을 갱신한다.
			fcCharacter target = null;
			if (ai_info.target_uid > 0)
			{
				target = fcSingleton<fcBattleManager>.Instance.GetCharacter(ai_info.target_uid);
				if (target == null)
				{
					del_info_list.Add(ai_info);
					continue;
				}
			}

			
			// Y is only a placeholder. GetTerrainPosition writes the result back through its out
			// parameter, and its return value isn't checked.
			Vector3 target_pos = new Vector3(ai_info.target_pos_x, 0, ai_info.target_pos_z);
			fcSingleton<fcStageManager>.Instance.GetTerrainPosition(target_pos, out target_pos);

			if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid == ai_info.battle_uid)
			{
				if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
				{
					// target is null here when the entry carries no target_uid.
					fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateTargetUI(target);
				}
				fcSingleton<fcBattleManager>.Instance.SetTargetCircleOutLine(target);
			}

			fcE_AI_STATE state = (fcE_AI_STATE)ai_info.state;

			// 보스 HP 보이기
			if (character == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero && fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
			{
				if (state != fcE_AI_STATE.Dead)
				{
					fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowBossHP(target);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowBossHP(null);
				}

				// 전투 갔는지 체크
				if (state == fcE_AI_STATE.Attack || state == fcE_AI_STATE.SkillAttack || state == fcE_AI_STATE.SkillMove)
				{
					fcSingleton<fcPlayerInfo>.Instance.p_not_battle_time = 0f;
				}
			}
				


			// Read before SetAIState below, so the position correction and the Init check see the
			// previous state.
			fcE_AI_STATE last_state = character.p_current_ai_state;

			Vector2 server_pos = new Vector2(ai_info.pos_x, ai_info.pos_z);
			Vector2 client_pos = new Vector2(character.p_Position.x, character.p_Position.z);
			// Measures distance in the XZ plane only. A client at (3, 4) and a server at (0, 0)
			// give 5, which is at least 1.0 and snaps the character.
			float dist = (client_pos - server_pos).magnitude;

			switch (state)
			{
			// Moving states are never snapped; the path set below steers them.
			case fcE_AI_STATE.SearchMove:
			case fcE_AI_STATE.SkillMove:
				break;
			case fcE_AI_STATE.Attack:
			case fcE_AI_STATE.SkillWait:
			case fcE_AI_STATE.SkillAttack:
				// 공격대기상태, 스킬대기상태, 시전상태는 멈춰서 움직이기 떄문에 항시 보정해준다.
				if (dist >= 1.0f)
				{
					character.SetPositionV2(server_pos, false);
				}
				break;
			default:
				// 그외 상태중 거리 오차가 클 경우 보정함.
				if (dist >= 1.0f)
				{
					// 튜토리얼에서 감시자 인 경우 움직일때는 보정하지 않는다.
					if (last_state == fcE_AI_STATE.Move || last_state == fcE_AI_STATE.AttackMove)
					{
						// A character that was moving is snapped only when a Tutorial mission
						// sends it to Wait. Any other new state or mission lets it keep moving.
						if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Tutorial && state == fcE_AI_STATE.Wait)
						{
							character.SetPositionV2(server_pos, false);
						}
					}
					else
					{
						character.SetPositionV2(server_pos, false);
					}
				}
				break;
			}
			
			

			fcSkill skill = null;
			if (ai_info.skill_key > 0)
			{
				// An unknown skill key drops the entry, but any position snap above has already
				// been applied.
				skill = character.p_skill_controller.FindBattleSkill(ai_info.skill_key);
				if (skill == null)
				{
					del_info_list.Add(ai_info);
					continue;
				}
			}


			
			if (character.p_is_not_picking)
			{
				character.UpdateLayerGameObject();
			}

			// 스킬 사용 메세지
			if (skill != null)
			{
				if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
				{
					string msg = character.GetUseSkillMessage(skill.p_data_skill._key);
					if (msg.Length > 0)
					{
						// Skills with a ready time are announced on SkillWait and others on
						// SkillAttack or SkillAttackMove, so each cast gets one message. An empty
						// msg shows nothing.
						if (skill.p_data_skill._ready_time > 0f)
						{
							if (state == fcE_AI_STATE.SkillWait)
							{
								fcSingleton<fcUIManager>.Instance.p_battle_ui.SetEventMessage(fcSingleton<fcGameText>.Instance.GetText(msg), 8f);
							}
						}
						else
						{
							if (state == fcE_AI_STATE.SkillAttack || state == fcE_AI_STATE.SkillAttackMove)
							{
								fcSingleton<fcUIManager>.Instance.p_battle_ui.SetEventMessage(fcSingleton<fcGameText>.Instance.GetText(msg), 8f);
							}
						}
					}
				}
			}

			if (ai_info.pos_count > 0)
			{
				List<UnityEngine.Vector2> paths = new List<UnityEngine.Vector2>();
				// pos_x_list and pos_z_list are parallel and read up to pos_count points.
				for (int p = 0; p < ai_info.pos_count; p++)
					paths.Add(new UnityEngine.Vector2(ai_info.pos_x_list[p], ai_info.pos_z_list[p]));

				// 여기서는 무조건 적용한다. (보간 문제)
				character.SetMovePath(paths.ToArray(), true);
			}
			character.SetAIState(state, new fcAIStateParam(target, skill, target_pos, ai_info.ai_param1, ai_info.ai_param2), true);	// 이벤트 발생 안시키도록


			// 사망상태일시 처리
			if (state == fcE_AI_STATE.Dead)
			{
				if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
				{
					fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateCharacterInfo(character);

					if (!character.p_IsPlayerHero)
					{
						// 죽었으면 레이더 제거
						fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.DeleteData(character);
					}
					// 플레이어라면 버프리스트 업데이트 해줌
					if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid == character.p_battle_uid)
					{
						fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateBuffList();
						fcSingleton<fcUIManager>.Instance.p_battle_ui.OnDead();
					}
				}

				// 킬마크 갱신함
				int killer_battle_uid = (int)ai_info.ai_param1;
				fcCharacter killer_character = fcSingleton<fcBattleManager>.Instance.GetCharacter(killer_battle_uid);
				if (fcSingleton<fcBattleManager>.Instance._mission_data != null && fcSingleton<fcBattleManager>.Instance._mission_data._is_pvp_mission_type)
				{
					fcSingleton<fcKillNotifyManager>.Instance.SetKill(killer_character, character);

					// 공성전 타워 킬
					if (character.p_character_type == fcE_CHARACTER_TYPE.GuildTower && killer_character != null && killer_character.p_IsPlayerHero)
					{
						{
							// Reached only when a player hero destroys a tower; the filled text
							// goes to both the notice bar and All chat.
							fcGameText.SetText("GT_Mission_Tower_Kill");

							string str_hero_color = "";
							if (killer_character.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
							{
								str_hero_color = fcColor._team_our;
							}
							else
							{
								str_hero_color = fcColor._team_enemy;
							}

							// Each colored name ends with [-] to close its color.
							fcGameText.Replace("{Player}", str_hero_color + killer_character.p_name + "[-]");
							fcGameText.Replace("{Tower}", "" + character.p_data_character.p_name + "[-]");

							fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(fcColor._system_message + fcGameText.p_temp_text + "[-]", Color.white, 5f);
							fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, fcGameText.p_temp_text, "");
						}
					}

					if (character.p_IsPlayerHero)
					{
						if (killer_battle_uid > 0)
						{
							if (killer_character != null && killer_character.p_IsPlayerHero)
							{
								fcGameText.SetText("GT_Mission_Player_Kill");

								string str_win_color = fcColor._team_enemy;
								// For an observer, the color depends on the character's team id
								// compared with a fixed value. Otherwise a name shows the "our"
								// color when it is on the hero's team.
								if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer)
								{
									str_win_color = killer_character.p_team_id == 10 ? fcColor._team_enemy : fcColor._team_our;
								}
								else if (killer_character.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
								{
									str_win_color = fcColor._team_our;
								}

								fcGameText.Replace("{win}", str_win_color + killer_character.p_name + "[-]");

								string str_lose_color = fcColor._team_enemy;
								if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer)
								{
									str_lose_color = character.p_team_id == 10 ? fcColor._team_enemy : fcColor._team_our;
								}
								else if (character.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
								{
									str_lose_color = fcColor._team_our;
								}

								fcGameText.Replace("{lose}", str_lose_color + character.p_name + "[-]");

								fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(fcColor._system_message + fcGameText.p_temp_text + "[-]", Color.white, 5f);
								
								fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, fcGameText.p_temp_text, "");

								// Requests a fresh battle score after a hero kills a hero.
								if (fcSingleton<fcBattleManager>.Instance._mission_data._is_pvp_mission_type && fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
								{
									fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_state.UpdateBattleScoreReq();
								}
							}
						}
					}
					else if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone && character.p_data_character._character_type >= fcE_CHARACTER_TYPE.MidBoss && killer_character != null)
					{
						// Counts as a BattleZone boss when the type is MidBoss or later in enum
						// order; the kill is announced only when the killer is known.
						string str_win_color = fcColor._team_enemy;
						if (killer_character.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
						{
							str_win_color = fcColor._team_our;
						}
						string msg = fcSingleton<fcGameText>.Instance.GetText("GT_BattleZone_Kill_Boss_Message");
						msg = msg.Replace("{Hero}", str_win_color + killer_character.p_name + "[-]");
						msg = msg.Replace("{Boss}", fcColor._team_enemy + character.p_data_character.p_name + "[-]");
						fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(msg, Color.white, 5f);
						fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, msg, "");
					}
				}
			}
			// 생존상태일 경우 UI 갱신
			else
			{
				// The first update after Init refreshes the character's info UI once.
				if (last_state == fcE_AI_STATE.Init)
				{
					if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
					{
						fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateCharacterInfo(character);
					}
				}
			}

			CheckSkillGuilde(character, state, skill, target_pos);

			// Applied entries are removed, so the retry pass handles only the ones still waiting.
			del_info_list.Add(ai_info);
		}

		// Removal happens after the foreach because changing a List while enumerating it throws.
		foreach (CharacterAIInfoData del_info in del_info_list)
		{
			_ai_info_list.Remove(del_info);
		}

		// 캐릭터 생성 전이라면 다시 루프를 돈다.
		if (_ai_info_list.Count > 0)
		{
			// Waits 0.2 before retrying the entries whose character had no GameObject yet.
			_delay_time = 0.2f;
			_check_count++;
			if (_check_count > 500)
				return false;

			return true;
		}

		return false;
	}

	/// <summary>
	/// Shows or hides skill guides for a character from its new AI state. Skill-use and movement
	/// states clear the skill button effect, and SkillAttack or SkillWait draw a guide and may add
	/// a skill notice. Every other state hides the guide, except for the player's hero while it has
	/// a readied skill.
	/// </summary>
	void CheckSkillGuilde(fcCharacter ch, fcE_AI_STATE state, fcSkill skill, Vector3 pos)
	{
		if (state == fcE_AI_STATE.SkillAttack || 
		state == fcE_AI_STATE.SkillAttackMove || state == fcE_AI_STATE.ForceMove || state == fcE_AI_STATE.Warp)
        {
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.SkillButtonEffect(null);
            }
        }
        
        // Both start states read skill below, so an entry in those states must have carried a
        // skill key.
        bool is_skill_start = (state == fcE_AI_STATE.SkillAttack || state == fcE_AI_STATE.SkillWait);
        
        // 스킬 타게팅 시작
        if (is_skill_start)
        {
            // Position 타입은 예외처리. (필드상 아무데나 찍어버림)
            if (skill.p_data_skill._skill_type == fcE_SKILL_TYPE.Position)
            {
				// Position skills draw a circle of the skill's damage range at the terrain point,
				// instead of a guide from the caster.
				fcSingleton<fcStageManager>.Instance.GetTerrainPosition(pos, out pos);
                fcSingleton<fcSkillGuideLine>.Instance.DrawCircle(ch, skill, skill.p_data_skill._damage_range, pos, 1000);
            }
            else
            {
                 fcSingleton<fcSkillGuideLine>.Instance.Add(ch, skill, pos);
            }

            // 소울미터에 보일수 있도록
            if (state == fcE_AI_STATE.SkillAttack || state == fcE_AI_STATE.SkillWait)
            {
                if (ch.p_IsPlayerHero == false && ch.p_is_skill_monster == false)
                {
                    // Uses the same readiness rule as the skill message: skills with a ready time
                    // notify on SkillWait and instant skills on SkillAttack. Heroes and skill
                    // monsters are left out.
                    if (skill.p_data_skill._ready_time > 0 && state == fcE_AI_STATE.SkillWait
                        || skill.p_data_skill._ready_time == 0 && state == fcE_AI_STATE.SkillAttack)
                    {
                        if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
                        {
                            fcSingleton<fcUIManager>.Instance.p_battle_ui.p_skill_notify_mgr.Add(ch);
                        }
                    }
                }
            }
        }

        // 스킬 타게팅 종료
        if (is_skill_start == false)
        {
            // The player's hero keeps its guide while p_ready_skill is set, so a server state
            // doesn't clear the player's own aiming.
            if (ch.p_battle_uid != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid
                || fcSingleton<fcPlayerInfo>.Instance.p_ready_skill == null)
            {
                fcSingleton<fcSkillGuideLine>.Instance.Hide(ch);
            }
        }
        
	}
}
