/*
 * Runs the frame picker popup: on Show it fills two scroll views, owned frames and frames not yet
 * owned, from the frame list, and it tracks the key the player taps. The new frame is sent to the
 * server only when the popup is closed through the exit button or background and the key differs
 * from the current one. Only owned tiles go into _list, so highlights change only there. Close
 * clears the tiles, the list and the key in its tween callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Change_Frame_Window : MonoBehaviour 
{
	const string _btn_exit = "Btn_Exit";
	const string _bg = "Back";

	protected fcUITween _ts;
	private UIScrollView _have_scr;
	private UIScrollView _none_scr;

	/// <summary>
	/// Owned tiles by frame key; a repeated key keeps the last tile created.
	/// </summary>
	private Dictionary<int, fcUIM_Change_Frame_Item> _list = new Dictionary<int, fcUIM_Change_Frame_Item>();
	private int _select_key = 0;

	#region Monobehaviour Methods.
	void Awake()
	{
		fcUIEventButton.EventClick(this.gameObject, _btn_exit, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _bg, fcE_SOUND_TYPE.Button);

		fcGameObject.FindComponent<UIScrollView>(this.gameObject, "HaveScrollView", ref _have_scr);
		fcGameObject.FindComponent<UIScrollView>(this.gameObject, "NoneScrollView", ref _none_scr);
		fcGameObject.FindComponent<fcUITween>(this.gameObject, "Base", ref _ts, true);

		_ts.gameObject.SetActive(false);
		Close();
	}
	#endregion

	private void Event_Click(string strName)
	{
		if (strName == _btn_exit || _bg == strName)
		{
			// 선택한 frame 적용
			if (_select_key != fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_frame_key)
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_UpdateFrameInfoReq(_select_key);
			}

		    Close();
		}
	}

	public void Show()
	{
		_ts.gameObject.SetActive(true);

		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", "GT_ChangeFrame", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Have_Label", "GT_Have_Frame", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "None_Label", "GT_None_Frame", true);

		CreateItem(_have_scr, true);
		CreateItem(_none_scr, false);

		_select_key = fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_frame_key;

		if (_ts != null)
		{
			_ts.Forward();
		}
	}

	public void SelectIcon(int key)
	{
		// The key is stored even when no owned tile has it, and then no highlight changes; tapping
		// the current key returns early.
		if (_select_key == key)
			return;

		_select_key = key;

		if (_list.ContainsKey(key) == false)
			return;

		foreach (fcUIM_Change_Frame_Item item in _list.Values)
		{
			item.SelectIcon(item.p_data._key == key ? true : false);
		}
	}
	public void CreateItem(UIScrollView scr, bool is_get)
    {
		GameObject goParent = fcGameObject.FindChild(scr.gameObject, "Items");

		foreach(fcDataInfoItem itemIngo in fcSingleton<fcDataManager>.Instance._other_data.p_frame_list)
		{
			// The not-owned view skips Ancient frames entirely.
			if( is_get == false )
			if (itemIngo._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
				continue;

			bool bGet = fcSingleton<fcPlayerInfo>.Instance.FindItemCountByKey(itemIngo._key) > 0 ? true : false;

			// The normal frame always counts as owned: it appears in the owned view and never in
			// the other, whatever the inventory says.
			if (fcSingleton<fcDataManager>.Instance._other_data._normal_frame_key == itemIngo._key)
			{
				if (is_get == false)
					continue;
			}

			if (fcSingleton<fcDataManager>.Instance._other_data._normal_frame_key != itemIngo._key)
			if (is_get != bGet)
				continue;

			fcUIM_Change_Frame_Item item = fcSingleton<fcUIManager>.Instance.CreateUI< fcUIM_Change_Frame_Item >(goParent.transform, "UIM_Frame_Item");
			item.SetData(itemIngo);

			if (is_get == false)
				continue;

			if (_list.ContainsKey(itemIngo._key))
			{
				_list.Remove(itemIngo._key);
			}

			_list.Add(itemIngo._key, item);
		}
        
		// 지역변수로 스크롤뷰안에 scale 고려해서 위치 조정
		int iXCount = 0;
		float fXPoint = 0f;
		float fYPoint = 0f;
		// Lays out children in rows of nine, 145 apart horizontally and 140 lower per row; e.g.
		// the tenth child wraps to (0, -140).
		foreach (Transform trs in goParent.transform)
		{
			if (iXCount > 8)
			{
				fXPoint = 0f;
				iXCount = 0;
				fYPoint -= 140;
			}
			trs.transform.localPosition = new Vector3(fXPoint, fYPoint, 0);
			fXPoint += 145;
			iXCount++;

		}

		// 선택된 프래임
		if (is_get)
			SelectIcon(fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_frame_key);


		scr.contentPivot = UIWidget.Pivot.Top;
		scr.ResetPosition();


    }

	private void _DeleteItemAll()
	{
		List<GameObject> list = new List<GameObject>();

		// Collects children named UIM_Frame_Item from the whole popup so that both views are
		// emptied.
		fcGameObject.FindChilds(this.gameObject, "UIM_Frame_Item", ref list);
		foreach (GameObject Delete in list)
		{
			Destroy(Delete);
		}
	}

	public void Close()
	{
		_ts.Reverse(delegate()
		{
			_select_key = 0;
			_DeleteItemAll();
			_list.Clear();
			_ts.gameObject.SetActive(false);
		});
	}
}
