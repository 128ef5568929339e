/*
 * Runs the battle loading screen. Start sets up either a prefab background, a tip prefab, or a
 * texture background with a logo, and queues the stage's object preloads. Update then steps
 * through E_Loading_State; each stage waits for the resource manager's preload queue to finish,
 * queues the next batch and restarts the queue. The progress bar splits the three batches into
 * 0–0.3, 0.3–0.8 and 0.8–1.0. When loading ends, character creation and server requests are sent
 * once, and later frames only watch the network. _CloseScene releases the screen's textures, the
 * tip prefab and their preload entries.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class fcUIB_Loading : fcUIScene
{
	/// <summary>
	/// The declared order is the order Update moves through; None means waiting for the battle
	/// manager to start the mission load.
	/// </summary>
	public enum E_Loading_State { 
		None, 
		load_object, 
		load_effect, 
		load_character, 
		load_end 
	};

	private UIProgressBar _progress;
	private UITexture _bg;
	private bool _load_complete;
	private UILabel _game_tip_label;
	private UILabel _loading_label;
	private UITexture _logo_image;
	private GameObject _tip_object;
	private fcUIB_DeathMatch_Loading _deathmatch_loding;

	private float _start_delay_time;
	/// <summary>
	/// Start overwrites this with None, so Update always waits for the mission-load signal before
	/// starting the first preload.
	/// </summary>
	private E_Loading_State _load_state = E_Loading_State.load_object;
	/// <summary>
	/// Kept so _CloseScene can remove the tip prefab's "&lt;name&gt;.prefab" entry from the preload
	/// registry.
	/// </summary>
	private string _tip_name = string.Empty;

	public bool p_load_complete { get { return _load_complete; } }
	public E_Loading_State p_load_state { get { return _load_state; } }

	void Awake()
	{
		// Children are found by name; Start, Update and _CloseScene then use these fields
		// directly.
		fcGameObject.FindComponent<UITexture>(gameObject, "BG", ref _bg);
		fcGameObject.FindComponent<UIProgressBar>(gameObject, "Progress", ref _progress);
		fcGameObject.FindComponent<UILabel>(gameObject, "Tip_Label", ref _game_tip_label);
		fcGameObject.FindComponent<UILabel>(gameObject, "Loading_Label", ref _loading_label);
		fcGameObject.FindComponent<UITexture>(gameObject, "Logo", ref _logo_image);
	}

	void Start()
	{		
		fcSingleton<fcUIManager>.Instance.ResetPrevScene();
		Time.timeScale = 1f;
		
		fcSingleton<fcStageManager>.Instance.LoadMapInfo(fcSingleton<fcBattleManager>.Instance._mission_data);

		_progress.value = 0;
		// This batch is only queued here; Update calls StartPreload once the battle manager
		// reports the mission load has started.
		fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, fcSingleton<fcStageManager>.Instance.PreloadGameObject());

		// ロード開始
		_load_state = E_Loading_State.None;
		_load_complete = false;
		_start_delay_time = 0f;
		_game_tip_label.gameObject.SetActive(false);

		// A background name containing ".prefab" is treated as a UI prefab: the suffix is
		// stripped, so "Bg_A.prefab" becomes "Bg_A", and that prefab is instantiated. Any other
		// name is loaded as a texture.
		string _postfix = ".prefab";
		if (fcSingleton<fcBattleManager>.Instance._mission_data._loading_bg.Contains(_postfix) == true)
		{
			_postfix = fcSingleton<fcBattleManager>.Instance._mission_data._loading_bg.Replace(_postfix, string.Empty);
			GameObject _ui = fcSingleton<fcUIManager>.Instance.CreateUI(gameObject.transform, _postfix);
			if (_ui != null)
			{
				// Only DeathMatch and RankingMatch fill in team info from the created prefab and
				// hide the "BlackBG" child.
				if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch || fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch)
				{
					_deathmatch_loding = _ui.GetComponent<fcUIB_DeathMatch_Loading>();
					if(_deathmatch_loding != null)
					{
						_deathmatch_loding.SetTeamInfo();
					}					
					fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "BlackBG", false);
				}
			}			
		}
		else
		{
			string game_tip_key = string.Empty;
			string tip_object = string.Empty;
			// The tip is chosen by the hero's level. A non-empty tip object replaces the texture
			// background and logo with that prefab, and the tip label is shown only when a text
			// key comes back.
			if (fcSingleton<fcDataManager>.Instance._other_data.GetGameTip(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, ref game_tip_key, ref tip_object))
			{
				if (tip_object.Length > 0)
				{
					_tip_object = fcSingleton<fcUIManager>.Instance.CreateUI(gameObject.transform, tip_object);
					_tip_name = tip_object;
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.CreateTexture(_bg, fcSingleton<fcBattleManager>.Instance._mission_data._loading_bg, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
					fcSingleton<fcUIManager>.Instance.SetLogoTexture(_logo_image);
				}
				if (game_tip_key.Length > 0)
				{
					_game_tip_label.gameObject.SetActive(true);
					_game_tip_label.text = fcSingleton<fcGameText>.Instance.GetText(game_tip_key, true);
				}
			}
			else
			{
				// No tip found, so the mission's background texture and the logo are used.
				fcSingleton<fcUIManager>.Instance.CreateTexture(_bg, fcSingleton<fcBattleManager>.Instance._mission_data._loading_bg, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
				fcSingleton<fcUIManager>.Instance.SetLogoTexture(_logo_image);
			}
		}

		// Any open talk box is hidden so it does not stay over the loading screen.
		if (fcSingleton<fcUIManager>.Instance.p_talk_box.p_is_show == true)
		{
			fcSingleton<fcUIManager>.Instance.p_talk_box.Hide();
		}
	}

	#region VIRTUAL_FUNCTIONS
	/// <summary>
	/// Hides the loading label, resets the bar, and hands the battle mission to player info. The
	/// chat button is hidden for tutorial missions or while a tutorial is running.
	/// </summary>
	public override void _ChangeScene(int iPartType)
	{
		_loading_label.gameObject.SetActive(false);
		if (_progress != null)
		{
			_progress.value = 0;
		}

		if (fcSingleton<fcBattleManager>.Instance._mission_data != null)
		{
			fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(fcSingleton<fcBattleManager>.Instance._mission_data);

			bool _show_chat_button = true;
			// The type is read from player info's selected mission, after SetMissionInfo above has
			// been called with the battle mission.
			if(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Tutorial
				|| fcSingleton<fcTutorialManager>.Instance.p_is_running == true)
			{
				_show_chat_button = false;
			}
			fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(_show_chat_button);
		}
	}

	/// <summary>
	/// Clears the battle-loading flag, shows the chat button again, and drops each resource only if
	/// it was actually set, along with its preload entry.
	/// </summary>
	public override void _CloseScene()
	{
		fcSingleton<fcGameMessageManager>.Instance.p_is_battle_loading = false;
		fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(true);

		if (_bg.mainTexture != null)
		{
			_bg.mainTexture = null;
			// The background preload is keyed by name plus ".png". A prefab background leaves
			// mainTexture null, so nothing is removed here.
			fcSingleton<fcResourceManager>.Instance.RemovePreload(fcSingleton<fcBattleManager>.Instance._mission_data._loading_bg + ".png");
		}

		if (_tip_object != null)
		{
			GameObject.Destroy(_tip_object);
			_tip_object = null;
			fcSingleton<fcResourceManager>.Instance.RemovePreload(_tip_name + ".prefab");
			_tip_name = string.Empty;
		}

		if (_logo_image.mainTexture != null)
		{
			_logo_image.mainTexture = null;
			fcSingleton<fcResourceManager>.Instance.RemovePreload("Logo.png");
		}

		// Runs after every reference above is cleared, so the released textures and prefab can be
		// freed.
		Resources.UnloadUnusedAssets();
	}
	#endregion

	/// <summary>
	/// Maps a class to its player character key, looks up that character's data and queues its
	/// model prefab. If no data exists, nothing is queued.
	/// </summary>
	void _AddPreloadModel(fcE_CHARACTER_TYPE character_type)
	{
		int _key = fcSingleton<fcDataManager>.Instance._other_data.GetPlayerCharacterKey(character_type);
		fcDataInfoCharacter _character_info = (fcDataInfoCharacter)fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_key, fcE_DATAINFO_TYPE.Character);
		if (_character_info != null)
		{
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, _character_info.p_model + ".prefab");
		}
	}

	void Update()
	{
		// Once loading has finished, each frame only checks the network: any error step or a lost
		// connection switches to the B_Battle scene.
		if (_load_complete == true)
		{
			if (fcSingleton<fcNetManager>.Instance.p_error_step > 0 || fcSingleton<fcNetManager>.Instance.IsConnected() == false)
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.B_Battle, 0);
			}
			return;
		}

		if (_load_state == E_Loading_State.None)
		{
			// Waits for the mission-load flag, then starts the batch queued in Start.
			if (fcSingleton<fcBattleManager>.Instance.p_mission_load_start == true)
			{
				_load_state = E_Loading_State.load_object;
				fcSingleton<fcResourceManager>.Instance.StartPreload();
			}
			return;
		}
		else if (_load_state == E_Loading_State.load_object)
		{
			// ゲームオブジェクト.
			_progress.value = (fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount / fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount) * 0.3f;

			// The bar shows the first batch as 0–0.3; for example, 30 of 60 done gives 0.15. The
			// code stays in this state until the queue is empty.
			if (fcSingleton<fcResourceManager>.Instance.IsPreloadComplete() == false)
			{
				return;
			}

			// Stage objects are built from the finished batch, and the state advances before the
			// second batch is queued.
			fcSingleton<fcStageManager>.Instance.CreateGameObject(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type);

			_load_state = E_Loading_State.load_effect;

			// Mission-specific assets: the world boss UI, or every listed player's hero model for
			// DeathMatch and RankingMatch.
			if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.WorldBoss)
			{
				fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIB_Battle_Worldboss.prefab");
			}
			else if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch)
			{
				List<DeathMatchPlayer> _death_match_list = fcSingleton<fcPartyManager>.Instance.p_death_match_loading_info;
				if (_death_match_list != null)
				{
					for (int i = 0; i < _death_match_list.Count; i++)
					{
						fcDataInfoCharacter data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_death_match_list[i].hero_key, fcE_DATAINFO_TYPE.Character);
						if (data == null)
						{
							continue;
						}

						// Directory and extension are dropped before ".prefab" is added, so
						// "Models/hero_a.fbx" becomes "hero_a.prefab". Heroes with no character
						// data are skipped.
						string modelname = System.IO.Path.GetFileNameWithoutExtension(data.p_model) + ".prefab";
						fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, modelname);
					}
				}
			}
			else if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch)
			{
				List<RankingMatchPlayer> _ranking_match_list = fcSingleton<fcPartyManager>.Instance.p_ranking_match_loading_info;
				if (_ranking_match_list != null)
				{
					for (int i = 0; i < _ranking_match_list.Count; i++)
					{
						fcDataInfoCharacter data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_ranking_match_list[i].hero_key, fcE_DATAINFO_TYPE.Character);
						if (data == null)
						{
							continue;
						}

						string modelname = System.IO.Path.GetFileNameWithoutExtension(data.p_model) + ".prefab";
						fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, modelname);
					}
				}
			}

			// For multiplayer, every class from Knight through Wizard in enum order gets male and
			// female portraits, such as "UI_Knight_MAN.png", and the three class models are
			// queued.
			if (fcSingleton<fcBattleManager>.Instance._mission_data._is_multy_play_mission == true)
			{
				fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "PartyPlayerInfo_Item.prefab");
				for (fcE_CHARACTER_TYPE i = fcE_CHARACTER_TYPE.Knight; i <= fcE_CHARACTER_TYPE.Wizard; ++i) 
				{
					fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UI_" + i.ToString() + "_MAN.png");
					fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UI_" + i.ToString() + "_WOMAN.png");					
				}

				_AddPreloadModel(fcE_CHARACTER_TYPE.Knight);
				_AddPreloadModel(fcE_CHARACTER_TYPE.Ranger);
				_AddPreloadModel(fcE_CHARACTER_TYPE.Wizard);
			}

			// PvP missions add the battle-state HUD and the kill notification.
			if (fcSingleton<fcBattleManager>.Instance._mission_data._is_pvp_mission_type == true)
			{
				fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIB_BattleState.prefab");
				fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "KillNotify_Ani.prefab");
			}

			// An empty minimap name skips both the map texture and its "_R" variant.
			if (fcSingleton<fcBattleManager>.Instance._mission_data._mini_map.Length > 0)
			{
				fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, fcSingleton<fcBattleManager>.Instance._mission_data._mini_map + ".png");
				fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, fcSingleton<fcBattleManager>.Instance._mission_data._mini_map + "_R.png");
			}

			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIG_Notify.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "NotifyMsg.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "ChatItem.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "buffListItem.prefab");
			// The battle UI prefab follows the user's skill-button setting, cast to
			// fcE_BATTLE_UI_TYPE, so the enum name becomes part of the file name.
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIB_BattleUI_" + ((fcE_BATTLE_UI_TYPE)fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos) + ".prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "MonsterGageInfo.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "MinimapItem.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIB_MiniMap.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "SimpleGageInfo.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "DamageUI.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "SkillNotify.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIB_RewardUI.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "UIG_Quest.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, fcSingleton<fcStageManager>.Instance.PreloadBattleResource());
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, fcSingleton<fcEffectManager>.Instance.PreloadBattleResource());
			
			// Starts the second batch; returning here means the next frame enters load_effect.
			fcSingleton<fcResourceManager>.Instance.StartPreload();
			return;
		}
		else if (_load_state == E_Loading_State.load_effect)
		{
			// 이펙트.
			_progress.value = 0.3f + (fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount / fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount) * 0.5f;
		
			// This batch fills 0.3–0.8; for example, half done gives 0.3 + 0.5 × 0.5 = 0.55.
			if (fcSingleton<fcResourceManager>.Instance.IsPreloadComplete() == false)
			{
				return;
			}

			// Builds the character load list that the completion step turns into game objects,
			// then moves on to the last batch.
			fcSingleton<fcBattleManager>.Instance.LoadCharacterList();
			_load_state = E_Loading_State.load_character;

			// Only DeathMatch adds per-player hit sounds and model frame data here.
			if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch)
			{
				List<DeathMatchPlayer> _death_match_list = fcSingleton<fcPartyManager>.Instance.p_death_match_loading_info;
				if (_death_match_list != null)
				{
					for (int i = 0; i < _death_match_list.Count; i++)
					{
						fcDataInfoCharacter data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_death_match_list[i].hero_key, fcE_DATAINFO_TYPE.Character);
						if (data == null)
						{
							continue;
						}

						string resin_name = System.IO.Path.GetFileNameWithoutExtension(data.p_model) + ".prefab";

						if(data._hit_sound_name_list.Count > 0)
						{
							foreach (string filename in data._hit_sound_name_list)
							{
								fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, filename);
							}
						}

						// A new list for each player is filled by _PreloadFrameData with that
						// model's frame resources, then queued.
						List<string> _load_list = new List<string>();
						fcStageManager._PreloadFrameData(_load_list, resin_name);
						fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, _load_list);
					}
				}
			}

			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, fcSingleton<fcUIManager>.Instance.p_battle_ui.PreloadBattleResource());
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "TagetCircle.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, fcSingleton<fcSkillGuideLine>.Instance.PreloadBattleResource());
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, fcSingleton<fcSoundManager>.Instance.PreloadBattleResource());
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, fcSingleton<fcDropitemManager>.Instance.PreloadBattleResource());
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "abnormal_seal00.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "abnormal_Boss01.prefab");
			fcSingleton<fcResourceManager>.Instance.AddPreload(fcE_Preload_Type.None, "SkillCombo_Ani.prefab");
			fcSingleton<fcResourceManager>.Instance.StartPreload();
			return;
		}
		else if (_load_state == E_Loading_State.load_character)
		{	
			// The last batch fills 0.8–1.0. No return follows completion, so the finishing code
			// below runs in the same frame.
			_progress.value = 0.8f + (fcSingleton<fcResourceManager>.Instance.m_fProgressCompleteCount / fcSingleton<fcResourceManager>.Instance.m_fProgressTotalCount) * 0.2f;
			
			if (fcSingleton<fcResourceManager>.Instance.IsPreloadComplete() == false)
			{
				return;
			}
			_load_state = E_Loading_State.load_end;
		}

		// This runs only once, because _load_complete is set below and later frames take the early
		// branch. The load list is sent for character creation and then reset.
		fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_CreateCharacterGameObject(fcSingleton<fcBattleManager>.Instance.p_load_character_list, true, true));
		fcSingleton<fcBattleManager>.Instance.ResetLoadCharacterList();
		_progress.value = 1.0f;
		_load_complete = true;
		// Sends the user's auto-target setting for battle.
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_AutoTargetReq(fcSingleton<fcUserConfig>.Instance.p_auto_target_battle);

		// Auto-skill settings are sent only when player info allows auto skill.
		if (fcSingleton<fcPlayerInfo>.Instance.CheckAutoSkill() == true)
		{
			bool _is_auto_skill = fcSingleton<fcUserConfig>.Instance.GetAutoSkill(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type);
			bool _is_auto_resurrection = fcSingleton<fcUserConfig>.Instance.GetAutoResurrection(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type);

			// 부활이 가능한 던전은 부활 자동시전 옵션을 우선시 함
			if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data.MissionAutoResurrection() == true)
			{
				// Where the mission allows auto resurrection, that option wins. Resurrection on
				// sends (true, true) whatever the skill setting; resurrection off sends (skill,
				// false).
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_AutoSkillReq(_is_auto_resurrection == true ? true : _is_auto_skill, _is_auto_resurrection);
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_AutoSkillReq(_is_auto_skill, false);
			}			
		}

		// Beyond the first sector, the move guide either advances to that sector's spawn point or
		// is hidden.
		if(fcSingleton<fcBattleManager>.Instance.p_current_sector_index > 0)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.p_move_guide.CheckShow() == true)
			{
				Vector3 moveGuideTargetPos = fcSingleton<fcStageManager>.Instance.GetSectorSpawn(fcSingleton<fcBattleManager>.Instance.p_current_sector_index);
				fcSingleton<fcPlayerInfo>.Instance.p_move_guide.Next(moveGuideTargetPos);
			}
			else
			{
				fcSingleton<fcPlayerInfo>.Instance.p_move_guide.Show(false);
			}
		}

		// Raids show the party-loading label while the other players finish.
		if(fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Raid)
		{
			_loading_label.gameObject.SetActive(true);
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Loading_Label", "GT_Party_Loading");
		}

		if(fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Raid
			|| fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone)
		{
			// Raid and NonePVPZone battles start with a single score entry for the player's own
			// battle uid.
			fcBattleZoneScoreInfo _data = new fcBattleZoneScoreInfo();
			_data._battle_uid = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid;
			fcSingleton<fcBattleManager>.Instance.SetBattleZoneScore(new fcBattleZoneScoreInfo[1] { _data }, true);
		}

		// Tells the server this client has finished loading.
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleClientStateReq(fcE_BATTLE_CLIENT_STATE.LoadComplete);
		
		// Tutorial updates are switched on only after loading completes.
		fcSingleton<fcTutorialManager>.Instance.p_update_tutorial = true;
	}
}
