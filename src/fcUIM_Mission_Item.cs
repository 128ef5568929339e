/*
 * Drives one entry in a mission list: it takes a mission record, draws the entry's background,
 * grade icons, lock overlays, labels, selection mark, notify badge and reward icon, and routes a
 * tap to the matching stage screen. SetData must run before the other public methods, because they
 * all read the stored record. SetData picks a visual branch by mission type and then hands off to
 * ResetUILabel, SelectMarking and SetRewardIcon. OnClick reads the _enable flag left by SetData to
 * decide whether a locked entry may still be entered. Player, battle record, data and UI state
 * come from shared singletons, so what is drawn can change between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Child objects are looked up by name once in Awake, and each SetData call then overwrites their
/// state, so the same item can be reused for different missions.
/// </summary>
public class fcUIM_Mission_Item : MonoBehaviour
{
	/// <summary>
	/// Record shown by this entry. SetData replaces it on every call, including with null.
	/// </summary>
	private fcMissionInfo _info;
	private UISprite _bg;
	/// <summary>
	/// Set by SetData for each branch it takes. When false, OnClick only lets the tap through if a
	/// fresh condition check passes.
	/// </summary>
	private bool _enable;
	private UISprite _select;
	private UISprite _grade;
	private UISprite _grade_noraml;
	/// <summary>
	/// For normal missions, this sprite shows the VeryHard sibling's grade and _grade_noraml shows
	/// the Hard sibling's grade.
	/// </summary>
	private UISprite _grade_hard;
	private UILabel _world_boss_step;
	private UILabel _name_other;
	private GameObject _go_normal;
	private GameObject _go_event_mark;
	/// <summary>
	/// Bound to the child named "NormalLock". It is shown when the Hard sibling is neither cleared
	/// nor unlocked; _go_difficulty_veryhard does the same for VeryHard through "HardLock".
	/// </summary>
	private GameObject _go_difficulty_hard;
	private GameObject _go_difficulty_veryhard;

	public fcMissionInfo p_info
	{
		get
		{
			return _info;
		}
	}

	private void Awake()
	{
		// The final false is passed to every lookup here. Fields bound here are used without null
		// checks later, so the prefab needs children with these names.
		fcGameObject.FindComponent<UISprite>(base.gameObject, "BG", ref _bg, false);
		fcGameObject.FindComponent<UISprite>(base.gameObject, "Select", ref _select, false);
		fcGameObject.FindComponent<UISprite>(base.gameObject, "Rank", ref _grade, false);
		fcGameObject.FindComponent<UISprite>(base.gameObject, "Rank_Noraml", ref _grade_noraml, false);
		fcGameObject.FindComponent<UISprite>(base.gameObject, "Rank_Hard", ref _grade_hard, false);
		fcGameObject.FindComponent<UILabel>(base.gameObject, "WorldBossStepLabel", ref _world_boss_step, false);
		_go_normal = fcGameObject.FindChild(base.gameObject, "Normal");
		_go_event_mark = fcGameObject.FindChild(base.gameObject, "EventMark");
		// The event mark and the world boss step label start hidden. Only the WorldBoss branch of
		// SetData turns the step label back on.
		_go_event_mark.SetActive(false);
		_go_difficulty_hard = fcGameObject.FindChild(base.gameObject, "NormalLock");
		_go_difficulty_veryhard = fcGameObject.FindChild(base.gameObject, "HardLock");
		_world_boss_step.gameObject.SetActive(false);
		fcGameObject.FindComponent<UILabel>(_go_normal, "Other_Label", ref _name_other, false);
		// The notify badge and the disable overlay start hidden. SetNotify and UpdateInfo show
		// them when needed.
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Notify", false);
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Disable", false);
	}

	/// <summary>
	/// Shows the "Disable" overlay when the battle record reports zero or fewer plays left for this
	/// mission key, for example a count of 0 gives disable = true. It reads _info.mi, so it needs a
	/// record set first.
	/// </summary>
	public void UpdateInfo()
	{
		bool disable = fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount(_info.mi._key) <= 0;
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Disable", disable);
	}

	/// <summary>
	/// Any object that is not an fcMissionInfo becomes null here and ends the call, which also
	/// clears p_info. A record with a null mi ends the call after _info is stored, leaving the
	/// visuals from the previous mission.
	/// </summary>
	public void SetData(object data)
	{
		_info = (data as fcMissionInfo);
		if (_info == null)
		{
			return;
		}
		if (_info.mi == null)
		{
			return;
		}
		// Clears state a reused item may carry from its previous mission before the type branch
		// draws the new one.
		_bg.color = Color.white;
		_go_normal.SetActive(true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Label", string.Empty, false);
		// EndlessDungeon skips this reset, so its Other_Label text, lock overlays and difficulty
		// grade sprites are left as they were.
		if (_info.mi._mission_type != fcE_MISSION_TYPE.EndlessDungeon)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", string.Empty, false);
			_name_other.color = Color.white;
			_go_difficulty_hard.SetActive(false);
			_go_difficulty_veryhard.SetActive(false);
			_grade_noraml.gameObject.SetActive(false);
			_grade_hard.gameObject.SetActive(false);
		}
		// Each branch sets the background sprite and _enable. Locked cases hide the Normal group
		// and return early, which skips the boss texture, labels, selection mark and reward icon.
		if (_info.mi._mission_type == fcE_MISSION_TYPE.Normal)
		{
			_SetNormalMissionUI();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.WorldBoss)
		{
			fcGameObject.FindChild(_go_normal, "Sprite").SetActive(true);
			_enable = true;
			_bg.spriteName = "BTN_MissionUnlock2";
			_grade.spriteName = "WorldStep";
			_grade.MakePixelPerfect();
			_world_boss_step.gameObject.SetActive(true);
			SetNotify();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.DailyDungeon)
		{
			_bg.spriteName = "BTN_MissionUnlock2";
			_grade.spriteName = "DailyIcon2";
			_grade.MakePixelPerfect();
			_enable = true;
			// An inactive daily dungeon stays enabled but is greyed out through the background and
			// name colors.
			if (!fcSingleton<fcPlayerInfo>.Instance.IsActiveDailyDungeon(_info.mi))
			{
				_bg.color = Color.gray;
				_name_other.color = Color.gray;
			}
			UpdateInfo();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.BattleZone)
		{
			// A key of 0 or less is drawn as a locked entry with no content.
			if (_info.mi._key > 0)
			{
				if (_info.mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone)
				{
					_bg.spriteName = "BTN_PartyMission2";
					_grade.gameObject.SetActive(false);
				}
				else if (_info.mi._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
				{
					_bg.spriteName = "BTN_MissionUnlock2";
					_grade.spriteName = "DailyIcon";
				}
				else
				{
					_bg.spriteName = "BTN_MissionUnlock2";
					_grade.spriteName = "PVPIcon";
				}
				_grade.MakePixelPerfect();
				_enable = true;
			}
			else
			{
				_bg.spriteName = "BTN_MissionLock";
				_enable = false;
				_go_normal.SetActive(false);
			}
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.DeathMatch)
		{
			_bg.spriteName = "BTN_MissionUnlock2";
			_grade.spriteName = "DeathMatchIcon";
			_grade.MakePixelPerfect();
			_enable = true;
			SetNotify();
			_go_event_mark.SetActive(false);
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.TrainingZone)
		{
			_bg.spriteName = "BTN_MissionUnlock2";
			_grade.spriteName = "FriendlyMatchIcon";
			_grade.MakePixelPerfect();
			_enable = true;
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.EndlessDungeon)
		{
			// Entries open one step past the player's endless progress. For example, with
			// p_endless_dungeon_step 4, indices up to 5 are open and 6 is locked.
			if (_info.mi._mission_index > fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step + 1)
			{
				_bg.spriteName = "BTN_SingleDungeonLock";
				_go_normal.SetActive(false);
				_enable = false;
				return;
			}
			_bg.spriteName = "BTN_SingleDungeon";
			_enable = true;
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.GuildMatch)
		{
			_bg.spriteName = "BTN_MissionUnlock2";
			_grade.spriteName = "GuildMatchIcon";
			_grade.MakePixelPerfect();
			_enable = true;
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.RankingMatch)
		{
			_bg.spriteName = "BTN_MissionUnlock2";
			_grade.spriteName = "RankingMatch";
			_grade.MakePixelPerfect();
			_enable = true;
			SetNotify();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.Treasure)
		{
			_grade.gameObject.SetActive(false);
			_bg.spriteName = "BTN_Goblin";
			_enable = true;
			if (!fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey(_info.mi, false))
			{
				_bg.spriteName = "BTN_MissionLock";
				_go_normal.SetActive(false);
				_enable = false;
				return;
			}
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.Raid)
		{
			_grade.gameObject.SetActive(false);
			_bg.spriteName = "BTN_PartyMission";
			_enable = true;
			if (!fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey(_info.mi, false))
			{
				_bg.spriteName = "BTN_MissionLock";
				_go_normal.SetActive(false);
				_enable = false;
				return;
			}
		}
		else
		{
			if (!fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey(_info.mi, false))
			{
				_bg.spriteName = "BTN_MissionLock";
				_go_normal.SetActive(false);
				_enable = false;
				return;
			}
			_grade.gameObject.SetActive(false);
			_enable = true;
		}
		UITexture bossTexture = null;
		fcGameObject.FindComponent<UITexture>(_go_normal, "Sprite", ref bossTexture, false);
		// The boss icon loads only for a positive key with a non-empty icon name. Otherwise the
		// texture is cleared so a reused item does not keep the previous mission's image.
		if (bossTexture != null)
		{
			if (_info.mi._key > 0 && _info.mi._boss_icon.Length > 0)
			{
				fcSingleton<fcUIManager>.Instance.CreateTexture(bossTexture, _info.mi._boss_icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
			}
			else
			{
				bossTexture.mainTexture = null;
			}
		}
		ResetUILabel();
		// Selection is by reference to the player's currently selected mission record.
		bool selected = (object)_info.mi == (object)fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
		// When the selected mission is a daily dungeon, every entry with the same clear-count
		// group key is marked instead. This replaces the reference result for every entry type.
		if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon)
		{
			selected = (_info.mi._clear_count_group_key == fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._clear_count_group_key);
		}
		SelectMarking(selected);
		SetRewardIcon();
	}

	/// <summary>
	/// Writes the mission name and extra detail into the "Label" or "Other_Label" child, depending
	/// on type. Several branches build the text in the static fcGameText buffer, so each starts
	/// with Reset and reads p_temp_text only after its last Append or Replace.
	/// </summary>
	public void ResetUILabel()
	{
		if (_info == null)
		{
			return;
		}
		if (_info.mi == null)
		{
			return;
		}
		if (_info.mi._mission_type == fcE_MISSION_TYPE.Normal)
		{
			// Max-level normal missions write their name to Other_Label. Other normal missions use
			// Label.
			if (_info.mi._sub_mission_type == fcE_SUB_MISSION_TYPE.MaxLevelMission)
			{
				fcGameText.Reset();
				fcGameText.Append(_info.mi.p_name);
				fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", fcGameText.p_temp_text, false);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Label", _info.mi.p_name, false);
			}
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.WorldBoss)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", _info.mi.p_name, false);
			// The stage level modulo 200 picks the player's world boss entry. For example, stage
			// level 205 reads index 5.
			int stage_level = _info.mi._stage_level % 200;
			PlayerWorldBossDetail value = fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._player_worldboss_info._info[stage_level];
			// If no entry exists, the step label keeps whatever text it had before.
			if (value != null)
			{
				int worldbossMaxStep = fcSingleton<fcDataManager>.Instance._other_data.GetWorldbossMaxStep(_info.mi._key);
				// The shown step is capped at the mission's maximum. For example, max_step 12 with
				// a maximum of 10 shows 10.
				int step = (value.max_step >= worldbossMaxStep) ? worldbossMaxStep : value.max_step;
				_world_boss_step.text = step.ToString();
			}
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.DailyDungeon)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", _info.mi.p_name, false);
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.BattleZone)
		{
			// Entries with a key of 0 or less get no label, which matches the locked look set in
			// SetData.
			if (_info.mi._key > 0)
			{
				fcGameText.Reset();
				fcGameText.Append(_info.mi.p_name);
				// NonePVPZone adds a required battle point line only when one is set. Other zones
				// show the battle point line if one is set, or else the allowed level range.
				if (_info.mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone)
				{
					if (_info.mi._enter_battle_point > 0)
					{
						fcGameText.Append("\n");
						fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_EnterBattlePoint_Value", true));
						// Fills the "{BattlePont}" placeholder in the fetched text with the value
						// returned by GetNumberComma for the entry battle point.
						fcGameText.Replace("{BattlePont}", fcSingleton<fcGameText>.Instance.GetNumberComma(_info.mi._enter_battle_point));
					}
				}
				else if (_info.mi._enter_battle_point > 0)
				{
					fcGameText.Append("\n");
					fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_EnterBattlePoint_Value", true));
					fcGameText.Replace("{BattlePont}", fcSingleton<fcGameText>.Instance.GetNumberComma(_info.mi._enter_battle_point));
				}
				else
				{
					fcGameText.Append("\n");
					// Equal bounds show one level, such as "(Lv.30)". Otherwise a range is shown,
					// such as start 10 and end 20 giving "(Lv.10~Lv.20)".
					if (_info.mi._start_enter_level == _info.mi._end_enter_level)
					{
						fcGameText.Append("(Lv." + _info.mi._start_enter_level + ")");
					}
					else
					{
						fcGameText.Append("(Lv." + _info.mi._start_enter_level + "~Lv." + _info.mi._end_enter_level + ")");
					}
				}
				fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", fcGameText.p_temp_text, false);
			}
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.DeathMatch)
		{
			fcGameText.Reset();
			fcGameText.Append(_info.mi.p_name);
			// Any party size other than 3 in the shared data appends "(TestVersion)" in red, using
			// an NGUI color tag closed by "[-]".
			if (fcSingleton<fcDataManager>.Instance._other_data._deathmatch_party_player_count != 3)
			{
				fcGameText.Append("[ff0000](TestVersion)[-]");
			}
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", fcGameText.p_temp_text, false);
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.GuildMatch)
		{
			fcGameText.Reset();
			fcGameText.Append(_info.mi.p_name);
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", fcGameText.p_temp_text, false);
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.RankingMatch)
		{
			fcGameText.Reset();
			fcGameText.Append(_info.mi.p_name);
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", fcGameText.p_temp_text, false);
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.Raid)
		{
			fcGameText.Reset();
			fcGameText.Append(_info.mi.p_name);
			if (_info.mi._enter_battle_point > 0)
			{
				fcGameText.Append("\n");
				fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_EnterBattlePoint_Value", true));
				fcGameText.Replace("{BattlePont}", fcSingleton<fcGameText>.Instance.GetNumberComma(_info.mi._enter_battle_point));
			}
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", fcGameText.p_temp_text, false);
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.EndlessDungeon)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Label", _info.mi.p_name, false);
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.Treasure)
		{
			fcGameText.Reset();
			fcGameText.Append(_info.mi.p_name);
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", fcGameText.p_temp_text, false);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_normal, "Other_Label", _info.mi.p_name, false);
		}
	}

	/// <summary>
	/// Draws a Normal-type entry. A locked mission hides its content and returns before UpdateInfo.
	/// Max-level missions show a single grade icon. Other missions show lock overlays and grade
	/// icons for their Hard and VeryHard siblings at the same stage level and index.
	/// </summary>
	private void _SetNormalMissionUI()
	{
		if (!fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey(_info.mi, false))
		{
			_bg.spriteName = "BTN_MissionLock";
			_go_normal.SetActive(false);
			_enable = false;
			return;
		}
		if (_info.mi._sub_mission_type == fcE_SUB_MISSION_TYPE.MaxLevelMission)
		{
			_bg.spriteName = "BTN_MissionUnlock2";
			_enable = true;
			// An empty grade name hides the grade sprite, so no icon is drawn for a mission with
			// no grade.
			string gradeName = fcSingleton<fcUIManager>.Instance.GetGradeName(_info.mi._key);
			if (gradeName.Length > 0)
			{
				_grade.gameObject.SetActive(true);
				_grade.spriteName = gradeName;
				_grade.MakePixelPerfect();
			}
			else
			{
				_grade.gameObject.SetActive(false);
			}
		}
		else
		{
			_bg.spriteName = "BTN_MissionUnlock";
			_enable = true;
			Array values = Enum.GetValues(typeof(fcE_MISSION_DIFFICULTY_TYPE));
			// Walks every difficulty value except Normal and Count, and looks up the sibling
			// mission at this stage level and mission index for each.
			foreach (fcE_MISSION_DIFFICULTY_TYPE difficultyType in values)
			{
				if (difficultyType != fcE_MISSION_DIFFICULTY_TYPE.Normal && difficultyType != fcE_MISSION_DIFFICULTY_TYPE.Count)
				{
					fcDataInfoMission normalMissionData = fcSingleton<fcDataManager>.Instance.GetNormalMissionData(_info.mi._stage_level, _info.mi._mission_index, difficultyType);
					if (normalMissionData != null)
					{
						// A sibling gets its lock overlay only when it is both not cleared and not
						// unlocked. A cleared sibling never shows a lock.
						if (!fcSingleton<fcBattleRecordManager>.Instance.IsMissionClear(normalMissionData._key) && !fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey(normalMissionData, false))
						{
							if (normalMissionData._difficulty_type == fcE_MISSION_DIFFICULTY_TYPE.Hard)
							{
								_go_difficulty_hard.SetActive(true);
							}
							else if (normalMissionData._difficulty_type == fcE_MISSION_DIFFICULTY_TYPE.VeryHard)
							{
								_go_difficulty_veryhard.SetActive(true);
							}
						}
						UISprite gradeSprite = null;
						// Maps the sibling's difficulty to the sprite that shows its grade. A
						// difficulty with no mapping leaves gradeSprite null, and the grade step
						// is skipped.
						switch (normalMissionData._difficulty_type)
						{
						case fcE_MISSION_DIFFICULTY_TYPE.Normal:
							gradeSprite = _grade;
							break;
						case fcE_MISSION_DIFFICULTY_TYPE.Hard:
							gradeSprite = _grade_noraml;
							break;
						case fcE_MISSION_DIFFICULTY_TYPE.VeryHard:
							gradeSprite = _grade_hard;
							break;
						}
						if (!(gradeSprite == null))
						{
							string gradeName2 = fcSingleton<fcUIManager>.Instance.GetGradeName(normalMissionData._key);
							if (gradeName2.Length > 0)
							{
								gradeSprite.gameObject.SetActive(true);
								gradeSprite.spriteName = gradeName2;
								gradeSprite.MakePixelPerfect();
							}
							else
							{
								gradeSprite.gameObject.SetActive(false);
							}
						}
					}
				}
			}
		}
		// Runs only for unlocked normal missions, because the locked path returns above.
		UpdateInfo();
	}

	public void SelectMarking(bool select)
	{
		_select.gameObject.SetActive(select);
	}

	/// <summary>
	/// The button sound plays before any check, so a tap on an empty entry still makes a sound.
	/// </summary>
	public void OnClick()
	{
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Button, true, 1f);
		if (_info == null || _info.mi == null)
		{
			return;
		}
		// The title bar's stamina display is switched to this mission before the level check, so
		// it updates even when entry is refused.
		fcSingleton<fcUIManager>.Instance.p_titlebar.SetStaminaInfo(_info.mi._stamina_type, _info.mi);
		// A player below the entry level gets a message with "{Value}" replaced by the mission's
		// start level, and nothing else happens.
		if (!_info.mi.CheckMissionEnterLevel(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level))
		{
			fcGameText.SetText("GT_Mission_Message_01");
			fcGameText.Append("\n" + fcSingleton<fcGameText>.Instance.GetText("GT_Mission_Enter", true));
			fcGameText.Replace("{Value}", _info.mi._start_enter_level.ToString());
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}
		// A locked EndlessDungeon entry always ignores the tap. Other locked entries run the
		// condition check again with true as the second argument, and go on to the enter step only
		// if it passes.
		if (!_enable)
		{
			if (_info.mi._mission_type == fcE_MISSION_TYPE.EndlessDungeon)
			{
				return;
			}
			if (!fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey(_info.mi, true))
			{
				return;
			}
		}
		// Mission types without a branch here do nothing on tap.
		if (_info.mi._mission_type == fcE_MISSION_TYPE.Normal)
		{
			EnterNormal();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.Raid)
		{
			EnterRaidMission();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.WorldBoss)
		{
			EnterWorldboss();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.DailyDungeon)
		{
			EnterDailyDungeon();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.BattleZone)
		{
			EnterBattleZone();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.DeathMatch)
		{
			EnterDeathMatch();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.TrainingZone)
		{
			EnterTrainingZone();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.EndlessDungeon)
		{
			EnterEndlessDungeon();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.GuildMatch)
		{
			EnterGuildMatch();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.RankingMatch)
		{
			EnterRankingMatch();
		}
		else if (_info.mi._mission_type == fcE_MISSION_TYPE.Treasure)
		{
			EnterGoblin();
		}
	}

	private void EnterNormal()
	{
		EnterMission();
	}

	private void EnterRaidMission()
	{
		EnterMission();
	}

	/// <summary>
	/// Unlike the other enter methods, this does not clear other selections or mark this entry
	/// before changing scene.
	/// </summary>
	private void EnterWorldboss()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_info.mi);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 5);
	}

	/// <summary>
	/// If this mission is already selected and the normal mission panel is open, it returns so the
	/// same scene is not opened twice. Otherwise it stores the mission, clears the list's
	/// selection, marks this entry and changes scene. SetMissionInfo comes before the scene change,
	/// and SelectMarking(true) follows ResetSelect, so this entry's mark is set last.
	/// </summary>
	public void EnterMission()
	{
		if ((object)fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data == (object)_info.mi && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_Normal_Mission.gameObject.activeSelf)
		{
			return;
		}
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_info.mi);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.ResetSelect();
		SelectMarking(true);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 3);
	}

	private void EnterDailyDungeon()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_info.mi);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.ResetSelect();
		SelectMarking(true);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 7);
	}

	private void EnterBattleZone()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_info.mi);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.ResetSelect();
		SelectMarking(true);
		// NonePVPZone opens with the same scene argument as EnterMission. Other battle zones use
		// 4.
		if (_info.mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone)
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 3);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 4);
		}
	}

	private void EnterDeathMatch()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_info.mi);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.ResetSelect();
		SelectMarking(true);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 8);
	}

	private void EnterTrainingZone()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_info.mi);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.ResetSelect();
		SelectMarking(true);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 9);
	}

	private void EnterEndlessDungeon()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_info.mi);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.ResetSelect();
		SelectMarking(true);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 10);
	}

	private void EnterGuildMatch()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_info.mi);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.ResetSelect();
		SelectMarking(true);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 11);
	}

	private void EnterRankingMatch()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_info.mi);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.ResetSelect();
		SelectMarking(true);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 12);
	}

	private void EnterGoblin()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(_info.mi);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.ResetSelect();
		SelectMarking(true);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 13);
	}

	/// <summary>
	/// Resets the "Notify" badge to hidden, then shows it for a death match with a pending notice,
	/// or for a ranking match whose reward is not yet taken outside its calculation time. It checks
	/// _info for null but not _info.mi.
	/// </summary>
	public void SetNotify()
	{
		if (_info == null)
		{
			return;
		}
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Notify", false);
		if (_info.mi._mission_type == fcE_MISSION_TYPE.DeathMatch)
		{
			if (fcSingleton<fcPlayerInfo>.Instance.p_notify_death_match)
			{
				fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Notify", true);
			}
			if (fcSingleton<fcPlayerInfo>.Instance.p_notify_death_match)
			{
				string spriteName_ = "Icon_Notify";
				// During death match open time, as judged by the server UTC time, the badge sprite
				// is changed to the open icon instead of the default notify icon.
				if (fcSingleton<fcDataManager>.Instance._other_data.IsDeathmactOpenTime(fcSingleton<fcPlayerInfo>.Instance.p_server_utc))
				{
					spriteName_ = "Icon_RankOpen";
				}
				fcSingleton<fcUIManager>.Instance.SetSprite(fcGameObject.FindChild(base.gameObject, "Notify"), spriteName_);
			}
		}
		if (_info.mi._mission_type == fcE_MISSION_TYPE.RankingMatch && !fcSingleton<fcPlayerInfo>.Instance.p_rankingmatch_reward && !fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.RankingMatchTotal, false))
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Notify", true);
		}
	}

	/// <summary>
	/// Shows the "Reward" group and fills it from the mission's main reward. The group is hidden
	/// again for reward types not handled here, and for angel stone rewards that have no entry for
	/// the hero's character type.
	/// </summary>
	private void SetRewardIcon()
	{
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Reward", true);
		fcRewardData main_reward_info = _info.mi._main_reward_info;
		UISprite iconSprite = null;
		UITexture iconTexture = null;
		if (main_reward_info.type == fcE_REWARD_TYPE.AngelStone)
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Icon", false);
			fcGameObject.FindComponent<UISprite>(base.gameObject, "FrameIcon", ref iconSprite, false);
			fcGameObject.FindComponent<UITexture>(base.gameObject, "AngelStoneIcon", ref iconTexture, false);
			// Only the first angel stone listed for the hero's character type is shown. Its frame
			// sprite name is built as "BTN_" plus the stone's skill stone type plus
			// "SkillStoneBG".
			Dictionary<fcE_CHARACTER_TYPE, List<fcRewardAngelStone>> rewardAngelStoneList = _info.mi.GetRewardAngelStoneList();
			if (rewardAngelStoneList.ContainsKey(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type))
			{
				fcRewardAngelStone angelStone = rewardAngelStoneList[fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type][0];
				iconSprite.spriteName = "BTN_" + angelStone._skill_data._item_skillstone_type + "SkillStoneBG";
				fcSingleton<fcUIManager>.Instance.CreateTexture(iconTexture, angelStone._skill_data._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Reward", false);
			}
		}
		else if (main_reward_info.type == fcE_REWARD_TYPE.Gold)
		{
			// Gold and Exp rewards hide the angel stone texture and only change the sprite of the
			// "Icon" child.
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "AngelStone", false);
			fcGameObject.FindComponent<UISprite>(base.gameObject, "Icon", ref iconSprite, false);
			iconSprite.spriteName = "GoldeEvent";
		}
		else if (main_reward_info.type == fcE_REWARD_TYPE.Exp)
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "AngelStone", false);
			fcGameObject.FindComponent<UISprite>(base.gameObject, "Icon", ref iconSprite, false);
			iconSprite.spriteName = "EXPEvent";
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(base.gameObject, "Reward", false);
		}
	}
}
