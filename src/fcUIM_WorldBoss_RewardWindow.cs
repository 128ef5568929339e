/*
 * Picks a reward table by the UI manager's current part and turns each entry into one grid row.
 * Each entry is an fcIntParams read as rank, points, item key, item count and carat, in the order
 * _param1 to _param5. Once the rows are built, SetData plays the background tween forward. Close
 * plays it in reverse and deactivates the window when it ends, or at once when there is no tween.
 * Close also turns the title bar's asset collider back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup listing the ranking rewards of the content shown on the stage screen (world boss,
/// deathmatch or ranking match): one row per reward with rank, points, item and carat. The back
/// button and the dark background close it.
/// </summary>
public class fcUIM_WorldBoss_RewardWindow : MonoBehaviour
{
    const string _btn_back = "Btn_back";
    const string _back_bg = "BlackBG";
    const string _item_prefab = "UIM_WorldBoss_RewardItem";

    UIGrid _grid;
    fcUITween _ts;

    void Awake()
    {
        fcGameObject.FindComponent<UIGrid>(gameObject, "Grid", ref _grid, Define.ContainInactive);
        fcGameObject.FindComponent<fcUITween>(gameObject, "BG", ref _ts, Define.ContainInactive);

        fcUIEventButton.EventClick(gameObject, _btn_back, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _back_bg, fcE_SOUND_TYPE.Button);
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_back || strName == _back_bg)
        {
            Close();
        }
    }

    /// <summary>
    /// Fills the rows from the reward table of the stage screen's current part.
    /// </summary>
    public void SetData()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RewardTitle_Label", "GT_RankReward", true);

        List<fcIntParams> rewards = new List<fcIntParams>();
        fcOtherData other_data = fcSingleton<fcDataManager>.Instance._other_data;
        int part = fcSingleton<fcUIManager>.Instance.m_iCurPart;

        // A part other than these three leaves the list empty, so the old rows are removed and
        // none are added.
        if (part == (int)fcE_UI_PART.WorldBoss)
        {
            // World boss rows are read one by one by index through ref parameters; the other two
            // parts copy ready-made lists.
            for (int i = 0; i < other_data.GetWorldbossRankingSize(); ++i)
            {
                fcIntParams row = new fcIntParams();
                other_data.GetWorldBossRankingReward(i, ref row._param1, ref row._param2, ref row._param3, ref row._param4, ref row._param5);
                rewards.Add(row);
            }
        }
        else if (part == (int)fcE_UI_PART.DeathMatch)
        {
            rewards.AddRange(other_data._deathmatch_ranking_reward);
        }
        else if (part == (int)fcE_UI_PART.RankingMatch)
        {
            rewards.AddRange(other_data._rankingmatch_ranking_reward);
        }

        // Without a grid, nothing is shown and the tween is not played.
        if (_grid == null)
            return;

        // Children are gathered into a list first, so the destroy loop does not run over the
        // transform it is changing.
        List<GameObject> old_rows = new List<GameObject>();
        foreach (Transform child in _grid.transform)
            old_rows.Add(child.gameObject);
        foreach (GameObject row in old_rows)
            Destroy(row);

        foreach (fcIntParams reward in rewards)
        {
            GameObject row = fcSingleton<fcUIManager>.Instance.CreateUI(_grid.transform, _item_prefab);
            if (row == null)
                continue;

            fcSingleton<fcUIManager>.Instance.SetUILabel(row, "Rank_Label", reward._param1.ToString(), false);
            fcSingleton<fcUIManager>.Instance.SetUILabel(row, "Point_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(reward._param2), false);

            string item_text = string.Empty;
            fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(reward._param3, fcE_DATAINFO_TYPE.Item);
            // If no item data exists for _param3, the reward label is empty and the count is not
            // shown.
            if (item != null)
                item_text = item.p_name + " x" + reward._param4.ToString();
            fcSingleton<fcUIManager>.Instance.SetUILabel(row, "Reward_Label", item_text, false);
            fcSingleton<fcUIManager>.Instance.SetUILabel(row, "Carat_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(reward._param5), false);
        }

        // Asks the grid to lay out the new rows.
        _grid.repositionNow = true;

        // The window is tweened in only after its rows are filled.
        if (_ts != null)
            _ts.Forward();
    }

    /// <summary>
    /// Hides the window and gives the title bar its asset buttons back.
    /// </summary>
    public void Close()
    {
        if (fcSingleton<fcUIManager>.Instance.p_titlebar != null)
            fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(true);

        if (_ts != null)
            _ts.Reverse(() => { gameObject.SetActive(false); });
        else
            gameObject.SetActive(false);
    }
}
