/*
 * Runs the guild chat tab. Awake binds the guild scroll view, table and chat root from the parent
 * prefab. Showing the tab writes the player's guild name into the chat window's guild label, or
 * clears the label when the player has no guild. Messages pass through SetMsg unchanged.
 */
using UnityEngine;
using System;

public class fcUIG_Chat_Guild : fcUIG_Chat_types 
{
    private UILabel    _guild_name;

    private void Awake()
    {
        GameObject prefab_obj = gameObject.transform.parent.gameObject;

        fcGameObject.FindComponent<UIScrollView>(prefab_obj, "ChatView_Guild", ref _view);
        fcGameObject.FindComponent<UITable>(_view.gameObject, "Table", ref _table);

        _go_chat_ui = fcGameObject.FindChild(prefab_obj, "ChatUI_Guild");

        InitView();
    }

    protected override string SetMsg(string msg)
    {
        return msg;
    }

    protected override void ShowUI(bool show)
    {
        if (show == true)
        {
            // A guild number of zero or less, or missing guild details, counts as having no guild.
            if (fcPlayerInfo.Instance.p_guild_info._guild_no <= 0 ||
                fcPlayerInfo.Instance.p_guild_info._guild_info == null)
            {
                fcUIManager.Instance.p_chat.p_guild_name_label.text = String.Empty;
                return;
            }

            fcUIManager.Instance.p_chat.p_guild_name_label.text = fcPlayerInfo.Instance.p_guild_info._guild_name;
        }
    }
}
