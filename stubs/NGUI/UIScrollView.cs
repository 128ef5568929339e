// Stand-in for NGUI's UIScrollView: moves its panel's content and keeps the clip region in step.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    /// <summary>
    /// momentumAmount, scrollWheelFactor and onDragFinished are never read or called, because this
    /// stub has no drag or scroll-wheel handling, which NGUI's UIScrollView has.
    /// </summary>
    public float momentumAmount = 35f;
    public float scrollWheelFactor = 0.25f;
    public OnDragNotification onDragFinished;

    UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform, false); } }

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }

    public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    // The clip rectangle's centre and half size in the scroll view's space.
    void ClipArea(out Vector2 center, out Vector2 half)
    {
        Vector4 cr = panel != null ? panel.finalClipRegion : new Vector4(0f, 0f, Screen.width, Screen.height);
        center = new Vector2(cr.x, cr.y);
        half = new Vector2(cr.z * 0.5f, cr.w * 0.5f);
        if (panel != null && panel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            half.x -= panel.clipSoftness.x;
            half.y -= panel.clipSoftness.y;
        }
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            panel.clipOffset = co;
        }
    }

    // x: 0 left .. 1 right, y: 0 top .. 1 bottom, of the content under the clip region.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds b = bounds;
        Vector2 center, half;
        ClipArea(out center, out half);
        float left = b.min.x + half.x, right = b.max.x - half.x;
        float bottom = b.min.y + half.y, top = b.max.y - half.y;
        if (left > right) left = right = (left + right) * 0.5f;
        if (bottom > top) bottom = top = (bottom + top) * 0.5f;
        float ox = Mathf.Lerp(left, right, x);
        float oy = Mathf.Lerp(top, bottom, y);
        Vector3 relative = Vector3.zero;
        if (canMoveHorizontally) relative.x = center.x - ox;
        if (canMoveVertically) relative.y = center.y - oy;
        MoveRelative(relative);
        if (updateScrollbars) UpdateScrollbars();
    }

    public void ResetPosition()
    {
        Vector2 po = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(po.x, 1f - po.y, false);
        SetDragAmount(po.x, 1f - po.y, true);
    }

    public void UpdatePosition()
    {
        if (horizontalScrollBar == null && verticalScrollBar == null) return;
        float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
        float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
        SetDragAmount(x, y, false);
    }

    /// <summary>
    /// recalculateBounds is ignored and the bounds are measured again on every call, while NGUI
    /// keeps its bounds cached and measures them again only when this argument is true.
    /// </summary>
    public void UpdateScrollbars(bool recalculateBounds = true)
    {
        Bounds b = bounds;
        Vector2 center, half;
        ClipArea(out center, out half);
        float left = b.min.x + half.x, right = b.max.x - half.x;
        float bottom = b.min.y + half.y, top = b.max.y - half.y;
        if (horizontalScrollBar != null)
            horizontalScrollBar.value = right > left ? (center.x - left) / (right - left) : 0f;
        if (verticalScrollBar != null)
            verticalScrollBar.value = top > bottom ? (top - center.y) / (top - bottom) : 0f;
    }

    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        Bounds b = bounds;
        Vector2 center, half;
        ClipArea(out center, out half);
        Vector2 offset = NGUIMath.ConstrainRect(new Vector2(b.min.x, b.min.y), new Vector2(b.max.x, b.max.y), center - half, center + half);
        if (!horizontal) offset.x = 0f;
        if (!vertical) offset.y = 0f;
        if (offset.sqrMagnitude <= 0.1f) return false;
        if (instant || panel == null)
        {
            MoveRelative(offset);
            UpdateScrollbars();
        }
        else SpringPanel.Begin(gameObject, transform.localPosition + (Vector3)offset, 13f);
        return true;
    }
}
