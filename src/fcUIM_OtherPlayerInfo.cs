/*
 * Shows a popup about another player's hero, with equipment, artifact, avatar, status, rank and
 * skill-stone tabs, and removes itself through a reverse tween. Awake wires the buttons, creates
 * the child views and aligns the tabs. One of the two SetCharacterData overloads must then run: it
 * sets _player_no, clears the display in _ResetUI, builds or adopts the fcCharacter held in _hero
 * through _SetCharacter, and opens the equipment tab through _SelectButton. The server-data
 * overload also sends four follow-up requests and shows a loading indicator, which SetLoading
 * hides; SetSkillData, SetSkillDeckInfo and the p_*_data setters take in later data. Clicks go
 * through Event_Click, which first lets OnBack close any open sub-window, and Close destroys the
 * object and runs _finish_call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Expects a prefab whose children carry the names looked up in Awake; a missing anchor or view
/// makes Awake throw on its first use.
/// </summary>
public class fcUIM_OtherPlayerInfo : MonoBehaviour
{
    #region _new_Add
    /// <summary>
    /// The character currently displayed, assigned by _SetCharacter; SetSkillDeckInfo and
    /// SetSkillData write into its skill controller, so it must be set before they are called.
    /// </summary>
    public fcCharacter p_hero { get { return _hero; } set { _hero = value; } }
    public fcPacket_GetPlayerRankingAck p_ranking_data { get { return _ranking_data; } set { _ranking_data = value; } }
    public fcPacket_GetPlayerEndlessScoreAck p_endless_data { get { return _endless_data; } set { _endless_data = value; } }
    public fcPacket_GetPlayerRankingMatchAck p_rankingmatch_data { get { return _rankingmatch_data; } set { _rankingmatch_data = value; } }

    /// <summary>
    /// Both parts are found under "PlayerAngelstone" and "PlayerRank" in Awake; Event_Click
    /// refreshes them when their tabs are picked, and OnBack reads the angel stone part's info
    /// window.
    /// </summary>
    public fcUIM_OtherPlayerInfo_AngelStone p_part_angelstone { get { return _part_angelstone; } set { _part_angelstone = value; } }
    public fcUIM_OtherPlayerInfo_PlayerRank p_part_player_rank { get { return _part_player_rank; } set { _part_player_rank = value; } }

    // 추가.
    public List<SkillInfo> p_skills { get { return _skills; } set { _skills = value; } }
    #endregion


    #region _Origin_Add
    // 추가 정보.
    // 타이틀
    private string _name = string.Empty;
    // 길드
    private string _guild_name = string.Empty;
    /// <summary>
    /// Holds four symbol parts paired with the four _icon textures; it is replaced by
    /// data.guild_symbol only when the guild number is positive.
    /// </summary>
    private short[] _guild_symbol = new short[4];
    /// <summary>
    /// Filled in Awake from the children "Icon_01" to "Icon_04".
    /// </summary>
    private UITexture[] _icon = new UITexture[4];
    // 국기
    private UITexture _flag;
    // 캐릭터 레벨
    private short _player_level;
    // 길드 번호
    private long _guild_no;
    // 친구 바위
    private GameObject _go_friend_rock;

    // 버튼 이름.
    private const string _btn_request_friend = "Btn_RequestFriend";
    /// <summary>
    /// Awake registers clicks on children with these names, and Event_Click compares the clicked
    /// name against the same constants, so a renamed child in the prefab stops that button's
    /// routing.
    /// </summary>
    private const string _btn_battle = "Btn_Battle";
    private const string _bg = "Back";
    // 선택 버튼.
    private const string _btn_player_rank = "OtherPlayerRank";  // 랭크 선택 버튼.
    /// <summary>
    /// The tab names also act as keys in _SelectButton: a "Select" marker is lit when its parent
    /// object carries the same name.
    /// </summary>
    private const string _btn_player_angelstone = "OtherPlayerAngelstone";          // 스킬스톤 선택 버튼.
    private const string _btn_player_equip = "OtherPlayerEquip";                      // 장비 선택 버튼.
    private const string _btn_player_artifact = "OtherPlayerArtifact";              // 아티팩트 선택 버튼.
    private const string _btn_player_avatar = "OtherPlayerAvatar";                  // 아바타 선택 버튼.
    /// <summary>
    /// Kept so that Check_Tab can move these tabs and the SetCharacterData overloads can hide the
    /// rank tab.
    /// </summary>
    private GameObject _go_btn_player_rank;
    private GameObject _go_btn_player_angelstone;
    private GameObject _go_btn_player_equip;
    private GameObject _go_btn_player_artifact;
    private GameObject _go_btn_player_avatar;
    // 선택 창.
    private fcUIM_HeroInfo_View_Equip _equip_view;                                  // 장비.
    /// <summary>
    /// A single tooltip popup shared by the equipment, artifact and avatar views; OnBack and
    /// _ResetUI hide it.
    /// </summary>
    private fcUIM_Popup_ItemInfo _popup_equip;                                      // 장비 툴팁.
    /// <summary>
    /// Unlike the other views, this one is found among existing children rather than created;
    /// _SelectButton shows or hides it for each tab.
    /// </summary>
    private fcUIM_HeroInfo_View_HeroStatus _status_view;                            // 스테이터스.
    private fcUIM_HeroInfo_View_Artifact _artifact_view;                            // 아티팩트.
    private fcUIM_HeroInfo_View_Avatar _avatar_view;                                // 아바타.
    /// <summary>
    /// The "Name" child of the status view, visible only on the equipment and avatar tabs while the
    /// status view is shown.
    /// </summary>
    private GameObject _go_status_name_bg;
    // 주인공(현재 착용 정보)
    private fcCharacter _hero;
    // 주인공 랭크 정보.
    private fcPacket_GetPlayerRankingAck _ranking_data;
    // 주인공 무한의 믭힘.
    private fcPacket_GetPlayerEndlessScoreAck _endless_data;
    // 투기장.
    private fcPacket_GetPlayerRankingMatchAck _rankingmatch_data;
    // 연출용.
    protected fcUITween _ts;
    // 파티.
    private bool _is_party;

    // 선택창(랭크, 스킬스톤)
    private fcUIM_OtherPlayerInfo_AngelStone _part_angelstone;
    private fcUIM_OtherPlayerInfo_PlayerRank _part_player_rank;

    // 스킬.
    private List<SkillInfo> _skills = new List<SkillInfo>();

    // 종료시 콜백.
    public Callback _finish_call;

    // 머리장비 착용 해제 특정상황에서 변경 해제
    public bool p_back_hide_helmet;

    // 선택 버튼.
    private List<GameObject> _select = new List<GameObject>();
    /// <summary>
    /// Matched in _SelectButton against parent names of the form "SelectObject_" plus the tab name.
    /// </summary>
    private List<GameObject> _select_obj = new List<GameObject>();
    /// <summary>
    /// Y positions for the five tab rows, in the order equipment, artifact, angel stone, rank,
    /// avatar, used by Check_Tab.
    /// </summary>
    private float[] _pos_btn_tab_y = new float[] { 464.0f, 292.0f, 120.0f, -52.0f, -225.0f};

    #region 투기장.
    /// <summary>
    /// Both SetCharacterData overloads set this before _ResetUI, which reads it for the friend rock
    /// and the battle button; SetSkillDeckInfo drops replies for any other player number.
    /// </summary>
    private ulong _player_no;
    /// <summary>
    /// The battle and friend-request buttons are shown as alternatives by _ResetUI, never both at
    /// once.
    /// </summary>
    private GameObject _go_btn_battle;
    private GameObject _go_btn_friend_request;
    #endregion

    /// <summary>
    /// Reset to 0 by the server-data overload and advanced by SetLoading.
    /// </summary>
    private int _packet;              // 추가 패킷들 관리. 

    #region Init
    /// <summary>
    /// Everything found or created here must exist before Check_Tab and before either
    /// SetCharacterData overload, since those use the buttons, views and popup without null checks.
    /// </summary>
    private void Awake()
    {
        // EventClick returns the matched child, kept so its visibility can be changed later.
        _go_btn_friend_request = fcUIEventButton.EventClick(gameObject, _btn_request_friend, fcE_SOUND_TYPE.Button);
        _go_btn_battle = fcUIEventButton.EventClick(gameObject, _btn_battle, fcE_SOUND_TYPE.Button);
        // The background click is routed to Event_Click but its object is not needed afterwards.
        fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);

        _go_btn_player_rank = fcUIEventButton.EventClick(gameObject, _btn_player_rank, fcE_SOUND_TYPE.Button);
        _go_btn_player_angelstone = fcUIEventButton.EventClick(gameObject, _btn_player_angelstone, fcE_SOUND_TYPE.Button);
        _go_btn_player_equip = fcUIEventButton.EventClick(gameObject, _btn_player_equip, fcE_SOUND_TYPE.Button);
        _go_btn_player_artifact = fcUIEventButton.EventClick(gameObject, _btn_player_artifact, fcE_SOUND_TYPE.Button);
        _go_btn_player_avatar = fcUIEventButton.EventClick(gameObject, _btn_player_avatar, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent<fcUIM_OtherPlayerInfo_AngelStone>(gameObject, "PlayerAngelstone", ref _part_angelstone, false);
        fcGameObject.FindComponent<fcUIM_OtherPlayerInfo_PlayerRank>(gameObject, "PlayerRank", ref _part_player_rank, false);
        fcGameObject.FindComponent <UITexture>(gameObject, "Flag", ref _flag, false);

        // These empty anchors supply the local scale and position copied onto each view created
        // below.
        GameObject go = fcGameObject.FindChild(gameObject, "HeroPos");
        GameObject go_item_popup = fcGameObject.FindChild(gameObject, "ItemPopupPos");
        GameObject go_artifact = fcGameObject.FindChild(gameObject, "ArtifactPos");
        GameObject go_avatar = fcGameObject.FindChild(gameObject, "AvatarPos");

        // 장비 팝업창.
        _popup_equip = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_Popup_ItemInfo").GetComponent<fcUIM_Popup_ItemInfo>();
        _popup_equip.transform.localScale = go_item_popup.transform.localScale;
        _popup_equip.transform.localPosition = go_item_popup.transform.localPosition;

        // 장비.
        _equip_view = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Equip").GetComponent<fcUIM_HeroInfo_View_Equip>();
        _equip_view.transform.localScale = go.transform.localScale;
        _equip_view.transform.localPosition = go.transform.localPosition;

        // 아티팩트.
        _artifact_view = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Artifact").GetComponent<fcUIM_HeroInfo_View_Artifact>();
        _artifact_view.transform.localScale = go_artifact.transform.localScale;
        _artifact_view.transform.localPosition = go_artifact.transform.localPosition;

        // 아바타.
        _avatar_view = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(gameObject, "UIM_HeroInfo_View_Avatar").GetComponent<fcUIM_HeroInfo_View_Avatar>();
        _avatar_view.transform.localScale = go_avatar.transform.localScale;
        _avatar_view.transform.localPosition = go_avatar.transform.localPosition;

        // 스테이터스.
        _status_view = gameObject.GetComponentInChildren<fcUIM_HeroInfo_View_HeroStatus>();
        _go_status_name_bg = fcGameObject.FindChild(_status_view.gameObject, "Name");

        // 길드 아이콘.
        for (int ii = 0; ii < 4; ii++)
        {
            // For ii from 0 to 3 the looked-up names are "Icon_01" through "Icon_04".
            fcGameObject.FindComponent<UITexture>(gameObject, "Icon_0" + (ii + 1), ref _icon[ii], false);
        }

        // 친구 바위.
        _go_friend_rock = fcGameObject.FindChild(gameObject, "rock");

        // The tween on the "Hero" child drives both the opening in SetCharacterData and the
        // closing in Close.
        _ts = fcGameObject.FindComponent<fcUITween>(gameObject, "Hero", ref _ts, true);

        // Every child named "Select" and "SelectObject" is collected, so _SelectButton can toggle
        // them by their parents' names.
        fcGameObject.FindChilds(gameObject, "Select", ref _select);
        fcGameObject.FindChilds(gameObject, "SelectObject", ref _select_obj);


        // If chat is open when this window is created, chat is hidden and the main hero view is
        // made to show the local player's hero; _finish_call then reopens chat after Close.
        if (fcSingleton<fcUIManager>.Instance.p_chat.p_is_active)
        {
            if (fcSingleton<fcUIManager>.Instance.p_main_scene_object != null)
            {
                // The local hero is redrawn only when the view was hidden, so an already visible
                // view is left as it is.
                if (!fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.gameObject.activeSelf)
                {
                    fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.gameObject.SetActive(true);
                    fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.UpdateCharacter(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, false);
                }
            }

            fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
            // Since this runs in Awake, a caller that assigns _finish_call afterwards replaces
            // this restore step.
            _finish_call = delegate ()
            {
                if (fcSingleton<fcUIManager>.Instance.p_cb_change_scene != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_cb_change_scene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType);
                }

                fcSingleton<fcUIManager>.Instance.p_chat.ToggleUI();
            };
        }

        // Needs the tab buttons found above.
        Check_Tab();
    }
    #endregion


    /// <summary>
    /// Closes the topmost sub-window, checked in the order item popup, shared tooltip, angel stone
    /// info window, and returns true if one was closed; it returns false when none is open.
    /// p_part_angelstone must have been found in Awake.
    /// </summary>
    public bool OnBack()
    {
        if (_popup_equip != null)
        {
            if (_popup_equip.gameObject.activeSelf == true)
            {
                _popup_equip.ClosePopup();
                return true;
            }
        }

        if (fcSingleton<fcUIManager>.Instance.p_tooltip.isActiveAndEnabled)
        {
            fcSingleton<fcUIManager>.Instance.p_tooltip.Close();
            return true;
        }

        if (p_part_angelstone.p_info_window != null)
        {
            if (p_part_angelstone.p_info_window != null)
            {
                if (p_part_angelstone.p_info_window.p_is_active)
                {
                    p_part_angelstone.p_info_window.Close ();
                    return true;
                }
            }
        }

        return false;
    }
    
    /// <summary>
    /// 각각의 버튼 이벤트.
    /// </summary>
    private void Event_Click(string strName)
    {
        // A click made while a sub-window is open only closes that window; for example, with the
        // item popup open, pressing Battle hides the popup and starts nothing.
        if (OnBack())
        {
            return;
        }

        if (strName == _btn_request_friend)
        {
            // _name is set only by the server-data overload, so on a fresh window opened through
            // the dummy overload the request is not sent.
            if (_name != string.Empty)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RequestBuddyReq(_name);
            }
        }
        else if (strName == _btn_battle)
        {
            #region 투기장.
            // These are the same nested conditions under which _ResetUI shows the battle button;
            // they are checked again at click time.
            if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
            {
                if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage)
                {
                    if (fcSingleton<fcUIManager>.Instance.m_iCurPart == 12)
                    {
                        if (fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match != null)
                        {
                            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match.StartMission(_player_no);
                        }
                    }
                }
            }
            #endregion

            // The window closes whether or not a match was started.
            Close();
        }
        else if (_bg == strName)
        {
            if ((_popup_equip.gameObject.activeSelf))
            {
                _popup_equip.gameObject.SetActive(false);
            }
            else
            {
                Close();
            }
        }
        // 선택 버튼 관련.
        else if (_btn_player_rank == strName)
        {
            // The rank and angel stone tabs pass false, hiding the status view; the three item
            // tabs keep it visible.
            _SelectButton(_btn_player_rank, false);
            p_part_player_rank.UpdateLabel();
        }
        else if (_btn_player_angelstone == strName)
        {
            _SelectButton(_btn_player_angelstone, false);
            p_part_angelstone.SetSkills();
        }
        else if (_btn_player_equip == strName)
        {
            // _SelectButton binds the hero to the view before its slots are redrawn here.
            _SelectButton(_btn_player_equip);
            _equip_view.UpdateItemSlots();
        }
        else if (_btn_player_artifact == strName)
        {
            _SelectButton(_btn_player_artifact);
            _artifact_view.UpdateItemSlots();
        }
        else if (_btn_player_avatar == strName)
        {
            _SelectButton(_btn_player_avatar);
            _avatar_view.UpdateItemSlots();
        }
    }

    /// <summary>
    /// _go_btn_player_rank/_go_btn_player_avatar 갯수에 따라 키우기 tab 정렬을 맞춘다.
    /// </summary>
    private void Check_Tab()
    {

        // (_go_btn_player_equip,_go_btn_player_artifact,_go_btn_player_angelstone,_go_btn_player_rank,_go_btn_player_avatar)
        // pos.Y = [464,292,120,-52,-225]

        // 게임내 아바타 on/off 체크
        if (!fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Avatar))
        {
            // Only when Avatar content is off are the five tabs moved onto the fixed rows; when it
            // is on, the prefab positions are kept.
            _go_btn_player_equip.transform.localPosition = new Vector3(_go_btn_player_equip.transform.localPosition.x, _pos_btn_tab_y[0], _go_btn_player_equip.transform.localPosition.z);
            _go_btn_player_artifact.transform.localPosition = new Vector3(_go_btn_player_artifact.transform.localPosition.x, _pos_btn_tab_y[1], _go_btn_player_artifact.transform.localPosition.z);
            _go_btn_player_angelstone.transform.localPosition = new Vector3(_go_btn_player_angelstone.transform.localPosition.x, _pos_btn_tab_y[2], _go_btn_player_angelstone.transform.localPosition.z);
            _go_btn_player_rank.transform.localPosition = new Vector3(_go_btn_player_rank.transform.localPosition.x, _pos_btn_tab_y[3], _go_btn_player_rank.transform.localPosition.z);
            _go_btn_player_avatar.transform.localPosition = new Vector3(_go_btn_player_avatar.transform.localPosition.x, _pos_btn_tab_y[4], _go_btn_player_avatar.transform.localPosition.z);
            // The avatar tab is moved to the last row and then hidden, leaving the other four rows
            // filled from the top.
            _go_btn_player_avatar.SetActive(false);

        }
    }

    /// <summary>
    /// 셀렉트 버튼 체크
    /// </summary>
    private void _SelectButton(string TabName, bool status = true)
    {
        // For the three item tabs, this gives the view the hero and level, sets a slot click
        // handler that opens the shared popup in the mode matching the tab, and registers the view
        // on the UI manager; the other tabs only toggle markers and the status view.
        if (TabName == _btn_player_equip)
        {
            // 장비 정보 갱신.
            _equip_view.SetHeroCharacter(_hero, _player_level);
            _equip_view.SetClickCallback(null,
            delegate (fcUIM_ItemSlot slot)
            {
                _popup_equip.gameObject.SetActive(true);
                // The handler reads _hero when it runs, so it shows whatever character is current
                // at click time.
                _popup_equip.ShowOtherPopup(_hero, slot.p_item_info, fcUIM_Popup_ItemInfo.eItemPopupMode.Equip);
            });

            // Close clears this registration, but not the artifact or avatar ones set below.
            fcSingleton<fcUIManager>.Instance.p_other_player_equip_view = _equip_view;
        }
        else if (TabName == _btn_player_artifact)
        {
            // 장비 정보 갱신.
            _artifact_view.SetHeroCharacter(_hero, _player_level);
            _artifact_view.SetClickCallback(null,
            delegate (fcUIM_ItemSlot slot)
            {
                _popup_equip.gameObject.SetActive(true);
                _popup_equip.ShowOtherPopup(_hero, slot.p_item_info, fcUIM_Popup_ItemInfo.eItemPopupMode.Equip_Artifact);
            });

            fcSingleton<fcUIManager>.Instance.p_other_player_artifact_view = _artifact_view;
        }
        else if (TabName == _btn_player_avatar)
        {
            // 장비 정보 갱신.
            _avatar_view.SetHeroCharacter(_hero, _player_level);
            _avatar_view.SetClickCallback(null,
            delegate (fcUIM_ItemSlot slot)
            {
                _popup_equip.gameObject.SetActive(true);
                _popup_equip.ShowOtherPopup(_hero, slot.p_item_info, fcUIM_Popup_ItemInfo.eItemPopupMode.Equip_Avatar);
            });


            fcSingleton<fcUIManager>.Instance.p_other_player_avatar_view = _avatar_view;
        }

        foreach (GameObject go in _select)
        {
            // For example, with TabName "OtherPlayerEquip" only the marker under the object named
            // OtherPlayerEquip stays active.
            go.SetActive((go.transform.parent.name == TabName) ? true : false);
        }

        foreach (GameObject go in _select_obj)
        {
            // For example, the equipment tab lights only the object under
            // "SelectObject_OtherPlayerEquip".
            go.SetActive((go.transform.parent.name == "SelectObject_" + TabName) ? true : false);
        }

        _status_view.gameObject.SetActive(status);

        // Reads activeSelf, so it has to follow the line above; on the artifact tab the status
        // view shows but the name background does not, and on the rank tab both are hidden.
        _go_status_name_bg.SetActive(_status_view.gameObject.activeSelf && (TabName == _btn_player_equip || TabName == _btn_player_avatar));

        _status_view.ResetTween();
    }

    #region 캐릭터 셋팅.
    /// <summary>
    /// Returns the window to its default state before new data is shown; _player_no must already be
    /// set, since the friend rock and battle button depend on it.
    /// </summary>
    private void _ResetUI()
    {
        p_back_hide_helmet = false;

        // 파티 상태 초기화.
        _is_party = false;

        // 주인공 랜더텍스쳐 초기화.
        fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.gameObject.SetActive(true);

        // 장비 팝업창 숨긴다.
        _popup_equip.gameObject.SetActive(false);

        // 바위 보이기 체크.
        _go_friend_rock.SetActive(((fcSingleton<fcPlayerInfo>.Instance.p_friend_info._friend_list.ContainsKey(_player_no)) || _player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no) ? true : false);

        // The remaining labels are cleared here and refilled by _SetGuildInfo and _SetCharacter.
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_request_friend, "GT_Friend_FriendRequest", true);

        // 타이틀.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "GuildName_Label", string.Empty, false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "PlayerName_Label", string.Empty, false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "PlayerLevel_Label", string.Empty, false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_HeroName", string.Empty, false);

        // 선택 버튼.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Label", "GT_Ranking", true);                    // 랭크.
        // The five tab captions are set from text keys each time, independent of the player shown.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "AngelStone_Label", "GT_ITEM_BASEVIEW_SKILLSTONE", true);      // 스킬.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Equip_Label", "GT_ITEM_BASEVIEW_EQUIP", true);          // 장비.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Artifact_Label", "GT_ITEM_BASEVIEW_ARTIFACT", true);    // 아티팩트.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Avatar_Label", "GT_ITEM_BASEVIEW_AVATAR", true);        // 아바타.

        #region 투기장.
        // The caption is set even while the button is hidden, so it is ready if the checks below
        // show it.
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_battle, "GT_Ranking_Battle", true);

        // 배틀 버튼은 기본적으로 숨겨 놓는다.
        _go_btn_battle.SetActive(false);
        // The default is friend request shown and battle hidden; they swap only when the ranking
        // match reports _player_no as one of its players.
        _go_btn_friend_request.SetActive(true);
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage)
            {
                if (fcSingleton<fcUIManager>.Instance.m_iCurPart == 12)
                {
                    if (fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match != null)
                    {
                        // 현재 투기장에 들어간 유저가 맞다면.
                        if (fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match.GetPlayerNumber(_player_no))
                        {
                            _go_btn_battle.SetActive(true);
                            _go_btn_friend_request.SetActive(false);
                        }
                    }
                }
            }
        }
        #endregion
    }

    // 일반 유저 정보.
    public void SetCharacterData(fcOtherPlayerInfo data, List<ItemProperty> items, fcCharacter hero_data = null)
    {
        // Must come before _ResetUI, which reads it.
        _player_no = data.receiver_player_no;

        _ResetUI ();

        // With a guild number of 0 or less, the name and symbol keep their previous values, but
        // _ResetUI has cleared the label and _SetGuildInfo hides the icons.
        _guild_no = data.guild_no;
        if (_guild_no > 0)
        {
            _guild_name = fcNetManager.ConvertString(data.guild_name);
            _guild_symbol = data.guild_symbol;
        }

        _SetGuildInfo();

        // Set before _GetHeroInfo, which copies _name into the character info.
        _name = fcNetManager.ConvertString(data.player_name);
        
        // Without a prebuilt character, the hero is assembled from the item list; with one, the
        // window is treated as opened from a party and the given character is shown as is.
        if (hero_data == null)
        {
            _player_level = data.player_level;

            List<fcItemInfo> item_info = new List<fcItemInfo>();
            foreach (ItemProperty property in items)
            {
                // Slots with key 0, and keys with no item data entry, are skipped, so only known
                // items reach EquipItem.
                if (property.key == 0)
                {
                    continue;
                }

                if (fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(property.key, fcE_DATAINFO_TYPE.Item) == null)
                {
                    continue;
                }

                item_info.Add(new fcItemInfo(property));
            }

            _SetCharacter(_GetHeroInfo(item_info, data.hero_key, data.hero_level, (int)data.vip_point));
        }
        else
        {
            // The level comes from the given character rather than from the packet.
            _player_level = hero_data.p_player_level;

            // Makes Close re-show and refresh the party view.
            _is_party = true;
            // 파티창 숨긴다.
            if (fcSingleton<fcPartyManager>.Instance.p_party_view != null)
            {
                fcSingleton<fcPartyManager>.Instance.p_party_view.gameObject.SetActive(false);
            }
            // The VIP level from the packet overwrites the one on the given character.
            hero_data.p_vip = fcSingleton<fcDataManager>.Instance.GetVipLevel((int)data.vip_point);
            _SetCharacter(hero_data);
        }


        // The nation code is passed as an int to select the flag.
        fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, (int)data.nation_code);

        // Opening on the equipment tab also binds _hero to the equipment view.
        _SelectButton(_btn_player_equip);

        // 패킷 얻어오기 처리.
        _packet = 0;
        // Shown before the requests below go out; SetLoading hides it.
        fcSingleton<fcUIManager>.Instance.p_loading.Show(true, false, 10);

        // 스킬 리스트 요청
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroSkillListReq(data.receiver_hero_no, data.receiver_player_no);
        // 랭크 데이터 추가 요청
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetPlayerRankingReq(data.receiver_player_no);
        // 투기장 랭크 데이터 추가 요청
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetPlayerRankingMatchReq(data.receiver_player_no);
        // 무한의 믭힘 스코어 요청
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetPlayerEndlessScoreReq(data.receiver_player_no);

        // A player with no hero number gets no rank tab.
        if (data.receiver_hero_no <= 0)
        {
            _go_btn_player_rank.SetActive(false);
        }

        // 연출용 트윈.
        if (_ts != null)
        {
            // The opening tween plays with an empty completion callback.
            _ts.Forward(delegate ()
            {
            });
        }
    }

    /// <summary>
    /// With _packet starting at 0, the first call makes it 1, passes the check and resets it to 0,
    /// so each call hides the loading indicator.
    /// </summary>
    public void SetLoading()
    {
        _packet += 1;

        if (_packet >= 0)
        {
            _packet = 0;

            fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false, 10);
        }
    }

    // 더미 유저 정보.
    public void SetCharacterData(fcCharacter data, ulong player_no, bool is_dummy = false)
    {
        // Set before _ResetUI for the same reason as in the other overload.
        _player_no = player_no;
        _ResetUI();
        _SetCharacter(data);
        _SelectButton(_btn_player_equip);

        // This overload needs no server request: the skill list is rebuilt from the character's
        // own skill controller, narrowing level, grade and reinforce level to the SkillInfo field
        // types.
        _skills.Clear();
        foreach (fcSkill skill in data.p_skill_controller.p_skill_list.Values)
        {
            SkillInfo skill_info = new SkillInfo();
            skill_info.skill_key = skill.p_data_skill._key;
            skill_info.level = (ushort)skill.p_skill_level;
            skill_info.grade = (byte)skill.p_skill_grade;
            skill_info.point = skill.p_skill_point;
            skill_info.reinforce_level = (ushort)skill.p_reinforce_level;

            _skills.Add(skill_info);
        }
        // Uses the same comparer as SetSkillData, so both paths order _skills alike.
        _skills.Sort(new OtherPlayerInfo_Angelstone_Sort());

        // Dummy players get no rank tab.
        if (is_dummy == true)
        {
            _go_btn_player_rank.SetActive(false);
        }

        if (_ts != null)
        {
            _ts.Forward(delegate ()
            {
            });
        }
    }

    /// <summary>
    /// 해당 캐릭터 스탯, 레벨 정보 갱신.
    /// </summary>
    private void _SetCharacter(fcCharacter data)
    {
        // Assigned first, because the item views and popup handlers read _hero later.
        _hero = data;

        #region 캐릭터 데이터.
        // For example, a level 30 hero shows "Lv.30 " followed by its colored name.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "PlayerName_Label", "Lv." + _hero.p_level + " " + _hero.p_color_name, false);
        if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.PlayerSkill))
        {
            // The player level label is filled only when PlayerSkill content is on and the level
            // is positive; otherwise it stays as cleared by _ResetUI.
            if (_player_level > 0)
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "PlayerLevel_Label", _player_level.ToString(), false);
            }
        }
        #endregion

        #region 스탯 표시.
        // Attack and defense are read from the character's stats and shown with float ToString
        // formatting.
        float fiATK = _hero.GetStatValue(fcE_CHARACTER_STAT_TYPE.Attack);
        float fiDEF = _hero.GetStatValue(fcE_CHARACTER_STAT_TYPE.Defense);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "HeroOffensiveLabel", fiATK.ToString(), false);          // 전투력(공격력)
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "HeroDefensiveLabel", fiDEF.ToString(), false);          // 방어력
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "HeroHitPointLabel", _hero.p_max_hp.ToString(), false);   // 체력
        #endregion

        // 랜더.
        fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.UpdateCharacter(data, true);
        // Redraws the shared main-scene hero view with this character; Close may hide that view
        // again.
        fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.SetRenderCamera(true);

        // The status view always gets the character, even while a tab keeps it hidden.
        _status_view.SetHeroCharacter(data);
    }

    /// <summary>
    /// 길드 정보.
    /// </summary>
    private void _SetGuildInfo()
    {
        // With no guild, each icon gets alpha 0, which hides it.
        if (_guild_no <= 0)
        {
            for (int ii = 0; ii < _guild_symbol.Length; ii++)
            {
                _icon[ii].color = new Color(255, 255, 255, 0);
            }
        }
        else
        {
            // With a guild, the "Guild_Icon" group replaces "No_Guild_Icon", and the name and
            // symbol parts are applied.
            fcGameObject.FindChild(gameObject, "No_Guild_Icon").SetActive(false);
            fcGameObject.FindChild(gameObject, "Guild_Icon").SetActive(true);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "GuildName_Label", _guild_name, false);
            fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon, _guild_symbol);
        }
    }

    /// <summary>
    /// 주인공 먼저.
    /// </summary>
    private fcCharacter _GetHeroInfo(List<fcItemInfo> items, int key, int level, int vip)
    {
        // 캐릭터.
        fcCharacterInfo data_char = new fcCharacterInfo();
        // The hero key selects the character data entry; the level and the already converted _name
        // complete the info.
        data_char._data_character = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>((int)key, fcE_DATAINFO_TYPE.Character);
        data_char._level = level;
        data_char._name = _name;

        // 장비 착용.
        fcCharacter hero_data = new fcCharacter(data_char._data_character);
        // Marked as another player's character before Init runs.
        hero_data.p_is_other_player = true;
        // Init runs with the character info, then again with null after the items are equipped;
        // the stats _SetCharacter reads are taken after the second call.
        hero_data.Init(data_char);
        hero_data.p_vip = fcSingleton<fcDataManager>.Instance.GetVipLevel(vip);

        if (hero_data != null)
        {
            foreach (fcItemInfo item in items)
            {
                // Items are equipped in list order.
                hero_data.EquipItem(item);
            }
        }

        hero_data.Init(null);

        return hero_data;
    }
    #endregion

    /// <summary>
    /// 스킬덱 정보.
    /// </summary>
    public void SetSkillDeckInfo(fcE_DECK_TYPE type, List<fcSkillSlotInfo> info_list, ulong player_no)
    {
        // Drops the reply if no hero is shown yet or if it is for another player number, for
        // example a late reply for a previously viewed player.
        if (p_hero == null)
        {
            return;
        }

        // 예약된 플레이어 번호와 다를경우 리턴
        if (player_no != _player_no)
            return;

        // The deck goes into the hero's skill controller, and the equipment view is then redrawn
        // to reflect it.
        p_hero.p_skill_controller.SetSkillDeckInfo(type, info_list);

        if (_equip_view == null)
        {
            return;
        }

        _equip_view.UpdateItemSlots();
    }

    /// <summary>
    /// 스킬.
    /// </summary>
    public void SetSkillData(List<SkillInfo> data, bool start, bool end)
    {
        // Skills can arrive in chunks: start clears the list, and end applies them; for example,
        // calls with (true, false), (false, false) and (false, true) gather three chunks into one
        // list, and a single call with both flags set does everything at once.
        if (start)
        {
            _skills.Clear();
        }

        _skills.AddRange(data);

        if (end)
        {
            foreach (SkillInfo info in _skills)
            {
                // Keys without skill data are not added to the hero but stay in _skills.
                fcDataInfoSkill skill_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(info.skill_key, fcE_DATAINFO_TYPE.Skill);
                if (skill_data == null)
                {
                    continue;
                }
                // Requires p_hero to be set, since there is no null check here.
                p_hero.p_skill_controller.AddSkill(skill_data, info.level, info.grade, info.point, info.reinforce_level);
            }
            // Sorted after the hero has been given the skills, so the order affects only what is
            // shown.
            _skills.Sort(new OtherPlayerInfo_Angelstone_Sort());

            // The equipment view is redrawn once all chunks have been applied.
            _equip_view.UpdateItemSlots();
        }
    }

    /// <summary>
    /// 닫기.
    /// </summary>
    public void Close()
    {
        // Without a tween the window stays open and _finish_call does not run.
        if (_ts == null)
        {
            return;
        }

        // Everything below runs only after the closing tween finishes.
        _ts.Reverse(delegate ()
        {

            #region 파티에서 넘어온 거면.
            // Only a window opened with a prebuilt character re-shows the party view and
            // reinitialises its hero; the member list is refreshed once, and then its flag is
            // cleared.
            if (_is_party == true)
            {
                if (fcSingleton<fcPartyManager>.Instance.p_party_view != null)
                {
                    fcSingleton<fcPartyManager>.Instance.p_party_view.gameObject.SetActive(true);
                    fcSingleton<fcPartyManager>.Instance.p_party_view.InitHero();
                    if (fcSingleton<fcPartyManager>.Instance.p_show_player_window == true)
                    {
                        fcSingleton<fcPartyManager>.Instance.p_show_player_window = false;
                        fcSingleton<fcPartyManager>.Instance.p_party_list.SetPartyMember();
                    }
                }
            }

            // While the local player is in a party, the main hero view is hidden regardless of how
            // this window was opened.
            if (fcSingleton<fcPartyManager>.Instance.p_party_info._no > 0)
            {
                if (fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.gameObject.SetActive(false);
                }
            }
            
            #endregion

            // Clears the references the UI manager holds to this window and its equipment view.
            fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window = null;
            fcSingleton<fcUIManager>.Instance.p_other_player_equip_view = null;

            // Unity destroys the object at the end of the frame, so the callback below still runs.
            Destroy(gameObject);

            // Runs the chat-restoring step set in Awake, or any callback assigned by the caller.
            if (_finish_call != null)
            {
                _finish_call();
            }
        });
    }
    #endregion
}
