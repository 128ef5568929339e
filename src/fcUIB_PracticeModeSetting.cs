/*
 * Runs the training zone setup window. It lists the local hero and every other training zone hero,
 * lets each be given a team, and sends the setup, monster additions and player invitations to the
 * server. Awake wires the buttons, fills the monster popup from the training zone monster keys and
 * the kill count popup from the configured counts, then sets the localized labels. Picking a
 * monster sends a request at once and hides the window. OK gathers each row's battle uid and team,
 * plus the chosen kill score, into one request. Show(true) rebuilds the rows through UpdateUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIB_PracticeModeSetting : MonoBehaviour
{
    const string _btn_ok = "BTN_OK";
    const string _btn_back = "FullBG_Back";
    const string _btn_close = "BTN_Close";
    const string _btn_player_invite = "BTN_PlayerInvite";
    const string _btn_ai_invite = "BTN_AIInvite";
    const string _btn_battle_type = "BTN_BattleType";

    fcUIM_InviteWindow _invite_window;

    fcUIScrollView _practice_scroll_view;
    UIPopupList _ai_popup_list;

    UILabel _ai_text;
    UILabel _invite_text;
    UILabel _apply_text;

    UIPopupList _type_popup_list;
    UILabel _type_text;

    /// <summary>
    /// Each flag swallows the first change event of its popup. That first event sends no monster
    /// request and only sets the kill count label to the reset text.
    /// </summary>
    bool _init_change = false;
    bool _init_change2 = false;

    /// <summary>
    /// Time of the last accepted OK press, used for a 3 second cooldown.
    /// </summary>
    float _deley_time_apply = 0.0f;

    void Awake()
    {
        GameObject btn_ok = fcUIEventButton.EventClick(gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
        if (null != btn_ok)
            fcGameObject.FindComponent<UILabel>(btn_ok, "Label", ref _apply_text);

        fcUIEventButton.EventClick(gameObject, _btn_back, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_close, fcE_SOUND_TYPE.Button);

        GameObject player_invite = fcUIEventButton.EventClick(gameObject, _btn_player_invite, fcE_SOUND_TYPE.Button);
        if (null != player_invite)
            fcGameObject.FindComponent<UILabel>(player_invite, "Label", ref _invite_text);

        fcGameObject.FindComponent<fcUIScrollView>(gameObject, "ScrollView", ref _practice_scroll_view);

        GameObject ai_invite = fcGameObject.FindChild(gameObject, _btn_ai_invite);

        fcGameObject.FindComponent<UIPopupList>(ai_invite, _btn_ai_invite, ref _ai_popup_list);
        fcGameObject.FindComponent<UILabel>(ai_invite, "Label", ref _ai_text);


        _ai_popup_list.Clear();
        // Keys without character data are skipped, so the popup can hold fewer entries than keys;
        // each item's data is the key sent in the add request.
        foreach (var key in fcSingleton<fcDataManager>.Instance._other_data._training_zone_monster_key)
        {
            var character_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(key, fcE_DATAINFO_TYPE.Character);
            if (null == character_info)
                continue;

            _ai_popup_list.AddItem(character_info.p_name, key);
        }
        EventDelegate.Add(_ai_popup_list.onChange, () =>
        {
            if (_init_change)
            {
                // Puts the generic monster text back on the label instead of showing the picked
                // name.
                _ai_text.text = fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_Monster");

                int key = (int)_ai_popup_list.data;

                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Trainingzone.Packet_AddMonsterTrainingzoneReq(key);
                Show(false);
            }
            else
                _init_change = true;
        });


        GameObject match_list = fcGameObject.FindChild(gameObject, _btn_battle_type);

        fcGameObject.FindComponent<UIPopupList>(match_list, _btn_battle_type, ref _type_popup_list);
        fcGameObject.FindComponent<UILabel>(match_list, "Label", ref _type_text);

        _type_popup_list.Clear();

        // Each count is both the label and the item data; the data is later cast back to int as
        // the kill score.
        for (int i = 0; i < fcSingleton<fcDataManager>.Instance._other_data._training_zone_kill_count.Count; i++)
        {
            _type_popup_list.AddItem(fcSingleton<fcDataManager>.Instance._other_data._training_zone_kill_count[i].ToString(), fcSingleton<fcDataManager>.Instance._other_data._training_zone_kill_count[i]);
        }
        
        EventDelegate.Add(_type_popup_list.onChange, () =>
        {
            if (_init_change2 )
                _type_text.text = ((int)_type_popup_list.data).ToString();
            else
            {
                _init_change2 = true;

                _type_text.text = fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_ResetTeamScore");
            }
        });

        ResetUILabel();
    }

    void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", "GT_TrainingZone_Title", true);
        if (null != _invite_text)
            _invite_text.text = fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_Invite");
        if (null != _ai_text)
            _ai_text.text = fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_Monster");
        if (null != _apply_text)
            _apply_text.text = fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_Apply");
    }

    #region Button_Process
    void Event_Click(string click_name)
    { 
        switch(click_name)
        {
            case _btn_ok:
                {
                    // A press at 10.0 s after one accepted at 8.5 s is ignored (1.5 < 3); a press
                    // at 11.6 s is accepted and restarts the timer.
                    if ((Time.realtimeSinceStartup - _deley_time_apply) < 3.0f)
                        return;

                    _deley_time_apply = Time.realtimeSinceStartup;

                    List<TrainingzoneHeroInfoData> hero_info = new List<TrainingzoneHeroInfoData>();
                    // Walks the rows built by UpdateUI, skipping any without an fcUIB_PracticeItem
                    // or a character.
                    int max_size = _practice_scroll_view.GetChildCount();
                    for (int idx = 0; idx < max_size; ++idx )
                    {
                        fcUIB_PracticeItem item = _practice_scroll_view.GetChild<fcUIB_PracticeItem>(idx);

                        if (null == item)
                            continue;

                        if (null == item.p_set_info)
                            continue;

                        TrainingzoneHeroInfoData data = new TrainingzoneHeroInfoData();

                        // Narrows the battle uid to short to fit the packet field.
                        data.battle_uid = (short)item.p_set_info.p_battle_uid;
                        data.team_id = item.p_team_id;

                        hero_info.Add(data);
                    }

                    // Falls back to the deathmatch kill count when no kill count item is selected.
                    int kill_score = fcSingleton<fcDataManager>.Instance._other_data._deathmatch_kill_count;
                    if (null != _type_popup_list.data)
                        kill_score = (int)_type_popup_list.data;

                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_Trainingzone.Packet_SetTrainingzoneHeroInfoReq(hero_info, kill_score);

                    gameObject.SetActive(false);
                }
                break;
            case _btn_close:
            case _btn_back:
                {
                    gameObject.SetActive(false);
                }
                break;
            case _btn_player_invite:
                {
                    // Refuses invites once the training zone hero count reaches the configured
                    // maximum.
                    if (fcSingleton<fcTrainingzoneManager>.Instance.p_hero_list.Count >= fcSingleton<fcDataManager>.Instance._other_data._max_trainingzone_player_count)
                    {
                        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage("GT_TrainingZone_Error_Max", fcE_MESSAGE_BOX_TYPE.OK, null);
                        return;
                    }
                    // Creates the invite window on first use and reuses it afterwards.
                    if (null == _invite_window)
                        _invite_window = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_InviteWindow>(gameObject.transform, "UIM_Raid_FriendWindow", true);

                    _invite_window.Show(true, false, _SendInviteCallBack);
                }
                break;
        }
    }

    /// <summary>
    /// Rejects the player's own name and anyone already present as a battle character. Otherwise it
    /// sends a training invitation carrying the local player number.
    /// </summary>
    void _SendInviteCallBack(string user_name)
    {
        if (user_name == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name )
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Raid_System_Message_15", fcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }

        fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(user_name);
        if (null != character)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_TrainingZone_Error_Exist", fcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }

        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(user_name, fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_INVITATION, (long)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no);
    }
    #endregion

    public void Show(bool is_show)
    {
        gameObject.SetActive(is_show);

        if ( is_show )
            UpdateUI();
    }

    public void UpdateUI()
    {
        // Skips rebuilding while hidden; Show(true) activates the window first, so its call goes
        // through.
        if (false == gameObject.activeSelf)
            return;

        // Rebuilds from scratch. The local hero always gets the first row and is skipped in the
        // loop, so it appears once.
        _practice_scroll_view.DeleteItemAll();

        fcUIB_PracticeItem item = _practice_scroll_view.AddItem<fcUIB_PracticeItem>("PracticeModePlayerInfo_Item");
        item.SetData(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);

        foreach(var hero in fcSingleton<fcTrainingzoneManager>.Instance.p_hero_list.Values)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero == hero)
                continue;

            item = _practice_scroll_view.AddItem<fcUIB_PracticeItem>("PracticeModePlayerInfo_Item");
            item.SetData(hero);
        }

        // Lays the rows out from the top.
        _practice_scroll_view.AfterDo(UIWidget.Pivot.Top);
    }
}
