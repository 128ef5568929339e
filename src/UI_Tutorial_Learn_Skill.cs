/*
 * A tutorial that walks the player from the main or stage screen to the hero screen, then the
 * skill stone scene, selects the first stone slot and grades it up. It then waits for the reward
 * popup to open and close before a last message ends the tutorial. Each step method focuses one
 * named element. A click on that element reaches Event_Click, which performs the real UI action
 * and schedules the next step through NextStep with a delay. The two reward flags are the only
 * state shared between steps, and Check_Result reads and advances them.
 */
using UnityEngine;

public class UI_Tutorial_Learn_Skill : fcUITutorial {
    private const string _hero_info_btn = "Btn_Hero";
    private const string _btn_skill = "Btn_Skill";

    private const string _learn_skill = "Btn_GradeUP";

    private const string _skill_item = "Skill0";

    /// <summary>
    /// show_reward turns true once the reward popup has been seen open, and ok_reward once it has
    /// then been seen closed. Neither is ever reset to false, so the closing message is added only
    /// once.
    /// </summary>
    private bool show_reward = false;
    private bool ok_reward = false;

    private void Awake() {
        SetStartFunc(Start_Talk);
    }

    private void Event_Click(string name) {
        if (name == _hero_info_btn) {
            fcSingleton<fcUIManager>.Instance.ShowInven();

            // _go_step is hidden while the inventory opens; Focus_SkillScene runs after a
            // one-second delay.
            _go_step.SetActive(false);

            NextStep(Focus_SkillScene, delay: 1.0f);
        } else if (name == _btn_skill) {
            fcSingleton<fcUIManager>.Instance.ChangeScene(
                fcE_UI_TYPE.M_HeroInfo_SkillStone);

            NextStep(Click_Skill_Item, delay:0.5f);
        } else if (name == _skill_item) {
            // Slot 0 is the stone behind the Skill0 element focused in Click_Skill_Item.
            fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.SelectStoneSlot(0);
            NextStep(Click_Learn_Skill, delay: 0.3f);
        } else if (name == _learn_skill) {
            // The grade-up is not called directly here; it runs inside the callback passed to
            // EndTutorialReq_Delay.
            EndTutorialReq_Delay(
                () => {
                    fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.ExecutionGradeUp();
                });

            // Check_Result is written as a poll, and each call advances at most one stage of the
            // reward check.
            NextStep(Check_Result_Init, Check_Result , delay: 0.5f);
        }
    }

    private void Start_Talk() {
        p_full_bg.SetActive(false);
        
        AddMessage("GT_Tutorial_21_1", () => {
            NextStep(Focus_HeroInfo, delay: 0);
		});
    }

    private void Focus_HeroInfo() {
        GameObject main_go = null;

        // When the current UI type is 57 the hero button is looked up under UIM_Stage; any other
        // type uses UIM_Main.
        if( 57 == fcSingleton<fcUIManager>.Instance.m_iCurUIType )
        {
            main_go = FindUI(null, "UIM_Stage");
        }
        else
        {
            main_go = FindUI(null, "UIM_Main");
        }

        var temp = FindUI(main_go, _hero_info_btn);
        FocusUI(temp, _hero_info_btn,true);
    }

    private void Focus_SkillScene() {
        var base_go = FindUI(null,"UIM_HeroInfo_View_Base");

        var temp = FindUI(base_go, _btn_skill);

        FocusUI(temp, _btn_skill, true);
    }

    private void Click_Skill_Item() {
        var list_go = FindUI(null, "ScrollView_SkillList_New");

        var temp = FindUI(list_go, _skill_item);

        FocusUI(temp, _skill_item, true);
    }

    private void Click_Learn_Skill() {
        var desc_go = FindUI( null , "UIM_HeroInfo_View_SkillList_DescPopup");

        var temp = FindUI(desc_go, _learn_skill);

        FocusUI(temp, _learn_skill, true);
    }

    private void Check_Result_Init() {
        p_full_bg.SetActive(false);   
    }

    private void Check_Result() {
        // The popup must first be seen shown, and only a later call can see it hidden. A popup
        // that has not opened yet therefore cannot end the tutorial early.
        if (show_reward == false) {
            if (fcSingleton<fcUIManager>.Instance.p_reward_popup.p_is_show == true) {
                show_reward = true;
            }
        } else if (ok_reward == false) {
            if (fcSingleton<fcUIManager>.Instance.p_reward_popup.p_is_show == false ) {
                ok_reward = true;

                AddMessage("GT_Tutorial_21_2", () => {
                    
                    fcSingleton<fcTutorialManager>.Instance.EndTutorial(p_key);
                    
                });
            }
        }
    }
}
