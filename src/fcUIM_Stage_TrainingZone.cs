/*
 * Training-zone stage panel. It shows the selected mission's name, description and stamina cost
 * and opens the shared confirm panel on part change. The exit button hides that panel and reverses
 * the slide tween; after the tween, and unless the close came from the mission flow, it returns to
 * the world map.
 */
using UnityEngine;
using System;

public class fcUIM_Stage_TrainingZone : fcUIPart
{
    /* member variables */
    private fcUITween _tp;
    private GameObject _left_ui;
    private const string _btn_exit = "Btn_Exit";

    void Awake()
    {
        _left_ui = fcGameObject.FindChild( gameObject, "UI_Left" );
        // The tween sits under the UI_Left child, not directly under the panel.
        fcGameObject.FindComponent< fcUITween >( _left_ui, "Ani", ref _tp, true );

        fcUIEventButton.EventClick(gameObject, _btn_exit);
        fcSingleton< fcEffectManager >.Instance.CreateUIEffect( fcE_EFFECT_TYPE.StageUIFire,
            fcGameObject.FindChild( gameObject, "Fire" ), 50 );
        fcSingleton< fcEffectManager >.Instance.CreateUIEffect( fcE_EFFECT_TYPE.StageUIFire,
            fcGameObject.FindChild( gameObject, "Fire2" ), 50 );
    }

    void ResetUILabel()
    {
        fcSingleton< fcUIManager >.Instance.SetUILabel( _left_ui, "PVPTitle", fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data.p_name );
        fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "Contents_Label", fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data._desc );
    }

    void OnEnable()
    {
        _tp.Forward();
    }

    /// <summary>
    /// An open mission-info view takes the back press first; otherwise the whole part closes only
    /// when this part is current and active.
    /// </summary>
    public override bool OnBack()
    {
        if (fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info.Onback())
            return true;
        if (p_scene.p_cur_part == (int)fcE_UI_PART.TrainingZone && gameObject.activeSelf == true)
        {
            fcSingleton< fcUIManager >.Instance.p_stage_ui.p_mission.CloseAni();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Label text comes from the mission currently selected in the player info, so that selection
    /// must already be set when the part opens.
    /// </summary>
    public override void ChangePart()
    {
        fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "StaminaLabel",
            fcSingleton< fcPlayerInfo >.Instance.p_select_mission_data._stamina_value.ToString() );
        fcSingleton< fcUIManager >.Instance.p_stage_ui.p_confirm.Show( true );
        ResetUILabel();
    }

    public override void ClosePart()
    {

    }

    void Event_Click(string name)
    {
        if (name == _btn_exit)
        {
            CloseSceneMove();
        }
    }

    /// <summary>
    /// Hides the confirm panel before sliding out. The world-map change waits for the reverse tween
    /// to finish and is skipped when close_by_mission is true.
    /// </summary>
    void CloseSceneMove(bool close_by_mission = false)
    {
        fcSingleton< fcUIManager >.Instance.p_stage_ui.p_confirm.Show( false );
        _tp.Reverse(delegate()
        {
            if (!close_by_mission)
                fcSingleton< fcUIManager >.Instance.ChangeScene( fcE_UI_TYPE.M_Stage, (int)fcE_UI_PART.WorldMap );
        });
    }

    /// <summary>
    /// Closes the mission info, then slides out without a scene change.
    /// </summary>
    public void CloseAni()
    {
        fcSingleton< fcUIManager >.Instance.p_stage_ui.p_mission_info.Onback();
        CloseSceneMove(true);
    }
}
