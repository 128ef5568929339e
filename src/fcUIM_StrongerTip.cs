/*
 * Shows a tip panel with three shortcuts (the equip tab of smithing, the skill stone screen and
 * the artifact tab of smithing) and a dark background. Awake registers the four buttons and sets
 * their labels. Show(true) fills the shared talk box and hides the title bar and chat button.
 * Show(false) restores them and destroys the panel. Every click, the background included, ends in
 * Show(false).
 */
using UnityEngine;

public class fcUIM_StrongerTip : MonoBehaviour
{
    private const string _btn_smith = "Btn_Smith";
    private const string _btn_skill = "Btn_SkillList";
    private const string      _btn_artifact = "Btn_ArtifactList";

    private const string      _btn_bg       = "BlackBG";



    public bool p_is_show
    {
        get { return gameObject.activeSelf; }
    }

    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _btn_smith, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_skill, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_artifact, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_bg, fcE_SOUND_TYPE.Button);

        ResetUILabel();
    }

    private void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_smith, "GT_Stronger_Smith", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_skill, "GT_Stronger_Skill", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_artifact, "GT_ITEM_REINFORCE_ARTIFACT_TITLE", true);

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, "Btn_BG_Smith", "GT_Just_Go", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, "Btn_BG_SkillList", "GT_Just_Go", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, "Btn_BG_ArtifactList", "GT_Just_Go", true);
    }

    public void Show(bool show)
    {
        gameObject.SetActive(show);

        // Showing puts the tip text in the shared talk box and turns off its collision background.
        // It then hides the title bar and chat button while the panel is up.
        if (show)
        {
            fcSingleton<fcUIManager>.Instance.p_talk_box.SetData("GT_StrongerTip", null, true, false, 0);
            fcSingleton<fcUIManager>.Instance.p_talk_box.DisableCollisionBG();

            fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);
            fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(false);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);
            fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(true); 
          
            fcSingleton<fcUIManager>.Instance.p_talk_box.Hide();

            // Unity's Destroy is deferred to the end of the frame, so the mission-dead flag below
            // is still reset in this call. The title bar, chat button and talk box are restored
            // first because nothing else in this class restores them.
            Destroy(gameObject);

            fcSingleton<fcBattleManager>.Instance.p_is_mission_dead = false;
        }
        
    }

    void Event_Click(string name)
    {
        // Each shortcut calls SetReservationScene and ShowInven before ChangeScene. For smithing,
        // SwitchTab on p_smithing_ui comes after ChangeScene, and that order is kept.
        if (name == _btn_smith)
        {
            fcSingleton<fcUIManager>.Instance.SetReservationScene();
            fcSingleton<fcUIManager>.Instance.ShowInven();
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing, 0);
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.SwitchTab(fcUIM_HeroInfo_Scene_Smithing.eSmithingTab.Equip);
        }
        else if (name == _btn_skill)
        {
            fcSingleton<fcUIManager>.Instance.SetReservationScene();
            fcSingleton<fcUIManager>.Instance.ShowInven();
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_SkillStone, 0);
        }

        if (name == _btn_artifact)
        {
            fcSingleton<fcUIManager>.Instance.SetReservationScene();
            fcSingleton<fcUIManager>.Instance.ShowInven();
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_Smithing, 0);
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.SwitchTab(fcUIM_HeroInfo_Scene_Smithing.eSmithingTab.Artifact);
        }

        // Reached for every name, so a BlackBG click only closes the panel, and each shortcut also
        // closes it after navigating.
        Show(false);
    }
}
