/*
 * Shows one abnormal-status option in a list and reports clicks. Awake caches the Label, Select
 * and Ani children, and a click hands this slot to whatever callback the owner assigned.
 */
using UnityEngine;

public class fcUIM_AbnormalSlot : MonoBehaviour {
    public delegate void OnClickCallback(fcUIM_AbnormalSlot slot);

    fcDataInfoAbnormal  _data_abnormal = null;

    UILabel             _label = null;
    UISprite            _select = null;
    UISprite            _ani = null;
    
    public OnClickCallback _on_click_callback = null;

    public fcDataInfoAbnormal p_data_abnormal {
        get {
            return _data_abnormal;
        }
    }

    void Awake() {
        fcGameObject.FindComponent(gameObject, "Label", ref _label);
        fcGameObject.FindComponent(gameObject, "Select", ref _select);
        fcGameObject.FindComponent(gameObject, "Ani", ref _ani);
        
    }

    void OnClick() {
        if (_on_click_callback != null) {
            _on_click_callback(this);
        }
    }

    /// <summary>
    /// A non-null entry is only stored and changes no widgets. A null entry leaves the stored data
    /// as it was and shows the error text with the selection and animation hidden.
    /// </summary>
    public void SetSlot(fcDataInfoAbnormal data) {
        if (data != null) {
            _data_abnormal = data;
        }
        else {
            _label.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ERROR_SELECT_OPTION");
            _select.gameObject.SetActive(false);
            _ani.gameObject.SetActive(false);
        }
    }  
    public void SetSelect(bool select) {
        _select.gameObject.SetActive(select);
    }
}
