/*
 * Runs the party screen for raid and death-match missions. Awake wires the buttons and the
 * auto-match toggles once. Each time the scene is entered, _ChangeScene refreshes the title, the
 * skill slots and the shared party view. Event_Click routes each click through checks that either
 * show a message or send a party packet. Most shared state lives on the fcPartyManager singleton
 * (party info, ready flag, party view, UI root), which this class both reads and writes. Leaving
 * goes through _Close, which destroys the party view and this object and then picks the scene to
 * return to.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Raid : fcUIScene
{   
    /// <summary>
    /// These are child object names. The same strings are registered with fcUIEventButton in Awake
    /// and compared with strName in Event_Click, so renaming a button in the prefab means changing
    /// it here too.
    /// </summary>
    const string _btn_inven = "Btn_Inven";
    const string _btn_start = "Btn_Start";    
    const string _btn_invite = "Btn_PartyInvite";

    //파티 초대 창
    fcUIM_InviteWindow _invite_window;

    //파티 레이드 맵
    UITexture _map;

    //파티 자동 매칭 토글 기능
    UIToggle _off;
    /// <summary>
    /// The two onChange handlers keep _off and _on opposite to each other. Only _on.value is read,
    /// in CheckStartBattle, where it chooses between auto-matching and the hard-mission prompt.
    /// </summary>
    UIToggle _on;

    /// <summary>
    /// Shown for non-masters in SetPartyMasterUI. For the master, SetUpdateUI sets it after that
    /// method registers itself with the party manager.
    /// </summary>
    GameObject _go_invite_disable;    
    /// <summary>
    /// Hidden at the end of Awake and shown only when SetPartyMasterUI finds the local player is
    /// party master.
    /// </summary>
    GameObject _go_toggle;

    /// <summary>
    /// Set when the player leaves for the inventory. The next _ChangeScene reads it, clears it so
    /// the refresh runs once, and reloads the local player's equipment in the party list.
    /// </summary>
    bool _go_inven = false;
    
    private void Awake()
    {
        // FindComponent fills the fields by ref. _off and _on are used right after, so the prefab
        // must contain both toggles.
        fcGameObject.FindComponent<UITexture>(gameObject, "map", ref _map);
        fcGameObject.FindComponent<UIToggle>(gameObject, "AutoToggle_Off", ref _off);
        fcGameObject.FindComponent<UIToggle>(gameObject, "AutoToggle_On", ref _on);

        // Each handler forces both toggles, so clicking either one leaves exactly one of them on.
        _off.onChange.Add(new EventDelegate(_AutoMachingOff));
        _on.onChange.Add(new EventDelegate(_AutoMachingOn));

        fcUIEventButton.EventClick(gameObject, _btn_invite, fcE_SOUND_TYPE.Button);
       
        _go_toggle = fcGameObject.FindChild(gameObject, "AutoWindow");

        GameObject btn_start = fcUIEventButton.EventClick(gameObject, _btn_start, fcE_SOUND_TYPE.Btn_Battle);
        fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.MainStartButton, btn_start, 20);


        GameObject btn_inven = fcUIEventButton.EventClick(gameObject, _btn_inven, fcE_SOUND_TYPE.Btn_Battle);        
        fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.HeroInfoButton, btn_inven, 20);

        // A new party view is created with no parent and stored on the party manager so other
        // party code can reach it. _CloseScene only hides it, while _Close destroys it.
        fcSingleton<fcPartyManager>.Instance.p_party_view = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Party_View>(null, "UIM_Party_View");
        fcSingleton<fcPartyManager>.Instance.p_party_view.transform.localPosition = new Vector3(30f, 0f);

        _go_invite_disable = fcGameObject.FindChild(gameObject, "Disable");

        // Being public, ResetUILabel can re-apply these text keys after Awake.
        ResetUILabel();
        // Kept hidden until SetPartyMasterUI confirms the player is master.
        _go_toggle.SetActive(false);
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_inven, "GT_HERO_INFO_VIEW");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Invite_Label", "GT_Party_Invite");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "ON_Label", "GT_On");
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "OFF_Label", "GT_Off");
    }

    /// <summary>
    /// Runs on every entry into the scene. It sets the manager's p_ui_root to this object and
    /// reactivates the party view, which _CloseScene or the inventory click may have hidden, before
    /// InitHero fills it.
    /// </summary>
    public override void _ChangeScene(int iPartType)
    {
        _UpdateUI();
        UpdateSkillInfo();
        
        fcSingleton<fcPartyManager>.Instance.p_ui_root = gameObject;

        if (!fcSingleton<fcPartyManager>.Instance.p_party_view.gameObject.activeSelf)
        {
            fcSingleton<fcPartyManager>.Instance.p_party_view.gameObject.SetActive(true);
        }

        fcSingleton<fcPartyManager>.Instance.p_party_view.InitHero();

        // True only when returning from the inventory opened in Event_Click.
        if (_go_inven)
        {
            _go_inven = false;            
            fcSingleton<fcPartyManager>.Instance.p_party_list.UpdateCharacterEquip(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no);
        }

        fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.MainSound);
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.PartyScene);

        // Invoke looks up the method by its string name, so renaming _StackWork would silently
        // stop the call. The 0.5 s delay lets the scene finish entering before the manager's stack
        // work runs.
        Invoke("_StackWork", 0.5f);
    }    

    private void _StackWork()
    {
        fcSingleton<fcPartyManager>.Instance.StackWork();
    }

    /// <summary>
    /// Hides the view rather than destroying it, so _ChangeScene can reuse it. The accept/reject
    /// list is cleared on every close.
    /// </summary>
    public override void _CloseScene()
    {
        if (fcSingleton<fcPartyManager>.Instance.p_party_view != null)
        {
            fcSingleton<fcPartyManager>.Instance.p_party_view.gameObject.SetActive(false);
        }

        if (_invite_window != null && _invite_window.gameObject.activeSelf)
        {
            _invite_window.Show(false);
        }


        fcSingleton<fcPartyManager>.Instance.p_party_accept_reject_list.Clear();
    }  

    /// <summary>
    /// Every path returns true, so this scene always consumes the back press. The checks run in
    /// order: being in a party (_no &gt; 0) asks to quit, an open invite window only closes, and an
    /// active party loading screen ignores the press. Only when none of these apply does the scene
    /// close.
    /// </summary>
    public override bool OnBack()
    {
        if (fcSingleton<fcPartyManager>.Instance.p_party_info._no > 0)
        {           
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Raid_Quit_Message", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _QuitPartyMessage);
            return true;
        }

        if (_invite_window != null && _invite_window.gameObject.activeSelf)
        {
            _invite_window.Show(false);
            return true;
        }

        //로딩 씬이 켜져있을때 백버튼 관련 넣지 않겠습니다. (전체적인흐름을 보았을때 자주 오는 케이스가 아닙니다.)
        if (fcSingleton<fcUIManager>.Instance.p_party_loading.p_is_active)
        {
            return true;
        }

        _Close();
        
        return true;
    }

    /// <summary>
    /// Dispatches on the clicked button's name. Each branch either stops with a message or hands
    /// off to a scene change, a window or a packet.
    /// </summary>
    void Event_Click(string strName)
    {
        if (strName == _btn_inven)
        {
            // Leaving for the inventory is refused while GetStateCheck reports an Inviting or
            // Battle state.
            if (fcSingleton<fcPartyManager>.Instance.GetStateCheck(fcE_Party_Player_State.Inviting))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_16"), fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if (fcSingleton<fcPartyManager>.Instance.GetStateCheck(fcE_Party_Player_State.Battle))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_18"), fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }


            // When CheckReady returns true, the click is dropped here without a message of its
            // own.
            if (fcSingleton<fcPartyManager>.Instance.CheckReady())
            {
                return;
            }

            _go_inven = true;
            fcSingleton<fcPartyManager>.Instance.p_party_view.gameObject.SetActive(false);
            // Records the current UI type and part as the reservation scene before ShowInven, so
            // the inventory can return here. SceneMoveBack also checks that reservation.
            fcSingleton<fcUIManager>.Instance.SetReservationScene(fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
            fcSingleton<fcUIManager>.Instance.ShowInven();
        }
        else if (strName == _btn_invite)
        {   
            // Only raid missions check stamina. A death match returns here, so its invite button
            // does nothing. Example: with 5 stamina of the mission's stamina type and a cost of 8,
            // the error message shows and no window opens.
            fcDataInfoMission mission_info = fcSingleton<fcPartyManager>.Instance.p_party_info._mission;

            if(mission_info._mission_type == fcE_MISSION_TYPE.Raid)
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)mission_info._stamina_type] < mission_info._stamina_value)
                {
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Start_Mission_Error_1", fcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }
            }
            else if(mission_info._mission_type == fcE_MISSION_TYPE.DeathMatch)
            {
                return;
            }
            
            if (fcSingleton<fcNetManager>.Instance._net_client_chat.p_IsConnected == false)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_NotCommunityServer", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if (fcSingleton<fcPartyManager>.Instance.p_party_info.GetIsPlaying())
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_14"), fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            // The title bar collider is turned off before the invite window opens. SetReadyPlayer
            // turns it back on when a non-master unreadies.
            fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(false);
            
            if (_invite_window == null)
            {
                // The invite window is created once under this object and reused afterwards.
                _invite_window = _CreateObject<fcUIM_InviteWindow>("UIM_Raid_FriendWindow");
            }

            _invite_window.Show(true, true, _SendInviteCallBack);
        }
        else if (strName == _btn_start)
        {
            if (!fcPlayerInfo.CheckStartSingle(fcSingleton<fcPartyManager>.Instance.p_party_info._mission))
            {
                return;
            }
            

            // A non-master who is already ready sends !is_ready, which is false, so this click
            // unreadies directly without the skill selection. A master, or a non-master not yet
            // ready, goes to skill selection, and CheckStartBattle runs as its callback.
            if (!fcSingleton<fcPartyManager>.Instance.p_party_info.p_my_party_info.player_info.is_master && fcSingleton<fcPartyManager>.Instance.is_ready)
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid)
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RaidPartyPlayerReadyReq(!fcSingleton<fcPartyManager>.Instance.is_ready); // 현재 레디 상태의 반대를 보낸다.
                }
                else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch)
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_DeathMatchPartyPlayerReadyReq(!fcSingleton<fcPartyManager>.Instance.is_ready); // 현재 레디 상태의 반대를 보낸다.
                }
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_select_skill.Show(true, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._deck_type, CheckStartBattle);
            }
        }
    }

    /// <summary>
    /// With get_info true, a missing party mission is first filled from the player's selected
    /// mission. The party's player list is then requested by party number, using the raid or
    /// death-match packet. The manager's SetData and the title refresh run either way.
    /// </summary>
    public void SetData(bool get_info = false)
    {
        if(get_info == true)
        {
            if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission == null)
            {
                fcSingleton<fcPartyManager>.Instance.p_party_info._mission = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
            }

            if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.Raid)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_GetRaidPartyPlayersReq(fcSingleton<fcPartyManager>.Instance.p_party_info._no);
            }
            else if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.DeathMatch)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_GetDeathMatchPartyPlayersReq(fcSingleton<fcPartyManager>.Instance.p_party_info._no);
            }
        }

        fcSingleton<fcPartyManager>.Instance.SetData(fcE_UI_TYPE.M_Raid);
        _UpdateUI();
    }

    /// <summary>
    /// Only OK acts. With a null mission no remove packet is sent, but the scene still closes. Any
    /// mission type other than Raid sends the death-match remove.
    /// </summary>
    private void _QuitPartyMessage(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
    {
        if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
        {
            //PT_CS_REMOVE_RAID_PARTY_PLAYER_REQ의 null 보내지 말기.
            if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission != null)
            {
                if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.Raid)
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RemoveRaidPartyPlayerReq();
                }
                else
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RemoveDeathMatchPartyPlayerReq();
                }
            }

            _Close();
        }
    }

    /// <summary>
    /// Parents the created UI under this object, so destroying this object in _Close also removes
    /// it.
    /// </summary>
    T _CreateObject<T>(string prefab_name) where T : Component
    {
        return fcSingleton<fcUIManager>.Instance.CreateUI<T>(gameObject.transform, prefab_name);
    }

    //현재 플레이어 상태 변환
    public void SetReadyPlayer(bool is_ready)
    {
        // The ready flag is stored for every player, including the master, before the master
        // returns early. For others, the start button label switches between GT_Ready_Off and
        // GT_Ready, and the title bar collider is disabled while ready.
        fcSingleton<fcPartyManager>.Instance.is_ready = is_ready;

        if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_my_party_info.player_info.is_master == true)
        {
            return;
        }

        if (fcSingleton<fcPartyManager>.Instance.is_ready == true)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_start, "GT_Ready_Off");
            fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(false);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_start, "GT_Ready");
            fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(true);
        }
    }    

    //파티장지 아닌지 체크
    public void SetPartyMasterUI()
    {
        // For the master, this shows the auto toggle, labels the button GT_Start and fills the
        // auto label from GT_Raid_Start_Auto with {Value} replaced by 3. It also registers
        // SetUpdateUI as the manager's UpdateUI callback.
        if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_my_party_info.player_info.is_master == true)
        {
            _go_toggle.SetActive(true);
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_start, "GT_Start");
            fcGameText.SetText("GT_Raid_Start_Auto");
            fcGameText.Replace("{Value}", 3.ToString());
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Auto_Label", fcGameText.p_temp_text, false);
            
            fcSingleton<fcPartyManager>.Instance.UpdateUI = SetUpdateUI;
        }
        else
        {
            _go_toggle.SetActive(false);
            _go_invite_disable.SetActive(true);
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_start, "GT_Ready");
        }

        // Called for master and non-master alike, after the role-specific UI has been set.
        fcSingleton<fcPartyManager>.Instance.SetInviteButton();
    }

    public void SetUpdateUI(bool is_vacancy)
    {
        // The disable cover is always shown for a death match. For a raid it follows is_vacancy,
        // so a true value shows the cover.
        if(fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.DeathMatch)
        {
            _go_invite_disable.SetActive(true);
        }
        else
        {
            _go_invite_disable.SetActive(is_vacancy);
        }
        
    }
    
    //UI 온오프 상태
    private void _AutoMachingOff()
    {
        _off.value = true;
        _on.value = false;
    }
    
    private void _AutoMachingOn()
    {
        _off.value = false;
        _on.value = true;
    }

    /// <summary>
    /// Runs as the skill-selection callback. It first hides that window and refreshes the skill
    /// icons with the chosen deck. The master's start is then blocked while GetStateCheck reports
    /// an Inviting, Battle or Ready state, each with its own message. Non-masters only toggle their
    /// ready state.
    /// </summary>
    public void CheckStartBattle()
    {
        fcSingleton<fcUIManager>.Instance.p_select_skill.Show(false, fcE_DECK_TYPE.None);
        UpdateSkillInfo();

        if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_my_party_info.player_info.is_master == true)
        {
            if (fcSingleton<fcPartyManager>.Instance.GetStateCheck(fcE_Party_Player_State.Inviting))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_17"), fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if (fcSingleton<fcPartyManager>.Instance.GetStateCheck(fcE_Party_Player_State.Battle))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Party_System_Message_13"), fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if (fcSingleton<fcPartyManager>.Instance.GetStateCheck(fcE_Party_Player_State.Ready))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_11"), fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.Raid)
            {
                //최대 인원수 일 경우 상태 상관 없이 게임 시작
                if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.Count == fcSingleton<fcPartyManager>.Instance.p_party_info._mission._max_player_count)
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_StartRaidBattleReq(fcSingleton<fcPartyManager>.Instance.p_party_info._mission._key);
                }
                else
                {
                    if (_on.value == true)
                    {
                        if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission != null)
                        {
                            // With auto-match on, a lone player creates a new raid party, and a
                            // larger party searches for more players for the same mission.
                            if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.Count == 1)
                            {
                                fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_CreateRaidPartyReq(fcSingleton<fcPartyManager>.Instance.p_party_info._mission._key);
                            }
                            else
                            {
                                fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_FindRaidPartyPlayersReq(fcSingleton<fcPartyManager>.Instance.p_party_info._mission);
                            }
                        }
                    }
                    else
                    {
                        // With auto-match off and the party not full, a confirm box asks first,
                        // and _HardMission starts the battle only on OK.
                        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Raid_Hard_Mission_Message", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _HardMission);
                    }
                }
            }
            else if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.DeathMatch)
            {
                //시작
                if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.Count == fcSingleton<fcPartyManager>.Instance.p_party_info._mission._max_player_count)
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_StartRaidBattleReq(fcSingleton<fcPartyManager>.Instance.p_party_info._mission._key);
                    return;
                }              

                //매칭만.
                if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.Count == 1)
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_CreateDeathMatchPartyReq();
                }
                else
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_FindDeathMatchPartyPlayersReq(fcSingleton<fcPartyManager>.Instance.p_party_info._mission);
                }
            }
        }
        else
        {
            if (fcSingleton<fcPartyManager>.Instance.GetStateCheck(fcE_Party_Player_State.Battle))
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Party_System_Message_13"), fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            // The request type comes from the player's selected mission data, not the party's
            // mission, and sends the opposite of the current ready flag.
            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RaidPartyPlayerReadyReq(!fcSingleton<fcPartyManager>.Instance.is_ready); // 현재 레디 상태의 반대를 보낸다.
            }
            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_DeathMatchPartyPlayerReadyReq(!fcSingleton<fcPartyManager>.Instance.is_ready); // 현재 레디 상태의 반대를 보낸다.
            }
        }
    }


    /// <summary>
    /// Only OK continues. A lone player starts through the battle handler's ordinary start request,
    /// and a party starts through the party raid start request, both keyed by the party mission.
    /// </summary>
    void _HardMission(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
    {
        if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
        {
            return;
        }

        if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.Count == 1)
        {
            //레이드 동일 함수
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(fcSingleton<fcPartyManager>.Instance.p_party_info._mission._key, false);
        }
        else
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_StartRaidBattleReq(fcSingleton<fcPartyManager>.Instance.p_party_info._mission._key);
        }
    }

    /// <summary>
    /// Does nothing when no mission is set. A death match title is built as the mission name
    /// followed by the rank text in parentheses. A raid uses the mission's own name, and any other
    /// type leaves the title unchanged.
    /// </summary>
    void _UpdateUI()
    {
        if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission == null)
        {
            return;
        }

        if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.DeathMatch)
        {
            string text = fcSingleton<fcGameText>.Instance.GetText("Mission_Name_DeathMatch");
            text = text + "(" + fcSingleton<fcGameText>.Instance.GetText("GT_DeathMatch_Enter_Rank") + ")";
            fcSingleton<fcUIManager>.Instance.p_titlebar.SetTilteLabel(text);
        }
        else if(fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.Raid)
        {
            fcSingleton<fcUIManager>.Instance.p_titlebar.SetTilteLabel(fcSingleton<fcPartyManager>.Instance.p_party_info._mission.p_name);
        }
    }  

    /// <summary>
    /// Fills nine slots, Skill_0 to Skill_8, under UI_Confirm/SkillList from the selected mission's
    /// deck. The icon is cleared when there is no deck, no entry for the slot, a skill key of 0, no
    /// owned skill or grade 0, or no skill data.
    /// </summary>
    public void UpdateSkillInfo()
    {
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data == null)
        {
            return;
        }

        List<fcSkillSlotInfo> _skill_deck_info = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._deck_type);

        GameObject root = fcGameObject.FindChild(gameObject, "UI_Confirm");
        root = fcGameObject.FindChild(root, "SkillList");

        // This count must match the number of Skill_ children in the prefab, because each
        // FindChild result is used without a null check.
        int max_skill_count = 9;

        for (int i = 0; i < max_skill_count; i++)
        {
            GameObject _slot_obj = fcGameObject.FindChild(root, "Skill_" + i.ToString());
            GameObject lock_object = fcGameObject.FindChild(_slot_obj, "Lock");
            if (lock_object != null)
            {
                // The restriction check takes a 1-based index, so slot i = 0 is checked as index
                // 1. The lock shows when the check returns a value above 0 for the hero's level.
                lock_object.SetActive((fcSingleton<fcDataManager>.Instance._other_data.CheckSkillstoneIndexRestrictionLevel(i + 1, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level) > 0));
            }

            UITexture _icon_texture = null;

            fcGameObject.FindComponent<UITexture>(_slot_obj, "Icon", ref _icon_texture);

            //데이터가 없으면 텍스쳐도 없음.. 그럼 클리어 시켜준다.
            if (_skill_deck_info == null)
            {
                _icon_texture.mainTexture = null;
                continue;
            }


            // Entries are matched by _slot_index rather than list position, so deck order does not
            // matter. Find returns the first match.
            fcSkillSlotInfo temp_info = _skill_deck_info.Find(item => item._slot_index == i);
            if (temp_info == null || temp_info._skill_key == 0)
            {
                _icon_texture.mainTexture = null;
                continue;
            }

            fcSkill skill_info = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(temp_info._skill_key);
            if (skill_info == null || skill_info.p_skill_grade == 0)
            {
                _icon_texture.mainTexture = null;
                continue;
            }

            fcDataInfoSkill _data_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(temp_info._skill_key, fcE_DATAINFO_TYPE.Skill);
            if (_data_info == null)
            {
                _icon_texture.mainTexture = null;
                continue;
            }

            fcSingleton<fcUIManager>.Instance.CreateTexture(_icon_texture, _data_info._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        }
    }

    /// <summary>
    /// Returns false both when no mission is selected, silently, and when the deck is missing or
    /// empty, with a message.
    /// </summary>
    bool _CheckSkillStone()
    {
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data == null)
        {
            return false;
        }

        List<fcSkillSlotInfo> _skill_deck_info = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._deck_type);

        if(_skill_deck_info == null || _skill_deck_info.Count == 0)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Check_SkillStone", fcE_MESSAGE_BOX_TYPE.OK);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Order of steps: the party music is swapped back to the main music, the shared view is
    /// destroyed, the manager closes the party scene and the next scene is chosen. Object.Destroy
    /// on this object takes effect at the end of the frame, so SceneMoveBack still runs on a live
    /// object.
    /// </summary>
    void _Close()
    {
        fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.PartyScene);
        fcSingleton<fcSoundManager>.Instance.PlayMainSound();

        if (fcSingleton<fcPartyManager>.Instance.p_party_view != null)
        {
            Object.Destroy(fcSingleton<fcPartyManager>.Instance.p_party_view.gameObject);
        }

        fcSingleton<fcPartyManager>.Instance.ClosePartyScene();
        SceneMoveBack();
        Object.Destroy(gameObject);
    }

    /// <summary>
    /// Returns to the reserved scene when one is set. Otherwise it opens the stage scene on the
    /// death-match part or the world map, depending on the selected mission's type.
    /// </summary>
    private void SceneMoveBack()
    {
        if (fcSingleton<fcUIManager>.Instance.p_reservation_scene != fcE_UI_TYPE.None)
        {
            fcSingleton<fcUIManager>.Instance.MovePrevScene();
        }
        else
        {
            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch)
            {                
                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, (int)fcE_UI_PART.DeathMatch);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, (int)fcE_UI_PART.WorldMap);
            }
        }
    }

    #region 초대
    /// <summary>
    /// Public entry point so invites from outside the invite window pass through the same checks
    /// and send path.
    /// </summary>
    public void SendIvite(string user_name)
    {
        _SendInviteCallBack(user_name);
    }

    private void _SendInviteCallBack(string user_name)
    {
        // A player cannot invite themselves.
        if (user_name == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_15"), fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        List<GameObject> _objs = new List<GameObject>();
        // Searches from the parent object, so the player item objects must be found under the
        // parent, not under this object.
        fcGameObject.FindChilds(gameObject.transform.parent.gameObject, "UIM_Party_PlayerItem", ref _objs);

        for (int i = 0; i < _objs.Count; i++)
        {
            fcUIM_Party_PlayerList_Item item_window = _objs[i].GetComponent<fcUIM_Party_PlayerList_Item>();

            // An active slot already holding this name stops the invite. Message 8 shows when that
            // slot has no member info yet, and message 13 shows otherwise.
            if (item_window.gameObject.activeSelf && item_window.p_sender_name == user_name)
            {
                if (item_window.p_member_info == null || item_window.p_member_info.player_info == null)
                {
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_8"), fcE_MESSAGE_BOX_TYPE.OK);
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_13"), fcE_MESSAGE_BOX_TYPE.OK);
                }
               
                return;
            }

            // GetEmptyIndex is queried on every pass. The first item whose p_index equals it takes
            // the name, and the scan ends there.
            if (item_window.p_index != fcSingleton<fcPartyManager>.Instance.GetEmptyIndex())
            {
                continue;
            }

            item_window.p_sender_name = user_name;

            break;
        }

        // A death match sends a 16-bit binary cast with the mission key and 0. Other missions send
        // a scalar party invitation carrying the mission key.
        if(fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.DeathMatch)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastBinary16_Death_Match_Req(user_name, fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_INVITATION, fcSingleton<fcPartyManager>.Instance.p_party_info._mission._key, 0);
        }
        else
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(user_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_INVITATION, fcSingleton<fcPartyManager>.Instance.p_party_info._mission._key);
        }
        
        
        // Checked because SendIvite can run before the invite window has ever been created.
        if (_invite_window != null)
        {
            _invite_window.Show(false, true);
        }
    }
    #endregion   
}
