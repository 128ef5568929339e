/*
 * Builds the language list once. Each language type not on the data manager's unsupported list
 * gets one Option_Item row, in enum order. The rows are kept so their labels can be refreshed
 * together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * @brief	국가 선택 스크롤뷰 클래스.
 */
public class fcUIM_Option_FlagScrollView : fcUIScrollView {
	//-----------------------------------------------------------------------------
	List<fcUIM_Option_FlagItem> _items = new List<fcUIM_Option_FlagItem>();
	public List<fcUIM_Option_FlagItem> p_items {set{_items = value;} get{return _items;}}
	//-----------------------------------------------------------------------------
	public override void Init() {
		// Once rows exist, a later Init returns here, so rows are never added twice.
		if(0 < _items.Count) return;
		_items.Clear();

		List<fcE_LANGUAGE_TYPE> character_items = new List<fcE_LANGUAGE_TYPE>();

		Array array = System.Enum.GetValues(typeof(fcE_LANGUAGE_TYPE));
		foreach(fcE_LANGUAGE_TYPE type in array)
		{
			if (fcSingleton<fcDataManager>.Instance._other_data._not_supprt_language_list.Contains (type) == false) {
				character_items.Add (type);
			}
		}

		foreach(fcE_LANGUAGE_TYPE Data in character_items) {
			fcUIM_Option_FlagItem script = AddItem<fcUIM_Option_FlagItem> ("Option_Item");

			script.SetData(Data);

			_items.Add( script );
		}

		AfterDo (UIWidget.Pivot.Top);
	}

	/// <summary>
	/// Refreshes each built row's label from the current game text; before Init the list is empty
	/// and nothing happens.
	/// </summary>
	public void UpdateLabel() {
		foreach (fcUIM_Option_FlagItem item in _items) {
			item.UpdateLabel();
		}
	}
	//-----------------------------------------------------------------------------
}
