/*
 * Runs the party chat tab. Awake binds the party scroll view, table and chat root from the parent
 * prefab and sets up the view. Messages pass through unchanged, and ResetUILabel sets no labels.
 */
using UnityEngine;

public class fcUIG_Chat_Party : fcUIG_Chat_types 
{
    private void Awake()
    {
        GameObject prefab_obj = gameObject.transform.parent.gameObject;

        fcGameObject.FindComponent<UIScrollView>(prefab_obj, "ChatView_Party", ref _view);
        fcGameObject.FindComponent<UITable>(_view.gameObject, "Table", ref _table);

        _go_chat_ui = fcGameObject.FindChild(prefab_obj, "ChatUI_Party");

        InitView();
        ResetUILabel();
    }

    public void ResetUILabel()
    {
    }

    protected override string SetMsg(string msg)
    {
        return msg;
    }
}
