using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scroll view over a list of cells made from a template: Init makes (or reuses) one cell per
/// index and lets the owner fill it through the callback; p_items are the cells in use. Cells of a
/// longer earlier list are kept hidden for reuse.
/// </summary>
public class UIScrollView2 : UIScrollView
{
    List<ListItem> _items = new List<ListItem>();
    List<ListItem> _cells = new List<ListItem>();

    public List<ListItem> p_items { get { return _items; } }

    /// <summary>
    /// Shows count cells made from template (under this scroll view, which holds its own cells: a
    /// template may be shared by several views); the template itself stays hidden. on_change fills
    /// a cell for its index.
    /// </summary>
    public void Init(int count, Action<ListItem, int> on_change, GameObject template)
    {
        Transform parent = transform;
        template.SetActive(false);

        while (_cells.Count < count)
        {
            GameObject go = (GameObject)Instantiate(template);
            go.name = template.name + _cells.Count.ToString();
            go.transform.parent = parent;
            go.transform.localScale = template.transform.localScale;
            go.transform.localPosition = template.transform.localPosition;
            if (go.GetComponent<UIListItem>() == null)
                go.AddComponent<UIListItem>();

            ListItem cell = new ListItem();
            cell.Target = go;
            _cells.Add(cell);
        }

        _items.Clear();
        for (int i = 0; i < _cells.Count; ++i)
        {
            ListItem cell = _cells[i];
            if (i >= count)
            {
                cell.Target.SetActive(false);
                continue;
            }

            cell.Target.SetActive(true);
            cell.SetIndex(i);
            _items.Add(cell);
            if (i > 0)
            {
                cell.Prev = _cells[i - 1];
                _cells[i - 1].Next = cell;
            }

            if (on_change != null)
                on_change(cell, i);
        }

        UIGrid grid = parent.GetComponent<UIGrid>();
        if (grid != null)
            grid.repositionNow = true;
    }
}
