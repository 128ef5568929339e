/*
 * One tab in the trade market's part list. Awake hooks up the background click and hides the
 * select, notice and sale overlays. SetData stores which part the tab opens and sets its label,
 * and a click sends that part to the trade market's ChangeScene.
 */
using UnityEngine;


public class fcUIM_TradeMarket_PartItem : MonoBehaviour 
{
    const string _btn_bg = "Background";

    GameObject _go_select;
    GameObject _go_notice;
    GameObject _go_sale_label;

    fcE_UI_PART _part;





    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _btn_bg, fcE_SOUND_TYPE.Button);

        _go_select = fcGameObject.FindChild(gameObject, "Select");
        _go_notice = fcGameObject.FindChild(gameObject, "IsNotice");
        _go_sale_label = fcGameObject.FindChild(gameObject, "SaleLabel");

        _go_select.SetActive(false);
        _go_notice.SetActive(false);
        _go_sale_label.SetActive(false);
    }



    /// <summary>
    /// _part comes from SetData, so a tab clicked before SetData opens the enum's default value.
    /// </summary>
    void Event_Click(string strName)
    {
        switch (strName)
        {
            case _btn_bg:
                fcSingleton<fcUIManager>.Instance.p_trademarket_ui.ChangeScene(_part);
                break;
        }
    }

    public void SetData(fcE_UI_PART part)
    {
        _part = part;

        // The text key is built from the enum name, for example "GT_TradeName_TradeMarketPart_1".
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label", "GT_TradeName_" + part.ToString(), true);
    }

    public void SetActive(bool active)
    {
        _go_select.SetActive(active);
    }

    public void SetNotice(bool active)
    {
        _go_notice.SetActive(active);
    }

    public void SetSaleLabel(bool active)
    {
        _go_sale_label.SetActive(active);
    }
}
