/*
 * Lets the player choose a count from 1 up to their purchase carat balance and shows it in an
 * input field with thousands separators. Awake wires the OK, Cancel and Max buttons and the
 * input's submit event. Show(true) resets the count to 1 and rewrites the description with the
 * balance. Typed text is parsed back with commas allowed and passed through SetCount, which clamps
 * it and rewrites the field, so the field and _count stay in step.
 */
using UnityEngine;

public class fcUIM_ExchagePopup : MonoBehaviour
{
    const string _btn_ok = "BTN_Ok";
    const string _btn_cancel = "BTN_Cancel";
    const string _btn_max = "Btn_Max";

    /// <summary>
    /// Only SetCount assigns this, so it always holds a clamped value.
    /// </summary>
    int _count = 0;

    UIInput _input;
    UILabel _label_desc;
    
    fcUITween _ts;

    void Awake()
    {
        fcGameObject.FindComponent(this.gameObject, "UI", ref _ts, true);
        fcGameObject.FindComponent(this.gameObject, "Input", ref _input);
        fcGameObject.FindComponent(this.gameObject, "CountValue", ref _label_desc);

        fcUIEventButton.EventClick(this.gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_cancel, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _btn_max, fcE_SOUND_TYPE.Button);
        // Submitting the input runs OnSubmit, which sends the typed value back through SetCount's
        // clamp.
        EventDelegate.Add(_input.onSubmit, OnSubmit);

        ResetUILabel();
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_ok, "GT_OK");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_cancel, "GT_Cancel");
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "TitleLabel", "GT_TradeMarket_Exchange");
    }

    public void Show(bool is_show)
    {
        if(is_show)
        {
            // The forward tween plays only when the popup goes from hidden to shown; Show(true) on
            // an open popup just resets the count and text.
            if(this.gameObject.activeSelf == false)
            {
                this.gameObject.SetActive(true);
                _ts.Forward();
            }

            UpdateInfo();
        }
        else
        {
            // Deactivation waits for the reverse tween's callback, so the popup stays visible
            // while it animates out.
            _ts.Reverse(()=> 
            {
                this.gameObject.SetActive(false);
            });
        }
    }

    public void UpdateInfo()
    {
        SetCount(1);
        // The "{0}" in the localized description is replaced by the balance formatted with commas.
        _label_desc.text = fcSingleton<fcGameText>.Instance.GetText("GT_TradeMarket_Exchange_Desc").Replace("{0}",
            fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat));
    }

    void Event_Click(string name)
    {
        if(name == _btn_cancel)
        {
            Show(false);
        }
        else if(name == _btn_ok)
        {
        } 
        else if(name == _btn_max)
        {
            SetCount(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat);
        }
    }

    void SetCount(int cnt)
    {
        // With a balance of 500, 0 or below gives 1, 750 gives 500 and 42 stays 42. With a balance
        // of 0, any positive count takes the second branch and gives 0, and only a count of 0 or
        // below gives 1.
        if (cnt <= 0) _count = 1;
        else if (cnt >= fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat) _count = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat;
        else _count = cnt;

        _input.value = fcSingleton<fcGameText>.Instance.GetNumberComma(_count);
    }

    void OnSubmit()
    {
        int submit;
        // AllowThousands lets "1,234" parse as 1234. A failed parse leaves submit at 0, which
        // SetCount turns into 1.
        int.TryParse(_input.value, System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowThousands, null, out submit);
        SetCount(submit);
    }
}
