/*
 * Runs the skip-ticket panel of the stage confirmation popup, which clears the selected mission
 * without playing it, once or up to ten times. UpdateLabel shows the ticket count and caps how
 * many runs the ten-skip button performs. UseMissionSkip records the chosen mode and hands the
 * mission to a per-type check; when no ticket is left, each check opens a carat purchase whose
 * confirm callback is CheckMissionSkipByCarat. The StartBattle methods call Init, send the request
 * and disable the single-skip collider. SetResultData waits for p_wait_exp_ack before showing the
 * result, and closing it restores the title bar, counts and collider.
 */
using UnityEngine;
using System.Collections;

public class fcUIM_Stage_Confirm_Skip : MonoBehaviour {

    /// <summary>
    /// Child button names, registered in Awake and matched in Event_Click.
    /// </summary>
    const string _btn_start = "Btn_SkipTicket";
    const string _btn_start_10 = "Btn_Skip10Ticket";
    const string _btn_expand_skip_count = "SkipInfo";
    const string _btn_skip_tip = "Btn_SkipTip";

    GameObject _go_skip_btn;
    GameObject _go_skip_btn_10;
    fcUIB_Result_UI _result;
    fcUIM_SkipResult _result_10;

    /// <summary>
    /// Number of runs the ten-skip button performs, as capped by the last UpdateLabel; Init passes
    /// it to the ten-run result popup.
    /// </summary>
    int _skip_count_total = 0;
    /// <summary>
    /// Set by UseMissionSkip and read by Init and the StartBattle methods to choose the result
    /// popup and the 0 or 1 sent with the request.
    /// </summary>
    bool _is_skip_10 = false;

    /// <summary>
    /// Ticket purchase popup, created on first use by ShowSkipExapndUI.
    /// </summary>
    fcUIM_Expand_Skip _expand_skp;

    /// <summary>
    /// Set from outside through p_wait_exp_ack; WaitforExp polls it each frame, and the
    /// ShowResultUI methods clear it again.
    /// </summary>
    bool _wait_exp_ack = false;

    public fcUIB_Result_UI p_result
    {
        get { return _result; }
    }

    public fcUIM_SkipResult p_result_10
    {
        get { return _result_10; }
    }

    public bool p_show {
        // True while any of the three popups is active; the confirm popup's back handling relies
        // on it.
        get { return p_show_result_ui || p_show_expand_ui || p_show_result_10_ui; }
    }

    public bool p_show_result_ui {
        get { return _result == null ? false : _result.gameObject.activeSelf; }
    }

    public bool p_show_result_10_ui
    {
        get { return _result_10 == null ? false : _result_10.gameObject.activeSelf; }
    }

    bool p_show_expand_ui {
        get { return _expand_skp == null ? false : _expand_skp.gameObject.activeSelf; }
    }

    public bool p_wait_exp_ack {
        get { return _wait_exp_ack; }
        set { _wait_exp_ack = value; }
    }

    /// <summary>
    /// Registers all four buttons, then starts hidden; the confirm popup shows the panel for the
    /// mission types that allow skipping.
    /// </summary>
    void Awake() {
        _go_skip_btn = fcUIEventButton.EventClick(gameObject, _btn_start, fcE_SOUND_TYPE.Button);
        _go_skip_btn_10 = fcUIEventButton.EventClick(gameObject, _btn_start_10, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_expand_skip_count, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_skip_tip, fcE_SOUND_TYPE.Button);
        ResetUILabel();
        ShowUI(false);
    }

    public void ResetUILabel() {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_start, "GT_Skip_Mission_Title", true);
    }

    /// <summary>
    /// Prepares the popup chosen by _is_skip_10 before the request is sent; the ten-run popup
    /// receives _skip_count_total.
    /// </summary>
    public void Init()
    {
        if (!_is_skip_10) {
            _result.Init();
        }
        else {
            _result_10.Show(true, _skip_count_total);
        }
    }

    /// <summary>
    /// Showing re-enables the single-skip collider that a StartBattle method turned off, then
    /// refreshes the counts; hiding also hides the single result popup.
    /// </summary>
    public void ShowUI(bool show) {
        if (show) {
            if (_go_skip_btn != null)
                _go_skip_btn.GetComponent<Collider>().enabled = true;
            gameObject.SetActive(true);
            UpdateLabel();
        }
        else {
            gameObject.SetActive(false);
            if (_result != null) {
                _result.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The single-skip check is an if separate from the chain below, but the names differ, so at
    /// most one branch runs.
    /// </summary>
    void Event_Click(string name) {
        if (name == _btn_start) {
            UseMissionSkip();
        }

        if (name == _btn_start_10) {
            // Example: a required VIP level of 5 for a player at level 3 shows the VIP text with 5
            // in place of {0} and stops.
            int max_val = fcSingleton<fcDataManager>.Instance.GetTrueVIPLevel(fcE_VIP_CONTENTS_TYPE.SkipCardUse10);
            if (max_val > fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip) {
                string text = string.Empty;
                text = fcSingleton<fcGameText>.Instance.GetText("GT_VIP_Use_Desc").Replace("{0}", max_val.ToString());
                ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(text);
                return;
            }

            UseMissionSkip(true);
        }
        else if (name == _btn_expand_skip_count)
        {
            ShowSkipExapndUI(true);
        }
        else if (name == _btn_skip_tip)
        {
            // Raid missions get their own tip text.
            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid)
                fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_SkipTip_Raid"));
            else 
                fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_SkipTip"));
        }
    }

    /// <summary>
    /// The purchase popup is created under the stage UI's centre node on first use and reused
    /// afterwards.
    /// </summary>
    public void ShowSkipExapndUI(bool show)
    {
        if (_expand_skp == null)
        {
            _expand_skp = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Expand_Skip>(fcSingleton<fcUIManager>.Instance.p_stage_ui.p_go_center.transform, "UIM_BuySkipPopup");
        }

        _expand_skp.Show(show);
    }

    /// <summary>
    /// Caps the ten-skip count by tickets, then playable count, then stamina.
    /// </summary>
    public void UpdateLabel() {
        var count = fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "CountLabel", count.ToString(), false);
       
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null)
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_skip_btn, true, true);
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_skip_btn_10, true, true);

            // Example: with 7 tickets, 5 playable runs, stamina 12 and a cost of 3, 10 becomes 7,
            // then 5; 5 × 3 = 15 exceeds 12, so the count becomes 12 / 3 = 4 by integer division.
            _skip_count_total = 10;
            if (_skip_count_total > count) {
                _skip_count_total = count;
            }

            // Endless dungeon missions are not capped by playable count.
            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type != fcE_MISSION_TYPE.EndlessDungeon) {
                if (_skip_count_total > fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key)) {
                    _skip_count_total = fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key);
                }
            }

            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_value * _skip_count_total > fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_type])
            {
                _skip_count_total = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_type] / fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._stamina_value;
            }

            var text = fcSingleton<fcGameText>.Instance.GetText("GT_Skip_Mission_10");
            text = text.Replace("{0}", _skip_count_total.ToString());
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_start_10, text, false);
        }
    }

    /// <summary>
    /// A skip_count of 0 selects the single result popup and any other value the ten-run popup;
    /// nothing happens if that popup was never created.
    /// </summary>
    public void SetResultData(int skip_count)
    {
        if (skip_count == 0 && _result == null)
            return;
        if (skip_count != 0 && _result_10 == null)
            return;
        StartCoroutine(WaitforExp(skip_count));
    }

    /// <summary>
    /// Hides the title bar, opens the single result as a game clear and registers OnCloseReslutUI;
    /// clearing the flag readies the next wait.
    /// </summary>
    void ShowResultUI() {
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);
        _result.Show(true, fcE_BATTLEROOM_STATE.GameClear);
        _result.p_on_close = OnCloseReslutUI;
        _wait_exp_ack = false;
    }

    void ShowResultUI10(int skip_count)
    {
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);
        _result_10.SetSkip(skip_count);
        _result_10.p_on_close = OnCloseReslutUI;
        _wait_exp_ack = false;
    }

    /// <summary>
    /// Polls once per frame until the acknowledgement flag is set, then shows the result that
    /// matches skip_count.
    /// </summary>
    IEnumerator WaitforExp(int skip_count)
    {
        while (true)
        {
            if (_wait_exp_ack) break;
            yield return null;
        }

        if (skip_count == 0) ShowResultUI();
        else ShowResultUI10(skip_count);
    }

    /// <summary>
    /// Restores what a skip turned off: shows the title bar, refreshes the counts and re-enables
    /// the single-skip collider.
    /// </summary>
    void OnCloseReslutUI()
    {
        fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);
        UpdateLabel();
        if (_go_skip_btn != null)
            _go_skip_btn.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// _is_skip_10 is stored first because Init and the StartBattle methods read it later, possibly
    /// from the carat callback.
    /// </summary>
    public void UseMissionSkip(bool is_skip_10 = false)
    {
        _is_skip_10 = is_skip_10;
        // Result popups are created under the stage UI's centre node when first needed; the
        // ten-run one starts inactive.
        if (is_skip_10 && _result_10 == null)
        {
            _result_10 = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_SkipResult>(fcSingleton<fcUIManager>.Instance.p_stage_ui.p_go_center.transform, "UIM_SkipResult");
            _result_10.gameObject.SetActive(false);
        }
        else if (_result == null)
        {
            _result = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_Result_UI>(fcSingleton<fcUIManager>.Instance.p_stage_ui.p_go_center.transform, "UIB_RewardUI");
        }

        var data = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
        if (data == null)
            return;

        // Endless and daily dungeons send Packet_SkipMissionReq; every other type goes through the
        // normal mission starter.
        if (data._mission_type == fcE_MISSION_TYPE.EndlessDungeon) {
            UseMissionSkipEndlessDungeon(data);
        }
        else if (data._mission_type == fcE_MISSION_TYPE.DailyDungeon) {
            UseMissionSkipDailyDungeon(data);
        }
        else {
            UseMissionSkipNormal(data);
        }
    }   

    public void UseMissionSkipDailyDungeon(fcDataInfoMission data) {
        // A daily dungeon can be skipped only after it has been cleared.
        if (!fcSingleton<fcBattleRecordManager>.Instance.IsMissionClear(data._key)) {
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_EndlessDungeon_Can_Not_Skip", fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        if (!fcPlayerInfo.CheckStartSingle(data))
            return;

        // 진입 전 아이템 슬롯은 무조건 체크해야 합니다.
        if (data._is_check_inventory)
            if (!fcSingleton<fcPlayerInfo>.Instance.CheckItemSlot())
                return;

        var count = fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip);
        var cost = fcSingleton<fcDataManager>.Instance._other_data._purchase_skip_cost;
        // With no ticket, the title bar is shown and a carat purchase offer opens with
        // CheckMissionSkipByCarat and CloseReslutUI as its callbacks.
        if (count < 1) {
            fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);
            fcSingleton<fcUIManager>.Instance.p_purchase.SetData(fcSingleton<fcGameText>.Instance.GetText("GT_Not_Enough_Skip"), cost, fcE_SHOP_BUY_TYPE.Carat, CheckMissionSkipByCarat, CloseReslutUI);
            return;
        }

        StartBattleDailyDungeon();
    }

    public void UseMissionSkipNormal(fcDataInfoMission data) {
        // Grades below B refuse the skip; the comparison relies on the enum's order.
        var grade = fcSingleton<fcBattleRecordManager>.Instance.GetMissionGrade(data._key);
        if (grade < fcE_MISSION_CLEAR_GRADE.B) {
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Skip_Check_VIP", fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        if (!fcPlayerInfo.CheckStartSingle(data))
            return;

        var count = fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip);
        var cost = fcSingleton<fcDataManager>.Instance._other_data._purchase_skip_cost;
        if (count < 1)
        {
            fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);
            fcSingleton<fcUIManager>.Instance.p_purchase.SetData(fcSingleton<fcGameText>.Instance.GetText("GT_Not_Enough_Skip"), cost, fcE_SHOP_BUY_TYPE.Carat, CheckMissionSkipByCarat, CloseReslutUI);
            return;
        }

        StartBattle();
    }

    public void UseMissionSkipEndlessDungeon(fcDataInfoMission data) {
        // Only floors up to the player's reached endless dungeon step can be skipped.
        if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_index > fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step) {
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_EndlessDungeon_Can_Not_Skip", fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        // Endless dungeons check stamina and purchase directly instead of running the full
        // CheckStartSingle list.
        if (!fcSingleton<fcPlayerInfo>.Instance.CheckStaminaAndPurchase(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data))
            return;

        // 진입 전 아이템 슬롯은 무조건 체크해야 합니다.
        if (data._is_check_inventory)
            if (!fcSingleton<fcPlayerInfo>.Instance.CheckItemSlot())
                return;

        var count = fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip);
        var cost = fcSingleton<fcDataManager>.Instance._other_data._purchase_skip_cost;
        if (count < 1)
        {
            fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);
            fcSingleton<fcUIManager>.Instance.p_purchase.SetData(fcSingleton<fcGameText>.Instance.GetText("GT_Not_Enough_Skip"), cost, fcE_SHOP_BUY_TYPE.Carat, CheckMissionSkipByCarat, CloseReslutUI);
            return;
        }

        StartBattleEndlessDungeon();
    }

    /// <summary>
    /// Carat fallback. Only the balance is compared here; daily dungeons use their own skip
    /// request in this path.
    /// </summary>
    public void CheckMissionSkipByCarat() {
        // Hides a single result popup that is still open before the next request.
        if (p_show_result_ui) _result.gameObject.SetActive(false);
        var cost = fcSingleton<fcDataManager>.Instance._other_data._purchase_skip_cost;
        // Example: a cost of 50 with 40 carats shows the not-enough message and brings the title
        // bar back; with 50 or more, the request matching the mission type is sent.
        if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat >= cost) {
            fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);
            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.EndlessDungeon) {
                StartBattleEndlessDungeon();
            }
            else if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon) {
                StartBattleDailyDungeon();
            }
            else {
                StartBattle();
            }
        }
        else {
            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Not_Enough_Carat");
            fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);
        }
    }

    /// <summary>
    /// Calls Init before starting so the result popup is ready; the second argument is 1 for a
    /// ten-skip and 0 otherwise.
    /// </summary>
    void StartBattle() {
        Init();
        fcSingleton<fcUIManager>.Instance.p_stage_ui.p_Normal_Mission.StartBattle(true, _is_skip_10 ? 1 : 0);
        // Disabling the collider blocks repeat taps until OnCloseReslutUI or ShowUI(true) enables
        // it again.
        if (_go_skip_btn != null)
            _go_skip_btn.GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// Endless and daily dungeons skip through the system packet, sending the mission key and the
    /// same 0 or 1 flag.
    /// </summary>
    void StartBattleEndlessDungeon() {
        Init();
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_SkipMissionReq(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key, _is_skip_10 ? 1 : 0);
        if (_go_skip_btn != null)
            _go_skip_btn.GetComponent<Collider>().enabled = false;
    }

    void StartBattleDailyDungeon()
    {
        Init();
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_SkipMissionReq(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key, _is_skip_10 ? 1 : 0);
        if (_go_skip_btn != null)
            _go_skip_btn.GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// Closes the top popup in this order: single result, purchase, then the ten-run result once it
    /// has ended. While the ten-run result is still running, back is consumed without closing it;
    /// false means nothing was open.
    /// </summary>
    public bool OnBack() {
        if (p_show_result_ui) {
            _result.Close();
            return true;
        }

        if (p_show_expand_ui) {
            _expand_skp.Show(false);
            return true;
        }

        if (p_show_result_10_ui && _result_10.p_is_end)
        {
            _result_10.Show(false, 0);
            return true;
        }

        if(p_show_result_10_ui && !_result_10.p_is_end)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the single result popup is affected; nothing happens before it exists.
    /// </summary>
    public void ResultUIButtonType(Result_Button_Type type)
    {
        if(_result != null)
        {
            _result.ActiveButton(type);
        }
    }

    /// <summary>
    /// Closes whichever result popup is visible; it is also the second callback given to the
    /// purchase offer.
    /// </summary>
    public void CloseReslutUI()
    {
        if (p_show_result_ui)
        {
            _result.Close();
        }

        if(p_show_result_10_ui)
        {
            _result_10.Show(false, 0);
        }
    }

    /// <summary>
    /// Runs the single-ticket path as if its button had been clicked.
    /// </summary>
    public void RunSkip()
    {
        Event_Click(_btn_start);
    }
}
