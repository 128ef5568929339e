/*
 * Drives one party-member row in the battle UI, showing the member's name, icon, HP bar and a
 * status line, and passes clicks on the row to a callback. Awake caches the child widgets and the
 * localized status texts. SetData fills the static parts once, and UpdateUI, SetDisconnect and
 * SetEnter refresh the HP bar and status. The disconnect flag set by SetDisconnect outranks the
 * character's own state until SetEnter clears it.
 */
using UnityEngine;

public class fcUIB_PartyPlayerInfo_Item : MonoBehaviour
{
    UILabel _state;
    UISlider _progressbar;

    fcCharacter _info;
    /// <summary>
    /// Stays set between updates: while true, UpdateUI shows the AI text whatever the load or death
    /// state.
    /// </summary>
    bool _is_disconnect = false;

    Callback_Character _click_call;

    GameObject _select_box;
    string _die_text = string.Empty;
    string _ai_text = string.Empty;
    string _load_text = string.Empty;

    BoxCollider _collider;

    public fcCharacter p_info { get { return _info; } }

    void Awake()
    {
        fcGameObject.FindComponent<UILabel>(gameObject, "State_Label", ref _state);
        fcGameObject.FindComponent<UISlider>(gameObject, "HP", ref _progressbar);

        _progressbar.value = 1.0f;

        _die_text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_State_Die");
        _ai_text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_State_AI");
        _load_text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_State_Load");

        _select_box = fcGameObject.FindChild(gameObject, "Select");
        if (null != _select_box)
            _select_box.SetActive(false);

        _collider = gameObject.GetComponent<BoxCollider>();
        if (null != _collider)
        { 
            // The row can only be clicked when the local hero is an observer; with the collider
            // off, NGUI delivers no OnClick.
            _collider.enabled = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer;
        }
    }

    public void SetData(fcCharacter data, Callback_Character click_call = null)
    {
        // UpdateUI must run first because it stores data in _info, which the name and icon lines
        // below read.
        UpdateUI(data);

        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Name_Label", _info.p_name);
            GameObject icon_object = fcGameObject.FindChild(gameObject, "HeroIcon");
            fcSingleton<fcUIManager>.Instance.CreateTexture(icon_object, _info.p_strIcon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        }
        
        _click_call = click_call;
    }

    public void UpdateUI(fcCharacter data)
    {
        _info = data;
        // Fill ratio of the HP bar, e.g. hp 30 of max 120 gives 0.25.
        _progressbar.value = (float)(((float)_info.p_hp) / ((float)_info.p_max_hp));

        if ( true == _is_disconnect )
            _state.text = _ai_text;
        else
        {
            // Precedence is disconnected, then not yet loaded (no AI state), then dead; a live,
            // loaded member shows no text.
            if (fcE_AI_STATE.None == _info.p_current_ai_state)
                _state.text = _load_text;
            else if (false == _info.p_live)
                _state.text = _die_text;
            else
                _state.text = string.Empty;
        }
    }

    public void SetDisconnect(fcCharacter data)
    {
        _is_disconnect = true;
        UpdateUI(data);
    }

    public void SetEnter(fcCharacter data)
    {
        _is_disconnect = false;
        UpdateUI(data);
    }

    /// <summary>
    /// Passes the character last given to UpdateUI, so the callback sees the latest data.
    /// </summary>
    void OnClick()
    {
        if (null != _click_call)
            _click_call(_info);
    }

    public void SetSelect(bool active)
    {
        if (null != _select_box)
            _select_box.SetActive(active);
    }
}
