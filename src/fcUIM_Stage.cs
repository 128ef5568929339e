/*
 * Drives the stage screen: it keeps a world map, a mission list, a normal-stage panel and one
 * panel per game mode as parts keyed by fcE_UI_PART, and switches which are visible when
 * _ChangeScene is called with a part type. Awake finds the fixed parts and shared widgets (confirm
 * panel, mission info, hero button). The mode panels are added only on their first visit and then
 * reused. Every scene change also closes the confirm panel, refreshes the hero-info notify dot and
 * redraws the EXP bar. Other screens reach the panels through the read-only properties and call
 * UpdateInfo, InitMissionCount and ShowHeroEffect to refresh shared widgets.
 */
using UnityEngine;
using System;

public class fcUIM_Stage : fcUIScene
{
	public GameObject p_go_center
	{
		get { return _go_center; }
	}
	
	public fcUIM_Stage_Worldmap p_world_map
	{
		get { return _world_map; }
	}
	
	public fcUIM_Stage_Mission p_mission
	{
		get { return _mission; }
	}

	public fcUIM_Stage_Normal p_Normal_Mission
	{
		get { return _Normal_Mission; }
	}

	public fcUIM_Stage_BattleZone p_battle_zone
	{
		get { return _battle_zone; }
	}

	public fcUIM_Stage_TrainingZone p_training_zone
	{
		get { return _training_zone; }
	}

	public fcUIM_Stage_WorldBoss p_world_boss
	{
		get { return _world_boss; }
	}

	public fcUIM_Stage_DeathMatch p_deathmatch
	{
		get { return _deathmatch; }
	}

	public fcUIM_Stage_EndlessDungeon p_endless_dungeon
	{
		get { return _endless_dungeon; }
	}

	public fcUIM_Stage_GuildMatch p_guild_match
	{
		get { return _guild_match; }
	}

	public fcUIM_Stage_RankingMatch p_ranking_match
	{
		get { return _ranking_match; }
	}

	public fcUIM_Stage_Confirm p_confirm
	{
		get { return _confirm; }
	}

	public fcUIM_Stage_Goblin p_goblin
	{
		get { return _goblin; }
	}

	public fcUIM_Stage_Confirm_Skip p_skip
	{
		// Returns null when the confirm panel is absent, so UpdateInfo and IsActiveResultUI check
		// this before use.
		get { return (_confirm != null)? _confirm.p_skip : null; }
	}

	public fcUIM_StrongerTip p_stronger_tip
	{
		get
		{
			// The tip is created on first read under this scene's transform; _CloseScene checks
			// the field instead of this property so that closing never creates it.
			if (_stronger_tip == null)
				_stronger_tip = fcUIManager.Instance.CreateUI<fcUIM_StrongerTip>(gameObject.transform, "UIM_StrongerTip", true);

			return _stronger_tip;
		}
	}

	public fcUIM_Stage_Mission_Info p_mission_info
	{
		get { return _mission_info; }
	}

	public fcUIM_Stage_DailyDungeon p_daily_dungeon
	{
		get { return _daily_dungeon; }
	}
	
    /// <summary>
    /// This one name is used to register the hero-info button's click, to match it in Event_Click
    /// and to set its label, so all three must stay in step.
    /// </summary>
    const string _item = "Btn_Hero";
    private const string _btn_continuity_quest = "Btn_ContinuityQuest";

    /// <summary>
    /// Optional dot on the hero-info button; Check_HeroInfoNotify does nothing if it is missing.
    /// </summary>
    GameObject _go_heroinfo_notify = null;
	
	fcUIM_Stage_Worldmap	 _world_map = null;
	fcUIM_Stage_Mission 	 _mission = null;
	fcUIM_Stage_Normal 		 _Normal_Mission = null;
	/// <summary>
	/// The mode panels below stay null until _ChangeScene first switches to their part type, so
	/// their properties return null before that.
	/// </summary>
	fcUIM_Stage_BattleZone _battle_zone = null;
	fcUIM_Stage_TrainingZone _training_zone = null;
	fcUIM_Stage_WorldBoss _world_boss = null;
	fcUIM_Stage_DeathMatch _deathmatch = null;
	fcUIM_Stage_EndlessDungeon _endless_dungeon = null;
	fcUIM_Stage_GuildMatch _guild_match = null;
	fcUIM_Stage_RankingMatch _ranking_match = null;
	fcUIM_Stage_Confirm _confirm = null;
	fcUIM_Stage_Goblin _goblin = null;
	
	GameObject _go_center = null;
    fcUIM_StrongerTip _stronger_tip = null;
	fcUIM_Stage_Mission_Info _mission_info = null;
	
	GameObject _btn_hero_info = null;
	fcUIM_Stage_DailyDungeon _daily_dungeon = null;
	fcEffectObject _eo_hero_btn = null;

	/// <summary>
	/// The WorldMap and Mission keys passed to FindPart here are the keys _ChangeScene later reads
	/// from m_UIPartList, so these parts must be found before any scene change.
	/// </summary>
	private void Awake()
	{
		_world_map  = this.FindPart<fcUIM_Stage_Worldmap>((int)fcE_UI_PART.WorldMap, "SV_WorldMap");
        _mission    = this.FindPart<fcUIM_Stage_Mission>((int)fcE_UI_PART.Mission, "UI_Mission");
        _Normal_Mission = this.FindPart<fcUIM_Stage_Normal>((int)fcE_UI_PART.Normal, "UI_Stage_Normal");

		fcGameObject.FindComponent<fcUIM_Stage_Confirm>(gameObject, "UI_Confirm", ref _confirm, false);
		// The confirm panel starts hidden and is dereferenced without a check here and in
		// _ChangeScene, so a prefab without "UI_Confirm" fails at this point.
		_confirm.gameObject.SetActive(false);

		fcGameObject.FindComponent<fcUIM_Stage_Mission_Info>(gameObject, "Mission_Info", ref _mission_info, false);

		_go_heroinfo_notify = fcGameObject.FindChild(gameObject, "Notify_HeroInfo");
		_go_center = fcGameObject.FindChild(gameObject, "Center");
		_btn_hero_info = fcUIEventButton.EventClick(gameObject, _item, fcE_SOUND_TYPE.Btn_Battle);

        fcUIEventButton.EventClick(gameObject, _btn_continuity_quest, fcE_SOUND_TYPE.Button);
        // The effect is attached to the hero-info button returned above; ShowHeroEffect toggles it
        // later.
        _eo_hero_btn = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.HeroInfoButton, _btn_hero_info, 30);

        ResetUILabel();
	}
	
	/// <summary>
	/// Every case except WorldMap re-shows the world map, and every mode case also re-shows the
	/// mission list, calling ChangePart on each so it refreshes under the chosen panel. A part type
	/// not listed here falls through to the notify and EXP refresh only.
	/// </summary>
	public override void _ChangeScene(int iPartType)
	{
		// Closing confirm and QuestInfo first gives each part a clean start; only the WorldMap
		// case can turn QuestInfo back on, through UpdateContinuityQuestUI.
		_confirm.ImmediatelyHide();
        fcUIManager.Instance.SetGameObjectActive(gameObject, "QuestInfo", false);

        switch((fcE_UI_PART)iPartType)
		{
		case fcE_UI_PART.WorldMap:
			UpdateContinuityQuestUI();
			break;

		case fcE_UI_PART.Mission:
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
				_mission_info.Show(false);
			break;
			
		case fcE_UI_PART.Normal:
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
			m_UIPartList[(int)fcE_UI_PART.Mission].Show(true);
			m_UIPartList[(int)fcE_UI_PART.Mission].ChangePart();
				// Invoke finds the method by its name string, so renaming ShowStrongerTip silently
				// stops the tip; the half-second delay runs after this switch has finished.
				if(fcBattleManager.Instance.p_is_mission_dead)
					Invoke("ShowStrongerTip", 0.5f);
				_mission_info.Show(true);
			break;
			
		case fcE_UI_PART.BattleZone:
			// Created on the first visit to this part type and reused after that, because the
			// field is set only while it is null.
			if(_battle_zone == null) _battle_zone = this.AddPart<fcUIM_Stage_BattleZone>((int)fcE_UI_PART.BattleZone, "UIM_Stage_BattleZone");
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
			m_UIPartList[(int)fcE_UI_PART.Mission].Show(true);
			m_UIPartList[(int)fcE_UI_PART.Mission].ChangePart();

				_mission_info.Show(true);
			break;

		case fcE_UI_PART.DeathMatch:
			if(_deathmatch == null) _deathmatch = this.AddPart<fcUIM_Stage_DeathMatch>((int)fcE_UI_PART.DeathMatch, "UIM_Stage_DeathMatch");
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
			m_UIPartList[(int)fcE_UI_PART.Mission].Show(true);
			m_UIPartList[(int)fcE_UI_PART.Mission].ChangePart();
				_mission_info.Show(true);
			break;
			
		case fcE_UI_PART.TrainingZone:
			if(_training_zone == null) _training_zone = this.AddPart<fcUIM_Stage_TrainingZone>((int)fcE_UI_PART.TrainingZone, "UIM_Stage_TrainingZone");
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
			m_UIPartList[(int)fcE_UI_PART.Mission].Show(true);
			m_UIPartList[(int)fcE_UI_PART.Mission].ChangePart();
				// Mission info is hidden for the Mission, TrainingZone and GuildMatch parts and
				// shown for the other mode parts.
				_mission_info.Show(false);
			break;

		case fcE_UI_PART.WorldBoss:
			if(_world_boss == null) _world_boss = this.AddPart<fcUIM_Stage_WorldBoss>((int)fcE_UI_PART.WorldBoss, "UIM_Stage_WorldBoss");
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
			m_UIPartList[(int)fcE_UI_PART.Mission].Show(true);
			m_UIPartList[(int)fcE_UI_PART.Mission].ChangePart();
				_mission_info.Show(true);
			break;

		case fcE_UI_PART.DailyDungeon:
			if(_daily_dungeon == null) _daily_dungeon = this.AddPart<fcUIM_Stage_DailyDungeon>((int)fcE_UI_PART.DailyDungeon, "UIM_DailyDungeon");
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
			m_UIPartList[(int)fcE_UI_PART.Mission].Show(true);
			m_UIPartList[(int)fcE_UI_PART.Mission].ChangePart();
				_mission_info.Show(true);
			break;

		case fcE_UI_PART.EndlessDungeon:
			// The endless dungeon uses the "UIM_Stage_SingleDungeon" prefab, so the part name and
			// the object name differ.
			if(_endless_dungeon == null) _endless_dungeon = this.AddPart<fcUIM_Stage_EndlessDungeon>((int)fcE_UI_PART.EndlessDungeon, "UIM_Stage_SingleDungeon");
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
			m_UIPartList[(int)fcE_UI_PART.Mission].Show(true);
			m_UIPartList[(int)fcE_UI_PART.Mission].ChangePart();
				_mission_info.Show(true);
			break;

		case fcE_UI_PART.GuildMatch:
			if(_guild_match == null) _guild_match = this.AddPart<fcUIM_Stage_GuildMatch>((int)fcE_UI_PART.GuildMatch, "UIM_Stage_GuildMatch");
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
			m_UIPartList[(int)fcE_UI_PART.Mission].Show(true);
			m_UIPartList[(int)fcE_UI_PART.Mission].ChangePart();
				_mission_info.Show(false);
			break;

		case fcE_UI_PART.RankingMatch:
			if(_ranking_match == null) _ranking_match = this.AddPart<fcUIM_Stage_RankingMatch>((int)fcE_UI_PART.RankingMatch, "UIM_Stage_RankingMatch");
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
			m_UIPartList[(int)fcE_UI_PART.Mission].Show(true);
			m_UIPartList[(int)fcE_UI_PART.Mission].ChangePart();
				_mission_info.Show(true);
			break;

		case fcE_UI_PART.Goblin:
			if (_goblin == null) _goblin = this.AddPart<fcUIM_Stage_Goblin>((int)fcE_UI_PART.Goblin, "UIM_Stage_GoblinDungeon");
			m_UIPartList[(int)fcE_UI_PART.WorldMap].Show(true);
			m_UIPartList[(int)fcE_UI_PART.WorldMap].ChangePart();
			m_UIPartList[(int)fcE_UI_PART.Mission].Show(true);
			m_UIPartList[(int)fcE_UI_PART.Mission].ChangePart();
			_mission_info.Show(true);
			break;
		}
		
		Check_HeroInfoNotify();
		UpdateEXPBar();
	}
	
	/// <summary>
	/// During a running tutorial the tip is not shown and the mission-dead flag is cleared instead.
	/// Otherwise the flag is left set.
	/// </summary>
	void ShowStrongerTip()
	{
		if(!fcTutorialManager.Instance.p_is_running)
			p_stronger_tip.Show(true);
		else
			fcBattleManager.Instance.p_is_mission_dead = false;
	}
	
	/// <summary>
	/// Back goes first to the confirm panel and then to the current part. Returning false tells the
	/// caller that nothing here handled it.
	/// </summary>
	public override bool OnBack ()
	{
		if(_confirm != null && _confirm.OnBack())
			return true;
	
		fcUIPart p= null;
		m_UIPartList.TryGetValue(_cur_part, out p);
		if(p != null && p.OnBack())
			return true;

		return false;
	}

	public override void _CloseScene()
	{
		if(_stronger_tip != null && _stronger_tip.p_is_show)
			_stronger_tip.Show(false);
		// _mission_info is used without a null check here and in _ChangeScene, so it must exist in
		// the prefab.
		_mission_info.Show(false);
	}

	public void ResetUILabel()
	{
		fcUIManager.Instance.SetUILabelButton(gameObject, _item, "GT_Main_Hero_Info");
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_continuity_quest, "GT_OnceQuest");
	}
	
	/// <summary>
	/// Both buttons reserve a return scene before leaving. The hero button always returns to
	/// M_Stage at the current part, while the continuity-quest button stores whatever UI type is
	/// current.
	/// </summary>
	void Event_Click(string name)
	{
		if(name == _item)
		{
			fcUIManager.Instance.SetReservationScene(fcE_UI_TYPE.M_Stage, fcUIManager.Instance.m_iCurPart);
			fcUIManager.Instance.ShowInven();
		}
        else if (name == _btn_continuity_quest)
        {
            fcUIManager.Instance.SetReservationScene((fcE_UI_TYPE)fcUIManager.Instance.m_iCurUIType, fcUIManager.Instance.m_iCurPart);
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_ContinueityQuest, 0);
        }
	}
	
	public void Check_HeroInfoNotify()
	{
		if(_go_heroinfo_notify)
		{
			bool show = false;
			
			// The else-if chain stops at the first source that reports something new: inventory,
			// then warehouse, then skill stones.
			if(fcPlayerInfo.Instance.p_inven_item_manamger.checkNewItemValue())
				show = true;
			else if(fcPlayerInfo.Instance.p_warehouse_item_manamger.checkNewItemValue())
				show = true;
			else if(fcUIM_HeroInfo_Scene_SkillStone.IsSkillNotify())
				show = true;
			
			_go_heroinfo_notify.SetActive(show);
		}
	}

	public void ShowButtonHeroInfo(bool show)
	{
		if(_btn_hero_info != null)
			_btn_hero_info.SetActive(show);
	}
	 
	/// <summary>
	/// Party missions skip the mission-list refresh, but the skip label and mission info are still
	/// updated.
	/// </summary>
	public void UpdateInfo(bool is_party_mission = false)
	{
		if (!is_party_mission)
			p_mission.UpdateCurMissionUI();
		
		if(p_skip != null)
			p_skip.UpdateLabel();
		
		p_mission_info.UpdateLabel();
	}
	
	/// <summary>
	/// Example: with max 3 resets allowed at the player's VIP level and 1 already used, the text
	/// shows 1/3 and the counting box offers up to 2. When count reaches max, only an OK message
	/// asking for a higher VIP level is shown.
	/// </summary>
	public void InitMissionCount()
	{
		fcDataInfoMission mi = fcPlayerInfo.Instance.p_select_mission_data;
		if(mi == null)
			return;
		
		int count = fcBattleRecordManager.Instance.GetMissionInitCount(mi._key);
		int max = fcDataManager.Instance.GetVipContentsValue(fcPlayerInfo.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.NormalMissionInitRight);
		if(count >= max)
		{
			fcGameText.SetText("GT_Max_Over_Play_Count_Init");
			fcGameText.Append( "\n" + fcGameText.Instance.GetText("GT_Vip_Level_Up_Please", true) );
			fcUIManager.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
		}
		else
		{
            fcGameText.SetText("GT_Mission_Init_Contents");
            fcGameText.Append("\n" + fcGameText.Instance.GetText("GT_Vip_PurchaseRight_Count", true));
            fcGameText.Replace("{Value}", count.ToString());
			fcGameText.Replace("{Max}", max.ToString());

			fcUIManager.Instance.p_counting_box.Show(fcGameText.p_temp_text, fcE_VIP_CONTENTS_TYPE.NormalMissionInitRight, fcE_REWARD_TYPE.CaratReward, max - count, (int ct)=>{
				// A request is sent only for a positive count, so choosing 0 or cancelling sends
				// nothing.
				if(ct > 0)
					fcNetManager.Instance.m_PacketHandler_System.Packet_BattleRecordInitReq(fcPlayerInfo.Instance.p_select_mission_data._key, ct);
			});
		}
	}
	
	public void ShowHeroEffect(bool show)
	{
		if(_eo_hero_btn != null)
			_eo_hero_btn.gameObject.SetActive(show);
		if(_mission_info != null)
			_mission_info.ShowEffect(show);
	}
	
	/// <summary>
	/// Three cases. If the hero is below max level, the hero bar shows hero EXP. If the hero is at
	/// max level and PlayerSkill content is on, the user bar shows player EXP. If the hero is at
	/// max level and that content is off, the hero bar is full with "(Max)".
	/// </summary>
	public void UpdateEXPBar()
	{
		GameObject go_user = fcGameObject.FindChild(gameObject, "Fame");
		GameObject go_hero = fcGameObject.FindChild(gameObject, "Hero");
		UIProgressBar progress = null;
		
		if(fcPlayerInfo.Instance.m_PlayerHero.p_level >= fcDataManager.Instance._other_data._max_hero_level)
		{
			if(fcDataManager.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.PlayerSkill))
			{
				go_hero.SetActive(false);
				go_user.SetActive(true);
				fcGameObject.FindComponent<UIProgressBar>(go_user, "EXP", ref progress);
				
				fcGameText.SetText("GT_Exp_User");
				fcGameText.Replace("{lv}", fcPlayerInfo.Instance.p_base_info.p_level.ToString());
				
				if(fcPlayerInfo.Instance.p_base_info.p_level < fcDataManager.Instance._other_data._max_player_level)
				{
					// Example: m_exp 250 and m_max_exp 1000 give a bar value of 0.25, and the
					// label text is built from both numbers formatted by GetNumberComma.
					progress.value = (float)fcPlayerInfo.Instance.p_base_info.m_exp / (float)fcPlayerInfo.Instance.p_base_info.m_max_exp;
					
					string total = fcGameText.Instance.GetNumberComma((int)fcPlayerInfo.Instance.p_base_info.m_max_exp);
					string now = fcGameText.Instance.GetNumberComma((int)fcPlayerInfo.Instance.p_base_info.m_exp);
					
					fcGameText.Replace("{exp}", now + "/" + total);
				}
				else
				{
					// At max player level the bar is forced full and the label reads "(Max)"
					// instead of a ratio.
					progress.value = 1;
					fcGameText.Replace("{exp}", "(Max)");
				}
				
				fcUIManager.Instance.SetUILabel(go_user, "EXPValue", fcGameText.p_temp_text);
			}
			else
			{
				go_user.SetActive(false);
				go_hero.SetActive(true);
				fcGameObject.FindComponent<UIProgressBar>(go_hero, "EXP", ref progress);
				progress.value = 1f;
				
				fcGameText.SetText("GT_Exp_Hero");
				fcGameText.Replace("{lv}", fcPlayerInfo.Instance.m_PlayerHero.p_level.ToString());
				fcGameText.Replace("{exp}", "(Max)");
				
				fcUIManager.Instance.SetUILabel(go_hero, "EXPValue", fcGameText.p_temp_text);
			}
		}
		else
		{
			go_user.SetActive(false);
			go_hero.SetActive(true);
			fcGameObject.FindComponent<UIProgressBar>(go_hero, "EXP", ref progress);
			progress.value = (float)fcPlayerInfo.Instance.m_PlayerHero.p_exp / (float)fcPlayerInfo.Instance.m_PlayerHero.p_max_exp;
			
			fcGameText.SetText("GT_Exp_Hero");
			fcGameText.Replace("{lv}", fcPlayerInfo.Instance.m_PlayerHero.p_level.ToString());
			
			string total = fcGameText.Instance.GetNumberComma((int)fcPlayerInfo.Instance.m_PlayerHero.p_max_exp);
			string now = fcGameText.Instance.GetNumberComma((int)fcPlayerInfo.Instance.m_PlayerHero.p_exp);
			
			fcGameText.Replace("{exp}", now + "/" + total);
			fcUIManager.Instance.SetUILabel(go_hero, "EXPValue", fcGameText.p_temp_text);
		}
	}

	/// <summary>
	/// True only while the skip panel's result object exists and is itself active.
	/// </summary>
	public bool IsActiveResultUI()
	{
		if (p_skip == null || p_skip.p_result == null)
			return false;

		return p_skip.p_result.gameObject.activeSelf;
	}

    public void UpdateContinuityQuestUI()
    {
        fcDataInfoQuest dataInfo = fcQuestManager.Instance.GetSelectContinuityQuest();

        if (dataInfo != null)
        {
            fcUIManager.Instance.SetUILabel(gameObject, "SimpleContents_Label", fcQuestManager.Instance.GetContinuityQuestString(dataInfo), false);


            // The reward notify is tied to the stat at index 0 of the selected quest.
            if (fcQuestManager.Instance.GetQuestStat(dataInfo, 0) == fcE_QUEST_STAT.Reward)
            {
                fcUIManager.Instance.SetGameObjectActive(gameObject, "ContinuityQuestNotify", true);
            }
            else
            {
                fcUIManager.Instance.SetGameObjectActive(gameObject, "ContinuityQuestNotify", false);
            }

            // QuestInfo stays visible only until every Tutorial sub-quest is complete.
            fcUIManager.Instance.SetGameObjectActive(gameObject, "QuestInfo", fcQuestManager.Instance.IsAllCompleteQeust(fcE_SUB_QUEST_TYPE.Tutorial) ? false : true);
        }
        else
        {
            fcUIManager.Instance.SetGameObjectActive(gameObject, "QuestInfo", false);
        }
    }
}
