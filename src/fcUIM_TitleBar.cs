/*
 * Drives the shared top bar: gold, carat and stamina readouts, the title text, the home, exit,
 * option and tip buttons, a hold-to-view stamina detail panel, and a child window with another
 * player's info. ChangeScene is the main entry. It hides the bar outside the main and battle game
 * scenes, otherwise resets every element to a default layout, then adjusts title, buttons and
 * stamina type per UI type, hiding the bar for unlisted types. _select_stamina_type picks the
 * per-type stamina slot that UpdateUI, Event_Press and the stamina button read, and only
 * SetStaminaInfo assigns it. _eo holds a purchase-hint effect that SetStaminaInfo creates and
 * either it or a stamina click removes.
 */
using UnityEngine;
using System;

public class fcUIM_TitleBar : fcUIGlobal
{
    /// <summary>
    /// Cast to int and used to index _stamina, _next_stamina_second and _stamina_purchase_count, so
    /// its value must stay inside those arrays.
    /// </summary>
    fcE_STAMINA_TYPE _select_stamina_type;
    /// <summary>
    /// At most one other-player window is kept, because both SetOtherHeroInfo overloads destroy the
    /// previous one before creating a new child under this bar.
    /// </summary>
    fcUIM_OtherPlayerInfo _other_window;
    /// <summary>
    /// Purchase-hint effect attached to the stamina button; it is null whenever no hint is shown.
    /// </summary>
    fcEffectObject _eo;

    /// <summary>
    /// Registered for press and release rather than click, so the stamina detail panel stays
    /// visible only while the button is held.
    /// </summary>
    string _btn_stamina_window = "Btn_StaminaInfo";

    string _str_btn_stamina = "Btn_Stamina";
    string _str_btn_carat = "Btn_RedCarat";
    string _str_btn_exit = "Btn_Exit";
    string _str_btn_gold = "Btn_Gold";
    string _btn_option = "Btn_Option";
    string _btn_Game_tip = "Btn_Tip";
    string _btn_home = "Btn_Home";

    public fcUIM_OtherPlayerInfo p_other_window
    {
        get { return _other_window; }
        set { _other_window = value; }
    }

    /// <summary>
    /// True only when a window exists and is active; a closed but not destroyed window counts as
    /// inactive.
    /// </summary>
    public bool p_active_other_window
    {
        get
        {
            if (_other_window != null && _other_window.gameObject.activeSelf)
                return true;

            return false;
        }
    }

    void Awake()
    {
        fcUIEventButton.EventPressUp(gameObject, _btn_stamina_window, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _str_btn_stamina, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _str_btn_carat, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _str_btn_exit, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_Game_tip, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _str_btn_gold, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_option, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_home, fcE_SOUND_TYPE.Button);
                    
        // The bar starts hidden, and ChangeScene is what shows it. The labels below are set on the
        // inactive object.
        Show(false);

        ResetUILabel();
    }

    /// <summary>
    /// Static captions of the stamina detail panel; the matching value labels are filled in
    /// Event_Press.
    /// </summary>
    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "MaxRemain_Label", "GT_Stamina_MaxRemain", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RemainTime_Label", "GT_Stamina_RemainTime", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Purchase_Label", "GT_Stamina_Purchase", true);
    }

    /// <summary>
    /// Back is consumed whenever the other-player window is open. The window's own OnBack gets the
    /// first chance, and if it returns false the window is closed. With no open window this returns
    /// false, so the caller handles back itself.
    /// </summary>
    public override bool OnBack()
    {           
        if (_other_window != null && _other_window.gameObject.activeSelf)
        {
            if (_other_window.OnBack())
                return true;

            _other_window.Close();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns the hit boxes of the red carat, gold and stamina buttons on or off. Each child must
    /// exist and carry a BoxCollider, since the lookups are used without null checks.
    /// </summary>
    public void AssetCollider(bool b)
    {
        fcGameObject.FindChild(gameObject, _str_btn_carat).GetComponent<BoxCollider>().enabled = b;
        fcGameObject.FindChild(gameObject, _str_btn_gold).GetComponent<BoxCollider>().enabled = b;
        fcGameObject.FindChild(gameObject, _str_btn_stamina).GetComponent<BoxCollider>().enabled = b;
    }

    /// <summary>
    /// Outside MainScene and BattleScene the bar is hidden and nothing else changes. Otherwise the
    /// readouts are refreshed, a default layout is applied, the bar is shown, and the switch
    /// tailors it to the new UI type.
    /// </summary>
    public override void ChangeScene(fcE_UI_TYPE type, int part)
    {
        // 스테미나, 골드, 크리스탈 표시를 위한 처리...
        if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            Show(false);
            return;
        }

        // Runs with the stamina type that was selected before this call. SetStaminaInfo below runs
        // it again only if the type changes.
        UpdateUI();

        // Default layout for every listed type: home, background, title and exit are shown;
        // option, the stamina detail panel and tip are hidden. The switch below overrides only
        // what differs.
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Btn_Home", true);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Background", true);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Label_Title", true);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Btn_Option", false);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "StaminaInfo", false);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _str_btn_exit, true);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_Game_tip, false);

        // The cleared title and Normal stamina are what a case keeps if it sets neither. M_Shop
        // ends with an empty title and Normal stamina. M_Raid keeps the empty title but switches
        // to the selected mission's stamina type.
        SetTilteLabel(string.Empty);
        SetStaminaInfo(fcE_STAMINA_TYPE.Normal);

        Show(true);
        // Re-enables the currency hit boxes on every scene change, undoing any earlier
        // AssetCollider(false).
        AssetCollider(true);

        // An open other-player window is closed, not destroyed; SetOtherHeroInfo destroys it when
        // the next one is created.
        if (_other_window != null && _other_window.gameObject.activeSelf)
        {
            _other_window.Close();
        }

        // Any type not listed falls to default, which hides the bar again right after it was shown
        // above.
        switch (type)
        {
            case fcE_UI_TYPE.M_Shop:
                break;
            case fcE_UI_TYPE.M_HeroInfo_Equip:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_HERO_INFO_VIEW"));
                break;
            case fcE_UI_TYPE.M_HeroInfo_Artifact:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_HERO_INFO_VIEW"));
                break;
            case fcE_UI_TYPE.M_HeroInfo_SkillStone:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_HERO_INFO_VIEW"));
                break;
            case fcE_UI_TYPE.M_HeroInfo_Smithing:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_HERO_INFO_VIEW"));
                break;
            case fcE_UI_TYPE.M_HeroInfo_Warehouse:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_HERO_INFO_VIEW"));
                break;
            case fcE_UI_TYPE.M_HeroInfo_Avatar:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_HERO_INFO_VIEW"));
                break;
            case fcE_UI_TYPE.M_MailBox:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_MailBox")); 
                break;
            case fcE_UI_TYPE.M_Option:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_Option"));
                break;
            case fcE_UI_TYPE.M_Quest:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_Main_Achievement"));
                break;
            case fcE_UI_TYPE.M_Ranking:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_Ranking"));
                break;
            case fcE_UI_TYPE.M_Notify:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_Notify_Event"));
                break;
            case fcE_UI_TYPE.M_Reward:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_Main_Reward"));
                break;
            case fcE_UI_TYPE.M_Stage:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_Mission_UI_Title"));
                break;
            case fcE_UI_TYPE.M_TradeMarket:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_TradeMarket"));
				break;
            case fcE_UI_TYPE.M_ContinueityQuest:
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_OnceQuest"));
                break;
            case fcE_UI_TYPE.M_Raid:
                // Raid screens get the tip button and the selected mission's stamina type, and no
                // title.
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_Game_tip, true);
                SetStaminaInfo(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_type);
                break;
            case fcE_UI_TYPE.M_Guild:
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_Game_tip, true);
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_Main_Guild"));
                break;
            case fcE_UI_TYPE.M_Guild_GuildList:
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_Game_tip, true);
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_Guild_GuildList"));
                break;
            case fcE_UI_TYPE.M_PlayerSkill:
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_Game_tip, true);
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_PlayerSkill"));
                break;
            case fcE_UI_TYPE.M_Friend:
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_Game_tip, true);
                SetTilteLabel(fcSingleton<fcGameText>.Instance.GetText("GT_Friend_GameFriend"));
                break;
            // The main screen inverts the default: exit, title, background and home are hidden,
            // and the option button is shown.
            case fcE_UI_TYPE.M_Main:
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _str_btn_exit, false);

                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Label_Title", false);
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Background", false);
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Btn_Home", false);

                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Btn_Option", true);                
                break;
            case fcE_UI_TYPE.M_SelectHero:
                {
                    // 스택에 그대로 남아있는 파티초대 리스트 목록을 비운다.
                    fcSingleton<fcPartyManager>.Instance.p_stack_invite_list.Clear();

                    // 메세지 박스가 떠 있으면 종료한다.
                    // 공격대, 추방성 참가 신청 이후 파티 선택창으로 바로 연결되는 경우에 메세지박스가 남아있게 된다.
                    // 따라서 파티 선택창으로 나올때 메세지 박스를 지워준다.
                    if (fcSingleton<fcUIManager>.Instance.IsLoadGlobalUI(fcE_UI_TYPE.G_TopMessageBox)
                        && fcSingleton<fcUIManager>.Instance.p_top_message_box.p_is_show)
                        fcSingleton<fcUIManager>.Instance.p_top_message_box.Clear();
                }
                break;
            default:
                Show(false);
                break;
        }
    }

    /// <summary>
    /// Handles clicks by child button name. Exit hands back handling to the UI manager's OnBack;
    /// the other buttons open the shop, open the stamina counting box, show help, go home or open
    /// options.
    /// </summary>
    void Event_Click(string event_name)
    {
        if (event_name == _str_btn_exit)
        {
            fcSingleton<fcUIManager>.Instance.OnBack();
        }
        else if (event_name == _str_btn_carat)
        {
            // Outside the tutorial scene, the current UI type and part are passed to
            // SetReservationScene before leaving for the shop. This happens before the billing
            // check below, so it also runs when the shop is not opened.
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.M_Tutorial_Scene)
                fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);

            // Without billing support an error message box is shown and the method returns before
            // changing scene.
            if (!fcSingleton<fcPurchaseManager>.Instance.IsBilling())
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Shop_Purchase_Error_Not_Support", fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }

            // The shop scene is opened first; then p_shop_ui moves to the part the data manager
            // maps to carat purchases.
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
            fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat));
        }
        else if (event_name == _str_btn_gold)
        {
            // 강화 튜토리얼을 장비창에서 하는중에 필요한 골드 상점으로 이동하면 현재 장비창 위치로 복귀 패킷 요청후
            // 상점으로 이동한다.
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.M_Tutorial_Scene)
                fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);

            // Same steps as the carat path, but with the gold shop part and no billing check.
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
            fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
        }
        else if (event_name == _str_btn_stamina)
        {
            // A stamina click while the hint effect is shown destroys it and stores the recommend
            // flag in the game config, so SetStaminaInfo stops recreating the hint. The flag is
            // written and saved only the first time.
            if (_eo != null)
            {
                Destroy(_eo.gameObject);
                _eo = null;

                if (!fcSingleton<fcUserConfig>.Instance.p_stamina_purchase_recommend)
                {
                    fcSingleton<fcUserConfig>.Instance.p_stamina_purchase_recommend = true;
                    fcGameConfig.Set("StaminaPurchaseRecommend", fcSingleton<fcUserConfig>.Instance.p_stamina_purchase_recommend);
                    fcGameConfig.Save();
                }
            }

            // 윈도우창을 띄워라(예전 빌드에서 Stamina 상점으로 바로가게끔 되어있었음.)
            fcSingleton<fcUIManager>.Instance.p_counting_box.Show(_select_stamina_type);
        }
        else if (event_name == _btn_Game_tip)
        {
            // 플레이어 기술  tip...
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_PlayerSkill)
            {
                // Tip text is chosen by the current UI type; types with no branch here show no
                // tooltip.
                fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_PlayerSkill"), string.Empty);
            }
            // 공격대 길드  tip...
            else if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Guild_RaidGuildList)
            {
                fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_GuildList"), string.Empty);
            }
            else if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Friend)
            {
                // The friend tip is built in fcGameText's shared temp buffer: SetText loads the
                // first key, Append adds a newline and the VIP text, and p_temp_text is read right
                // after.
                fcGameText.SetText("GT_Help_Tip_Contents_Friend");
                fcGameText.Append("\n" + fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_FriendWindow_VIP"));
                fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcGameText.p_temp_text, string.Empty);
            }
            else if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Raid)
            {
                // Only Raid and DeathMatch missions have a tip; any other mission type shows
                // nothing.
                if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid)
                    fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_Raid"), string.Empty);
                else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch)
                    fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_DeathMatch_Party"), string.Empty);
            }
            else if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Guild)
            {
                fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_Guild"), string.Empty);
            }
        }
        else if (event_name == _btn_home)
        {
            // 빌리지 화면이면 아무일 없어야 한다.
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
                return;

            // 빌리지 화면으로 돌아간다. 하지만 임무 스테이지 선택 화면에서 파티 화면으로 나와있는 상태라면?
            // 파티 스테이지를 떠나야 하는지 물어본다.
            if (fcSingleton<fcPartyManager>.Instance.p_party_info._no > 0)
            {
                // While in a party (_no above zero) the player is asked to confirm. The return
                // after the dialog stops the scene change below, so going home then happens only
                // inside the OK callback, and Cancel leaves everything as it is.
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Raid_Quit_Message",
                                                                                        fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
                                                                                        (confirm) =>
                                                                                        {
                                                                                            if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                                                                                            {
                                                                                                // 파티 스테이지에서 나가는 패킷을 요청한다.
                                                                                                if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission != null)
                                                                                                {
                                                                                                    // The leave request follows the party's mission
                                                                                                    // type: Raid gets the raid request, and any other
                                                                                                    // type gets the death match request. With no
                                                                                                    // mission, no request is sent, but the scene still
                                                                                                    // changes.
                                                                                                    if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.Raid)
                                                                                                        fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RemoveRaidPartyPlayerReq();
                                                                                                    else
                                                                                                        fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RemoveDeathMatchPartyPlayerReq();
                                                                                                }

                                                                                                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
                                                                                            }
                                                                                        });
                return;
            }

            switch ((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType)
            {
                // Leaving any hero info screen clears the NEW markers in both the inventory and
                // warehouse item managers before the switch to the main screen.
                case fcE_UI_TYPE.M_HeroInfo_Equip:
                case fcE_UI_TYPE.M_HeroInfo_SkillStone:
                case fcE_UI_TYPE.M_HeroInfo_Smithing:
                case fcE_UI_TYPE.M_HeroInfo_Artifact:
                case fcE_UI_TYPE.M_HeroInfo_Warehouse:
                case fcE_UI_TYPE.M_HeroInfo_Avatar:
                    {
                        // 영웅 정보 전체...               

                        // 가방 새로운 장비 아이템 NEW 이미지 삭제...
                        fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.ResetNewItemValue();
                        fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.ResetNewItemValue();
                    }
                    break;
            }

            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
        }
        else if (event_name == _btn_option)
        {
            // The option type is passed as both the UI type and the part number.
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Option, (int)fcE_UI_TYPE.M_Option);
        }
    }

    /// <summary>
    /// Fills the stamina detail panel on every press of the stamina info button, using
    /// _select_stamina_type; Event_Up hides it again on release.
    /// </summary>
    void Event_Press(string strName)
    {
        if (strName == _btn_stamina_window)
        {
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "StaminaInfo", true);


            // The label shows the player's purchase count for this type over the VIP allowance.
            // Normal stamina reads NormalStaminaPurchaseRight, and every other type reads
            // StaminaPurchaseRight.
            int max_purchase_stamina_count = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina_purchase_count[(int)_select_stamina_type];
            int purchase_stamina_count = fcSingleton<fcDataManager>.Instance.GetVipContentsValue(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, (_select_stamina_type == fcE_STAMINA_TYPE.Normal) ? fcE_VIP_CONTENTS_TYPE.NormalStaminaPurchaseRight : fcE_VIP_CONTENTS_TYPE.StaminaPurchaseRight);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Purchase_Value_Label", max_purchase_stamina_count + " / " + purchase_stamina_count, false);


            int max_stamina_count = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaMaximum(_select_stamina_type);

            int current_stamina_count = 0;
            // A recovery time above zero means the stamina refills over time. Otherwise both time
            // labels show the same GetInitTime string.
            if (fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaRecoveryTime(_select_stamina_type) > 0)
            {
                int recovery_time = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaRecoveryTime(_select_stamina_type);

                // Under an hour the interval is shown in whole minutes, from an hour up in whole
                // hours, truncated: 1800 s gives 30 minutes, 5400 s gives 1 hour.
                int hours = recovery_time / 60 / 60; //hours
                if(hours <= 0)
                {
                    fcGameText.SetText("GT_Minutes");
                    fcGameText.Replace("{Value}", (recovery_time / 60).ToString());
                }
                else
                {
                    fcGameText.SetText("GT_Hours");
                    fcGameText.Replace("{Value}", (recovery_time / 60 / 60).ToString());
                }

                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RemainTime_Value_Label", fcGameText.p_temp_text, false);


                current_stamina_count = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)_select_stamina_type];
                if (current_stamina_count < max_stamina_count)
                {
                    int remain_seconds = 0;
                    // Time to full is the remaining whole intervals plus the countdown to the next
                    // point. With max 60, current 57, interval 300 and 120 s to the next point:
                    // (60 - 57 - 1) * 300 + 120 = 720, so the label shows the clock time 12
                    // minutes from now.
                    remain_seconds = ((max_stamina_count - current_stamina_count - 1) * recovery_time) + fcSingleton<fcPlayerInfo>.Instance.p_base_info._next_stamina_second[(int)_select_stamina_type];
                    fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "MaxRemain_Value_Label", DateTime.Now.AddSeconds(remain_seconds).ToShortTimeString(), false);
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "MaxRemain_Value_Label", "Max", false);
                }
            }
            else
            {
                 string time = fcSingleton<fcPlayerInfo>.Instance.GetInitTime();
                 fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RemainTime_Value_Label", time, false);
                 fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "MaxRemain_Value_Label", time, false);
            }

            // item list...
            fcUIM_TitleBar_StaminaSrollView ss = fcGameObject.FindChild(gameObject, "Stamina_ScrollView").GetComponent<fcUIM_TitleBar_StaminaSrollView>();
            // The scroll view items are rebuilt for the selected type on every press.
            ss.CreateStaminaItem(_select_stamina_type);
        }
    }

    /// <summary>
    /// Only the release of the stamina info button hides the panel; other names are ignored.
    /// </summary>
    void Event_Up(string strName)
    {
        // 타이틀바 윈도우 숨기기...
        if (strName == _btn_stamina_window)
        {
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "StaminaInfo", false);
        }
    }

    /// <summary>
    /// Refreshes the gold, both carat balances and the stamina count for _select_stamina_type from
    /// the player's base info, with comma-grouped numbers.
    /// </summary>
    public void UpdateUI()
    {
        // 골드, 캐럿 갱신...
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Money", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold), false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Carat", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat), false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_RedCarat", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat), false);

        //스테미나 
        int     max_stamina_count = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaMaximum(_select_stamina_type);
        int current_stamina_count = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)_select_stamina_type];
        int remain_stamina_second = fcSingleton<fcPlayerInfo>.Instance.p_base_info._next_stamina_second[(int)_select_stamina_type];

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Stamina", current_stamina_count + "/" + max_stamina_count, false);

        // The countdown label appears only for stamina types with a recovery time; without one the
        // method stops after the count label.
        bool show_battart = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaRecoveryTime(_select_stamina_type) > 0 ? true : false;
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Label_RateTime", show_battart);
        if (!show_battart)
            return;

        // Below max, the seconds left show as minutes : seconds, with the seconds padded to two
        // digits: 125 gives "2 : 05". Minutes are not capped at 59, so 3700 gives "61 : 40". At or
        // above max the label reads Max.
        if(current_stamina_count < max_stamina_count)
        {
            int remain_second = remain_stamina_second % 60;

            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_RateTime",
                                                         remain_second < 10 ?
                                                         (remain_stamina_second / 60) + " : 0" + remain_second :
                                                         (remain_stamina_second / 60) + " : " + remain_second, false);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_RateTime", "Max", false);
        }
    }



    public void Show(bool show)
    {        
        gameObject.SetActive(show);
    }

    public void SetTilteLabel(string name)
    { 
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", name, false);
    }

    public void SetStaminaInfo(fcE_STAMINA_TYPE type, fcDataInfoMission data = null)
    {
        // The hint effect is removed on every call and recreated only for Normal stamina when the
        // recommend flag is unset and current Normal stamina is below 5. It therefore tracks the
        // latest values even when the type is unchanged.
        if(_eo != null)
        {
            Destroy(_eo.gameObject);
            _eo = null;
        }

        if (type == fcE_STAMINA_TYPE.Normal 
            && !fcSingleton<fcUserConfig>.Instance.p_stamina_purchase_recommend
            && fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)type] < 5)
            _eo = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.StaminaPurchase, fcGameObject.FindChild(gameObject, _str_btn_stamina), 20);

        // When the type is unchanged the method stops here, so icon, sprite and UpdateUI are
        // skipped; the hint above has still been refreshed.
        if (type == _select_stamina_type)
            return;        

        _select_stamina_type = type;

        // Icon and button color are reset to enabled before the switch; only None turns them off
        // again.
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Stamina_Icon", true);
        fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(fcGameObject.FindChild(gameObject, _str_btn_stamina), true, true);

        string stamina_name = string.Empty;

        switch (type)
        {
            case fcE_STAMINA_TYPE.None:
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Stamina_Icon", false);
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(fcGameObject.FindChild(gameObject, _str_btn_stamina), false, true);
                break;
            case fcE_STAMINA_TYPE.Normal:
                stamina_name = "Icon_06";
                break;
            case fcE_STAMINA_TYPE.Raid:
                stamina_name = "RaidStamina";
                break;
            case fcE_STAMINA_TYPE.WorldBoss:
                stamina_name = "WorldBossStamina";
                break;
            case fcE_STAMINA_TYPE.BattleZone:
                stamina_name = "PvpStamina";
                break;
            case fcE_STAMINA_TYPE.DeathMatch:
                stamina_name = "DeathMatchStamina";
                break;
            case fcE_STAMINA_TYPE.EndlessDungeon:
                stamina_name = "DungeonStamina";
                break;
            case fcE_STAMINA_TYPE.NonePVPZone:
                stamina_name = "PvpStamina2";
                break;
            case fcE_STAMINA_TYPE.GuildMatch:
                stamina_name = "PvpStamina2";
                break;
            case fcE_STAMINA_TYPE.RankingMatch:
                stamina_name = "PvpStamina2";
                break;
        }

        // None leaves the name empty, so no sprite is set and the hidden icon keeps its previous
        // sprite.
        if (stamina_name.Length > 0)
            fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "TitleStaminaIcon", stamina_name);

        UpdateUI();
    }

    /// <summary>
    /// Replaces any existing other-player window with a new one parented to this bar and fills it
    /// from player info and an item list. On the PVP attack-ready screen the new window also gets a
    /// depth controller raised by 5.
    /// </summary>
    public void SetOtherHeroInfo(fcOtherPlayerInfo data, System.Collections.Generic.List<ItemProperty> items, fcCharacter hero_data = null)
    {
        if (_other_window != null)
            Destroy(_other_window.gameObject);

        _other_window = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_OtherPlayerInfo>(gameObject.transform, "UIM_OtherPlayerInfo");
        _other_window.SetCharacterData(data, items, hero_data);

        // 보안 강화...
        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_PVP_Ready_Attack)
        {
            fcUIDepthController dc = _other_window.gameObject.AddComponent<fcUIDepthController>();
            dc.AddDepth(5);
        }
    }

    /// <summary>
    /// Same replacement as the overload above, filled from a character, a player number and a dummy
    /// flag instead.
    /// </summary>
    public void SetOtherHeroInfo(fcCharacter hero_data, ulong player_no, bool is_dummy = false)
    {
        if (_other_window != null)
            Destroy(_other_window.gameObject);

        _other_window = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_OtherPlayerInfo>(gameObject.transform, "UIM_OtherPlayerInfo");
        _other_window.SetCharacterData(hero_data, player_no, is_dummy);

        // 보안 강화...
        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_PVP_Ready_Attack)
        {
            fcUIDepthController dc = _other_window.gameObject.AddComponent<fcUIDepthController>();
            dc.AddDepth(5);
        }
    }
}
