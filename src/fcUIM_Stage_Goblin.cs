/*
 * Shows the detail panel for the player's selected mission. Awake caches the left-side tween, tip
 * scroll view, description label, its background and the reward window. ChangePart reads the
 * selected mission, fills the title and description, starts the reward window and shows the
 * confirm control. CloseAni calls the mission-info back handler, then reverses the tween; because
 * it passes true, the tween's callback does not change scene.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class fcUIM_Stage_Goblin : fcUIPart
{
	GameObject		_left_ui = null;
	fcUITween		_tp;
	
	
	fcUIM_TitleBar_TipSrollView	_tip_label_scrollview;
	UILabel						_label_strategy_contents;
	UISprite					_tip_label_bg;
	fcUIM_Reward_UI				_reward_window;
	
	fcDataInfoMission _mi;
	
	void Awake()
	{
		_left_ui		= fcGameObject.FindChild(gameObject, "UI_Left");
		
		fcGameObject.FindComponent(_left_ui, "Ani",					ref _tp, true);
		
		fcGameObject.FindComponent(gameObject, "LabelScrollView",	ref _tip_label_scrollview, false);
		fcGameObject.FindComponent(gameObject, "Contents_Label",	ref _label_strategy_contents, false);
		fcGameObject.FindComponent(gameObject, "Label_Bg",			ref _tip_label_bg, false);
		fcGameObject.FindComponent(gameObject, "RewardUI",			ref _reward_window, false);
	}
	
	void ResetUILabel()
	{
		fcUIManager.Instance.SetUILabel(gameObject, "Reward_Label",	"GT_Reward_Items", true);
		fcUIManager.Instance.SetUILabel(gameObject, "Title",		fcPlayerInfo.Instance.p_select_mission_data.p_name, false);
		
		if (_mi != null)
		{
			fcGameText.Reset();
			fcGameText.Append(_mi._desc);
			_label_strategy_contents.text = fcGameText.p_temp_text;
			// The background takes the label's height after the new text is assigned, so this must
			// follow the text assignment or it would size to the previous description.
			_tip_label_bg.height = _label_strategy_contents.height;
			_tip_label_scrollview.SetPivot(UIWidget.Pivot.Top, -1);
		}
	}

	void OnEnable()
	{
		_tp.Forward();
	}

	#region Override
	public override bool OnBack()
	{
		// Back is handled only when the scene's current part is 13 and this panel is active;
		// otherwise it returns false so the caller can handle it elsewhere.
		if (p_scene.p_cur_part == 13 && gameObject.activeSelf)
		{
			fcUIManager.Instance.p_stage_ui.p_mission.CloseAni();
			return true;
		}
		return false;
	}

	public override void ChangePart()
	{
		_mi = fcPlayerInfo.Instance.p_select_mission_data;
		
		ResetUILabel();
		
		if (_mi != null)
		{
			_reward_window.Init(_mi._sub_mission_type, _mi);
		}
		
		fcUIManager.Instance.p_stage_ui.p_confirm.Show(true);
	}

	public override void ClosePart()
	{
	}
	#endregion
	
	void Event_Click(string name)
	{
		
	}

	void CloseSceneMove(bool close_by_mission=false)
	{
		fcUIManager.Instance.p_stage_ui.p_confirm.Show(false);
		
		_tp.Reverse(()=>
		{
			if (!close_by_mission)
				fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
		});
	}
	
	public void CloseAni()
	{
		fcUIManager.Instance.p_stage_ui.p_mission_info.Onback();
		
		CloseSceneMove(true);
	}
}
