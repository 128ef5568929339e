/*
 * Dialog for buying skip items with carats. Show(true) reads the item's stack maximum into _max
 * and the player's current skip count, sets the purchase amount to 1 and refreshes the display.
 * The number input, Up and Down change the amount. OnChangeExpandValue then redraws the count
 * preview and the carat cost, split between reward and purchased carats. OK checks the maximum and
 * the carat total, sends the purchase request and closes. Cancel and the background close through
 * the reverse tween.
 */
using UnityEngine;
using System;
using Con = System.Convert;

public class fcUIM_Expand_Skip : MonoBehaviour
{
    private const string _btn_up = "Btn_Up";
    private const string _btn_down = "Btn_Down";
    private const string _btn_ok = "BTN_Ok";
    private const string _btn_cancel = "BTN_Cancel";
    private const string _bg = "BlackBG";

    private UIInput _input;
    private fcUITween _tw;
    /// <summary>
    /// Skip items the player held when the dialog opened.
    /// </summary>
    private int _cur_skip_count;
    /// <summary>
    /// Amount to buy; the Down button keeps it at 1 or more.
    /// </summary>
    private int _expand_count;
    /// <summary>
    /// Upper bound on owned plus bought; it keeps its old value if the item data is missing.
    /// </summary>
    private int _max;
    private UITable _tb;

    void Awake()
    {
        fcGameObject.FindComponent<fcUITween>(gameObject, "UI", ref _tw, true);
		fcGameObject.FindComponent<UIInput>(gameObject, "Input", ref _input, Define.NotContainInactive);
        fcGameObject.FindComponent<UITable>(gameObject, "Table", ref _tb, Define.NotContainInactive);
        _input.defaultText = string.Empty;
        // Shows a number pad on touch keyboards so only digits are typed.
        _input.keyboardType = UIInput.KeyboardType.NumberPad;
        EventDelegate.Add(_input.onChange, OnChangeExpandValue);
        fcUIEventButton.EventClick(gameObject, _btn_up, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_down, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _btn_cancel, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);

        fcUIEventButton.EventPressUp(gameObject, _btn_up, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventPressUp(gameObject, _btn_down, fcE_SOUND_TYPE.Button);
        ResetUILabel();
    }

    void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "TitleLabel", "GT_Purchase_Skilp", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_ok, "GT_OK", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_cancel, "GT_Cancel", true);
    }
    void UpdateExpandValue(int current, int expand)
    {
        // With a positive amount only the input text changes; Show calls OnChangeExpandValue right
        // after to refresh the labels. Otherwise the count label shows the current total and the
        // input is cleared.
        if (expand > 0)
        {
            _input.value = expand.ToString();
        }
        else
        {
            string val_ = fcSingleton<fcGameText>.Instance.GetNumberComma(current);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "CountValue", val_, false);
            _input.value = string.Empty;
        }
    }
    void OnChangeExpandValue()
    {
        // Empty input leaves the amount and all labels unchanged.
        if (_input.value.Length == 0)
        {
            return;
        }
        _expand_count = int.Parse(_input.value);

        // Below the maximum the preview reads "current → current+amount", e.g. owning 3 and buying
        // 2 shows "3 → 5"; at or above it only the current count shows.
        if (_cur_skip_count < _max)
        {
            string current_value_ = fcSingleton<fcGameText>.Instance.GetNumberComma(_cur_skip_count);
            string next_value_ = fcSingleton<fcGameText>.Instance.GetNumberComma(_cur_skip_count + _expand_count);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "CountValue", current_value_ + " " +
                fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Next_Arrow) + " " + next_value_, false);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "CountValue", _cur_skip_count.ToString(), false);
        }
        // Cost is amount times the per-skip cost, e.g. 2 × 50 = 100; the text turns red when this
        // exceeds the player's total carats.
        int caratVal = _expand_count * fcSingleton<fcDataManager>.Instance._other_data._purchase_skip_cost;
        string _color = caratVal > fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat ? "[ff0000]" : string.Empty;

        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "BuyInfo", true);
        // When reward carats can't cover the cost, the RedCarat section shows how it splits
        // between purchased and reward carats.
        if (caratVal > fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat)
        {
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "RedCarat", true);

            int rewardCarat = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat;
            int purchaseCarat = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat;

            // With no reward carats, the info section is hidden.
            if(rewardCarat <= 0)
            {
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "BuyInfo", false);
            }

            // UseCaratCost gets local copies of both balances. On success the label shows what
            // purchaseCarat holds after the call; otherwise it shows the shortfall beyond reward
            // carats.
            if (fcSingleton<fcPlayerInfo>.Instance.UseCaratCost(caratVal, ref purchaseCarat, ref rewardCarat))
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Red_Count_Label", _color
                    + fcSingleton<fcGameText>.Instance.GetNumberComma(purchaseCarat), false);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Red_Count_Label", _color
                    + fcSingleton<fcGameText>.Instance.GetNumberComma(caratVal - rewardCarat), false);
            }

            // Shows whatever rewardCarat holds after the UseCaratCost call.
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Cost_Label", _color
                + fcSingleton<fcGameText>.Instance.GetNumberComma(rewardCarat), false);
        }
        else
        {
            // Reward carats cover the whole cost, so only the single cost label is used.
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "RedCarat", false);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Count_Label", _color + fcSingleton<fcGameText>.Instance.GetNumberComma(caratVal), false);
        }

        // Sections were just shown or hidden, so the table is laid out again.
        _tb.Reposition();
    }

    void Event_Click(string name)
    {
        if (name == _btn_up)
        {
            // Up checks the total after one more, e.g. owning 8, buying 2, max 10: 11 > 10 shows
            // the limit message and the amount stays.
            int c = _cur_skip_count + _expand_count;
            if (c + 1 > _max)
            {
                fcGameText.SetText("GT_Purchase_Skip_Message");
                fcGameText.Replace("{Max}", fcSingleton<fcGameText>.Instance.GetNumberComma(_max));
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }
            UpdateExpandValue(_cur_skip_count, ++_expand_count);
        }
        else if (name == _btn_down)
        {
            // Down lowers the amount but puts it back to 1 if it falls below; e.g. 1 goes to 0 and
            // is reset to 1.
            UpdateExpandValue(_cur_skip_count, (--_expand_count) < 1 ? _expand_count = 1 : _expand_count);
        }
        else if (name == _btn_ok)
        {
            int c = _cur_skip_count + _expand_count;
            // OK checks without the +1, so a total exactly at the maximum is accepted.
            if (c > _max)
            {
                fcGameText.SetText("GT_Purchase_Skip_Message");
                fcGameText.Replace("{Max}", fcSingleton<fcGameText>.Instance.GetNumberComma(_max));
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }
            int v = _expand_count * fcSingleton<fcDataManager>.Instance._other_data._purchase_skip_cost;
            // Short on total carats: the dialog stays open and the player is offered the shop. On
            // OK the current scene is reserved and the carat tab of the shop opens.
            if (v > fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Shop", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
                {
                    if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    {
                        return;
                    }
                    fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
                    fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat));
                }
                );
                return;
            }
            // The request is sent only for a positive amount; the dialog closes either way.
            if (_expand_count > 0)
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_PurchaseSkipCntReq(_expand_count);
            }
            Show(false);
        }
        else if (name == _btn_cancel || name == _bg)
        {
            Show(false);
        }
    }

    /// <summary>
    /// Press events for Up and Down repeat the same click handling.
    /// </summary>
    public void Event_Press(string name)
    {
        if (name == _btn_up)
        {
            Event_Click(_btn_up);
        }
        else if (name == _btn_down)
        {
            Event_Click(_btn_down);
        }
    }

    public void Event_Up(string name)
    {

    }


    public void Show(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);
            int itemKey = fcSingleton<fcDataManager>.Instance._other_data.GetGamePointTypeKey(fcE_ITEM_GAMEPOINT_TYPE.Skip);
            fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(itemKey, fcE_DATAINFO_TYPE.Item);
            if (item != null)
            {
                // The skip item's stack maximum bounds how many the player can own.
                _max = item._stack_count_max;
            }
            _cur_skip_count = fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.Skip);
            _expand_count = 1;
            UpdateExpandValue(_cur_skip_count, _expand_count);
            OnChangeExpandValue();
            _tw.Forward();
        }
        else
        {
            _tw.Reverse(() => { 
                gameObject.SetActive(false);
            });
        }
    }
}
