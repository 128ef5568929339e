/*
 * One selectable country flag in a list. SetData stores the code and name, hides the flag image
 * for the "ALL" entry, loads the icon if one is given and sets the name label. A click on BG marks
 * the item selected and hands it to the main UI's flag change window through FlagClose.
 */
using UnityEngine;

public class fcUIM_Change_Flag_Item : MonoBehaviour
{
    const string _btn_bg = "BG";
    GameObject _go_select;
    UITexture _flag;
    int _country_code = 0;
    string _country_name = string.Empty;

    public int p_country_code
    {
        get { return _country_code; }
        set { _country_code = value; }
    }

    public string p_country_name
    {
        get { return _country_name; }
        set { _country_name = value; }
    }

    void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, _btn_bg, fcE_SOUND_TYPE.Button);
        _go_select = fcGameObject.FindChild(this.gameObject, "Select");
        // The selection marker starts hidden; only SetSelectUI shows it again.
        _go_select.SetActive(false);
        fcGameObject.FindComponent<UITexture>(this.gameObject, "Flag", ref _flag);
    }

    void Event_Click(string strName)
    {
        if(strName == _btn_bg)
        {
            SetFlag();
        }
    }

    public void SetData(fcDataInfoFlag data)
    {
        _country_name = data._country_name;
        _country_code = data._key;

        _flag.gameObject.SetActive(_country_code == fcSingleton<fcUIManager>.Instance.GetFlagTypeKey("ALL") ? false : true);
        if(data._icon != string.Empty)
            fcSingleton<fcUIManager>.Instance.CreateTextureAsync(_flag, data._icon);

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Name_Label", _country_name);
    }

    public void SetSelectUI(bool select)
    {
        _go_select.SetActive(select);
    }

    public void SetFlag()
    {
        // The item marks only itself; FlagClose is called only when the main UI and its flag
        // change window exist.
        SetSelectUI(true);
        if (fcSingleton<fcUIManager>.Instance.p_main_ui != null && fcSingleton<fcUIManager>.Instance.p_main_ui.p_flag_change_window != null)
            fcSingleton<fcUIManager>.Instance.p_main_ui.p_flag_change_window.FlagClose(this);
    }
}
