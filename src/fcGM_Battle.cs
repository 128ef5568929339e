/*
 * Turns battle packets from the server into game messages that update the battle scene. Each
 * packet class decodes its bytes in SetData or takes ready data through a constructor. Every
 * Update acts only while the current scene is the battle scene and otherwise returns false without
 * doing anything. Character list handling creates characters and queues a
 * fcGM_CreateCharacterGameObject for those the battle manager does not take into its own load
 * list. Abnormal handling queues one fcGM_SetAbnormal per entry. State is shared through the
 * fcBattleManager, fcUIManager, fcPlayerInfo and fcResourceManager singletons, which these
 * messages read and write.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Applies a battle room state change, optionally plays a slow-motion ending, then drives the
/// state's UI: start UI, result screen, world boss ending, resurrection prompt or match-specific
/// handling.
/// </summary>
public class fcGM_Packet_BattleRoomStateAck : fcGameMessage {
	fcE_BATTLEROOM_STATE	_state;
	/// <summary>
	/// Set once the state has been written to the battle manager, so a later Update call on the
	/// same message does not write it again.
	/// </summary>
	bool					_apply = false;

	/// <summary>
	/// Real time when the state arrived; realtimeSinceStartup is not scaled by Time.timeScale, so
	/// the slow-motion window stays two real seconds long.
	/// </summary>
	float					_slow_time;

	public fcGM_Packet_BattleRoomStateAck() : base() {
	}

	public fcGM_Packet_BattleRoomStateAck( fcE_BATTLEROOM_STATE state ) {
		_state		= state;

		// Starts the slow-motion clock at construction, matching what SetData does for packets
		// from the network.
		_slow_time	= Time.realtimeSinceStartup;
	}

	public override bool p_is_battle_message {
		get { return true; }
	}

	public override void SetData( byte[] pData ) {
		fcPacket_BattleRoomStateAck packet = new fcPacket_BattleRoomStateAck();
		packet.ByteToPacket( pData );

		// The raw status value from the packet is cast straight to the state enum.
		_state		= (fcE_BATTLEROOM_STATE)packet.status;

		_slow_time	= Time.realtimeSinceStartup;
	}
	
	public override bool Update()
	{
		if(fcGameManager.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene )
		{
			return false;
		}

		// The state is written before any of the early returns below, so the battle manager sees
		// the new state even while this message is still waiting on the UI or slow motion.
		if( !_apply ) {
			fcSingleton<fcBattleManager>.Instance.p_battle_room_state	= _state;
			_apply		= true;
		}

		// 2초에 걸쳐 부드럽게 감속
		bool isReadyGameUI = true;
		// While the current UI type is anything other than 69, the method sets the inherited
		// _delay_time to 0.2 and returns true, ending this pass before any slow motion or state
		// handling runs.
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != 69) {
			_delay_time = 0.2f;
			return true;
		}
		if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null) {
			// When the battle UI reports time over, slow motion for GameClear is skipped.
			isReadyGameUI = !fcSingleton<fcUIManager>.Instance.p_battle_ui.IsTimeOver();
		}

		// 전지대에서는 슬로잉 애니메이션을 넣지 않는다.
		if (fcSingleton<fcBattleManager>.Instance._mission_data != null) {
			if ( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone ||
				 fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch ) {
				isReadyGameUI = false;
			}
		}

		// Slow motion runs for GameClear when the UI is ready, and for a DeathMatch TimeOver
		// whatever the UI state. Other states fall straight through to the switch.
		if ( (isReadyGameUI && _state == fcE_BATTLEROOM_STATE.GameClear) ||
			 ( (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch) && 
			 (_state == fcE_BATTLEROOM_STATE.TimeOver) )) {

			// Worked example: the state arrived at 10.0 s real time. An Update at 11.5 s sees 1.5
			// s elapsed, keeps the time scale at 0.2 and returns true. An Update at 12.1 s sees
			// 2.1 s, restores the time scale to 1 and continues to the switch.
			float slow_time = Time.realtimeSinceStartup - _slow_time;
			if (slow_time < 2.0f) {
				Time.timeScale = 0.2f;
				_delay_time = 0.2f;
				return true;
				// [주의] Time.timeScale가 1로 되기 전에 return해야 한다.
			}

			Time.timeScale = 1.0f;
		}

		// This switch runs only once slow motion, if any, has finished, so result and ending UI
		// appear at normal speed.
		switch( _state ) {
		case fcE_BATTLEROOM_STATE.GameStart:
			if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null) {
				// Turns the player hero toward the nearest target before the start UI shows, when
				// a target exists.
				fcCharacter near_target = fcSingleton<fcBattleManager>.Instance.GetNearTargetCharacter();
				if (near_target != null) {
					fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.SetTargetPositionDir(near_target.p_Position, true, false);
				}
				// DeathMatch shows the ready UI instead of the normal start UI.
				if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type != fcE_MISSION_TYPE.DeathMatch) {
					fcSingleton<fcUIManager>.Instance.p_battle_ui.StartUI();
				} else {
					fcSingleton<fcUIManager>.Instance.p_battle_ui.ReadyUI();
				}
			}
			break;

		case fcE_BATTLEROOM_STATE.Run:
			break;
		case fcE_BATTLEROOM_STATE.GameClear:
			// Puts every character's AI into waiting so no one keeps fighting behind the result
			// screen.
			fcSingleton<fcBattleManager>.Instance.SetAIWaitAllCharacter();
			if (fcSingleton<fcUIManager>.Instance.p_battle_ui.p_start_ani != null) {
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_start_ani.gameObject.SetActive(false);
			}
			if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null) {
				// World boss missions end through EndWorldboss(true); every other mission shows
				// the result panel as a clear.
				if( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.WorldBoss ) {
					fcSingleton<fcUIManager>.Instance.p_battle_ui.EndWorldboss(true);
				} else {
					fcSingleton<fcUIManager>.Instance.p_battle_ui.p_result.Show(true, fcE_BATTLEROOM_STATE.GameClear);
				}
			}
			break;
		case fcE_BATTLEROOM_STATE.GameOver:
		case fcE_BATTLEROOM_STATE.TimeOver:
			if (fcSingleton<fcUIManager>.Instance.p_battle_ui.p_start_ani != null) {
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_start_ani.gameObject.SetActive(false);
			}
			// Only TimeOver puts all AI into waiting; on GameOver the AI is left running.
			if (_state == fcE_BATTLEROOM_STATE.TimeOver) {
				fcSingleton<fcBattleManager>.Instance.SetAIWaitAllCharacter();
			}
			// 데스매치, 서약전, 랭킹전 에서는 던전 클리어 대신 특별 처리 함
			if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch
				|| fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch
				|| fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch
				) {
				Deadmatch(_state);
			} else {
				// The dead flag is recorded only for Normal missions outside a running tutorial.
				// It is true for GameOver and false for TimeOver.
				if (!fcSingleton<fcTutorialManager>.Instance.p_is_running && fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Normal) {
					fcSingleton<fcBattleManager>.Instance.p_is_mission_dead = _state == fcE_BATTLEROOM_STATE.GameOver;
				}
				if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null) {
					// World boss ends through EndWorldboss(false). TrainingZone shows the
					// resurrection prompt on GameOver and nothing on TimeOver. Other missions show
					// the result panel with the current state.
					if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.WorldBoss) {
						fcSingleton<fcUIManager>.Instance.p_battle_ui.EndWorldboss(false);
					} else if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone) {
						// 전수의탑 부활 처리
						if (_state == fcE_BATTLEROOM_STATE.GameOver) {
							fcSingleton<fcUIManager>.Instance.p_battle_ui.p_resurrection_ui.Show(true);
						}
					} else {
						fcSingleton<fcUIManager>.Instance.p_battle_ui.p_result.Show(true, _state);
					}
				}
			}
			// 스킬가이드선 표시가 남아있을 수 있으니...
			fcSingleton<fcSkillGuideLine>.Instance.Hide(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);
			break;
		}
		return false;
	}

	/// <summary>
	/// Handles the end of DeathMatch, GuildMatch and RankingMatch: GameOver opens the resurrection
	/// prompt and TimeOver hides the battle UI. No result panel is shown from here.
	/// </summary>
	void Deadmatch(fcE_BATTLEROOM_STATE state)
	{
		if (state == fcE_BATTLEROOM_STATE.GameOver) {
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_resurrection_ui.Show(true);
		}

		if (state == fcE_BATTLEROOM_STATE.TimeOver) {
			fcSingleton<fcUIManager>.Instance.p_battle_ui.HideUI();
		}
	}

	/// <summary>
	/// Sends the finish-battle request only when the message box is confirmed with OK; any other
	/// answer does nothing.
	/// </summary>
	void _ReturnMain(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) {
		if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) {
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
		}
	}
}

/// <summary>
/// Creates battle characters from a server list, places the camera at the player hero's start
/// position, and sets up mission-specific data for world boss, training zone and guild match.
/// </summary>
public class fcGM_Packet_CharacterListAck : fcGameMessage {
	List<CharacterBattleInfo>	_character_list;

	public fcGM_Packet_CharacterListAck() : base() {
	}
	
	public fcGM_Packet_CharacterListAck( List<CharacterBattleInfo> character_list ) {
		_character_list	= character_list;
	}
	
	public override void SetData( byte[] pData )
	{
		fcPacket_CharacterListAck packet = new fcPacket_CharacterListAck();
		packet.ByteToPacket( pData );

		// Rebuilt from scratch, so the list holds exactly the packet's info_count entries.
		_character_list	= new List<CharacterBattleInfo>();
		for( int i = 0, max = packet.info_count; i < max; ++i ) {
			_character_list.Add( packet.info_list[i] );
		}
	}
	
	public override bool Update()
	{
		if(fcGameManager.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene )
		{
			return false;
		}

		// Reused for each entry; it holds whichever character the current entry created.
		fcCharacter hero = null;
		List<fcCharacter> loadCharacterList = new List<fcCharacter>();

		fcCharacter playerHero = fcPlayerInfo.Instance.m_PlayerHero;

		foreach(CharacterBattleInfo info in _character_list) {
			// The entry whose hero_no matches the local player's uid becomes the player hero. It
			// sets the camera start at (pos_x, 0, pos_z) and skips the mission-specific setup in
			// the else branch.
			if(info.hero_no == playerHero.p_Uid) {
				fcSingleton<fcStageManager>.Instance.SetCameraStartPosition(new Vector3(info.pos_x, 0, info.pos_z));

				hero = fcSingleton<fcBattleManager>.Instance.CreatePlayerHero(info);
			}
			else {
				fcDataInfoCharacter char_data = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(info.character_key, fcE_DATAINFO_TYPE.Character);
				// Entries whose character key has no data are skipped entirely. They are not
				// created, registered for kill notices or queued for loading.
				if (char_data == null) {
					continue;
				}

				hero = fcSingleton<fcBattleManager>.Instance.CreateChacter( info );

				if (fcSingleton<fcBattleManager>.Instance._mission_data != null) {
					if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.WorldBoss) {
						if (hero.p_IsWorldBoss) {
							// World boss progress is indexed by stage level modulo 200. For
							// example, stage level 203 reads the entry at index 3.
							int stageLevel = fcSingleton<fcBattleManager>.Instance._mission_data._stage_level % 200;
							PlayerWorldBossDetail worldbossDetail = fcPlayerInfo.Instance.p_worldboss_info._player_worldboss_info._info[stageLevel];
							// 월드보스 단계값 셋팅
							int maxStep = fcSingleton<fcDataManager>.Instance._other_data.GetWorldbossMaxStep(fcSingleton<fcBattleManager>.Instance._mission_data._key);
							// The step is capped at the mission's maximum. For example, a stored
							// max_step of 7 with a maximum of 5 gives 5, and a stored 3 gives 3.
							fcSingleton<fcBattleManager>.Instance.p_worldboss_step = worldbossDetail.max_step >= maxStep ? maxStep : worldbossDetail.max_step;
							// 월드보스 기본 점수 셋팅
							fcSingleton<fcBattleManager>.Instance.p_worldboss_old_point = (int)fcPlayerInfo.Instance.p_worldboss_info._player_worldboss_info._info[stageLevel].point;
						}
					} else if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone) {
						// In the training zone, each arriving character that is neither the player
						// hero nor a SkillMonster triggers a notice with its name put in place of
						// {Name}.
						if (!hero.p_IsPlayerHero
							&& hero.p_data_character._character_type != fcE_CHARACTER_TYPE.SkillMonster
							)
						{
							string str_notify = fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_Monster_Enter", true);
							str_notify = str_notify.Replace("{Name}", hero.p_data_character.p_name);
							fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(str_notify, Color.white, 5f, 0);
						}
					} else if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch) {
						// 서약전에서 등장한 서약탑은 퍼센티지 값을 셋팅한다.
						if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null
							&& fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui_active
							&& fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_tower_info != null
							) {
							// A guild tower that appears mid-match has its progress shown right
							// away, but only while the battle UI and its tower panel are active.
							fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_tower_info.SetGuildMatchTowerProgress(hero);
						}
					}
				}
			}

			if (fcSingleton<fcBattleManager>.Instance._mission_data != null
				&& fcSingleton<fcBattleManager>.Instance._mission_data._is_pvp_mission_type
				&& (int)hero.p_data_character._character_type <= (int)fcE_CHARACTER_TYPE.PlayerHero
				) {
				fcSingleton<fcKillNotifyManager>.Instance.AddCharacter(hero);
			}

			// Characters the battle manager does not accept into its own load list are collected
			// here so their game objects can be created by a follow-up message.
			if (!fcSingleton<fcBattleManager>.Instance.AddLoadCharacterList(hero) ) {
				loadCharacterList.Add(hero);
			}
		}

		if ( loadCharacterList.Count > 0 ) {
			// One message builds game objects for all collected characters, with both the
			// character and its UI enabled.
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_CreateCharacterGameObject( loadCharacterList, true, true ) );
		}
		return false;
	}
}

/// <summary>
/// Builds game objects, and optionally UI, for a list of already created characters by handing each
/// one to the battle manager in list order.
/// </summary>
public class fcGM_CreateCharacterGameObject : fcGameMessage {
	List<fcCharacter>	_character_list	= new List<fcCharacter>();
	bool				_create_character;
	bool				_create_ui;
	
	public fcGM_CreateCharacterGameObject() : base() {
	}

	public fcGM_CreateCharacterGameObject( List<fcCharacter> char_list, bool create_character, bool create_ui ) {
		// Copies the caller's references into this message's own list, so the caller can reuse or
		// clear its list afterwards.
		_character_list.AddRange( char_list );
		_create_character	= create_character;
		_create_ui			= create_ui;
	}
	
	public override bool p_is_battle_message {
		get { return true; }
	}
	
	public override bool Update() {
		if(fcGameManager.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene ) {
			return false;
		}

		foreach( fcCharacter character in _character_list ) {
			fcSingleton<fcBattleManager>.Instance.CreateCharacterObject( character, _create_character, _create_ui );
		}
		return false;
	}
}

/// <summary>
/// Equips items and battle skills on player heroes that already exist, creates their game objects
/// and party UI, then starts loading their sounds and effects in the background.
/// </summary>
public class fcGM_Packet_PlayerHeroBattleInfoListAck : fcGameMessage {
	List<PlayerHeroBattleInfo>		_player_hero_info_list;
	
	public fcGM_Packet_PlayerHeroBattleInfoListAck() : base() {
	}
	
	/// <summary>
	/// Wraps a single hero's info in a one-element list so Update treats it like a packet list.
	/// </summary>
	public fcGM_Packet_PlayerHeroBattleInfoListAck( PlayerHeroBattleInfo hero_battle_info ) {
		_player_hero_info_list	= new List<PlayerHeroBattleInfo>();
		_player_hero_info_list.Add(hero_battle_info);
	}
	
	public override bool p_is_battle_message {
		get { return true; }
	}
	
	public override void SetData( byte[] pData ) {
		fcPacket_PlayerHeroBattleInfoListAck packet = new fcPacket_PlayerHeroBattleInfoListAck();
		packet.ByteToPacket( pData );
		
		_player_hero_info_list	= new List<PlayerHeroBattleInfo>();
		for( int i = 0, max = packet.info_count; i < max; ++i ) {
			_player_hero_info_list.Add( packet.info_list[i] );
		}
	}
	
	public override bool Update()
	{
		if(fcGameManager.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene )
		{
			return false;
		}

		foreach( PlayerHeroBattleInfo hero_info in _player_hero_info_list ) {
			// Heroes that are not found, or are being destroyed, are skipped. The second pass
			// below looks each one up again and skips it the same way.
			fcCharacter hero = fcSingleton<fcBattleManager>.Instance.GetCharacter( hero_info.battle_id );
			if (hero == null) {
				continue;
			}

			if (hero.p_destroy_object) {
				continue;
			}

			for (int i = 0; i < hero_info.item_key_count; ++i) {
				fcDataInfoItem data	= fcDataManager.Instance.GetDataInfo<fcDataInfoItem>( hero_info.item_key_list[i], fcE_DATAINFO_TYPE.Item );
				if (data != null) {
					fcItemInfo itemInfo	= new fcItemInfo( data._key );
					// Each item's uid is its index in the packet list. For example, the third item
					// key gets uid 2.
					itemInfo.p_uid		= (ulong)i;
					hero.p_equip_manager.AddItem( itemInfo );
				}
			}

			for (int i = 0; i < hero_info.skill_key_count; ++i) {

				fcDataInfoSkill data = null;

				// When the mission applies PvP skills, the PvP skill table is tried first and the
				// normal skill table is the fallback. A key found in neither is skipped.
				if (fcSingleton<fcBattleManager>.Instance._mission_data._is_apply_pvp_skill) {
					data = fcDataManager.Instance.GetDataInfoPVPSkill(hero_info.skill_key_list[i]);
				}
				if (data == null) {
					data = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>(hero_info.skill_key_list[i], fcE_DATAINFO_TYPE.Skill);
				}
				if ( data != null ) {
					hero.p_skill_controller.AddBattleSkill( data, 1, 1 , 0,0,0);
				}
			}

			// The game object is created only after items and skills are added, and before the
			// hero enters the training zone manager and its guild info is recorded.
			_CreateGameObject(hero);
			fcSingleton<fcTrainingzoneManager>.Instance.EnterHero(hero);

			fcSingleton<fcBattleManager>.Instance.AddPlayerHeroGuildInfo(hero_info);
		}

		// Background loading runs in a second pass, after every hero in the list has been set up.
		foreach (PlayerHeroBattleInfo hero_info in _player_hero_info_list) {
			_LoadHeroAsync(hero_info);
		}
		return false;
	}

	/// <summary>
	/// Collects the hero's hit sounds and every battle skill's effects, including summoned
	/// characters' assets, that are not already preloaded, and queues each one for background
	/// loading. Returns false when the hero is missing or being destroyed, and true otherwise.
	/// </summary>
	bool _LoadHeroAsync(PlayerHeroBattleInfo hero_info) {
		fcCharacter	hero	= fcSingleton<fcBattleManager>.Instance.GetCharacter( hero_info.battle_id );
		if ( hero == null ) {
			return false;
		}
		else if ( hero.p_destroy_object ) {
			return false;
		}

		List< KeyValuePair<string,System.Type> > async_list = new List< KeyValuePair<string,System.Type> >();
		if( hero.p_data_character._hit_sound_name_list.Count > 0 ) {
			foreach( string sound_name in hero.p_data_character._hit_sound_name_list ) {
				if( !fcSingleton<fcResourceManager>.Instance.IsPreload( sound_name ) ) {
					async_list.Add( new KeyValuePair<string,System.Type>( sound_name, typeof(AudioClip) ) );
				}
			}
		}
		
		Dictionary< int, fcSkill >	skill_list	= hero.p_skill_controller.GetBattleSkillList();
		foreach(fcSkill skill in skill_list.Values) {
			_LoadAsyncSkillEffect(async_list, skill.p_data_skill);
		}
		
		if( async_list.Count > 0 ) {
			for( int i = 0; i < async_list.Count; ++i ) {
				KeyValuePair<string,System.Type> async_data = async_list[i];
				// Each collected name is queued with no callback.
				fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData( async_data.Key, null, null, true );
			}
		}

		return true;
	}

	/// <summary>
	/// Creates the character's game object and puts it at the server-given position and rotation
	/// before showing the spawn effect and adding its gauge and party-list entry.
	/// </summary>
	void _CreateGameObject( fcCharacter character ) {
		character.CreateGameObject();
		character.ComputeSpeedAnimation();
		character.SetPosition( character.p_server_position.x, character.p_server_position.y, false );
		character.SetRotation( character.p_server_rotation.x, character.p_server_rotation.y );
		character.ShowCreateEffect();

		// The gauge is added only when the battle UI exists.
		if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null ) {
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_gageUIMgr.Add( character );
		}

		if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null ) {
			// Removing any entry under the same name first lets a hero that enters again replace
			// its old party entry instead of adding a second one.
			if( fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_member.ContainsKey(character.p_name) ) {
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_member.Remove(character.p_name);
			}

			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_member.Add(character.p_name, character);
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_party_player_info.CreatePartyPlayerInfo( character );
		}
	}

	/// <summary>
	/// Appends to async_list the hit effect, hit sounds and skill effect of one skill that are not
	/// preloaded, then follows any summons the skill makes. A null skill adds nothing.
	/// </summary>
	static void _LoadAsyncSkillEffect(List< KeyValuePair<string,System.Type> > async_list, fcDataInfoSkill data_skill) {
		if (data_skill == null) {
			return;
		}

		if( data_skill._hitEffect.Length > 0 ) {
			// Effect paths are reduced to a bare prefab name. For example,
			// "Effects/Hit/fire_01.fx" becomes "fire_01.prefab".
			string hit_effect = System.IO.Path.GetFileNameWithoutExtension(data_skill._hitEffect) + ".prefab";
			if( !fcSingleton<fcResourceManager>.Instance.IsPreload( hit_effect ) ) {
				async_list.Add( new KeyValuePair<string,System.Type>( hit_effect, typeof(GameObject) ) );
			}
		}
		
		if( data_skill._hit_sound_name_list.Count > 0 ) {
			foreach( string sound_name in data_skill._hit_sound_name_list ) {
				if( !fcSingleton<fcResourceManager>.Instance.IsPreload( sound_name ) ) {
					async_list.Add( new KeyValuePair<string,System.Type>( sound_name, typeof(AudioClip) ) );
				}
			}
		}

		if( data_skill._skill_effect.Length > 0 ) {
			string skill_effect = System.IO.Path.GetFileNameWithoutExtension(data_skill._skill_effect) + ".prefab";
			if( !fcSingleton<fcResourceManager>.Instance.IsPreload( skill_effect ) ) {
				async_list.Add( new KeyValuePair<string,System.Type>( skill_effect, typeof(GameObject) ) );
			}
		}
		
		// Calls into _LoadAsyncSummon, which calls back into this method for each summoned
		// character's base skills, so summon chains are followed through both methods.
		_LoadAsyncSummon(async_list,data_skill);
	}

	/// <summary>
	/// For each abnormal of the skill, and each of its direct sub-abnormals, a Summon abnormal's
	/// value is used as a character key. That character's skills, hit sounds and AI file are added
	/// to async_list, while its model and the skill icon are queued for loading straight away.
	/// </summary>
	public static void _LoadAsyncSummon(List< KeyValuePair<string,System.Type> > async_list, fcDataInfoSkill data_skill) {
		foreach(fcDataInfoAbnormal abnormal_info in data_skill._abnormal_list) {
			if (abnormal_info._abnormal_type == fcE_ABNORMAL_TYPE.Summon) {
				fcDataInfoCharacter summoner_data = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>((int)abnormal_info._value, fcE_DATAINFO_TYPE.Character);
				if (summoner_data != null) {
					foreach (fcDataInfoSkill skill_data in summoner_data._base_skill_list) {
						_LoadAsyncSkillEffect(async_list, skill_data);
					}
					
					if (summoner_data._hit_sound_name_list.Count > 0) {
						foreach (string sound_name in summoner_data._hit_sound_name_list) {
							if (!fcSingleton<fcResourceManager>.Instance.IsPreload(sound_name)) {
								async_list.Add(new KeyValuePair<string,System.Type>(sound_name, typeof(AudioClip)));
							}
						}
					}
					
					if (summoner_data._ai_file.Length > 0) {
						// AI files are added as "<name>.bytes" TextAsset entries without checking
						// whether they are preloaded.
						async_list.Add(new KeyValuePair<string,System.Type>(summoner_data._ai_file + ".bytes", typeof(TextAsset)));
					}
					
					string model_name_second = System.IO.Path.GetFileNameWithoutExtension(summoner_data.p_model) + ".prefab";
					if (!fcSingleton<fcResourceManager>.Instance.IsPreload(model_name_second)) {
						// The summoned model is queued directly with a completion callback rather
						// than through async_list, so its frame data is set up as soon as it
						// finishes loading.
						fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(model_name_second, new LoadAsyncCallback(_CompleteLoadSummon), null);
					}
				}
			}

			// The skill's icon is queued for each abnormal flagged as a skill icon, as long as the
			// skill has an icon name.
			if (abnormal_info.p_is_skill_icon && data_skill._icon_name.Length > 0) {
				string icon_name = data_skill._icon_name + ".png";
				if (!fcSingleton<fcResourceManager>.Instance.IsPreload(icon_name)) {
					fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(icon_name, null, null);
				}	
			}

			// Only one level of sub-abnormals is scanned; sub-abnormals of sub-abnormals are not.
			foreach(fcDataInfoAbnormal sub_abnormal_info in abnormal_info._sub_abnormal_list) {
				if (sub_abnormal_info._abnormal_type == fcE_ABNORMAL_TYPE.Summon) {
					fcDataInfoCharacter summoner_data = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>((int)sub_abnormal_info._value, fcE_DATAINFO_TYPE.Character);
					if (summoner_data != null) {
						foreach (fcDataInfoSkill skill_data in summoner_data._base_skill_list) {
							_LoadAsyncSkillEffect(async_list, skill_data);
						}
						
						if (summoner_data._hit_sound_name_list.Count > 0) {
							foreach (string sound_name in summoner_data._hit_sound_name_list) {
								if (!fcSingleton<fcResourceManager>.Instance.IsPreload(sound_name)) {
									async_list.Add(new KeyValuePair<string, System.Type>(sound_name, typeof(AudioClip)));
								}
							}
						}
						
						if (summoner_data._ai_file.Length > 0) {
							async_list.Add(new KeyValuePair<string, System.Type>(summoner_data._ai_file + ".bytes", typeof(TextAsset)));
						}
						
						string model_name_second = System.IO.Path.GetFileNameWithoutExtension(summoner_data.p_model) + ".prefab";
						if (!fcSingleton<fcResourceManager>.Instance.IsPreload(model_name_second)) {
							fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(model_name_second, new LoadAsyncCallback(_CompleteLoadSummon), null);
						}
					}
				}

				if (sub_abnormal_info.p_is_skill_icon && data_skill._icon_name.Length > 0) {
					string icon_name = data_skill._icon_name + ".png";
					if (!fcSingleton<fcResourceManager>.Instance.IsPreload(icon_name)) {
						fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(icon_name, null, null);
					}	
				}
			}
		}
	}

	/// <summary>
	/// Passes the loaded asset to the frame-data loader as a GameObject; the as cast gives null
	/// when the asset is some other type.
	/// </summary>
	static void _CompleteLoadSummon(string strUpperName, Object load_data, object param)  {
		fcCharacter.LoadAsyncFrameData( load_data as GameObject );
	}
}

/// <summary>
/// Applies a batch of server attack results: it sets target HP, refreshes the world boss and guild
/// tower UI, flashes the hit color, shows damage numbers that concern the local player, and plays
/// hit effects.
/// </summary>
public class fcGM_Packet_AttackListAck : fcGameMessage {
	List<AttackInfoData>	_attack_info_list	= new List<AttackInfoData>();
	
	public fcGM_Packet_AttackListAck() : base() {
	}
	
	public fcGM_Packet_AttackListAck( List<AttackInfoData> attack_info_list ) {
		_attack_info_list.AddRange(attack_info_list);
	}
	
	public override bool p_is_battle_message {
		get { return true; }
	}
	
	public override void SetData( byte[] pData ) {
		fcPacket_AttackListAck packet = new fcPacket_AttackListAck();
		packet.ByteToPacket( pData );
		
		// Appends to the list created with the field, so entries already present from the
		// constructor are kept.
		for( int i = 0, max = packet.info_count; i < max; ++i ) {
			_attack_info_list.Add( packet.info_list[i] );
		}
	}
	
	public override bool Update()
	{
		if(fcGameManager.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene )
		{
			return false;
		}

		foreach( AttackInfoData info in _attack_info_list ) {
			// The attacker may be null, for example when it has already left the battle. Target
			// updates still apply, and only attacker-based effects are skipped.
			fcCharacter attacker = fcSingleton<fcBattleManager>.Instance.GetCharacter( (int)info.attacker_uid );
			fcCharacter target = fcSingleton<fcBattleManager>.Instance.GetCharacter( (int)info.target_uid );
			if( target == null ) {
				// A missing target skips only this entry, as in the abnormal handler below.
				continue;
			}

			// HP comes straight from the server; the client does not subtract the damage itself.
			target.p_hp	= info.target_hp;

			if (target.p_data_character._character_type == fcE_CHARACTER_TYPE.WorldBoss) {
				// Cumulative world boss damage is max HP minus current HP. For example, max 10000
				// and HP 7500 report 2500.
				int damege = target.p_max_hp - target.p_hp;

				if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null ) {
					fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateWorldbossUI(damege);
				}
			}

			// 서약전 서약탑 UI 업데이트
			if (target.p_data_character._character_type == fcE_CHARACTER_TYPE.GuildTower
					&& fcSingleton<fcUIManager>.Instance.p_battle_ui != null
					&& fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui_active
					&& fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_tower_info != null
					) {
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_tower_info.SetGuildMatchTowerProgress(target);
			}

			if( target.m_GameObject != null ) {
				fcTimer_HitColor.Begin( target.m_GameObject, 0.2f );
			}

			if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null ) {
				fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateCharacterInfo( target );

				if (attacker != null){
					fcCharacter defaultCharacter = null;
					// A summoned attacker is credited to its summoner, so damage by the player's
					// summon counts as the player's. If the summoner is gone, the summon itself is
					// used.
					if (attacker.p_summoner_id > 0){
						defaultCharacter = fcSingleton<fcBattleManager>.Instance.GetCharacter(attacker.p_summoner_id);
					}
					if (defaultCharacter == null){
						defaultCharacter = attacker;
					}

					// Damage numbers are shown for every hit when the local player is an observer,
					// and otherwise only when the local player dealt or took the hit.
					if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer || (defaultCharacter != null && ( defaultCharacter.p_battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid || 
						target.p_battle_uid == fcPlayerInfo.Instance.m_PlayerHero.p_battle_uid ))) {
						fcUIB_DamageInfo damage_info	= new fcUIB_DamageInfo();
						damage_info.target				= target;
						damage_info.damage				= info.damage;
						damage_info.eType				= (fcE_DAMAGE_TYPE)info.damage_type;
						// Any positive skill key marks the hit as a skill hit; zero or less is
						// treated as a basic attack.
						damage_info.is_skill			= ( info.skill_key > 0 );
						
						fcSingleton<fcUIManager>.Instance.p_battle_ui.p_damageUIMgr.Add( damage_info );
					}
				}

			}

			if( attacker != null ) {
				fcSkill skill = attacker.p_skill_controller.FindBattleSkill(info.skill_key);
				// Attacker-side hit effects play only for a known skill that is not a target-use
				// skill, with long-range skills flagged to AttackHitEffect.
				if (skill != null && !skill.IsUseTarget())
				{
					fcSingleton<fcBattleManager>.Instance.AttackHitEffect(attacker, target, attacker.p_Position, skill.IsLongAttack() , skill);
				}
			}
			else if( info.skill_key <= 0 ) {
				// With no attacker and no skill, a default hit effect plays on the target with a
				// zero origin and no skill.
				fcSingleton<fcBattleManager>.Instance.AttackHitEffect(null, target, Vector3.zero, false, null);
			}
		}
		return false;
	}
}

/// <summary>
/// Resolves each abnormal-status entry to its target, attacker and data, and queues one
/// fcGM_SetAbnormal per valid entry to apply it.
/// </summary>
public class fcGM_Packet_AbnormalInfoAck : fcGameMessage {
	List<AbnormalInfoData>	_abnormal_info_list;

	public fcGM_Packet_AbnormalInfoAck() : base() {
	}

	public fcGM_Packet_AbnormalInfoAck(List<AbnormalInfoData> info_list) : base() {
		_abnormal_info_list		= new List<AbnormalInfoData>();
		_abnormal_info_list.AddRange(info_list);
	}

	public override bool p_is_battle_message {
		get { return true; }
	}
	
	/// <summary>
	/// Rebuilt from scratch on each decode, unlike the attack list, which appends.
	/// </summary>
	public override void SetData( byte[] pData ) {
		fcPacket_AbnormalInfoAck packet = new fcPacket_AbnormalInfoAck();
		packet.ByteToPacket( pData );
		
		_abnormal_info_list	= new List<AbnormalInfoData>();
		for( int i = 0, max = packet.info_count; i < max; ++i ) {
			_abnormal_info_list.Add( packet.info_list[i] );
		}
	}
	
	public override bool Update()
	{
		if(fcGameManager.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene )
		{
			return false;
		}

		foreach( AbnormalInfoData info in _abnormal_info_list ) {
			fcCharacter target	= fcSingleton<fcBattleManager>.Instance.GetCharacter( info.target_uid );
			if( target == null ) {
				continue;
			}

			fcCharacter attacker	= null;
			fcDataInfoAbnormal abnormal_data	= null;
			
			// Only entries with a positive abnormal key need an attacker and abnormal data, and an
			// entry missing either is dropped. Entries with a key of zero or less go through with
			// both left null.
			if( info.abnormal_key > 0 ) {
				attacker	= fcSingleton<fcBattleManager>.Instance.GetCharacter( info.attacker_uid );
				if( attacker == null ) {
					continue;
				}

				// The PvP abnormal table is tried first when the mission applies PvP skills, and
				// the normal table is the fallback.
				if (fcSingleton<fcBattleManager>.Instance._mission_data._is_apply_pvp_skill) {
					abnormal_data = fcDataManager.Instance.GetDataInfoPVPAbnormal(info.abnormal_key);
				}
				if (abnormal_data == null) {
					abnormal_data = fcDataManager.Instance.GetDataInfo<fcDataInfoAbnormal>(info.abnormal_key, fcE_DATAINFO_TYPE.Abnormal);
				}

				if (abnormal_data == null) {
					continue;
				}
			}

			// The status is applied by a separate queued message rather than here.
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_SetAbnormal(target, attacker, info, abnormal_data));
		}
		return false;
	}
}
