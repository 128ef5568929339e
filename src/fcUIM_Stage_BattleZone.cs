/*
 * Shows the battle-zone mode panel inside the stage scene. ChangePart loads the selected mission,
 * rebuilds the title and strategy text, fills the reward window, shows stamina and opens the
 * shared confirm panel. OnEnable plays the left tween forward. CloseAni and CloseSceneMove reverse
 * it, and can return the stage scene to the Mission part.
 */
using UnityEngine;

public class fcUIM_Stage_BattleZone : fcUIPart
{
    private const string _btn_tip = "Btn_Tip";
    private const string _btn_ranking = "Btn_Ranking";

    private GameObject _left_ui = null;
    private fcUITween _tp = null;
    private fcUIM_TitleBar_TipSrollView _tip_label_scrollview = null;
    private UILabel _label_strategy_contents = null;
    private UISprite _tip_label_bg = null;
    private fcUIM_Reward_UI _reward_window = null;
    private fcDataInfoMission _mi;

	void Awake() {
		fcUIEventButton.EventClick(gameObject, _btn_tip, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_ranking, fcE_SOUND_TYPE.Button);

        _left_ui = fcGameObject.FindChild(gameObject, "UI_Left");
        fcGameObject.FindComponent<fcUITween>(_left_ui, "Ani", ref _tp);
        fcGameObject.FindComponent<fcUIM_TitleBar_TipSrollView>(gameObject, "LabelScrollView", ref _tip_label_scrollview, false);
        fcGameObject.FindComponent<UILabel>(gameObject, "Contents_Label", ref _label_strategy_contents, false);
        fcGameObject.FindComponent<UISprite>(gameObject, "Label_Bg", ref _tip_label_bg, false);
        fcGameObject.FindComponent<fcUIM_Reward_UI>(gameObject, "RewardUI", ref _reward_window, false);
	}

    private void ResetUILabel()
    {
        fcUIManager.Instance.SetUILabel(gameObject, "Reward_Label", "GT_Reward_Items", true);
        // The title key ends with the stage level of the selected mission, and it is read here
        // before the _mi check, so a selected mission must exist when this runs.
        fcUIManager.Instance.SetUILabel(_left_ui, "PVPTitle", fcGameText.Instance.GetText("GT_BattleZone_Title_" + fcPlayerInfo.Instance.p_select_mission_data._stage_level.ToString(), true), false);

        if(_mi != null)
        {
            fcGameText.Reset();

            // The battle-point line is prepended only for a positive value. For example, 1500
            // becomes the formatted number followed by two line breaks, and then the mission
            // description is appended.
            if (_mi._enter_battle_point > 0)
            {
                fcGameText.Append( fcGameText.Instance.GetText("GT_EnterBattlePoint_Value", true) );
                fcGameText.Replace("{BattlePont}", fcGameText.Instance.GetNumberComma(_mi._enter_battle_point) + "\n\n");
            }
            

            fcGameText.Append( _mi._desc);

            _label_strategy_contents.text = fcGameText.p_temp_text;
            // The background is sized to the rebuilt label, and the scroll view is pinned to the
            // top so longer text starts at its first line.
            _tip_label_bg.height = _label_strategy_contents.height;
            _tip_label_scrollview.SetPivot(UIWidget.Pivot.Top);
        }
    }

    void OnEnable()
    {
        _tp.Forward();
    }

    /// <summary>
    /// Mission info gets the first chance at back. After that, back closes this panel only while it
    /// is the current, active part.
    /// </summary>
    public override bool OnBack()
    {
        if (fcUIManager.Instance.p_stage_ui.p_mission_info.Onback())
        {
            return true;
        }

        if (p_scene.p_cur_part == (int)fcE_UI_PART.BattleZone)
        {
            if (gameObject.activeSelf)
            {
                fcUIManager.Instance.p_stage_ui.p_mission.CloseAni();
                return true;
            }
        }

        return false;
    }

    public override void ChangePart()
	{
        _mi = fcPlayerInfo.Instance.p_select_mission_data;

        ResetUILabel();

        if(_mi != null)
        {
            // _reward_window is dereferenced here, so the "RewardUI" child must exist whenever a
            // mission is selected.
            _reward_window.Init(_mi._sub_mission_type, _mi);
        }

        fcUIManager.Instance.SetUILabel(gameObject, "StaminaLabel", fcPlayerInfo.Instance.p_select_mission_data._stamina_value.ToString());

        fcUIManager.Instance.p_stage_ui.p_confirm.Show(true);
	}
	
	public override void ClosePart()
	{
	}

    void Event_Click(string name)
    {
        if (_btn_tip == name)
        {
            // The key is built from the enum names. NonePVPZone missions add their sub-type name,
            // and other sub-types share the plain mission-type tip.
            string tipText = "GT_Help_Tip_Contents_" + _mi._mission_type;

            if (_mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone)
            {
                tipText += "_" + _mi._sub_mission_type;
            }

            fcUIManager.Instance.p_tooltip.ShowToolTip(fcGameText.Instance.GetText(tipText, true), string.Empty);
        }
        else if(_btn_ranking == name)
        {
            // The current scene is reserved before moving to the ranking scene, which opens on the
            // hero-kill ranking tab.
            fcUIManager.Instance.SetReservationScene((fcE_UI_TYPE)fcUIManager.Instance.m_iCurUIType, fcUIManager.Instance.m_iCurPart);
            fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Ranking, 0);
            fcUIManager.Instance.p_ranking_ui.SelectRanking(fcE_RANKING_TYPE.BattleZoneHeroKill);
        }
    }

    /// <summary>
    /// The confirm panel hides at once. The scene changes back to the Mission part only after the
    /// reverse tween ends, and not at all when close_by_mission is true.
    /// </summary>
    void CloseSceneMove(bool close_by_mission = false)
    {
        fcUIManager.Instance.p_stage_ui.p_confirm.Show(false);

        _tp.Reverse(() =>
        {
            if (!close_by_mission)
                fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, (int)fcE_UI_PART.Mission);
        });
    }

    /// <summary>
    /// Closing this way leaves the mission list to drive the scene, so the reverse tween does not
    /// change scene afterwards.
    /// </summary>
    public void CloseAni()
    {
        fcUIManager.Instance.p_stage_ui.p_mission_info.Onback();
        CloseSceneMove(true);
    }
}
