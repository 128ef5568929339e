// Stand-in for NGUI's UITable: places its children in rows and columns sized by their widgets, with padding.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the active children (all of them if hideInactive is off) as a grid, at Start and on the
/// next Update after repositionNow is set. With columns at 0, every child goes in one row. Each
/// column and row is as wide or tall as its largest scaled widget bounds, plus padding on both
/// sides. Rows run down or up from the origin, and any pivot but TopLeft shifts the whole grid by
/// that fraction of its total size.
/// </summary>
public class UITable : MonoBehaviour
{
    public enum Direction
    {
        Down,
        Up,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
    }

    public int columns;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public bool hideInactive = true;
    public Vector2 padding = Vector2.zero;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic)
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal)
            list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical)
            list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    public void Reposition()
    {
        List<Transform> list = GetChildList();
        int cols = columns > 0 ? columns : list.Count;
        int rows = cols > 0 ? (list.Count + cols - 1) / cols : 0;
        Bounds[] bounds = new Bounds[list.Count];
        float[] colWidth = new float[Mathf.Max(cols, 1)];
        float[] rowHeight = new float[Mathf.Max(rows, 1)];

        for (int i = 0; i < list.Count; i++)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i], list[i], !hideInactive);
            Vector3 scale = list[i].localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            bounds[i] = b;
            int c = i % Mathf.Max(cols, 1), r = i / Mathf.Max(cols, 1);
            colWidth[c] = Mathf.Max(colWidth[c], b.size.x);
            rowHeight[r] = Mathf.Max(rowHeight[r], b.size.y);
        }

        float totalWidth = 0f, totalHeight = 0f;
        foreach (float w in colWidth) totalWidth += w + padding.x * 2f;
        foreach (float h in rowHeight) totalHeight += h + padding.y * 2f;

        float rowY = 0f;
        for (int r = 0, i = 0; r < rows; r++)
        {
            float colX = 0f;
            for (int c = 0; c < cols && i < list.Count; c++, i++)
            {
                Bounds b = bounds[i];
                Vector3 pos = list[i].localPosition;
                pos.x = colX + padding.x - b.min.x;
                pos.y = direction == Direction.Down
                    ? -(rowY + padding.y) - b.max.y
                    : rowY + padding.y - b.min.y;
                list[i].localPosition = pos;
                colX += colWidth[c] + padding.x * 2f;
            }
            rowY += rowHeight[r] + padding.y * 2f;
        }

        if (pivot != UIWidget.Pivot.TopLeft)
        {
            Vector2 po = NGUIMath.GetPivotOffset(pivot);
            float fx = Mathf.Lerp(0f, totalWidth, po.x);
            float fy = direction == Direction.Down ? Mathf.Lerp(-totalHeight, 0f, po.y) : Mathf.Lerp(0f, totalHeight, po.y);
            foreach (Transform t in list)
            {
                Vector3 p = t.localPosition;
                p.x -= fx;
                p.y -= fy;
                t.localPosition = p;
            }
        }
    }
}
