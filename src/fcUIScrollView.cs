/*
 * Wraps an NGUI UIScrollView whose items live under a child named Grid, or Table when there is no
 * Grid. Awake tunes momentum and wheel speed, caches the grid and an optional fcUIScrollViewMove,
 * and hooks drag end. AddItem creates items, and AfterDo or SetPivot lays them out and resets the
 * view one frame later. Subclasses override OnDragStartPos and OnDragEndPos to react when a drag
 * ends near either end of the scroll bar.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class fcUIScrollView : MonoBehaviour
{
	protected UIScrollView _sv;
	UIPanel _panel;
	protected GameObject _go_grid;	

	public static GameObject cur_select_item;
	fcUIScrollViewMove _sv_move;

	public fcUIScrollView()
	{

	}

	public GameObject p_go_grid
	{
		get 
		{
			// Looked up lazily because Awake returns early without a UIPanel or UIScrollView,
			// leaving the field unset.
			if (_go_grid == null)
			{
				_go_grid = fcGameObject.FindChild(gameObject, "Grid");
				if (_go_grid == null)
				{
					_go_grid = fcGameObject.FindChild(gameObject, "Table");
				}
			}

			return _go_grid;
		}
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

		_sv.momentumAmount = 70;
        _sv.scrollWheelFactor  = 5.0f;

		_go_grid = fcGameObject.FindChild(gameObject, "Grid");
		if (_go_grid == null)
		{
			_go_grid = fcGameObject.FindChild(gameObject, "Table");
		}

		_sv_move = this.gameObject.GetComponent<fcUIScrollViewMove>();
		if (_sv == null)
		{
			return;
		}
		_sv.onDragFinished = OnDragFindished;
	}

	void Start () 
	{

	}

	public void SetPivot(UIWidget.Pivot pivot, int select_item_index = -1)
	{
		StartCoroutine(ItemPivot(pivot, select_item_index));
	}

	IEnumerator ItemPivot(UIWidget.Pivot pivot, int select_item_index)
	{		
		// Waits one frame so items added or destroyed this frame are in place before the layout is
		// rebuilt.
		yield return null;
		
		_sv.contentPivot = pivot;				

		if (_go_grid != null)
		{			
			UIGrid grid = _go_grid.GetComponent<UIGrid>();
			if (grid != null)
			{
				// Repositions at once here, unlike the repositionNow flag used by Reposition, so
				// ResetPosition below measures the new layout.
				grid.Reposition();
			}
			else
			{
				UITable table = _go_grid.GetComponent<UITable>();
				if (table != null)
				{
					table.Reposition();
				}
			}
		}
		_sv.ResetPosition();

		// -1 means there is no item to scroll to.
		if (select_item_index != -1 && _sv_move != null)
		{
			_sv_move.Move(select_item_index);
		}
    }

	public T AddItem<T>(string prefab_name) where T : Component
	{		
		return fcSingleton< fcUIManager >.Instance.CreateUI<T>( p_go_grid.transform , prefab_name, true);
	}
	/// <summary>
	/// 아이템 추가,수정,삭제후 정렬및 스크롤 뷰 위치를 수정해준다.
	/// </summary>

	public void AfterDo(UIWidget.Pivot pivot = UIWidget.Pivot.Top)
	{
		if (p_go_grid == null)
		{
			return;
		}

		// Reposition only flags the grid or table; the immediate layout happens in ItemPivot a
		// frame later.
		Reposition();
		SetPivot(pivot);
	}

	void OnDragFindished()
	{        	
		// A vertical bar takes precedence over a horizontal one; without either bar nothing
		// happens.
		UIProgressBar scroll_bar = _sv.verticalScrollBar;
		if (_sv.verticalScrollBar != null)
		{
			scroll_bar = _sv.verticalScrollBar;
		}
		else if (_sv.horizontalScrollBar != null)
		{
			scroll_bar = _sv.horizontalScrollBar;
		}
		else
		{
			return;
		}

		if (scroll_bar == null) 
		{
			return;
		}
		
		// Values below 0.2 count as the start and values above 0.8 as the end; anything in between
		// triggers neither hook.
		if (scroll_bar.value < 0.2f)
		{
			OnDragStartPos();
		}
		else if (scroll_bar.value > 0.8f)
		{
			OnDragEndPos();
		}		
	}

	public int GetChildCount()
	{
		if (p_go_grid == null)
		{
			return 0;
		}

		return p_go_grid.transform.childCount;
	}

	public GameObject GetChild(int index)
	{
		if (p_go_grid == null)
		{
			return null;
		}

		// Transform.GetChild throws for an index outside 0 to childCount minus 1 rather than
		// returning null.
		Transform tr = p_go_grid.transform.GetChild(index);

		if (tr == null)
		{
			return null;
		}

		return tr.gameObject;
	}

	public T GetChild<T>(int index) where T : Component
	{
		GameObject go = GetChild( index );
		
		if (go == null)
		{
			return null;
		}
		
		return go.GetComponent<T>();
	}

	///< gird child 삭제
	public void DeleteItemAll()
	{
		if (p_go_grid == null)
		{
			return;
		}

		foreach( Transform tr in p_go_grid.transform )
		{
			// Destroyed children stay under the grid until the end of the frame, so GetChildCount
			// still counts them right after this call.
			GameObject.DestroyObject( tr.gameObject );
		}
	}

	public void Move(int index)
	{
		if (_sv_move != null)
		{
			_sv_move.Move(index);
		}
	}

	public void Reposition()
	{
		if (p_go_grid == null)
		{
			return;
		}

		UIGrid grid = p_go_grid.GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.repositionNow = true;
		}
		else
		{
			UITable table = _go_grid.GetComponent<UITable>();
			if (table != null)
			{
				table.repositionNow = true;
			}
		}
	}

	public virtual void Init()
	{
	}

	protected virtual void OnDragStartPos()
	{

	}

	protected virtual void OnDragEndPos()
	{        
    }
}
