/*
 * Reveals dropped reward items. Show(true) starts c_Show by name; c_Show rebuilds entries from the
 * player's drop list under the "Grid" child, lays them out, reveals them one by one, and sets
 * p_is_end when finished. Clear destroys the entries and effects and stops the reveal.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class fcUIB_Result_ShowItem : MonoBehaviour {
	List<fcUIB_ResultShowItem> _item_list = new List<fcUIB_ResultShowItem>();
	
	GameObject _items;
	
	public static int SHOW_ITEM_COUNT = 4;
	
	fcEffectObject _eo_change = null;
	fcEffectObject _eo_open = null;
	
	bool _is_end = true;
	
	public bool p_is_end
	{
		get{ return _is_end; }
		set{ _is_end = value; }
	}
	
	void Awake(){
		_items = fcGameObject.FindChild( this.gameObject, "Grid" );
		
		ResetUILabel();

		// Show sets _is_end to false even when hiding, so p_is_end reads false after Awake until a
		// reveal completes.
		Show(false);
	}
	
	public void Clear(){
		foreach( fcUIB_ResultShowItem item in _item_list ){
			GameObject.Destroy( item.gameObject );
		}
		
		_item_list.Clear();
		
		if( _eo_change != null ){
			GameObject.Destroy( _eo_change.gameObject );
			_eo_change = null;
		}
		
		if( _eo_open != null ){
			GameObject.Destroy( _eo_open.gameObject );
			_eo_open = null;
		}
		
		// The reveal is started by name, so stopping it by name halts a reveal already running.
		StopCoroutine( "c_Show" );
	}
	
	void ResetUILabel(){
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "ResultLabel",	
				"GT_GetItem", true );
	}
	
	public void Show( bool show ){
		this.gameObject.SetActive(show);
		
		_is_end = false;
		
		if( show ){
			StartCoroutine( "c_Show" );
		}
	}
	
	IEnumerator c_Show(){
		// Reuses the scroll view on the grid's parent or adds one.
		UIScrollView sv = _items.transform.parent.gameObject.GetComponent<UIScrollView>();
		
		if( sv == null ){
			sv = _items.transform.parent.gameObject.AddComponent<UIScrollView>();
		}
		
		// Removes the previous run's entries before rebuilding from the drop list.
		foreach( Transform tf in _items.transform){
			Destroy(tf.gameObject);
		}
		
		_item_list.Clear();
		
		foreach( fcRewardData item in 
					fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list )
		{
			fcUIB_ResultShowItem script = 
				fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_ResultShowItem>( _items.transform, 
					"ResultShowItem", true );
			
			script.SetData( item );
			
			_item_list.Add( script );
		}
		
		UIGrid grid = _items.GetComponent<UIGrid>();
		if( grid != null ){
			// After each reposition, ItemReposition renumbers the entries in list order.
			grid.onReposition = ItemReposition;
			grid.Reposition();
		}
		
		// Four or more items pivot left so the row starts at its first entry, and fewer are
		// centred; for example, 3 items are centred.
		if( _item_list.Count >= SHOW_ITEM_COUNT ){
			sv.contentPivot = UIWidget.Pivot.Left;
		}else{
			sv.contentPivot = UIWidget.Pivot.Center;
		}
		
		sv.ResetPosition();
		
		fcUIScrollViewMove move = sv.GetComponent<fcUIScrollViewMove>();
		
		yield return new WaitForSeconds(0.3f);
		
		// Each entry is revealed 0.3 s apart after a 0.3 s lead-in, so n items finish after about
		// 0.3 + 0.3n s (1.5 s for 4).
		foreach( fcUIB_ResultShowItem info in _item_list ){
			info.Show( move, _item_list.Count );
			yield return new WaitForSeconds(0.3f);
		}
		
		_is_end = true;
	}
	
	void ItemReposition(){
		int index = 0;
		foreach( fcUIB_ResultShowItem info in _item_list ){
			info.SetIndex( index++ );
		}
	}
}
