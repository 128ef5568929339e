/*
 * Builds and drives an artifact collection window with five tabs, each owning one scroll view and
 * one scroll bar. Awake binds the buttons and child widgets, then SetData reads the artifact table
 * from the data manager and sorts it into one list per artifact type, where each entry is a row of
 * up to six grades. Show opens the window, selects the collections tab and picks the first
 * available grade in its current row. Tab clicks go through Event_Click to SetUI, which fills the
 * matching scroll view when needed. Slot clicks come back into SelectItem to fill the detail
 * panel, and SelectItemAllDisable first clears the markers in all five scroll views.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;



public class fcUIM_Artifact_Collection : MonoBehaviour
{	//==========================================================//
	// Class Define
	//==========================================================//
	#region Define
	const string _btn_info			= "BTN_Info";

	/// <summary>
	/// Tab button names. SetUI matches each "Select" highlight by a parent name of "Tab_" plus the
	/// enum name, so these names line up with the fcE_ITEM_ARTIFACT_TYPE members.
	/// </summary>
	const string _tab_collections	= "Tab_Collections";
	const string _tab_relic			= "Tab_Relic";
	const string _tab_decor			= "Tab_Decor";
	const string _tab_statue		= "Tab_Statue";
	const string _tab_machine		= "Tab_Machine";
	#endregion


	//==========================================================//
	// Class Member - MonoBehaviour
	//==========================================================//
	#region Member - MonoBehaviour
	fcUIM_Artifact_Collection_ScrollView	_sv_collections;
	/// <summary>
	/// One scroll view and one scroll bar per tab. SetUI keeps only the pair for the current tab
	/// active.
	/// </summary>
	fcUIM_Artifact_Collection_ScrollView	_sv_relic;
	fcUIM_Artifact_Collection_ScrollView	_sv_decor;
	fcUIM_Artifact_Collection_ScrollView	_sv_statue;
	fcUIM_Artifact_Collection_ScrollView	_sv_machine;

	UIScrollBar								_sb_collections;
	UIScrollBar								_sb_relic;
	UIScrollBar								_sb_decor;
	UIScrollBar								_sb_statue;
	UIScrollBar								_sb_machine;

	UILabel									_label_artifact_name;		// 이름
	UISprite								_sprite_artifact_type;		// 아티팩트 종류
	UISprite								_sprite_artifact_grade;		// 아티팩트 등급
	UILabel									_label_artifact_point;		// 점수
	UILabel									_label_artifact_option;		// 추가 정보
	UISprite								_sprite_button_arrow;		// 버튼 화살표
	UILabel									_label_value_type;			// 능력 종류
	UILabel									_label_value;				// 능력 수치
	UISprite								_sprite_ability_type;		// 능력 종류
	fcUIR_RenderView						_render_view;				// 랜더뷰
	/// <summary>
	/// Found on the info button object itself. ResetTween hides its tweenTarget and rewinds it.
	/// </summary>
	UIPlayTween								_play_tween;
	fcUIScrollView							_scroll_view;				// 스크롤뷰

	/// <summary>
	/// Every "Select" object under the Tab child. SetUI shows only the one under the current tab.
	/// </summary>
	List<GameObject>						_tab_select		= new List<GameObject>();

	/// <summary>
	/// Event_Click compares the clicked tab with this value and does nothing on a match, so
	/// clicking the current tab again does not rebuild it.
	/// </summary>
	fcE_ITEM_ARTIFACT_TYPE					_now_subTab;				// 현재 아티팩트 종류
	#endregion


	//==========================================================//
	// Class Member - Data
	//==========================================================//
	#region Member - Data
	List<fcArtifact_Collection_Item>		_data_collections	= new List<fcArtifact_Collection_Item>();
	/// <summary>
	/// Each entry is one row holding up to six items indexed by grade. These lists are filled once
	/// in SetData and passed to the scroll views by SetUI.
	/// </summary>
	List<fcArtifact_Collection_Item>		_data_relic			= new List<fcArtifact_Collection_Item>();
	List<fcArtifact_Collection_Item>		_data_decor			= new List<fcArtifact_Collection_Item>();
	List<fcArtifact_Collection_Item>		_data_statue		= new List<fcArtifact_Collection_Item>();
	List<fcArtifact_Collection_Item>		_data_machine		= new List<fcArtifact_Collection_Item>();

	/// <summary>
	/// Non-Ancient items not yet placed in a row. SetDataDetail removes every item it places, and
	/// SetData skips any item that is no longer here.
	/// </summary>
	List<fcDataInfoItem>					_all_info			= new List<fcDataInfoItem>();
	#endregion


	//==========================================================//
	// Class Member - Another
	//==========================================================//
	#region Member - Another
	fcUITween								_ts;
	/// <summary>
	/// Reused text buffer for the detail panel. SelectItem resets it on each call.
	/// </summary>
	StringBuilder							_sb_string			= new StringBuilder();
	#endregion


	//==========================================================//
	// MonoBehaviour Function
	//==========================================================//
	#region MonoBehaviour Function
	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_info, fcE_SOUND_TYPE.Button);
		// Window open/close tween, played by Show and ResetTween.
		gameObject.FindComponent<fcUITween>("Artifact_Collection_Window", ref _ts);

		fcUIEventButton.EventClick(gameObject, _tab_collections, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _tab_relic, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _tab_decor, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _tab_statue, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _tab_machine, fcE_SOUND_TYPE.Button);

		GameObject tab = gameObject.FindChild("Tab");
		// Collects every child named "Select" under Tab into _tab_select.
		tab.FindChilds("Select", ref _tab_select);

		gameObject.FindComponent<fcUIM_Artifact_Collection_ScrollView>("ScrollView_Collection", ref _sv_collections, false);
		gameObject.FindComponent<fcUIM_Artifact_Collection_ScrollView>("ScrollView_Relic",		ref _sv_relic, false);
		gameObject.FindComponent<fcUIM_Artifact_Collection_ScrollView>("ScrollView_Decor",		ref _sv_decor, false);
		gameObject.FindComponent<fcUIM_Artifact_Collection_ScrollView>("ScrollView_Statue",		ref _sv_statue, false);
		gameObject.FindComponent<fcUIM_Artifact_Collection_ScrollView>("ScrollView_Machine",	ref _sv_machine, false);

		gameObject.FindComponent<UIScrollBar>("ScrollBar_Collection",	ref _sb_collections,	false);
		gameObject.FindComponent<UIScrollBar>("ScrollBar_Relic",		ref _sb_relic,			false);
		gameObject.FindComponent<UIScrollBar>("ScrollBar_Decor",		ref _sb_decor,			false);
		gameObject.FindComponent<UIScrollBar>("ScrollBar_Statue",		ref _sb_statue,			false);
		gameObject.FindComponent<UIScrollBar>("ScrollBar_Machine",		ref _sb_machine,		false);

		GameObject infoItem = gameObject.FindChild("ArtifactInfo");
		infoItem.FindComponent<UILabel>("ArtifactName", ref _label_artifact_name, false);
		infoItem.FindComponent<UISprite>("ArtifactType", ref _sprite_artifact_type, false);
		infoItem.FindComponent<UISprite>("ArtifactGrade", ref _sprite_artifact_grade, false);
		infoItem.FindComponent<UILabel>("ArtifactScore", ref _label_artifact_point, false);
		infoItem.FindComponent<UILabel>("Label", ref _label_artifact_option, false);
		infoItem.FindComponent<UISprite>("Icon", ref _sprite_button_arrow, false);
		infoItem.FindComponent<UILabel>("TypeLabel", ref _label_value_type, false);
		infoItem.FindComponent<UILabel>("ArtifactValue", ref _label_value, false);
		infoItem.FindComponent<UISprite>("TypeIcon", ref _sprite_ability_type, false);
		infoItem.FindComponent<fcUIR_RenderView>("ArtifactRenderView", ref _render_view, false);
		// The play tween lives on the object named like the info button, so _btn_info is reused as
		// the lookup name.
		infoItem.FindComponent<UIPlayTween>(_btn_info, ref _play_tween, false);

		// This is the detail panel's own scroll view, separate from the five tab scroll views.
		infoItem.FindComponent<fcUIScrollView>("ScrollView_ArtifactInfo", ref _scroll_view);


		// 정보 설정
		SetData();

		// UILabel 설정
		ResetUILabel();
	}
	#endregion


	//==========================================================//
	// Class Function
	//==========================================================//
	#region Function
	void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", "GT_Artifact_Collection");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_info, "GT_Detail_Show");
	}

	public void Show(bool _is_show)
	{
		if (_is_show)
		{
			// The window is activated and tweened in only when it is inactive. Calling Show(true)
			// on a window that is already open just reselects the tab.
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
				_ts.Forward();
			}

			// Goes through the same path as a tab click, so SetUI runs only when the current tab
			// is not already Collections.
			Event_Click(_tab_collections);

			// 처음 켜질 때, 기본 정보 셋팅
			if (_data_collections.Count != 0)
			{
				// Tries grades 0 to 5 on the current row and stops at the first one that has an
				// item, because SetSelect returns false for an empty grade. For example, a row
				// with nothing at grade 0 but an item at grade 1 stops at i = 1.
				for (int i = 0; i < 6; i++)
				{
					if (_sv_collections.p_cur_item.SetSelect((fcE_ITEM_GRADE)i))
						break;
				}
			}
		}
		else
		{
			// The callback passed to the reverse tween calls ResetTween(false), which rewinds the
			// info panel and then deactivates the window.
			_ts.Reverse(()=>{ResetTween(false);});
		}
	}

	public void ResetTween(bool active) 
	{
		// Hides the info panel and rewinds each UITweener on it to its start. The arrow goes back
		// to "UPArrow" so the arrow and the panel both return to the collapsed state.
		_play_tween.tweenTarget.SetActive(false);
		UITweener[] t = _play_tween.tweenTarget.GetComponents<UITweener>();
		foreach (UITweener t_ in t) 
		{
			t_.ResetToBeginning();
		}

		_sprite_button_arrow.spriteName	= "UPArrow";
		gameObject.SetActive(active);
	}


	void Event_Click(string strName)
	{
		if (strName == _btn_info)
		{
			// Flips the arrow between "UPArrow" and "DownArrow". The detail scroll view is
			// repositioned to its top pivot only when it is visible in the hierarchy.
			_sprite_button_arrow.spriteName = _sprite_button_arrow.spriteName == "UPArrow" ? "DownArrow" : "UPArrow";
			if (_scroll_view.gameObject.activeInHierarchy)
			{
				_scroll_view.SetPivot( UIWidget.Pivot.Top );
			}
		}
		else if (strName == _tab_collections)
		{
			// Ignores a click on the tab that is already current.
			if (_now_subTab != fcE_ITEM_ARTIFACT_TYPE.Collections)
				SetUI(fcE_ITEM_ARTIFACT_TYPE.Collections);
		}
		else if (strName == _tab_relic)
		{
			if (_now_subTab != fcE_ITEM_ARTIFACT_TYPE.Relic)
				SetUI(fcE_ITEM_ARTIFACT_TYPE.Relic);
		}
		else if (strName == _tab_decor)
		{
			if (_now_subTab != fcE_ITEM_ARTIFACT_TYPE.Decor)
				SetUI(fcE_ITEM_ARTIFACT_TYPE.Decor);
		}
		else if (strName == _tab_statue)
		{
			if (_now_subTab != fcE_ITEM_ARTIFACT_TYPE.Statue)
				SetUI(fcE_ITEM_ARTIFACT_TYPE.Statue);
		}
		else if (strName == _tab_machine)
		{
			if (_now_subTab != fcE_ITEM_ARTIFACT_TYPE.Machine)
				SetUI(fcE_ITEM_ARTIFACT_TYPE.Machine);
		}
	}

	void SetUI(fcE_ITEM_ARTIFACT_TYPE tabName)
	{
		// 활성/비활성 화면
		_sv_collections.gameObject.SetActive(	tabName == fcE_ITEM_ARTIFACT_TYPE.Collections);
		// Exactly one scroll view is active afterwards: the one whose type equals tabName.
		_sv_relic.gameObject.SetActive(			tabName == fcE_ITEM_ARTIFACT_TYPE.Relic);
		_sv_decor.gameObject.SetActive(			tabName == fcE_ITEM_ARTIFACT_TYPE.Decor);
		_sv_statue.gameObject.SetActive(		tabName == fcE_ITEM_ARTIFACT_TYPE.Statue);
		_sv_machine.gameObject.SetActive(		tabName == fcE_ITEM_ARTIFACT_TYPE.Machine);

		// 스크롤바 활성/비활성화
		_sb_collections.gameObject.SetActive(	tabName == fcE_ITEM_ARTIFACT_TYPE.Collections);
		// The scroll bars follow the same one-active rule as the scroll views.
		_sb_relic.gameObject.SetActive(			tabName == fcE_ITEM_ARTIFACT_TYPE.Relic);
		_sb_decor.gameObject.SetActive(			tabName == fcE_ITEM_ARTIFACT_TYPE.Decor);
		_sb_statue.gameObject.SetActive(		tabName == fcE_ITEM_ARTIFACT_TYPE.Statue);
		_sb_machine.gameObject.SetActive(		tabName == fcE_ITEM_ARTIFACT_TYPE.Machine);

		// 스크롤뷰 초기화
		if (tabName == fcE_ITEM_ARTIFACT_TYPE.Collections)
			_sv_collections.Init(_data_collections);
		else if (tabName == fcE_ITEM_ARTIFACT_TYPE.Relic)
			_sv_relic.Init(_data_relic);
		else if (tabName == fcE_ITEM_ARTIFACT_TYPE.Decor)
			_sv_decor.Init(_data_decor);
		else if (tabName == fcE_ITEM_ARTIFACT_TYPE.Statue)
			_sv_statue.Init(_data_statue);
		else if (tabName == fcE_ITEM_ARTIFACT_TYPE.Machine)
			_sv_machine.Init(_data_machine);

		// 선택 표시 표시
		_now_subTab = tabName;
		// For tabName Relic, only the Select object whose parent is named "Tab_Relic" stays
		// active.
		foreach (GameObject go in _tab_select)
		{
			go.SetActive( go.transform.parent.name == "Tab_" + tabName.ToString() ? true : false );
		}
	}

	/// <summary>
	/// Reads the table through the grade-keyed dictionary from the data manager. Ancient items are
	/// set aside by artifact type, and every other item goes into _all_info. Regular items are then
	/// built into rows by following their change-key chains, filed by type and sorted. After that,
	/// the Ancient items are packed six to a row and appended at the end of each list.
	/// </summary>
	void SetData()
	{
		// 데이터 리스트
		Dictionary< fcE_ITEM_GRADE, List<fcDataInfoItem> >	dataInfoList	= fcSingleton<fcDataManager>.Instance._other_data.p_all_artifact_item_list;	// 아티팩트 상위 리스트
		// Despite the name, this dictionary holds the Ancient items, grouped by artifact type.
		Dictionary< fcE_ITEM_ARTIFACT_TYPE, List<fcDataInfoItem> >	data_Admin	= new Dictionary<fcE_ITEM_ARTIFACT_TYPE,List<fcDataInfoItem>>();	// 고대 아티펙트

		// input data in All data
		// fcE_SPECIAL_ITEM_TYPE - Ancient : 고대 아이템, Admin : 운영자 아이템
		foreach (KeyValuePair<fcE_ITEM_GRADE, List<fcDataInfoItem>> l in dataInfoList)
		{
			// This pass only splits items: Ancient into data_Admin, all others into _all_info.
			for (int i = 0; i < l.Value.Count; i++)
			{
				if (l.Value[i]._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
				{
					if (!data_Admin.ContainsKey(l.Value[i].p_item_artifact_type))
						data_Admin.Add(l.Value[i].p_item_artifact_type, new List<fcDataInfoItem>());

					data_Admin[l.Value[i].p_item_artifact_type].Add(l.Value[i]);
				}
				else
				{
					_all_info.Add(l.Value[i]);
				}
			}
		}

		// 1~5성 아티팩트를 공훈도에 노출
		for (int i = 0; i < 6; i++)
		{
			// The indexer requires every grade from 0 to 5 to be present as a key in the
			// dictionary.
			List<fcDataInfoItem>	info_list	= dataInfoList[(fcE_ITEM_GRADE)i];
			foreach (fcDataInfoItem info in info_list)
			{
				// 정보가 없으면 스킵
				fcDataInfoItem temp = _all_info.Find(delegate (fcDataInfoItem item) { return item._key == info._key; });
				// A null result means an earlier chain already placed this item, or the item is
				// Ancient. Either way it must not start a new row.
				if (temp == null)
					continue;

				// 도감에 등록되지 않은 아이템은 스킵
				if (info._collection == 0)
					continue;

				// 노출
				fcArtifact_Collection_Item save_data = new fcArtifact_Collection_Item();
				// Walks the change-key chain starting from info and places each item at its own
				// grade. For example, a grade-0 item whose chain runs to grade 5 fills one row,
				// and the later members of that chain are skipped by the check above.
				SetDataDetail(info, ref save_data);

				// 정보가 없으면, 키 값이 0 이므로 스킵
				if (save_data.GetStartKey() == 0)
					continue;

				// The row is filed under the artifact type of the item that starts it.
				if (info.p_item_artifact_type == fcE_ITEM_ARTIFACT_TYPE.Collections)
					_data_collections.Add(save_data);
				else if (info.p_item_artifact_type == fcE_ITEM_ARTIFACT_TYPE.Relic)
					_data_relic.Add(save_data);
				else if (info.p_item_artifact_type == fcE_ITEM_ARTIFACT_TYPE.Decor)
					_data_decor.Add(save_data);
				else if (info.p_item_artifact_type == fcE_ITEM_ARTIFACT_TYPE.Statue)
					_data_statue.Add(save_data);
				else if (info.p_item_artifact_type == fcE_ITEM_ARTIFACT_TYPE.Machine)
					_data_machine.Add(save_data);
			}
		}

		// Sorts regular rows only. Ancient rows are added after this point, so they stay at the
		// end in dictionary order.
		fcArtifact_Collection_Item.SortByKey	sortByKey	= new fcArtifact_Collection_Item.SortByKey();
		_data_collections.Sort	(sortByKey);
		_data_relic.Sort		(sortByKey);
		_data_decor.Sort		(sortByKey);
		_data_statue.Sort		(sortByKey);
		_data_machine.Sort		(sortByKey);

		// 고대 데이터 노출
		foreach (KeyValuePair<fcE_ITEM_ARTIFACT_TYPE, List<fcDataInfoItem>> l in data_Admin)
		{
			fcArtifact_Collection_Item save_data = new fcArtifact_Collection_Item();
			for (int i = 0; i < l.Value.Count; i++)
			{
				// An item's position within its group picks its grade slot, and a new row starts
				// every six items.
				int remainder = i % 6;
				if (remainder == 0)
					save_data = new fcArtifact_Collection_Item();

				// 도감에 등록되지 않은 아이템은 스킵
				if (l.Value[i]._collection != 0)
					save_data.SetInfoItem((fcE_ITEM_GRADE)remainder, l.Value[i]);
				// A row is flushed when it is full or when the group ends. For example, 8 Ancient
				// Relic items give one row flushed at i = 5 and a second row holding grades 0 and
				// 1, flushed at i = 7. A row with only _collection 0 items has start key 0 and is
				// dropped.
				if ((remainder == 5 || i + 1 == l.Value.Count) && save_data.GetStartKey() != 0)
				{
					if (l.Value[i].p_item_artifact_type == fcE_ITEM_ARTIFACT_TYPE.Collections)
						_data_collections.Add(save_data);
					else if (l.Value[i].p_item_artifact_type == fcE_ITEM_ARTIFACT_TYPE.Relic)
						_data_relic.Add(save_data);
					else if (l.Value[i].p_item_artifact_type == fcE_ITEM_ARTIFACT_TYPE.Decor)
						_data_decor.Add(save_data);
					else if (l.Value[i].p_item_artifact_type == fcE_ITEM_ARTIFACT_TYPE.Statue)
						_data_statue.Add(save_data);
					else if (l.Value[i].p_item_artifact_type == fcE_ITEM_ARTIFACT_TYPE.Machine)
						_data_machine.Add(save_data);
				}
			}
		}
	}

	// 세부 정보 기입
	void SetDataDetail(fcDataInfoItem info, ref fcArtifact_Collection_Item save_data)
	{
		// A null item ends the recursion, for instance when a change key resolves to null.
		if (info == null)
			return;

		// 운영자 아이템은 노출 안함.
		if (info._special_item_type != fcE_SPECIAL_ITEM_TYPE.Admin)
			save_data.SetInfoItem(info.p_item_grade, info);

		// 변경할 키 값이 있을 경우
		if (info._change_item_key != 0)
			SetDataDetail(fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(info._change_item_key, fcE_DATAINFO_TYPE.Item), ref save_data);

		// The item is removed from _all_info even when it is an Admin item, so Admin items in a
		// chain are used up without being shown.
		_all_info.Remove(info);
	}

	public void SelectItem(fcDataInfoItem info_item)
	{
		// All displayed values come from an fcItemInfo rebuilt from the key, not from info_item
		// directly.
		fcItemInfo  item_info   = new fcItemInfo(info_item._key);

		// 아이템 이름
		_label_artifact_name.text = item_info.p_item_name;

		// 아이템 종류
		_sprite_artifact_type.spriteName = "ArtifactType_" + info_item.p_item_artifact_type.ToString();

		// 아이템 등급
		_sprite_artifact_grade.spriteName = fcItemInfo.GetGradeSpriteName(info_item.p_item_grade, fcE_ITEM_TYPE.Artifact);
		_sprite_artifact_grade.MakePixelPerfect();

		string_Expension.Reset(_sb_string);
		if (item_info.p_data._item_option_data != null)
		{
			// Unique-option block: a header in white, then the option text in orange, separated by
			// a blank line from what follows.
			_sb_string.AppendFormat( "[ffffff]" + "{0}" + "\n" + "[ed841a]" + "{1}" + "\n\n" ,
				fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Option_Unique"),
				item_info.p_data._item_option_data.ToGameText_Option(true) );
		}

		// The sub-description always follows the option block, and the item description is
		// appended after it in its own color.
		_sb_string.Append( item_info.p_data.GetString_ArtifactSubDesc(item_info.p_reinforce_level) );
		_label_artifact_option.text = _sb_string.ToString();

		// 아이템 설명
		_label_artifact_option.text	+= "\n\n" + "[ddc68c]" + item_info.p_data._desc + "[-]";

		// 점수
		_label_artifact_point.text	= item_info.p_data.GetArtifactPoint( item_info.p_reinforce_level ).ToString();

		// 랜더뷰
		_render_view.SetRenderObject( item_info.p_data );
		_render_view.ResetRotation();

		// 스크롤뷰
		if (_scroll_view.gameObject.activeInHierarchy)
		{
			_scroll_view.SetPivot( UIWidget.Pivot.Top );
		}

		// The ability row is only written when the value is above zero; otherwise it is cleared
		// and hidden.
		if (item_info.p_data._ability_value > 0)
		{
			_label_value_type.text	= fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_"+ item_info.p_data._ability_type.ToString());
			_label_value.text = item_info.p_ability_reinforce.ToString();
			_sprite_ability_type.spriteName = item_info.p_data._ability_type.ToString();

			_sprite_ability_type.gameObject.SetActive(true);
		}
		else
		{
			_label_value_type.text	= "";
			_label_value.text = "";
			_sprite_ability_type.gameObject.SetActive(false);
		}
	}

	// 전체 선택 해제
	public	void	SelectItemAllDisable()
	{
		// Only each scroll view's current row is cleared. Markers are set only on the row that
		// SetSelect makes current, so this is enough to clear them all.
		if (_sv_collections.p_cur_item != null)
			_sv_collections.p_cur_item.SetSelectALL(false);
		if (_sv_relic.p_cur_item != null)
			_sv_relic.p_cur_item.SetSelectALL(false);
		if (_sv_decor.p_cur_item != null)
			_sv_decor.p_cur_item.SetSelectALL(false);
		if (_sv_statue.p_cur_item != null)
			_sv_statue.p_cur_item.SetSelectALL(false);
		if (_sv_machine.p_cur_item != null)
			_sv_machine.p_cur_item.SetSelectALL(false);
	}
	#endregion
}
