/*
 * Collects every UIPanel on this object and all of its descendants once, in Awake. AddDepth then
 * shifts each collected panel's depth by the same amount, which keeps their relative order. Panels
 * added after Awake are not affected.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIDepthController : MonoBehaviour
{
    private GameObject _top_parent;

    private List<UIPanel> _panel_list = new List<UIPanel>();

    /// Awakeのフェーズで、 対象のUIPanelを収集する
    void Awake()
    {
        // With no root set, the search starts at this object.
        if (_top_parent == null)
        {
            _top_parent = gameObject;
        }
        GetUIPanel(_top_parent.transform);
    }

    /// 対象(+子)のUIPanelを取得する
    private void GetUIPanel(Transform trans)
    {
        UIPanel panel = trans.GetComponent<UIPanel>();
        if (panel != null)
        {
            _panel_list.Add(panel);
        }
        foreach (Transform child in trans)
        {
            GetUIPanel(child);
        }
    }

    public void AddDepth(int add)
    {
        foreach (UIPanel panel in _panel_list)
        {
            // A negative add lowers every depth.
            panel.depth += add;
        }
    }
}
