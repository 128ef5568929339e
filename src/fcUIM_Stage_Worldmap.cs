/*
 * Builds the world map screen, where each numbered stage and each side mode (battle zone, raid,
 * world boss, crack, daily dungeon, guild dungeon, endless dungeon, cooperation, goblin) is a
 * clickable child object that is unlocked, greyed out or marked "coming soon" from the hero level
 * and content toggles. Awake registers the click handlers and labels, and ChangePart refreshes
 * every button's lock state, highlight effect and notify badges each time the part is shown. A
 * click checks the level gate, stores a numeric selection code in fcPlayerInfo.p_select_stage and
 * changes to the stage scene. ChangePart reads that same code back to scroll the map to the last
 * chosen entry, so the codes written in Event_Click and those matched in ChangePart must stay in
 * step. OnScrollWorldmap swaps between three background sounds by horizontal scroll position.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Stage_Worldmap : fcUIPart
{
	/// <summary>
	/// These names serve both as child object names found under this object and as the click event
	/// names passed to Event_Click.
	/// </summary>
	private const string _battle_zone	= "PVP";
	private const string _raid			= "Raid";
	private const string _world_boss	= "WorldBoss";
	private const string _crack			= "Crack";
	private const string _daily_dungeon	= "DailyDungeon";
	private const string _guild_battle	= "GuildDungeon";
	private const string _endless_dungeon	= "SingleDungeon";
	private const string _cooperation	= "Cooperation";
	private const string _goblin		= "Goblin";

	/// <summary>
	/// Depth given to every highlight effect created by CreateUIEffect below.
	/// </summary>
	private const int	effect_depth		= 10;

	UIScrollView		_sv					= null;
	fcUIScrollViewMove	_svm				= null;
	UIPanel				_panel				= null;
	/// <summary>
	/// Highlight effects already created, keyed by effect type; normal stages use 17 + (stage - 1)
	/// and side modes use the fcE_EFFECT_TYPE value, so repeated ChangePart calls reuse an entry
	/// instead of creating a second effect.
	/// </summary>
	Dictionary<int, fcEffectInfo>	_dic_stage_effect = new Dictionary<int, fcEffectInfo>();
	fcEffectObject					_effect_select_stage = null;
    fcEffectObject                  _effect_guild_dungeon = null;
    GameObject						_event_worldbss_label = null;
    GameObject						_go_guild_contents_rock = null;

    /// <summary>
    /// Last background sound started by OnScrollWorldmap; null until the first section sound is
    /// played.
    /// </summary>
    fcSoundInfo		_cur_sound			= null;
	int				_battlezone_mapkey	= 0;
	/// <summary>
	/// Highest stage the player may enter, the same value ChangePart uses to decide which numbered
	/// stages are unlocked.
	/// </summary>
	public int		p_open_stage {get{ return fcBattleRecordManager.Instance.GetEnableStage(); }}
	
	//--------------------------------------------------------------------------
	void Awake()
	{
		UITable table = null;
		fcGameObject.FindComponent<UITable>(this.gameObject, "WorldMap", ref table, false);

		// Each side mode button routes its click to Event_Click with the constant as the name,
		// plus its own button sound.
		fcUIEventButton.EventClick(this.gameObject, _battle_zone,		fcE_SOUND_TYPE.Btn_BattleZone);
		fcUIEventButton.EventClick(this.gameObject, _world_boss,		fcE_SOUND_TYPE.Btn_WorldBoss);
		fcUIEventButton.EventClick(this.gameObject, _raid,				fcE_SOUND_TYPE.Btn_PartyMission);
		fcUIEventButton.EventClick(this.gameObject, _crack,				fcE_SOUND_TYPE.Btn_MaxLevel);
		fcUIEventButton.EventClick(this.gameObject, _daily_dungeon,		fcE_SOUND_TYPE.Btn_DailyDungeon);
		fcUIEventButton.EventClick(this.gameObject, _guild_battle,		fcE_SOUND_TYPE.Btn_GuildMatch);
		fcUIEventButton.EventClick(this.gameObject, _endless_dungeon,	fcE_SOUND_TYPE.Btn_EndlessDungeon);
		fcUIEventButton.EventClick(this.gameObject, _cooperation,		fcE_SOUND_TYPE.Btn_Cooperation);
		fcUIEventButton.EventClick(this.gameObject, _goblin,			fcE_SOUND_TYPE.Btn_Goblin);	

		fcUIManager.Instance.p_select_skill.Show(false, fcE_DECK_TYPE.None, null);

        // Cached here so SetEvent can toggle it; SetEvent assumes Awake has already run.
        _event_worldbss_label       = fcGameObject.FindChild(this.gameObject, "WorldbossEvent");

        ResetUILabel();		

	}
	
	//--------------------------------------------------------------------------
	public override bool OnBack()
	{
		//CurPart이 1일때는 World
		if (p_scene.p_cur_part == 1)
		{
			//Reservation Scene이 없으면 Main으로 간다.
			if (fcUIManager.Instance.p_reservation_scene != fcE_UI_TYPE.None)
			{
					// Returns to the reserved scene when one exists; returning true below tells
					// the caller the back press was handled.
					fcUIManager.Instance.MovePrevScene();
			}
			else
				fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
			
			return true;
		}
	
		// Any other part is left to the caller's default back handling.
		return false;
	}

	//--------------------------------------------------------------------------
	public override void ChangePart()
	{
		// Runs before any content toggle, hero level or record below is read.
		fcPlayerInfo.Instance.ReLoadContents();

		// The scroll components are looked up once and reused; SelectContents does nothing until
		// _svm is set here.
		if (_sv == null)
		{
			_sv		= this.gameObject.GetComponent<UIScrollView>();
			_svm	= this.gameObject.GetComponent<fcUIScrollViewMove>();
		}
		int		enable_stage	= fcBattleRecordManager.Instance.GetEnableStage();
		int		stage			= 1;
		// A stored value of -1 means nothing chosen yet, so the map scrolls to the highest
		// unlocked stage; for example with enable_stage 5 it scrolls to Stage5.
		int		select_stage	= fcPlayerInfo.Instance.p_select_stage == -1 ? enable_stage : fcPlayerInfo.Instance.p_select_stage;
		GameObject go			= null;
		// Walks Stage1, Stage2, ... until a child is missing, so the number of stages comes from
		// the scene objects; the restriction level array must hold an entry for each stage number
		// found.
		while(true)
		{
			go = fcGameObject.FindChild(this.gameObject, "Stage" + stage.ToString());
			if (go == null)
				break;

			// Each stage button reports "Enter_Stage" plus its number, which Event_Click parses
			// back into the stage number.
			go = fcUIEventButton.EventClick(go, this.gameObject, "Enter_Stage" + stage.ToString(), fcSoundManager.Instance.GetSoundType("Btn_Mission_" + stage));
			fcUIManager.Instance.SetUILabel(go, "Label", "GT_Stage_" + stage.ToString(), true);		

			SetRestrictionLabel(go, fcDataManager.Instance._other_data._normal_mission_restriction_level[stage], true);
			// A stage above enable_stage is greyed and its collider disabled; with enable_stage 3,
			// Stage4 and later cannot be clicked.
			SetRestrictionSprite(go, stage, enable_stage, true);
			
			if (stage <= enable_stage)
			{
				fcEffectInfo	effect_info		= null;
				// Stage 1 maps to effect type 17, stage 3 to 19, and so on.
				int				effect_type		= 17 + (stage - 1);
				_dic_stage_effect.TryGetValue(effect_type, out effect_info);
				if (effect_info == null)
				{
					effect_info					= new fcEffectInfo();
					effect_info._stage_effect	= fcEffectManager.Instance.CreateUIEffect((fcE_EFFECT_TYPE)effect_type, go, effect_depth);
					_dic_stage_effect.Add(effect_type, effect_info);
				}
			}
			stage++;
		}
		SetRestrictionUI(_raid,			fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.Raid), fcE_EFFECT_TYPE.Stage_Raid);
		// The returned battle zone object is kept in go so its Notify badge can be set below.
		go												= SetRestrictionUI(_battle_zone, fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.RankingMatch), fcE_EFFECT_TYPE.Stage_BattleZone);
		// Notify starts hidden and is only switched on by the checks that follow.
		fcUIManager.Instance.SetGameObjectActive(go, "Notify", false);
		// The level test is strict, so a hero exactly at the BattleZone restriction level gets no
		// deathmatch badge.
		if( fcDataManager.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Deathmatch) && fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.BattleZone) < fcPlayerInfo.Instance.m_PlayerHero.p_level )
		{
			if( fcPlayerInfo.Instance.p_notify_death_match)
			{
				fcUIManager.Instance.SetGameObjectActive(go, "Notify", true);
			}
			if(fcPlayerInfo.Instance.p_notify_death_match)
				{
				string	sprite_name = "Icon_Notify";
				// During deathmatch open time the badge becomes Icon_RankOpen and the restriction
				// label is reused, in green, to announce the open ranking.
				if( fcDataManager.Instance._other_data.IsDeathmactOpenTime(fcPlayerInfo.Instance.p_server_utc) )
					{
					sprite_name = "Icon_RankOpen";
					UILabel	label	= fcUIManager.Instance.SetUILabel(go, "RestrictionLevel_Label", "GT_DeathMatch_Rank_Open_Label", true);
					if (label != null)
					{
						label.color = Color.green;
						label.gameObject.SetActive(true);
					}
				}
				
				fcUIManager.Instance.SetSprite( fcGameObject.FindChild(go, "Notify"), sprite_name);

			}
		}

		// 랭킹 보상 #.# 
		if( fcPlayerInfo.Instance.p_rankingmatch_reward == false && !fcPlayerInfo.Instance.IsMissionCalculationTime( fcE_RANKING_TYPE.RankingMatchTotal ) )
			{
			// This shows the badge for an unclaimed ranking match reward even when the deathmatch
			// block above left it hidden.
			fcUIManager.Instance.SetGameObjectActive(go, "Notify", true);
		}
 
		go							  = SetRestrictionUI(_world_boss,					fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.WorldBoss), fcE_EFFECT_TYPE.Stage_WorldBoss);

 

		//보상 정산 날짜가 아니면
		go	= fcGameObject.FindChild(go, "NewReward");
		if (go != null)
			{
			// 레벨이 되야하고... 
			if( fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.WorldBoss) < fcPlayerInfo.Instance.m_PlayerHero.p_level
				&& !fcPlayerInfo.Instance.IsMissionCalculationTime( fcE_RANKING_TYPE.WorldBossTotal))
	        {
				// The NewReward marker shows only while the rank reward has not been received.
				go.SetActive(fcPlayerInfo.Instance.p_worldboss_info._is_get_rank_reward ? false : true);
			}
			else
				{
				go.SetActive( false);
				}
	    }

		// The crack uses the maximum hero level as its restriction, so it stays greyed until the
		// hero reaches that level.
		SetRestrictionUI(_crack,						fcDataManager.Instance._other_data._max_hero_level, fcE_EFFECT_TYPE.Stage_Crack);
        SetRestrictionUI(_daily_dungeon,				fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.DailyDungeon), fcE_EFFECT_TYPE.Stage_DailyDungeon);
        // Restriction 0 means the guild dungeon is never level gated; its lock comes from the
        // toggle and guild checks in SetRestrictionUI.
        SetRestrictionUI(_guild_battle,						0, fcE_EFFECT_TYPE.GuildDungeon);
		SetRestrictionUI(_endless_dungeon,				fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.EndlessDungeon), fcE_EFFECT_TYPE.Stage_Infinite_Dungeon);
        SetRestrictionUI(_cooperation,		fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.NonePVPZone), fcE_EFFECT_TYPE.Stage_NonePvp);
        SetRestrictionUI(_goblin,			fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.Treasure), fcE_EFFECT_TYPE.Goblin);

		// These codes match the values Event_Click stores: 100 raid, 200 world boss, 300 daily
		// dungeon, 400 battle zone, 500 endless, 600 guild, 700 cooperation, 800 crack, 900
		// goblin; a value up to 9 is a stage number, and any other value scrolls nowhere.
		if (select_stage == 200)
			SelectContents(fcE_SUB_MISSION_TYPE.WorldBoss,-1,-1);
		else if (select_stage == 100)
			SelectContents(fcE_SUB_MISSION_TYPE.Raid,-1,-1);
		else if (select_stage == 400)
			SelectContents(fcE_SUB_MISSION_TYPE.BattleZone,-1,-1);
		else if (select_stage == 800)
			SelectContents(fcE_SUB_MISSION_TYPE.MaxLevelMission,-1,-1);
		else if (select_stage == 300)
			SelectContents(fcE_SUB_MISSION_TYPE.DailyDungeon, -1, -1);
		else if (select_stage == 500)
			SelectContents(fcE_SUB_MISSION_TYPE.EndlessDungeon, -1, -1);
		else if (select_stage == 600)
			SelectContents(fcE_SUB_MISSION_TYPE.GuildBattleZone, -1, -1);
		else if (select_stage == 700)
			SelectContents(fcE_SUB_MISSION_TYPE.NonePVPZone, -1, -1);
		else if (select_stage == 900)
			SelectContents(fcE_SUB_MISSION_TYPE.Treasure, -1, -1);
		else if (select_stage <= 9)									//9까지
			SelectContents(fcE_SUB_MISSION_TYPE.Normal, select_stage, -1);

		// Refreshes the world boss event marker last, after all buttons are set.
		SetEvent();
	}

	//--------------------------------------------------------------------------
	GameObject SetRestrictionUI(string contents, int restriction_level, fcE_EFFECT_TYPE type)
	{
		// Applies one side mode's lock state: a few modes have extra rules, then the level label,
		// the grey or white sprite, the collider and the highlight effect follow from
		// restriction_level and has_collider.
		GameObject go		= fcGameObject.FindChild	(this.gameObject, contents);
		bool has_collider	= true;
		// Set when a branch has already written its own label, so SetRestrictionLabel does not
		// overwrite it.
		bool add_label_flag = false;
        
		// A mode whose content toggle is off shows "coming soon" and is made unclickable whatever
		// the hero level.
		if (contents == _cooperation)
		{
			if (!fcDataManager.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.NonePVPZone))
			{
				add_label_flag			= true;
                has_collider			= false;
                fcUIManager.Instance.SetUILabel(go, "RestrictionLevel_Label", "GT_Coming_soon_contents", true);
			}
        }
        else if (contents == _guild_battle)
        {
            if (!fcDataManager.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.GuildDungeon))
            {
                add_label_flag          = true;
                has_collider            = false;
                fcGameObject.FindChild(go, "StageLock").SetActive(true);
                fcUIManager.Instance.SetUILabel(go, "RestrictionLevel_Label", "GT_Coming_soon_contents", true);                
            }
            else
            {
                // When the content is on, the lock is shown for a player with no guild (guild
                // number 0 or less).
                fcGameObject.FindChild(go, "StageLock").SetActive((fcPlayerInfo.Instance.p_guild_info._guild_no <= 0) ? true : false);
            }
        }
		else if (contents == _goblin)
		{
			if (!fcDataManager.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Goblin))
			{
				add_label_flag = true;
				has_collider = false;
				fcGameObject.FindChild(go, "StageLock").SetActive(true);
				fcUIManager.Instance.SetUILabel(go, "RestrictionLevel_Label", "GT_Coming_soon_contents", true);
			}

		}
		else if (contents == _crack)
		{
			int mapkey = 0;
            List<fcDataInfoMission> data_list	= new List<fcDataInfoMission>();
            // The crack is also locked until the first condition mission of the first max level
            // mission entry is cleared; mapkey stays 0 when no such entry or condition exists,
            // which skips this check.
            if (fcDataManager.Instance._other_data.GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE.MaxLevelMission, ref data_list, 0) && data_list[0]._condition_keys.Count > 0)
            {
                mapkey = data_list[0]._condition_keys[0];
            }

            if (mapkey > 0 && fcBattleRecordManager.Instance.GetMissionGrade(mapkey) == fcE_MISSION_CLEAR_GRADE.None)
			{
				fcDataInfoMission	data			= fcDataManager.Instance.GetDataInfo<fcDataInfoMission>(mapkey, fcE_DATAINFO_TYPE.Mission);
				if (data != null)
				{
					add_label_flag = true;
					has_collider	= false;
					fcGameObject.FindChild(go, "StageLock").SetActive(true);
					string disp_text = fcGameText.Instance.GetText("GT_Enable_Mission_Worldmap", true);
					// The label names the mission to clear, filling {Grade} with the difficulty
					// text and {Name} with the mission name.
					disp_text = disp_text.Replace("{Grade}", fcGameText.Instance.GetText("GT_Stage_Difficulty_" + (int)data._difficulty_type, true));
					disp_text = disp_text.Replace("{Name}", data.p_name);
					fcUIManager.Instance.SetUILabel(go, "RestrictionLevel_Label", disp_text, false);
				}																			
			}
		}
		if (add_label_flag == false)
			SetRestrictionLabel(go, restriction_level, has_collider);
		// With has_collider false the sprite is greyed and the collider disabled even when the
		// level is high enough.
		SetRestrictionSprite(go, restriction_level, fcPlayerInfo.Instance.m_PlayerHero.p_level, has_collider);

		// The highlight effect is only created for an open mode and is cached by effect type so it
		// is made at most once.
		if (fcPlayerInfo.Instance.m_PlayerHero.p_level >= restriction_level && has_collider == true)
		{
			fcEffectInfo	effect_info		= null;
			_dic_stage_effect.TryGetValue((int)type, out effect_info);
			if (effect_info == null)
			{
				effect_info					= new fcEffectInfo();
				effect_info._stage_effect	= fcEffectManager.Instance.CreateUIEffect(type, go, effect_depth);
				_dic_stage_effect.Add((int)type, effect_info);
			}
		}

		return go;
	}

	/// <summary>
	/// Shows "enter at level N" while the hero is below restriction_level; once the level is
	/// reached, the label is hidden only when open is true, so a label written earlier for a closed
	/// mode stays visible.
	/// </summary>
	void SetRestrictionLabel(GameObject go, int restriction_level, bool open)
	{
		if (go == null)
			return;

		if (fcPlayerInfo.Instance.m_PlayerHero.p_level < restriction_level)
		{
			// Replace builds the text into the shared fcGameText.p_temp_text, which must be read
			// right away before another call reuses it.
			fcGameText.Replace("GT_Mission_Enter", "{Value}", restriction_level.ToString());
			fcUIManager.Instance.SetUILabel(go, "RestrictionLevel_Label", fcGameText.p_temp_text, false);
		}
		else if (open == true)
		{
			fcGameObject.FindChild(go, "RestrictionLevel_Label").SetActive(false);
		}
	}

	/// <summary>
	/// Greys the Background sprite and disables the collider when value1 exceeds value2 or open is
	/// false; for example 30 against 25 greys it, 25 against 25 leaves it white and clickable.
	/// </summary>
	void SetRestrictionSprite(GameObject go, int value1, int value2, bool open)
	{
		UISprite	sprite			= null;
		fcGameObject.FindComponent<UISprite>(go, "Background", ref sprite, false);
		if (value1 > value2 || open == false)
		{
			// 100 / 255, about 0.39, applied equally to red, green and blue.
			float stage_brightness 	= (100.0F / 255.0F);
			sprite.color			= new Color(stage_brightness, stage_brightness, stage_brightness);
			go.GetComponent<Collider>().enabled = false;
		}
		else
		{
			sprite.color			= Color.white;
			go.GetComponent<Collider>().enabled = true;
		}

		GameObject lock_go = fcGameObject.FindChild(go, "StageLock");
		if (lock_go != null)
		{
			// StageLock ends up matching the collider, shown exactly when the button cannot be
			// clicked, whatever earlier steps set on it.
			lock_go.SetActive(go.GetComponent<Collider>().enabled == false);
		}
	}

	//--------------------------------------------------------------------------
	public override void ClosePart()
	{ 
	}
 
	//--------------------------------------------------------------------------
	public void ResetUILabel()
	{
		// Sets each side mode button's text from its game text key.
		fcUIManager.Instance.SetUILabelButton(this.gameObject, _battle_zone,	"GT_BattleZone", true);
		fcUIManager.Instance.SetUILabelButton(this.gameObject, _raid,			"GT_Raid", true);
		fcUIManager.Instance.SetUILabelButton(this.gameObject, _world_boss,		"GT_WorldBoss", true);
		fcUIManager.Instance.SetUILabelButton(this.gameObject, _crack,			"GT_Crack", true);
		fcUIManager.Instance.SetUILabelButton(this.gameObject, _daily_dungeon,	"GT_DailyDungeon", true);
		fcUIManager.Instance.SetUILabelButton(this.gameObject, _guild_battle,	"GT_GuildDongeon", true);
		fcUIManager.Instance.SetUILabelButton(this.gameObject, _endless_dungeon,	"GT_EndlessDungeon", true);
		fcUIManager.Instance.SetUILabelButton(this.gameObject, _cooperation,	"GT_NonePVPZone", true);		
		fcUIManager.Instance.SetUILabelButton(this.gameObject, _goblin,			"GT_Goblin", true);
		
    }

	//--------------------------------------------------------------------------
	void Event_Click(string name)
	{
		// Every branch checks the gate first and returns after a message, so a blocked click
		// changes neither the selection nor the scene.
		if (name == _battle_zone)		
		{
			// Battle zone entry is gated by the TrainingZone restriction level.
			if (fcPlayerInfo.Instance.m_PlayerHero.p_level < fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.TrainingZone))
			{
				_RestrictionMessage(fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.TrainingZone));
				return;
			}
			// These codes are read back by ChangePart to scroll the map to this entry next time.
			fcPlayerInfo.Instance.p_select_stage = 400;
            //Select Scene으로 가자..
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
		} 
		else if (name == _raid)
		{
			if (fcPlayerInfo.Instance.m_PlayerHero.p_level < fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.Raid))
			{
				_RestrictionMessage(fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.Raid));
				return;
			}			
			fcPlayerInfo.Instance.p_select_stage = 100;
            //Select Scene으로 가자..
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
		}
		else if (name == _world_boss)
		{
			if (fcPlayerInfo.Instance.m_PlayerHero.p_level < fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.WorldBoss))
			{
				_RestrictionMessage(fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.WorldBoss));
				return;
			}
			fcPlayerInfo.Instance.p_select_stage = 200;
            //Select Scene으로 가자..
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
		}
		else if (name == _crack)
		{
			if (fcPlayerInfo.Instance.m_PlayerHero.p_level < fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.MaxLevelMission))
			{
				_RestrictionMessage(fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.MaxLevelMission));
				return;
			}			
			fcPlayerInfo.Instance.p_select_stage = 800;
            //Select Scene으로 가자..
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
		}
		else if (name == _daily_dungeon)
		{
			if (fcPlayerInfo.Instance.m_PlayerHero.p_level < fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.DailyDungeon))
			{
				_RestrictionMessage(fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.DailyDungeon));
				return;
			}			
			fcPlayerInfo.Instance.p_select_stage = 300;
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
		}
        else if(name == _endless_dungeon)
		{
	        if (fcPlayerInfo.Instance.m_PlayerHero.p_level < fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.EndlessDungeon))
		{
				_RestrictionMessage(fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.EndlessDungeon));
			return;
		}		
			fcPlayerInfo.Instance.p_select_stage = 500;
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
        }
        else if (name == _guild_battle)
        {
            // The guild dungeon has no level gate; it needs the content toggle on and a guild
            // number above 0.
            if (!fcDataManager.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.GuildDungeon))
            {
                ((fcUIG_BoxBase)fcUIManager.Instance.p_message_box).ShowMessageFromGameText("GT_Not_Public_Contents", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }
            if (fcPlayerInfo.Instance.p_guild_info._guild_no <= 0)
	{
                ((fcUIG_BoxBase)fcUIManager.Instance.p_message_box).ShowMessageFromGameText("GT_Chat_NoGuild", fcE_MESSAGE_BOX_TYPE.OK,(Callback_1)null);
		return;
	}
            fcPlayerInfo.Instance.p_select_stage = 600;
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
        }
        else if (name == _cooperation)
        {
	        if (fcPlayerInfo.Instance.m_PlayerHero.p_level < fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.NonePVPZone))
	        {
				_RestrictionMessage(fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.NonePVPZone));
		        return;
	        }		
	        fcPlayerInfo.Instance.p_select_stage = 700;
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
        }
		else if (name == _goblin)
		{
			if (fcPlayerInfo.Instance.m_PlayerHero.p_level < fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.Treasure))
			{
				_RestrictionMessage(fcDataManager.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.Treasure));
				return;
			}
			fcPlayerInfo.Instance.p_select_stage = 900;
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
		}
		else
		{
			// Any other name is a stage button, so "Enter_Stage4" becomes 4; int.Parse throws if
			// what remains is not a number.
			name = name.Replace("Enter_Stage", string.Empty);
			fcPlayerInfo.Instance.p_select_stage = int.Parse(name);
			//Select Scene으로 가자..
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
		}
	}

	//--------------------------------------------------------------------------
	void _EnterBattleZoneMessage(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
	{
		// Only an OK answer sends the start-battle request for the map key held in
		// _battlezone_mapkey.
		if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
			return;
		fcPacketHandler_Battle		battle = fcNetManager.Instance.m_PacketHandler_Battle;
		battle.Packet_StartBattleReq(_battlezone_mapkey);		
	}

	//--------------------------------------------------------------------------
	void _RestrictionMessage(int start_level)
	{
		// Builds the message in the shared temp text: the first message line, a newline, then the
		// entry text with {Value} set to the required level.
		fcGameText.SetText("GT_Mission_Message_01");
		fcGameText.Append("\n" + fcGameText.Instance.GetText("GT_Mission_Enter", true));
		fcGameText.Replace("{Value}", start_level.ToString());
		
		((fcUIG_BoxBase)fcUIManager.Instance.p_message_box).ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
	}
	//--------------------------------------------------------------------------
	void OnScrollWorldmap()
	{
		// Works out how far the view has scrolled across the map content as a 0 to 1 value, then
		// plays the background sound for the left, middle or right section.
		Bounds bound			= _sv.bounds;
		Vector2		min			= bound.min;
		Vector2		max			= bound.max;
		Vector4			region			= _panel.finalClipRegion;
		int				viewport		= Mathf.RoundToInt( region.z );
		// An odd viewport width is made even before halving, for example 801 becomes 800 and
		// half_viewport 400; soft clip softness is then taken off.
		if ((viewport & 1) != 0) --viewport;
		float			half_viewport	= viewport * 0.5f;
		half_viewport					= Mathf.Round(half_viewport);
		if (_panel.clipping == UIDrawCall.Clipping.SoftClip)
			half_viewport -= _panel.clipSoftness.x;
		float			range			= max.x - min.x;
		float			range_left		= min.x;
		float			range_right		= max.x;

		float			left			= region.x - half_viewport;
		float			right			= region.x + half_viewport;

		// These become the content hidden left and right of the view, as fractions of the content
		// width.
		range_left						= left - range_left;
		range_right						= range_right - right;
		range_left						= Mathf.Clamp01(range_left / range);
		range_right						= Mathf.Clamp01(range_right / range);
		float		total				= range_left + range_right;
        // With bounds -1000 to 1000 and the view from -400 to 400, both sides are 0.3, total 0.6
        // and result 0.5, the middle section; when almost nothing is hidden the result is 1.0.
        float		result				= (total > 0.001F) ? (range_left / total) : 1.0F;
		if (result < 0.3F)
		{
			// A section sound is only restarted when it is not already playing, and the other two
			// sounds are removed first so one section plays at a time.
			if (_cur_sound == null || fcSoundManager.Instance.IsPlayingSound(fcE_SOUND_TYPE.WorldMapSection_1) == false)
			{
				if (fcSoundManager.Instance.IsPlayingSound(fcE_SOUND_TYPE.WorldMapSection_2))
					fcSoundManager.Instance.RemoveSound(fcE_SOUND_TYPE.WorldMapSection_2, 1.0F);
				if (fcSoundManager.Instance.IsPlayingSound(fcE_SOUND_TYPE.WorldMapSection_3))
					fcSoundManager.Instance.RemoveSound(fcE_SOUND_TYPE.WorldMapSection_3, 1.0F);

				_cur_sound = fcSoundManager.Instance.PlaySound(fcE_SOUND_TYPE.WorldMapSection_1, false, 1.0F);
			}
		}
		else if (result > 0.7F)
		{
			if (_cur_sound == null || fcSoundManager.Instance.IsPlayingSound(fcE_SOUND_TYPE.WorldMapSection_3) == false)
			{
				if (fcSoundManager.Instance.IsPlayingSound(fcE_SOUND_TYPE.WorldMapSection_1))
					fcSoundManager.Instance.RemoveSound(fcE_SOUND_TYPE.WorldMapSection_1, 1.0F);
				if (fcSoundManager.Instance.IsPlayingSound(fcE_SOUND_TYPE.WorldMapSection_2))
					fcSoundManager.Instance.RemoveSound(fcE_SOUND_TYPE.WorldMapSection_2, 1.0F);

				_cur_sound = fcSoundManager.Instance.PlaySound(fcE_SOUND_TYPE.WorldMapSection_3, false, 1.0F);
			}
		}
		else
		{
			if (_cur_sound == null || fcSoundManager.Instance.IsPlayingSound(fcE_SOUND_TYPE.WorldMapSection_2) == false)
			{
				if (fcSoundManager.Instance.IsPlayingSound(fcE_SOUND_TYPE.WorldMapSection_1))
					fcSoundManager.Instance.RemoveSound(fcE_SOUND_TYPE.WorldMapSection_1, 1.0F);
				if (fcSoundManager.Instance.IsPlayingSound(fcE_SOUND_TYPE.WorldMapSection_3))
					fcSoundManager.Instance.RemoveSound(fcE_SOUND_TYPE.WorldMapSection_3, 1.0F);

				_cur_sound = fcSoundManager.Instance.PlaySound(fcE_SOUND_TYPE.WorldMapSection_2, false, 1.0F);
			}
		}
	}

	/// <summary>
	/// Maps a mission type to its child object name and scrolls the map there; stage is used only
	/// for Normal, and mission is not read.
	/// </summary>
	public void SelectContents(fcE_SUB_MISSION_TYPE type, int stage = -1, int mission = -1)
	{
		string contents = string.Empty;
		switch (type)
		{
		case fcE_SUB_MISSION_TYPE.Normal:
			contents = "Stage" + stage.ToString();
			break;

		case fcE_SUB_MISSION_TYPE.MaxLevelMission:
			contents = _crack;
			break;

		case fcE_SUB_MISSION_TYPE.WorldBoss:
			contents = _world_boss;
			break;

		case fcE_SUB_MISSION_TYPE.Raid:
			contents = _raid;
			break;

		case fcE_SUB_MISSION_TYPE.DailyDungeon:
			contents = _daily_dungeon;
			break;

		case fcE_SUB_MISSION_TYPE.BattleZone:
			contents = _battle_zone;
			break;

		case fcE_SUB_MISSION_TYPE.EndlessDungeon:
			contents = _endless_dungeon;
			break;

		case fcE_SUB_MISSION_TYPE.GuildBattleZone:
			contents = _guild_battle;
			break;

		case fcE_SUB_MISSION_TYPE.NonePVPZone:
			contents = _cooperation;
			break;
		case fcE_SUB_MISSION_TYPE.Treasure:
			contents = _goblin;
			break;
		}
		// A type with no case leaves contents empty, so nothing scrolls.
		if (contents.Length == 0)
			return;
		GameObject dest_go = fcGameObject.FindChild(this.gameObject, contents);
		if (dest_go == null || _svm == null)
			return;
		// Scrolls toward the target's world position, passing false as the second argument.
		_svm.Move(dest_go.transform.position, false);
	}
    //--------------------------------------------------------------------------
    // 이벤트 출력.
    //--------------------------------------------------------------------------
    public void SetEvent()
    {
        EventComposition        ec  = null;

        // The marker is shown only while the extra world boss reward event is active.
        _event_worldbss_label.SetActive(fcEventManager.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.AddWorldBossReward, ref ec));
    }


    /// <summary>
    /// Holds one created highlight effect for _dic_stage_effect.
    /// </summary>
    class fcEffectInfo
	{
		public fcEffectObject	_stage_effect;

		public fcEffectInfo()
		{
		}

		/// <summary>
		/// Destroys the effect's GameObject and clears the reference, so a second call does
		/// nothing.
		/// </summary>
		public void Clear()
		{
			if (_stage_effect != null)
			{
				Destroy(_stage_effect.gameObject);
				_stage_effect = null;
			}
		}
	}
}
