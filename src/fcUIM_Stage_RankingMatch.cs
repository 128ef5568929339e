/*
 * Drives the ranking-match stage panel. On part change it blanks the player's own info block and
 * every candidate slot, then asks the server for ranking-match info. SetEnemyInfo receives the
 * answer, possibly over several packets: it collects candidates from a start-flagged packet
 * through an end-flagged one, sorts them by rank, fills the player's own block and hands each
 * other candidate to the next inactive slot. Buttons route through Event_Click. RefleshTime keeps
 * the refresh cooldown and reward countdown current, and both values gate refresh, reward and
 * battle start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_Stage_RankingMatch : fcUIPart
{
    /* member variables */
    private fcUITween _tp;
    private GameObject _go_my_info;
    private fcUIM_WorldBoss_RewardWindow _reward_window;
    private fcUIM_RankingMatch_BattleHistoryWindow _history_window;

    /// <summary>
    /// Candidate entry whose player_no matches the local player. It is null until an end packet
    /// contains that player, and StartMission's deck callback refuses to start a battle while it is
    /// null.
    /// </summary>
    private RankingMatchCandidateInfo _my_info;

    /// <summary>
    /// Rank chosen when a battle was requested, kept so the deck-selector callback sends that rank
    /// once the deck is confirmed.
    /// </summary>
    private int _enemy_rank;

    public fcUIM_RankingMatch_BattleHistoryWindow p_history_window { get { return _history_window; } set { _history_window = value; } }

    /// <summary>
    /// Filled in Awake from child components. The order they come back in decides which slot
    /// receives which candidate in SetEnemyInfo.
    /// </summary>
    private List<fcUIM_Stage_RankingMatch_Slot> _slots = new List<fcUIM_Stage_RankingMatch_Slot>();

    /// <summary>
    /// Candidates collected across packets of one info response. It is cleared only when a
    /// start-flagged packet arrives.
    /// </summary>
    private List<RankingMatchCandidateInfo> _temp_list = new List<RankingMatchCandidateInfo>();

    private UILabel _cooltime_label;
    /// <summary>
    /// Seconds left on the refresh cooldown, recomputed in RefleshTime. A positive value blocks
    /// refresh and battle start; it stays 0 until RefleshTime first runs.
    /// </summary>
    private double _cooltime;
    private const string _btn_save_deck = "Btn_SaveDeck";
    private const string _btn_tip = "Btn_Tip";
    private const string _btn_reflesh = "Btn_Reflesh";
    private const string _btn_battle_history = "Btn_BattleHistory";
    private const string _btn_ranking = "Btn_Ranking";
    private const string _btn_ranking_reward_info = "Btn_RankingReward";
    private const string _btn_shop = "Btn_Shop";
    private const string _btn_get_reward = "Btn_GetReward";

    /// <summary>
    /// Set from the info packet and by SetReward; while true the get-reward button only shows a
    /// message.
    /// </summary>
    private bool _is_rewarded;
    /// <summary>
    /// Seconds until the next reward, counted down by the value passed to RefleshTime.
    /// </summary>
    private int _remain_reward_time;
    private GameObject _go_get_reward;
    /// <summary>
    /// Overlay shown while a refresh or deck-save request is pending; Update hides it again.
    /// </summary>
    private GameObject _go_disble;

    /// <summary>
    /// Real seconds accumulated since the overlay was shown, measured between successive Update
    /// calls through _update_time.
    /// </summary>
    private double _update_time_sum = 0.0d;
    private bool _reflesh = false;
    private DateTime _update_time = DateTime.Now;

    //Menu
    private fcE_ITEM_DECK_TYPE _select_equip_slot_type;
    public fcE_ITEM_DECK_TYPE p_select_equip_slot_type { get { return _select_equip_slot_type; } set { _select_equip_slot_type = value; } }

    void Awake()
    {
        _go_my_info = fcGameObject.FindChild(gameObject, "MyInfo");
        _go_get_reward = fcGameObject.FindChild(gameObject, "Is_GetReward");
        _go_disble = fcGameObject.FindChild(gameObject, "Disble");
        // The overlay starts hidden and is shown only by refresh or deck save.
        _go_disble.SetActive(false);
        
        fcGameObject.FindComponent<fcUITween>(gameObject, "Ani", ref _tp, true);
        fcGameObject.FindComponent<UILabel>(gameObject, "CoolTime_Label", ref _cooltime_label);

        // Each button name registered here is matched by string in Event_Click.
        fcUIEventButton.EventClick(gameObject, _btn_save_deck);
        fcUIEventButton.EventClick(gameObject, _btn_tip);
        fcUIEventButton.EventClick(gameObject, _btn_reflesh);
        fcUIEventButton.EventClick(gameObject, _btn_battle_history);
        fcUIEventButton.EventClick(gameObject, _btn_ranking);
        fcUIEventButton.EventClick(gameObject, _btn_ranking_reward_info);
        fcUIEventButton.EventClick(gameObject, _btn_shop);
        fcUIEventButton.EventClick(gameObject, _btn_get_reward);

		fcGameObject.FindComponentsInchild< fcUIM_Stage_RankingMatch_Slot >( gameObject, ref _slots );

        fcGameObject.FindComponent< fcUIM_RankingMatch_BattleHistoryWindow >( gameObject, "BattleHistoryWindow", ref _history_window );
        // The history window stays hidden until the battle-history button opens it.
        _history_window.gameObject.SetActive( false );

        fcSingleton< fcEffectManager >.Instance.CreateUIEffect( fcE_EFFECT_TYPE.StageUIFire,
            fcGameObject.FindChild( gameObject, "Fire" ), 50 );
        fcSingleton< fcEffectManager >.Instance.CreateUIEffect( fcE_EFFECT_TYPE.StageUIFire,
            fcGameObject.FindChild( gameObject, "Fire2" ), 50 );
    }

    void OnEnable()
    {
        // Replays the slide-in each time the panel becomes active.
        _tp.Forward();
    }

    void ResetUILabel()
    {
        fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "Title_Label", "GT_RankingMatch", true );
        fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "BattlePoint_Label", string.Empty, false );
        fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "Fame_Label", string.Empty, false );
        fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "NoneDeffence_Label", "GT_RankingMatch_Deffence_None", true );

        fcSingleton< fcUIManager >.Instance.SetUILabelButton( gameObject, _btn_save_deck, "GT_RankingMatch_Deffence_Save", true );
        fcSingleton< fcUIManager >.Instance.SetUILabelButton( gameObject, _btn_ranking_reward_info, "GT_RewardList", true );
        fcSingleton< fcUIManager >.Instance.SetUILabelButton( gameObject, _btn_get_reward, "GT_GetReward", true );
        fcSingleton< fcUIManager >.Instance.SetUILabelButton( gameObject, _btn_shop,
            "GT_ShopName_" + fcSingleton< fcDataManager >.Instance._other_data.GetShopTypePart( fcE_SHOP_TYPE.DeathMatch ).ToString(), true );
    }

    /// <summary>
    /// Back presses are taken in priority order: the open reward window, then the open history
    /// window, then closing the whole part. It returns false only when none applies.
    /// </summary>
    public override bool OnBack()
    {
        if (_reward_window != null && _reward_window.gameObject.activeSelf) { _reward_window.Close(); return true; }
        if (_history_window != null && _history_window.gameObject.activeSelf) { _history_window.Close(); return true; }
        if (p_scene.p_cur_part == (int)fcE_UI_PART.RankingMatch && gameObject.activeSelf == true)
        {
            fcSingleton< fcUIManager >.Instance.p_stage_ui.p_mission.CloseAni();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Blanks the own block and all slots before sending the info request, so stale entries are not
    /// shown while the reply is pending. The no-defence label stays visible until SetEnemyInfo
    /// finds the player's own entry.
    /// </summary>
    public override void ChangePart()
    {
        ResetUILabel();
        fcSingleton< fcUIManager >.Instance.SetGameObjectActive( gameObject, "NoneDeffence_Label", true );
        _InitPlayerInfo( _go_my_info, true );
        foreach (fcUIM_Stage_RankingMatch_Slot slot in _slots)
        {
            _InitPlayerInfo(slot.gameObject);
        }
        // The reward marker is shown again only by SetEnemyInfo, once the start packet reports the
        // reward as unclaimed.
        _go_get_reward.SetActive(false);

        fcSingleton<fcNetManager>.Instance.m_packetHandler_RankingMatch.Packet_GetRankingMatchInfoReq();
    }

    public override void ClosePart()
    {

    }

    /// <summary>
    /// Reverses the slide tween and, after it finishes, returns to the world map. When
    /// close_by_mission is true the scene change is left to the caller.
    /// </summary>
    void CloseSceneMove(bool close_by_mission = false)
    {
        _tp.Reverse(delegate()
        {
            if (!close_by_mission)
                fcSingleton< fcUIManager >.Instance.ChangeScene( fcE_UI_TYPE.M_Stage, (int)fcE_UI_PART.WorldMap );
        });
    }

    /// <summary>
    /// Closes the mission info first, then slides out without changing scene.
    /// </summary>
    public void CloseAni()
    {
        fcSingleton< fcUIManager >.Instance.p_stage_ui.p_mission_info.Onback();
        CloseSceneMove(true);
    }

    /// <summary>
    /// Opens the skill selector on the defence deck. When it is confirmed, the selector closes and
    /// the same one-second overlay and refresh request as the refresh button run, so the list is
    /// reloaded after the save.
    /// </summary>
    public void SaveDeck()
    {
        fcSingleton< fcUIManager >.Instance.p_select_skill.Show(true, fcE_DECK_TYPE.RankingMatchDefense, delegate()
        {
            fcSingleton< fcUIManager >.Instance.p_select_skill.Show( false, fcE_DECK_TYPE.None );

            _update_time_sum = 0.0d;
            _update_time = DateTime.Now;
            _reflesh = true;
            _go_disble.SetActive(true);
            fcSingleton<fcNetManager>.Instance.m_packetHandler_RankingMatch.Packet_RefreshRankingMatchInfoReq();
        });
    }

    /// <summary>
    /// Accumulates wall-clock time from DateTime.Now deltas rather than frame time. For example,
    /// frames 0.4 s, 0.4 s and 0.3 s apart give 1.1 s on the third frame, which is at least 1.0, so
    /// the overlay hides and refreshing ends.
    /// </summary>
    void Update()
    {
        if (_reflesh == true)
        {
            TimeSpan ts = DateTime.Now - _update_time;
            _update_time = DateTime.Now;
            _update_time_sum += ts.TotalSeconds;

            if (_update_time_sum >= 1.0)
            {
                _go_disble.SetActive(false);
                _update_time_sum = 0.0d;
                _reflesh = false;
            }
        }
        else
        {
            // When no refresh is pending the overlay is forced off every frame.
            _go_disble.SetActive(false);
        }
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_save_deck)
        {
            // Save deck, refresh and get reward all do nothing while ranking results are being
            // calculated.
            if (fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.RankingMatchTotal))
                return;

            SaveDeck();
        }
        else if (strName == _btn_tip)
        {
            fcSingleton< fcUIManager >.Instance.p_tooltip.ShowToolTip( fcSingleton< fcGameText >.Instance.GetText( "GT_Ranking_Info" ) );
        }
        else if (strName == _btn_reflesh)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.RankingMatchTotal))
                return;

            // During a cooldown the refresh button offers to buy the cooldown off for the
            // configured Carat cost instead of refreshing. Confirming sends only the
            // remove-cooldown request.
            if (_cooltime > 0.0)
            {
                fcGameText.SetText("GT_Ranking_CoolTime_Reflesh");
                fcGameText.Replace("{Cost}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcDataManager>.Instance._other_data._rankingmatch_remove_wait_time_cost));
                fcSingleton< fcUIManager >.Instance.p_purchase.SetData( fcGameText.p_temp_text, 
                    fcSingleton< fcDataManager >.Instance._other_data._rankingmatch_remove_wait_time_cost,
                    fcE_SHOP_BUY_TYPE.Carat,
                    delegate() {
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_RankingMatch.Packet_RemoveRankingMatchCooltimeReq();
                    }, null);
                return;
            }

            // Same pending-refresh setup as in SaveDeck's callback: reset the timer, show the
            // overlay, then request the refresh.
            _update_time_sum = 0.0d;
            _update_time = DateTime.Now;
            _reflesh = true;
            _go_disble.SetActive(true);
            fcSingleton<fcNetManager>.Instance.m_packetHandler_RankingMatch.Packet_RefreshRankingMatchInfoReq();
        }
        else if (strName == _btn_battle_history)
        {
            _history_window.gameObject.SetActive(true);
            _history_window.Show();
        }
        else if (strName == _btn_ranking)
        {
            // Reserves the current scene before switching, then selects the total ranking tab on
            // the ranking screen.
            fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Ranking, 0);
            fcSingleton<fcUIManager>.Instance.p_ranking_ui.SelectRanking(fcE_RANKING_TYPE.RankingMatchTotal);
        }
        else if (strName == _btn_ranking_reward_info)
        {
            // The reward window is created once under the tween object and reused on later clicks.
            if (_reward_window == null)
                _reward_window = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_WorldBoss_RewardWindow>(
                                                                    _tp.gameObject.transform, "UIM_WorldBoss_RewardWindow" );
            _reward_window.gameObject.SetActive(true);
            _reward_window.SetData();
            fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(false);
        }
        else if (strName == _btn_shop)
        {
            fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
            fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene((fcE_UI_PART)fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.DeathMatch));
        }
        else if (strName == _btn_get_reward)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.RankingMatchTotal))
                return;

            // A claimed reward shows a message and sends no request.
            if (_is_rewarded)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Get_Message", fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }
            fcSingleton<fcNetManager>.Instance.m_packetHandler_RankingMatch.Packet_RankingMatchRewardReq();
        }
    }

    /// <summary>
    /// Clears labels and textures and deactivates the object. Deactivating is what makes a slot
    /// free for SetEnemyInfo's fill loop. With is_me the rank, name and flag children are left
    /// untouched.
    /// </summary>
    void _InitPlayerInfo(GameObject player, bool is_me = false)
    {
        GameObject go = player;

        fcSingleton<fcUIManager>.Instance.SetUILabel(go, "BattlePoint_Label", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(go, "Level_Label", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(go, "Fame_Label", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(go, "MyRanking_Label", string.Empty);
        GameObject go_fameback;

        go_fameback = fcGameObject.FindChild(go, "FameBG");
        go_fameback.SetActive(false);

        UITexture texture = null;
        fcGameObject.FindComponent<UITexture>(go, "PlayerBG", ref texture);
        texture.mainTexture = null;

        fcGameObject.FindComponent<UITexture>(go, "PlayerIcon", ref texture);
        texture.mainTexture = null;
        player.SetActive( false );

        if (is_me == true)
            return;

        fcSingleton<fcUIManager>.Instance.SetUILabel(go, "Rank_Label", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(go, "Name_Label", string.Empty);

        GameObject flag_obj;
        flag_obj = fcGameObject.FindChild(go, "Flag");
        flag_obj.SetActive(false);
    }

    public void SetEnemyInfo(fcPacket_GetRankingMatchInfoAck data)
    {
        // A start packet begins a new response: the list and own entry are dropped, and every slot
        // is reset and deactivated.
        if (data.start == true)
        {
            _temp_list.Clear();
            _my_info = null;
            foreach (fcUIM_Stage_RankingMatch_Slot data_info in _slots)
            {
                data_info.Init();
            }
            foreach (fcUIM_Stage_RankingMatch_Slot slot in _slots)
            {
                _InitPlayerInfo(slot.gameObject);
            }

            _remain_reward_time = data.next_reward_time_seconds;

            _is_rewarded = data.is_rewarded;
            _select_equip_slot_type = fcE_ITEM_DECK_TYPE.Equip_Deck_1;

            // The reward marker is shown only when the reward is unclaimed and ranking results are
            // not being calculated.
            if ((_is_rewarded == false) && !fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.RankingMatchTotal, false))
            {
                _go_get_reward.SetActive(true);
            }
            else
            {
                _go_get_reward.SetActive(false);
            }
        }

        // Reads the first candidate_count entries of the packet and skips nulls.
        for (int i = 0; i < data.candidate_count; ++i)
        {
            RankingMatchCandidateInfo info = data.candidates[i];

            if (info == null)
                continue;

            _temp_list.Add(info);
        }

        // Sorts by ascending rank.
        _temp_list.Sort(delegate(RankingMatchCandidateInfo x, RankingMatchCandidateInfo y)
            {
                if (x.rank < y.rank)
                    return -1;
                if (x.rank > y.rank)
                    return 1;
                return 0;
            });

        if (data.end == true)
        {
            // Recomputes the cooldown and refreshes the timer labels before the list is shown,
            // with no reward time subtracted.
            RefleshTime();
            foreach( RankingMatchCandidateInfo info in _temp_list )
            {
                if (info == null)
                    continue;

                // The local player's own entry fills the own-info block instead of a slot and
                // hides the no-defence label.
                if (info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
                {
                    _my_info = info;
                    _go_my_info.SetActive(true);
                    fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "NoneDeffence_Label", false);

                    fcGameText.SetText("GT_RankingMatch_BattlePoint");
                    fcGameText.Replace("{Point}", fcSingleton<fcGameText>.Instance.GetNumberComma(_my_info.battle_point));

                    fcSingleton<fcUIManager>.Instance.SetUILabel(_go_my_info, "BattlePoint_Label", fcGameText.p_temp_text);

                    fcSingleton<fcUIManager>.Instance.SetUILabel(_go_my_info, "Name_Label", fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(_my_info.name),
                        (int)_my_info.vip));

                    fcGameText.SetText("GT_Th");
                    fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(_my_info.rank));

                    fcSingleton<fcUIManager>.Instance.SetUILabel(_go_my_info, "MyRanking_Label", fcGameText.p_temp_text);

                    fcSingleton< fcUIManager >.Instance.SetUILabel( _go_my_info, "Name_Label", "Lv." + fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level
                        + " " + fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_color_name );

                    // The fame label is written only for a positive level, and FameBG is shown
                    // only in that case.
                    if (_my_info.level > 0)
                        fcSingleton<fcUIManager>.Instance.SetUILabel( _go_my_info, "Fame_Label", _my_info.level.ToString() );

                    GameObject go_fameback;

                    go_fameback = fcGameObject.FindChild(_go_my_info, "FameBG");
                    go_fameback.SetActive(_my_info.level > 0 ? true : false);

                    UITexture texture = null;

                    fcGameObject.FindComponent<UITexture>(_go_my_info, "PlayerBG", ref texture);

                    fcSingleton<fcUIManager>.Instance.SetFrameDataUI(texture, (int)_my_info.frame);

                    GameObject icon = fcGameObject.FindChild(_go_my_info, "PlayerIcon");
                    fcSingleton<fcUIManager>.Instance.CreateTexture(icon, fcDataManager.GetHeroIconName(_my_info.hero_key), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

                    fcGameObject.FindComponent<UITexture>(_go_my_info, "Flag", ref texture, true);

                    fcSingleton<fcUIManager>.Instance.SetFlagDataUI(texture, fcSingleton<fcPlayerInfo>.Instance._user_country);
                    // Skips the slot fill so the own entry does not also appear in the list.
                    continue;
                }
                // Gives the candidate to the first inactive slot and activates it. Since all slots
                // were deactivated on the start packet, sorted candidates fill them in order. For
                // example, with ranks 3, 7 and 9 and the player at 7, rank 3 goes to the first
                // slot and rank 9 to the second. Candidates beyond the slot count are not shown.
                foreach (fcUIM_Stage_RankingMatch_Slot slot in _slots)
                {
                    if (slot.gameObject.activeSelf == true)
                        continue;

                    slot.gameObject.SetActive(true);

                    slot.SetData(info);

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Linear search over the slots that hold data for the given player number; returns null when
    /// none matches.
    /// </summary>
    fcUIM_Stage_RankingMatch_Slot _GetSlot(ulong no)
    {
        foreach (fcUIM_Stage_RankingMatch_Slot data_info in _slots)
        {
            if (data_info.p_data != null && data_info.p_data.player_no == no)
                return data_info;
        }
        return null;
    }

    /// <summary>
    /// True when a slot currently shows that player.
    /// </summary>
    public bool GetPlayerNumber(ulong no)
    {
        if (_GetSlot(no) == null)
        {
            return false;
        }
        else
            return true;
    }

    /// <summary>
    /// Resolves a player number to that slot's rank and forwards it to the rank overload. An
    /// unknown player does nothing.
    /// </summary>
    public void StartMission(ulong no)
    {
        fcUIM_Stage_RankingMatch_Slot slot = _GetSlot(no);

        if (slot == null)
            return;

        StartMission(slot.p_data.rank);
    }

    /// <summary>
    /// The cooldown is the stored cooldown-removal time minus now; for example, an end 90 s ahead
    /// gives 90, shows CoolTimeBG and formats the remaining time. time is subtracted from the
    /// reward countdown, so 3600 with time 1 becomes 3599. At zero or below, the button reverts to
    /// the get-reward text.
    /// </summary>
    public void RefleshTime(int time = 0)
    {
        TimeSpan ts = fcSingleton<fcPlayerInfo>.Instance.p_rankingmatch_remove_cooltime - DateTime.Now;
        _cooltime = ts.TotalSeconds;
        _remain_reward_time -= time;

        if (_cooltime > 0.0)
        {
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "CoolTimeBG", true);

            fcGameText.SetText("GT_CoolTime");
            fcGameText.Append(" : " + fcSingleton<fcGameText>.Instance.GetText("GT_Remain_Time"));
            fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeShortString(_cooltime));

            _cooltime_label.text = fcGameText.p_temp_text;
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "CoolTimeBG", false);
        }

        if (_remain_reward_time > 0)
        {
            fcGameText.SetText("GT_Remain_Time");
            fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeShortString(_remain_reward_time));
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_get_reward, fcGameText.p_temp_text, false);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_get_reward, "GT_GetReward", true);
        }
    }

    /// <summary>
    /// Applies a granted reward: it starts the new countdown, marks the reward as claimed, redraws
    /// the timers and hides the marker.
    /// </summary>
    public void SetReward(int time)
    {
        _remain_reward_time = time;
        _is_rewarded = true;
        RefleshTime();
        _go_get_reward.SetActive(false);

        fcSingleton<fcPlayerInfo>.Instance.p_rankingmatch_reward = true;
        fcSingleton< fcUIManager >.Instance.p_titlebar.AssetCollider(false);
    }

    /* Network */
    public void StartMission(int rank)
    {
        if (fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.RankingMatchTotal))
            return;

        if (_cooltime > 0.0)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Ranking_StartCoolTime_Error",
                fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        fcDataInfoMission data_mission = fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelOne( fcE_SUB_MISSION_TYPE.RankingMatch );

        if (fcSingleton<fcPlayerInfo>.Instance.CheckStaminaAndPurchase(data_mission) == false)
            return;

        _enemy_rank = rank;
        fcSingleton< fcUIManager >.Instance.p_select_skill.Show( true, data_mission._deck_type, delegate()
        {
            if (_my_info == null)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Ranking_Deck_Error", fcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartRankingMatchReq( data_mission._key, _enemy_rank );
        });
    }
}
