/*
 * One row in the player list. It shows the player name. Clicking an unselected row makes it the
 * current player, clears every row's highlight through the owning scroll view, and then shows its
 * own highlight; p_sv must be set before Select runs.
 */
using UnityEngine;

public class fcUIG_PlayerSelect_Item : MonoBehaviour
{
    fcPlayerBaseInfo _account_info;
    fcUIG_PlayerSelect_ScrollView _sv;
    public fcUIG_PlayerSelect_ScrollView p_sv { get { return _sv; } set { _sv = value; } }

    UISprite _select;

    void Awake()
    {
        fcGameObject.FindComponent<UISprite>(gameObject, "Select", ref _select, false);
        _select.gameObject.SetActive(false);
    }

    public void ResetUILabel()
    {
        fcUIManager.Instance.SetUILabel(gameObject, "Name", _account_info.m_name, false);
    }

    void OnClick()
    {
        // Clicking the row that is already highlighted does nothing.
        if (!_select.gameObject.activeSelf)
            Select();
    }

    public void SetData(fcPlayerBaseInfo account_info)
    {
        _account_info = account_info;

        ResetUILabel();
    }
    
    public void Select()
    {
        fcPlayerInfo.Instance.Init(_account_info);
        // All highlights are cleared before this row's own highlight is turned on; in the reverse
        // order, this row's highlight would be hidden too.
        p_sv.ResetColor();

        _select.gameObject.SetActive(true);
    }

    public void ResetColor()
    {
        _select.gameObject.SetActive(false);
    }
}
