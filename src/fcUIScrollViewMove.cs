/*
 * Scrolls an NGUI scroll view so a grid child or a world point sits at the panel origin, clamped
 * to the content. Move finds the clamped target by trial: it shifts the panel there, lets
 * UIScrollView.RestrictWithinBounds clamp it, reads the result and restores the old position. It
 * then springs to the result or jumps there.
 */
using UnityEngine;
public class fcUIScrollViewMove : MonoBehaviour {

	UIScrollView _sv;
	UIPanel _panel;

	public float MoveSpeed = 13.0f;
	public fcUIScrollViewMove()
	{

	}

	void Awake()
	{
		_panel = this.gameObject.GetComponent<UIPanel>();
		if (_panel == null)
		{
			return;
		}
		_sv = this.gameObject.GetComponent<UIScrollView>();
		if (_sv == null)
		{
			return;
		}
	}

	public void Move(int index)
	{
		GameObject go_child = GetChild(index);
		if (go_child != null)
		{
			Move(go_child.transform.position, false);
		}
	}

	public void Move(Vector3 pos, bool is_immediately = false)
	{
		// Zeroing the axis that does not scroll keeps the point on the scrolling axis only.
		if (_sv.canMoveHorizontally)
		{
			pos.y = 0;
		}
		else
		{
			pos.x = 0;
		}
		pos.z = 0;

		// Negating the point in panel space gives the panel offset that brings it to the origin;
		// axes that cannot scroll keep their current value.
		Vector3 constrained = -_panel.cachedTransform.InverseTransformPoint(pos);
		if (!_sv.canMoveHorizontally)
		{
			constrained.x = _panel.cachedTransform.localPosition.x;
		}
		if (!_sv.canMoveVertically)
		{
			constrained.y = _panel.cachedTransform.localPosition.y;
		}

		Vector3 old_pos = _panel.cachedTransform.localPosition;

		_move_panel( constrained);

		_sv.RestrictWithinBounds(true, _sv.canMoveHorizontally, _sv.canMoveVertically);
		Vector3 move_pos = _panel.cachedTransform.localPosition;

		_move_panel(old_pos);

		if (is_immediately)
		{
			// An immediate move applies the same position, and the opposite clip offset change,
			// directly to this object.
			Vector3 offset2 = move_pos - this.gameObject.transform.localPosition;
			this.gameObject.transform.localPosition = move_pos;
			Vector2 co = _panel.clipOffset;
			co.x -= offset2.x;
			co.y -= offset2.y;
			_panel.clipOffset = co;
			return;
		}
		SpringPanel.Begin(this.gameObject, move_pos, MoveSpeed);
	}

	void _move_panel(Vector3 pos)
	{
		// The clip offset moves opposite to the panel, so moving the panel by (0, 50) lowers
		// clipOffset.y by 50 and the visible region stays fixed on screen.
		Vector3 mBounds = _panel.cachedTransform.localPosition;
		Vector3 constrained2 = pos;
		_panel.cachedTransform.localPosition = constrained2;
		Vector3 offset = constrained2 - mBounds;
		Vector2 co = _panel.clipOffset;
		co.x -= offset.x;
		co.y -= offset.y;
		_panel.clipOffset = co;
	}
	/// <summary>
	/// Clamps on the vertical axis only, without animation.
	/// </summary>
	void OnMoveFinish()
	{
		_sv.RestrictWithinBounds(true, false, true);
	}

	GameObject GetChild(int index)
	{
		// Only a child named Grid is searched, not Table as in fcUIScrollView.
		GameObject go_grid = fcGameObject.FindChild(gameObject, "Grid");
		if (go_grid == null)
		{
			return null;
		}

		if (index < 0 || index >= go_grid.transform.childCount)
		{
			return null;
		}

		Transform tr = go_grid.transform.GetChild(index);
		if (tr == null)
		{
			return null;
		}

		return tr.gameObject;
	}
}
