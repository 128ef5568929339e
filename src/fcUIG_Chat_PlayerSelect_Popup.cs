/*
 * Shows a popup of actions for a player picked from a chat line. SetData stores the target's name
 * and number and picks a layout. A raid or death-match party master, or the training zone host,
 * gets five buttons (info, whisper, friend, party invite, block); everyone else gets the four
 * without invite. SetData then positions and labels the buttons and plays the open tween. Because
 * button names are assigned in SetData, Event_Click can match a button only after SetData has run.
 * Most actions close the popup; block and paths that stop with a message leave it open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIG_Chat_PlayerSelect_Popup : MonoBehaviour
{
    private const string _touch_collider = "TouchCollider";

    /// <summary>
    /// For each visible button after the first, buttons are spaced 80 further apart and the
    /// background grows by 80, while the title and first button move up by half that step (40).
    /// </summary>
    private const int _size_gap = 80;
    private const int _start_point_btn = -210;
    private const int _start_point_title = -116;
    private const int _size_back = 226;

    private const int _max_btn = 5;

    /// <summary>
    /// Set by SetData; the party invite name stays empty in the four-button layout.
    /// </summary>
    private string _btn_Info            = String.Empty;
    private string _btn_whisper         = String.Empty;
    private string _btn_req_friend      = String.Empty;
    private string _btn_req_party       = String.Empty;
    private string _btn_block           = String.Empty;
    private List<GameObject> _btn_list  = new List<GameObject>();

    private string _player_name         = String.Empty;
    private UInt64 _player_no           = 0;

    /// <summary>
    /// Show plays this tween, and SetData is what assigns it.
    /// </summary>
    protected fcUITween _ts;
    private GameObject _prefab = null;

    void Awake()
    {
        // Registers the background collider, whose click closes the popup.
        fcUIEventButton.EventClick(gameObject, _touch_collider);

        // The button prefab is created before the loop below looks up Popup_Btn_1 to Popup_Btn_5.
        LoadPrefab("UIG_Player_Popup_Button");

        // Buttons that are not found are skipped, so _btn_list can hold fewer than five and
        // SetButtonPosition touches only those found.
        for (int i = 1; i <= _max_btn; ++i )
        {
            GameObject obj = fcGameObject.FindChild(gameObject, "Popup_Btn_" + i);
            if (obj == null) continue;

            _btn_list.Add(obj);
        }
    }

    private void Event_Click(string strName)
    {
        if (strName == _btn_Info)            //INFO
        {
            // Info is refused while the smithing screen is open.
            if(fcUIManager.Instance.m_iCurUIType == (Int32)fcE_UI_TYPE.M_HeroInfo_Smithing)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_ITEM_MAKER_UNUSABLE", fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }

            // A player number of zero sends no request; the popup just closes.
            if (_player_no > 0)
            {
                // In the main scene, on the raid screen, when the target is in the party, the
                // cached hero info is shown in the title bar instead of being requested from the
                // server.
                if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene &&
                    fcUIManager.Instance.m_iCurUIType == (Int32)fcE_UI_TYPE.M_Raid &&
                    fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.ContainsKey(_player_no))
                {
                    if (fcPlayerInfo.Instance.p_other_hero_info.ContainsKey(_player_no)) 
                        fcUIManager.Instance.p_titlebar.SetOtherHeroInfo(fcPlayerInfo.Instance.p_other_hero_info[_player_no], fcPlayerInfo.Instance.p_other_hero_equip_info[_player_no]);

                    Show(false);
                    return;
                }
                
                // Any other case asks the server for the target's hero info, shown as an info
                // popup.
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroInfoReq(_player_no, 0, fcE_HERO_INFO_TYPE.Normal, fcE_PLAYER_INFO_TYPE.InfoPopup);
            }
            Show(false);
        }
        else if(strName == _btn_req_friend)  //FRIEND_REQUEST
        {
            if (fcUIManager.Instance.m_iCurUIType == (Int32)fcE_UI_TYPE.M_HeroInfo_Smithing)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Use_Position", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            fcUIM_Friend.RequestFriend(_player_name);
            Show(false);
        }
        else if (strName == _btn_whisper)    //Whisper
        {
            // Whispering yourself is ignored, but the popup still closes.
            if (_player_name != fcPlayerInfo.Instance.p_base_info.m_name)
            {
                fcUIManager.Instance.p_chat.SetUserWhisper(_player_name);
            }
            Show(false);
        }
        else if (strName == _btn_req_party)  //Party Request
        {
            SendInvite();
            Show(false);
        }
        else if (strName == _btn_block)      //Block
        {
            // Checks run in order: not yourself, not already blocked, list below the configured
            // maximum. Then the name is added and saved under the player's option key, any game
            // friend with that name is deleted, and a confirmation is shown.
            if(fcPlayerInfo.Instance.m_PlayerHero.p_name == _player_name)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_User_Block_Me", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if(fcUserConfig.Instance.p_block_name_list.Contains(_player_name) == true)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_User_Block_Already", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if(fcUserConfig.Instance.p_block_name_list.Count >= fcDataManager.Instance._other_data._max_block_user_name)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_User_Block_Max", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            fcUserConfig.Instance.p_block_name_list.Add(_player_name);
            fcUserConfig.Instance.SaveBlockName(fcPlayerInfo.Instance.p_save_option_key);

            if(fcPlayerInfo.Instance.p_game_friend_list.ContainsKey(_player_name) == true)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_DeleteBuddyReq(fcPlayerInfo.Instance.p_game_friend_list[_player_name].player_no);
            }

            fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_User_Block_Complete", fcE_MESSAGE_BOX_TYPE.OK);
        }
        else if (strName == _touch_collider) //구멍
        {
            Show(false);
        }
    }

    void LoadPrefab(string PrefabName)
    {
        // Reuses the loaded instance when its name matches the requested one.
        if (_prefab != null && PrefabName == _prefab.name) return;

        _prefab = fcUIManager.Instance.CreateUI(gameObject.transform, PrefabName);
        _prefab.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Shows the first num buttons and hides the rest. For num 5: title y -116+160=44, background
    /// 226+320=546, buttons at -50, -130, -210, -290, -370. For num 4: title y 4, background 466,
    /// buttons at -90, -170, -250, -330, and the fifth is hidden.
    /// </summary>
    private void SetButtonPosition(int num)
    {
        GameObject obj = fcGameObject.FindChild(gameObject, "NickName_Label");
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, _start_point_title + ((num - 1) * 40), obj.transform.localPosition.z);

        UISprite btn_back = null;
        // The background sprite lookup may fail, so the height is set only when it is found.
        fcGameObject.FindComponent<UISprite>(gameObject, "UIG_Player_Popup_Button", ref btn_back, false);
        if (btn_back != null)
        {
            btn_back.height = _size_back + ((num - 1) * _size_gap);
        }

        float start_point = _start_point_btn + ((num - 1) * 40);

        for (int i = 0; i < _btn_list.Count; i++ )
        {
            if (i < num)
            {
                _btn_list[i].SetActive(true);
                _btn_list[i].transform.localPosition = new Vector3(_btn_list[i].transform.localPosition.x, start_point - (i * _size_gap), _btn_list[i].transform.localPosition.z);
            }
            else
                _btn_list[i].SetActive(false);
        }
    }

    public void SetData(string name, UInt64 num)
    {
        _player_name = name;
        _player_no   = num;

        // The five-button layout, with party invite, is used only when the local player can
        // invite.
        if (IsPartyMission() == true || IsTrainingZone())
        {
            SetButtonPosition(5);
            _btn_Info       = "Popup_Btn_1";
            _btn_whisper    = "Popup_Btn_2";
            _btn_req_friend = "Popup_Btn_3";
            _btn_req_party  = "Popup_Btn_4";
            _btn_block      = "Popup_Btn_5";

            fcUIEventButton.EventClick(gameObject, _btn_Info);
            fcUIEventButton.EventClick(gameObject, _btn_req_friend);
            fcUIEventButton.EventClick(gameObject, _btn_whisper);
            fcUIEventButton.EventClick(gameObject, _btn_req_party);
            fcUIEventButton.EventClick(gameObject, _btn_block);

            fcUIManager.Instance.SetSprite(gameObject, _btn_Info      , "BTN_Sub_Normal01");
            fcUIManager.Instance.SetSprite(gameObject, _btn_req_friend, "BTN_Sub_Normal01");
            fcUIManager.Instance.SetSprite(gameObject, _btn_whisper   , "BTN_Sub_Normal01");
            fcUIManager.Instance.SetSprite(gameObject, _btn_req_party , "BTN_Sub_Normal01");
            fcUIManager.Instance.SetSprite(gameObject, _btn_block     , "BTN_Sub_Normal02");
        }
        else
        {
            SetButtonPosition(4);
            _btn_Info       = "Popup_Btn_1";
            _btn_whisper    = "Popup_Btn_2";
            _btn_req_friend = "Popup_Btn_3";
            _btn_block      = "Popup_Btn_4";
            // Cleared so a name left by an earlier five-button call no longer maps to the invite
            // action.
            _btn_req_party  = String.Empty;

            fcUIEventButton.EventClick(gameObject, _btn_Info);
            fcUIEventButton.EventClick(gameObject, _btn_req_friend);
            fcUIEventButton.EventClick(gameObject, _btn_whisper);
            fcUIEventButton.EventClick(gameObject, _btn_block);

            fcUIManager.Instance.SetSprite(gameObject, _btn_Info      , "BTN_Sub_Normal01");
            fcUIManager.Instance.SetSprite(gameObject, _btn_req_friend, "BTN_Sub_Normal01");
            fcUIManager.Instance.SetSprite(gameObject, _btn_whisper   , "BTN_Sub_Normal01");
            fcUIManager.Instance.SetSprite(gameObject, _btn_block     , "BTN_Sub_Normal02");
        }

        // Found before Show(true), which plays this tween.
        _ts = fcGameObject.FindComponent<fcUITween>(gameObject, "button", ref _ts, true);

        Show(true);

        ResetUILabel();
    }

    public void ResetUILabel()
    {
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_Info       , "GT_OtherPlayer_Info", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_req_friend , "GT_Friend_FriendRequest", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_whisper    , "GT_Chat_Tap_Whisper", true);
        // The invite label is set only when the same conditions as the five-button layout hold.
        if(IsPartyMission() == true || IsTrainingZone())
        {
            fcUIManager.Instance.SetUILabelButton(gameObject, _btn_req_party , "GT_Party_Invite", true);
        }
        fcUIManager.Instance.SetUILabelButton(gameObject, _btn_block     , "GT_User_Block", true);
        fcUIManager.Instance.SetUILabel(gameObject, "NickName_Label", _player_name, false);
    }

    /// <summary>
    /// Opening activates the object and tweens forward. Closing tweens in reverse and deactivates
    /// the object when the tween completes.
    /// </summary>
    public void Show(bool is_show)
    {
        if(is_show == true)
        {
            gameObject.SetActive(true);
            _ts.Forward();
        }
        else
        {
            _ts.Reverse(delegate ()
            {
                gameObject.SetActive(false);
            });
        }
    }

    /// <summary>
    /// True only when party info, own player info and mission all exist, the local player is party
    /// master, and the mission is Raid or DeathMatch.
    /// </summary>
    private bool IsPartyMission()
    {
        if (fcPartyManager.Instance.p_party_info.p_my_party_info != null && fcPartyManager.Instance.p_party_info.p_my_party_info.player_info != null && fcPartyManager.Instance.p_party_info._mission != null)
        {
            if (fcPartyManager.Instance.p_party_info.p_my_party_info.player_info.is_master == false) return false;

            if (fcPartyManager.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.Raid || fcPartyManager.Instance.p_party_info._mission._mission_type == fcE_MISSION_TYPE.DeathMatch)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only when the selected mission is a training zone and the training zone manager reports
    /// the local player as host.
    /// </summary>
    private bool IsTrainingZone()
    {
        if(fcPlayerInfo.Instance.p_select_mission_data == null)
        {
            return false;
        }

        bool is_training = false;
        if (fcPlayerInfo.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone)
        {
            is_training = fcTrainingzoneManager.Instance.p_is_host;
        }

        return is_training;
    }

    /// <summary>
    /// In a training zone, inviting yourself or a character already present in battle is refused;
    /// otherwise a training invitation carrying your player number goes to the target. Outside it,
    /// the checks run in order: raid stamina, chat server connection, party not already playing.
    /// The invite is then sent through the raid UI, and only if that UI exists.
    /// </summary>
    private void SendInvite()
    {
        if(IsTrainingZone() == true)
        {
            if(_player_name == fcPlayerInfo.Instance.p_base_info.m_name)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Raid_System_Message_15", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            fcCharacter player = fcBattleManager.Instance.GetCharacter(_player_name);
            if (player != null)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_TrainingZone_Error_Exist", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(_player_name, fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_INVITATION, (Int64)fcPlayerInfo.Instance.p_base_info.m_player_no);
        }
        else
        {
            fcDataInfoMission mission_data = fcPartyManager.Instance.p_party_info._mission;
            if (mission_data._mission_type == fcE_MISSION_TYPE.Raid)
            {
                // The stamina of the mission's stamina type must be at least the mission's stamina
                // cost.
                if (fcPlayerInfo.Instance.p_base_info._stamina[(int)mission_data._stamina_type] < mission_data._stamina_value)
                {
                    fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Start_Mission_Error_1", fcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }
            }

            if (fcSingleton<fcNetManager>.Instance._net_client_chat.p_IsConnected == false)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_NotCommunityServer", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if (fcPartyManager.Instance.p_party_info.GetIsPlaying())
            {
                fcUIManager.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_14", true), fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if(fcUIManager.Instance.p_raid_ui != null)
            {
                fcUIManager.Instance.p_message_box.ShowMessageFromGameText("GT_Party_Request_Complete", fcE_MESSAGE_BOX_TYPE.OK);
                fcUIManager.Instance.p_raid_ui.SendIvite(_player_name);
            }
        }
    }
}
