using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// End screen of a team PvP battle (deathmatch, ranking match, guild match): win or lose, the
/// heroes of both teams with their kills (ranking match: rank changes), and for a deathmatch the
/// new rating and the teams' remaining HP. OK finishes the battle.
/// </summary>
public class fcUIB_DeathMatch_Result : MonoBehaviour
{
    const string _btn_ok = "Btn_Ok";
    const string _item_prefab = "UIB_DeathMatch_Result_Item";

    UIGrid _my_team_grid;
    UIGrid _enemy_team_grid;
    fcPacket_RankingMatchResultAck _rankingmatch_data;

    public fcPacket_RankingMatchResultAck p_rankingmatch_data { get { return _rankingmatch_data; } }

    void Awake()
    {
        fcGameObject.FindComponent<UIGrid>(gameObject, "MyTeam_Grid", ref _my_team_grid, Define.ContainInactive);
        fcGameObject.FindComponent<UIGrid>(gameObject, "EnemyTeam_Grid", ref _enemy_team_grid, Define.ContainInactive);
        fcUIEventButton.EventClick(gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
    }

    /// <summary>
    /// Deathmatch: rating and remaining team HP (red is index 0, blue index 1).
    /// </summary>
    public void Show(fcDeathmacthResultInfo info)
    {
        _Show();
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rating_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(info._new_rating), false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "AddRating_Label", (info._add_rating >= 0 ? "+" : "") + info._add_rating.ToString(), false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RedHP_Label", info._red_hp.ToString() + "%", false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "BlueHP_Label", info._blue_hp.ToString() + "%", false);
    }

    /// <summary>
    /// Ranking match: the result is kept for the rows, which show the rank changes.
    /// </summary>
    public void Show(fcPacket_RankingMatchResultAck data)
    {
        _rankingmatch_data = data;
        _Show();
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rating_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(data.after_player_rank), false);
    }

    /// <summary>
    /// Guild match on the continent of the given key.
    /// </summary>
    public void Show(int continent_key)
    {
        _Show();
    }

    void _Show()
    {
        gameObject.SetActive(true);

        int my_team = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id;
        bool win = fcSingleton<fcUIManager>.Instance.p_battle_ui.p_win_team_id == my_team;
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Win", win);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Lose", !win);

        _ClearGrid(_my_team_grid);
        _ClearGrid(_enemy_team_grid);

        foreach (fcCharacter hero in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
        {
            if (hero == null || hero.p_IsPlayerHero == false)
                continue;

            UIGrid grid = hero.p_team_id == my_team ? _my_team_grid : _enemy_team_grid;
            if (grid == null)
                continue;

            fcUIB_DeathMatch_Result_Item item = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_DeathMatch_Result_Item>(grid.transform, _item_prefab, true);
            if (item != null)
                item.SetData(hero, fcSingleton<fcKillNotifyManager>.Instance.GetTotalKillCount(hero.p_battle_uid));
        }

        if (_my_team_grid != null)
            _my_team_grid.repositionNow = true;
        if (_enemy_team_grid != null)
            _enemy_team_grid.repositionNow = true;
    }

    void _ClearGrid(UIGrid grid)
    {
        if (grid == null)
            return;

        List<GameObject> rows = new List<GameObject>();
        foreach (Transform child in grid.transform)
            rows.Add(child.gameObject);
        foreach (GameObject row in rows)
            Destroy(row);
    }

    void Event_Click(string strName)
    {
        if (strName != _btn_ok)
            return;

        gameObject.SetActive(false);
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();
    }
}
