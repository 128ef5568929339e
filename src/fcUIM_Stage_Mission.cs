/*
 * Shows the mission list for the selected stage and routes closing to the panel for each mission
 * mode. ChangePart compares the player's selected stage with _setting_stage. A new stage replays
 * the tween, sets the title and rebuilds the scroll view; the same stage, or any two stages in
 * 500–599, only refreshes the selection marks. Stage numbers are grouped by hundreds to choose the
 * title key and the stamina display. CloseAni closes the mission info and the selected mission's
 * mode panel, clears the selection, then reverses the tween and changes scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class fcUIM_Stage_Mission : fcUIPart
{
	private const string _btn_exit = "Btn_Exit";
	
	/// <summary>
	/// Stage the list was last built for; it starts at 0.
	/// </summary>
	int _setting_stage = 0;
	fcUIM_Mission_ScrollView	_sv	= null;
	fcUITween _tp;

	public fcUIM_Mission_ScrollView p_sv { get { return _sv; } set { _sv = value; } }
	
	static Callback aky;
	
	void Awake()
	{
		fcGameObject.FindComponent(gameObject, "SV_Mission", ref _sv, false);
		
		GameObject root	= fcGameObject.FindChild(gameObject, "UI");
		// Reuses an existing tween on the UI child or adds one, so _tp is set afterwards.
		_tp = root.GetComponent<fcUITween>();
		if (_tp == null)
		{
			_tp = root.AddComponent<fcUITween>();
		}

		fcUIEventButton.EventClick(gameObject, _btn_exit, fcE_SOUND_TYPE.Button);
	}

	/// <summary>
	/// Any back press while this panel is active closes it through CloseAni.
	/// </summary>
	public override bool OnBack()
	{
		if (gameObject.activeSelf)
		{
			CloseAni();
			
			return true;
		}
		return false;
	}

	public override void ChangePart()
	{
		int cur_stage	= fcPlayerInfo.Instance.p_select_stage;
		
		// The tween replays on a stage change, and also whenever p_is_end is false.
		if ((_setting_stage != cur_stage && !IsSameStage(_setting_stage, cur_stage)) || _tp.p_is_end == false)
		{
			_tp.Forward();
		}
		
		_SetStaminaUI(cur_stage);

		// Moving from 510 to 520 counts as the same stage, so only the marks refresh; moving from
		// 510 to 610 rebuilds the list.
		if (_setting_stage != cur_stage && !IsSameStage(_setting_stage, cur_stage))
		{
			_setting_stage = cur_stage;
			
			ResetUILabel();

			_sv.Init();
		}
		else
		{
			ResetSelect();
		}
		
		// Scrolling to the selection happens only below stage 100, and only when the selected
		// mission belongs to the current stage.
		if (cur_stage < 100 && fcPlayerInfo.Instance.p_select_mission_data != null && 
			fcPlayerInfo.Instance.p_select_stage == fcPlayerInfo.Instance.p_select_mission_data._stage_level)
		{
			StartCoroutine(c_SetPostition());
		}
	}
	IEnumerator c_SetPostition()
	{
		// Waits one frame before moving, so that this ChangePart, including any _sv.Init rebuild,
		// finishes first.
		yield return null;
		MoveScrollView();
	}
	/// <summary>
	/// Any two stages in 500–599 count as one stage. Exact equality is checked by the caller.
	/// </summary>
	bool IsSameStage(int before, int cur)
	{
		if (cur >= 500 && cur < 600 &&
			before >= 500 && before < 600)
		{
			return true;
		}
		
		return false;
	}
	public void MoveScrollView()
	{
		_sv.Move(fcPlayerInfo.Instance.p_select_mission_data._mission_index);
	}
	
	public override void ClosePart()
	{
	}
	
	public void ResetUILabel()
	{
		// The exact values 900 and 800 are checked before the ranges, so 850 falls to the 700
		// branch. Below 100 the key is built from the number; for example, 7 gives GT_Stage_7.
		if (_setting_stage == 900)
		{
			fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_Goblin", true);
		}
		else if (_setting_stage == 800)
		{
			fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_Crack", true);
		}
		else if (_setting_stage >= 700)
		{
			fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_NonePVPZone", true);
		}
		else if (_setting_stage >= 600)
		{
			fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_GuildDongeon", true);
		}
		else if (_setting_stage >= 500)
			fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_EndlessDungeon", true);
		else if (_setting_stage >= 400)
			fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_BattleZone", true);
		else if (_setting_stage >= 300)
			fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_DailyDungeon", true);
		else if (_setting_stage >= 200)
			fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_WorldBoss", true);
		else if (_setting_stage >= 100)
			fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_Raid", true);
		else
			fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_Stage_" + _setting_stage, true);
	}
	
	public void CloseAni()
	{
		// 여기서 미션 상세정보 닫기
		fcUIManager.Instance.p_stage_ui.p_mission_info.Show(false);
		
		// The selection is read here before it is cleared below. With no selection, no mode panel
		// is closed.
		fcDataInfoMission mi	= fcPlayerInfo.Instance.p_select_mission_data;
		
		if (mi != null)
		{
			switch (mi._mission_type)
			{
			case fcE_MISSION_TYPE.Normal:
			case fcE_MISSION_TYPE.Raid:
				if (fcUIManager.Instance.p_stage_ui.p_Normal_Mission != null)
				{
					fcUIManager.Instance.p_stage_ui.p_Normal_Mission.CloseAni();
				}
				break;
			case fcE_MISSION_TYPE.WorldBoss:
				if (fcUIManager.Instance.p_stage_ui.p_world_boss != null)
				{
					fcUIManager.Instance.p_stage_ui.p_world_boss.CloseAni();
				}
				break;
			case fcE_MISSION_TYPE.BattleZone:
				if (fcUIManager.Instance.p_stage_ui.p_battle_zone != null)
				{
					fcUIManager.Instance.p_stage_ui.p_battle_zone.CloseAni();
				}
				break;
			case fcE_MISSION_TYPE.DailyDungeon:
				if (fcUIManager.Instance.p_stage_ui.p_daily_dungeon != null)
				{
					fcUIManager.Instance.p_stage_ui.p_daily_dungeon.CloseAni();
				}
				break;
			case fcE_MISSION_TYPE.DeathMatch:
				if (fcUIManager.Instance.p_stage_ui.p_deathmatch != null)
				{
					fcUIManager.Instance.p_stage_ui.p_deathmatch.CloseAni();
				}
				break;
			case fcE_MISSION_TYPE.TrainingZone:
				if (fcUIManager.Instance.p_stage_ui.p_training_zone != null)
				{
					fcUIManager.Instance.p_stage_ui.p_training_zone.CloseAni();
				}
				break;
			case fcE_MISSION_TYPE.EndlessDungeon:
				if (fcUIManager.Instance.p_stage_ui.p_endless_dungeon != null)
				{
					fcUIManager.Instance.p_stage_ui.p_endless_dungeon.CloseAni();
				}
				break;
			case fcE_MISSION_TYPE.GuildMatch:
				if (fcUIManager.Instance.p_stage_ui.p_guild_match != null)
				{
					fcUIManager.Instance.p_stage_ui.p_guild_match.CloseAni();
				}
				break;
			case fcE_MISSION_TYPE.RankingMatch:
				if (fcUIManager.Instance.p_stage_ui.p_ranking_match != null)
				{
					fcUIManager.Instance.p_stage_ui.p_ranking_match.CloseAni();
				}
				break;
			}
		}
		
		// 현재 미션 셀렉터 초기화
		fcPlayerInfo.Instance.p_select_mission_data = null;
		
		// The scene change runs in the reverse tween's completion callback.
		_tp.Reverse(()=>{
			fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 1);
		});
	}
	
	void Event_Click(string name)
	{
		if (name == _btn_exit)
		{
			CloseAni();
		}
	}
	
	public void ResetSelect()
	{
		// Reads the scroll view's first child as the item container. An item is marked when its
		// mission key equals the selected mission's key, and all items are unmarked when nothing
		// is selected.
		Transform root = _sv.gameObject.transform.GetChild(0);
		if (root != null)
		{
			for (int i=0; i<root.childCount; ++i)
			{
				fcUIM_Mission_Item item			= _sv.GetChild<fcUIM_Mission_Item>(i);
				
				if (item != null)
				{
					// 선택된 미션 표시
					if (fcPlayerInfo.Instance.p_select_mission_data != null)
					{
						if (item.p_info.mi._key == fcPlayerInfo.Instance.p_select_mission_data._key)
						{
							item.SelectMarking(true);
						}
						else
						{
							item.SelectMarking(false);
						}
					}
					else
					{
						item.SelectMarking(false);
					}
				}
			}
		}
	}

	public void UpdateCurMissionUI()
	{
		_sv.UpdateCurMissionUI();
	}
	
	/// <summary>
	/// -1 differs from any selected stage of 0 or more and is outside 500–599, so the next
	/// ChangePart rebuilds the list.
	/// </summary>
	public void Clear()	{ _setting_stage = -1; }
	
	void _SetStaminaUI(int cur_stage)
	{
		// Ranges are checked from highest to lowest and the first lower bound reached wins; for
		// example, 650 gives None and 950 gives Normal.
		if (cur_stage >= 900)
		{
			fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.Normal, null);
		}
		else if (cur_stage >= 800)
		{
			fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.Normal, null);
		}
		else if (cur_stage >= 700)
		{
			fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.NonePVPZone, null);
		}
		else if (cur_stage >= 600)
		{
			fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.None, null);
		}
		else if (cur_stage >= 500)
		{
			fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.EndlessDungeon, null);
		}
		else if (cur_stage >= 400)
		{
			// For stages 400–499 the type depends on the selected mission. No selection or a
			// BattleZone sub-type gives BattleZone. Otherwise DeathMatch and RankingMatch mission
			// types are checked, then the GuildBattleZone sub-type, and anything else gives None.
			if (fcPlayerInfo.Instance.p_select_mission_data == null ||
				fcPlayerInfo.Instance.p_select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone)
			{
				fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.BattleZone, null);
			}
			else if (fcPlayerInfo.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch)
			{
				fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.DeathMatch, null);
			}
			else if (fcPlayerInfo.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch)
			{
				fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.RankingMatch, null);
			}
			else if (fcPlayerInfo.Instance.p_select_mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.GuildBattleZone)
			{
				fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.GuildMatch, null);
			}
			else
			{
				fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.None, null);
			}
		}
		else if (cur_stage >= 300)
		{
			// 던전
			fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.Normal, null);
		}
		else if (cur_stage >= 200)
		{
			// 월드보스
			fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.WorldBoss, null);
		}
		else if (cur_stage >= 100)
		{
			// 레이드
			fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.Raid, null);
		}
		else
		{
			fcUIManager.Instance.p_titlebar.SetStaminaInfo(fcE_STAMINA_TYPE.Normal, null);
		}
	}
}
