/*
 * A window for choosing among the player's characters. Showing it activates the object, plays the
 * tween forward, rebuilds the scroll view from the player list, and 0.3 seconds later selects the
 * entry whose player number matches the current base info. The start button requests basic player
 * info and hides the window. Hiding plays the tween in reverse and deactivates the object when the
 * tween ends.
 */
using UnityEngine;

public class fcUIG_PlayerSelect : fcUIGlobal
{
    const string _start = "StartButton";

    fcUIG_PlayerSelect_ScrollView _scroll_view;
    public fcUIG_PlayerSelect_ScrollView p_scroll_view { get { return _scroll_view; } }

    fcUITween _ts;

    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _start, fcE_SOUND_TYPE.Button);
        fcGameObject.FindComponent<fcUIG_PlayerSelect_ScrollView>(gameObject, "ScrollView", ref _scroll_view, false);

        fcGameObject.FindComponent(gameObject, "PlayerSelectWindow", ref _ts, true);
        ResetUILabel();
    }

    public void ResetUILabel()
    {
        fcUIManager.Instance.SetUILabel(gameObject, "Title", "GT_Player_Select", true);
        fcUIManager.Instance.SetUILabelButton(gameObject, _start, "GT_Select", true);
    }

    public void Show(bool is_show)
    {
        if (is_show)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                // The tween plays only when the object was inactive, so showing an already visible
                // window rebuilds the list without replaying the animation.
                _ts.Forward();
            }
        }
        else
        {
            _ts.Reverse(()=>
            {
                gameObject.SetActive(false);
            });
            return;
        }

        _scroll_view.Init();
        Invoke("Invoke_SelectItem", 0.3f);
    }

    void Invoke_SelectItem()
    {
        // If no entry matches the current player number, nothing is selected.
        for (int i = 0; i < fcPlayerInfo.Instance.p_base_info_list.Count; i++)
        {
            if (fcPlayerInfo.Instance.p_base_info.m_player_no == fcPlayerInfo.Instance.p_base_info_list[i].m_player_no)
            {
                p_scroll_view.SelectItem(i);
                break;
            }
        }
    }

    void Event_Click(string name)
    {
        if (_start == name)
        {
            // With no player info set, the click does nothing and the window stays open.
            if (fcPlayerInfo.Instance.p_base_info == null)
                return;

            fcNetManager.Instance.m_PacketHandler_System.Packet_GetPlayerBasicInfoReq();
            Show(false);

            fcPlayerInfo.Instance.p_is_player_change = false;
        }
    }


    /// <summary>
    /// Returns true only when it closed a visible window, which tells the caller whether the back
    /// press was used.
    /// </summary>
    public override bool OnBack()
    {
        if (gameObject.activeSelf)
        {
            Show(false);
            return true;
        }

        return false;
    }
}
