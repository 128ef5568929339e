/*
 * Shows the daily dungeon entries for the mission selected in the player info singleton, and the
 * active time and rewards of one chosen entry. ChangePart compares the selected mission's stamina
 * type with the one last shown, loads the entries for its clear count group into _mission_list and
 * rebuilds the scroll view from that list. SetUI takes a single entry and fills the contents label
 * and the reward window. Back handling lets the stage UI's mission info answer first, and closing
 * plays the tween in reverse.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Stage_DailyDungeon : fcUIPart
{
	#region UI_Name
	const string _btn_tip = "Btn_Tip";
	#endregion

	#region Private Member Variables
	private fcUIM_DailyDungeonScrollView _scroll_view;
	private fcUIScrollViewMove _scroll_move;
	private fcUITween _tween;
	/// <summary>
	/// Stamina type of the mission last shown. ChangePart reads it before overwriting it, to decide
	/// whether the opening tween plays again.
	/// </summary>
	private fcE_STAMINA_TYPE _stamina_type;

	private fcUIM_Reward_UI _reward_window;
	private List<fcDataInfoMission> _mission_list = new List<fcDataInfoMission>();
	#endregion

	#region Property
	public List<fcDataInfoMission> p_mission_list { get { return _mission_list; } set { _mission_list = value; } }
	#endregion

	#region Unity
	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_tip, fcE_SOUND_TYPE.Button);

		fcGameObject.FindComponent<fcUIM_DailyDungeonScrollView>(gameObject, "ScrollView", ref _scroll_view);
		fcGameObject.FindComponent<fcUIScrollViewMove>(gameObject, "ScrollView", ref _scroll_move);

		fcGameObject.FindComponent<fcUIM_Reward_UI>(gameObject, "RewardUI", ref _reward_window);

		GameObject go_ani = fcGameObject.FindChild(gameObject, "Ani");
		_tween = go_ani.GetComponent<fcUITween>();
		if ( _tween == null )
		{
			_tween = go_ani.AddComponent<fcUITween>();
		}
	}
	#endregion

	#region Event_Click
	void Event_Click(string name)
	{
		if ( _btn_tip == name )
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_DailyDungeon"), string.Empty);
		}
	}
	#endregion

	#region private functions
	void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label", "GT_Reward_Items");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data.p_name, false);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Contents_Label", "GT_DailyDungeon_None");
	}
	#endregion

	#region define
	public override bool OnBack()
	{
		// Mission info gets the first chance to use the back press. Only if it declines, and this
		// part is current and visible, is the stage mission closed.
		if ( fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info.Onback() )
			return true;

		if ( p_scene.p_cur_part == (int)fcE_UI_PART.DailyDungeon && gameObject.activeSelf )
		{			
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.CloseAni();
			return true;
		}
		return false;
	}

	public override void ChangePart()
	{
		// The opening animation plays again when the selected stamina type differs from the last
		// one shown, or when the previous tween has not ended. Reopening the same type after a
		// finished tween skips it.
		if ( _stamina_type != fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_type || _tween.p_is_end == false )
		{
			_tween.Forward();
		}

		_reward_window.gameObject.SetActive(false);

		ResetUILabel();

		// The list is cleared before the lookup fills it through ref, so entries from an earlier
		// mission do not carry over.
		_mission_list.Clear();
		_stamina_type = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_type;
		fcSingleton<fcDataManager>.Instance._other_data.GetDailyDungeon(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._clear_count_group_key, ref _mission_list);

		// Resets the view and removes the old items, adds one item per entry in list order, then
		// repositions and scrolls back to the start.
		_scroll_view.Init();
		_scroll_view.DeleteItemAll();
		for ( int i = 0; i < _mission_list.Count; ++i )
		{
			_scroll_view.AddItem(_mission_list[i]);
		}
		_scroll_view.Reposition();

		_scroll_move.Move(0);
	}

	public override void ClosePart()
	{

	}

	void CloseSceneMove(bool close_by_mission = false)
	{
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_confirm.Show(false);		
		// The world map scene change runs only after the reverse animation ends. It is skipped
		// when close_by_mission is true, which is what CloseAni passes.
		_tween.Reverse(() =>
		{
			if ( close_by_mission == false )
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, (int)fcE_UI_PART.WorldMap);
			}
		});
	}

	public void CloseAni()
	{
		CloseSceneMove(true);
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info.Onback();
	}

	public void SetUI(fcDataInfoMission mi)
	{
		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info.UpdateLabel();
		string txt = fcSingleton<fcPlayerInfo>.Instance.GetActiveDailyDungeonTimeString(mi);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Contents_Label", txt, false);

		// ChangePart hid this window; it reappears only once an entry is given here.
		_reward_window.gameObject.SetActive(true);
		_reward_window.Init(mi._sub_mission_type, mi);
	}
	#endregion
}
