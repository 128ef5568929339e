/*
 * Displays a block of notice lines. SetNotices clears the view and hides it for a null or empty
 * list; otherwise it adds each line as a Notices item and runs Reset after the next fixed update.
 * Reset sizes the background to the table's content height, capped at 335, and pins the content to
 * the top when capped or to the bottom otherwise. The _is_new flag limits that resize to once per
 * SetNotices call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fcUIG_Chat_Notices : fcUIG_Chat_types 
{
    private const int   _max_size_height = 335;

    private bool        _is_new = false;

    private UISprite    _bg;

    private void Awake()
    {
        GameObject prefab_obj = gameObject.transform.parent.gameObject;

        fcGameObject.FindComponent<UIScrollView>(prefab_obj, "ChatView_Notices", ref _view);
        fcGameObject.FindComponent<UITable>(_view.gameObject, "Table", ref _table);

        _go_chat_ui = fcGameObject.FindChild(prefab_obj, "ChatUI_Notices");       
        _go_chat_ui.SetActive(false);

        fcGameObject.FindComponent<UISprite>(_go_chat_ui, "NoticesBG", ref _bg);
        InitView();
    }

    public void SetNotices(List<string> strMsg)
    {
        Clear_Chat_Window();

        bool is_show = strMsg != null && strMsg.Count > 0;

        _go_chat_ui.SetActive(is_show);
        _view.gameObject.SetActive(is_show);

        if(is_show == false)
        {
            return;
        }

        for(int i = 0; i < strMsg.Count; i++)
        {
            AddChat(fcE_CHAT_TYPE.Notices, strMsg[i]);
        }

        _is_new = true;

        StartCoroutine(ResetBG());
    }

    public void Reset()
    {
        // Returns early if the resize was already done or the view is inactive. In the inactive
        // case the flag stays set, so a later call can still apply it.
        if (_is_new == false || _view.gameObject.activeInHierarchy == false)
            return;

        _is_new = false;

        // The widget collider is added only to measure the table's height and is destroyed right
        // after. For example, content 300 high gives 350, which is over the cap, so the background
        // becomes 335 and the view pivots top-left.
        NGUITools.AddWidgetCollider(_table.gameObject);

        BoxCollider box_collider = _table.gameObject.GetComponent<BoxCollider>();
        int height = (int)box_collider.size.y + 50;
        Destroy(box_collider);

        bool is_max = height > _max_size_height;
        _bg.SetDimensions(_bg.width, is_max == true ? _max_size_height : height);

        NGUITools.AddWidgetCollider(_bg.gameObject);

        if(is_max == true)
        {
            _view.contentPivot = UIWidget.Pivot.TopLeft;
        }
        else
        {
            _view.contentPivot = UIWidget.Pivot.BottomLeft;
        }

        _table.Reposition();
        _view.ResetPosition();
    }

    IEnumerator ResetBG()
    {
        yield return new WaitForFixedUpdate();

        Reset();
    }
}
