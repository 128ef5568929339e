/*
 * Shows the player's trade history as one scrolling text label. UpdateInfo builds a line for each
 * buy or sell record from a game-text template and puts each new line above the text already
 * there. A true is_start first clears the label, so that a fresh list can start over.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class fcUIM_TradeMarket_History : MonoBehaviour 
{
    UILabel label_history;
    BoxCollider _collier;


    void Awake()
    {
        fcGameObject.FindComponent(gameObject, "Label", out label_history);
        // The collider is taken from the same Label object, so the label resize below also resizes
        // its touch area.
        fcGameObject.FindComponent(gameObject, "Label", out _collier);

        ResetUILabel();
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Desc_Label", "GT_Trade_History_Desc");
    }

    public void UpdateInfo(List<TradeHistoryInfo> info, bool is_start)
    {
        if (is_start)
        {
            label_history.text = string.Empty;
        }

        string getText = string.Empty;
        // Each entry goes on top of the text so far, so the last record in info ends up first on
        // screen.
        for (int i = 0; i < info.Count; i++)
        {
			getText = string.Empty;


			// Type 1 is a buy and 2 is a sell. Any other type leaves the template empty, so that
			// entry adds only blank lines.
			if (info[i]._trade_type == 1)
            {
                getText = fcSingleton<fcGameText>.Instance.GetText("GT_Trade_History_Log_Buy");
            }
            else if (info[i]._trade_type == 2)
            {
                getText = fcSingleton<fcGameText>.Instance.GetText("GT_Trade_History_Log_Sell");
            }


			fcItemInfo item = new fcItemInfo(info[i]._item_key);
			// The offset in minutes becomes ticks: one minute is 600,000,000 ticks of 100 ns. The
			// result is relative to the device's current local time.
			DateTime time = DateTime.Now.Add(new TimeSpan(info[i]._update_time_minutes * 600000000L));
            


			// 로그 완성
			getText = getText.Replace("{0}", fcNetManager.ConvertString(info[i]._opponent_name));
            getText = getText.Replace("{1}", item != null ? item.p_item_name : string.Empty);
			getText = getText.Replace("{2}", fcSingleton<fcGameText>.Instance.GetNumberComma(info[i]._price));
			// No field is zero-padded, so 9:05 on the 3rd of March shows as "3/3 9:5" after the
			// year.
			getText = getText.Replace("{3}", string.Format("{0}/{1}/{2} {3}:{4}", time.Year.ToString(), time.Month.ToString(), time.Day.ToString(), time.Hour.ToString(), time.Minute.ToString()));
			label_history.text = getText + "\n\n" + label_history.text;
        }

        if (label_history != null)
        {
            label_history.autoResizeBoxCollider = true;
        }

        NGUITools.UpdateWidgetCollider(_collier);
    }
}
