/*
 * A chat list view. It creates chat item widgets under a table, orders them by their generated
 * names and trims the table to a fixed number of children. Subclasses locate _view, _table and
 * _go_chat_ui in their own Awake and then call InitView. AddChat builds each entry, passes the
 * text through the overridable SetMsg, then repositions the table and refreshes the scrollbars.
 * The whisper subclass adds a target-name input backed by a small popup history of names.
 */
using UnityEngine;

public class fcUIG_Chat_types : MonoBehaviour
{
	protected UIScrollView _view;
	protected UITable _table;
	private UIDragScrollView _dsv;
	protected GameObject _go_chat_ui;

	/// <summary>
	/// The most children the table keeps. Older ones are destroyed in AddChat.
	/// </summary>
	private static int _MAX_CHAT_ITEM_COUNT = 50;
	/// <summary>
	/// A static counter shared by every chat view and reset by each InitView. It makes each item's
	/// name unique and decreasing.
	/// </summary>
	private static ulong _count = 0;

	// 초기화
	protected void InitView()
	{
		if (_table != null)
		{
			_table.sorting = UITable.Sorting.Alphabetic;
		}

		_count = 0;
	}

	public fcUIG_ChatItem AddChat(fcE_CHAT_TYPE type, string msg)
	{
		fcUIG_ChatItem go_chat = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIG_ChatItem>(_table.transform, "ChatItem");
		// The name is ulong.MaxValue minus the counter. For example, counter 0 gives
		// "18446744073709551615_ChatItem" and counter 1 gives "...614_ChatItem". Under the table's
		// alphabetic sorting, a newer item therefore sorts ahead of older ones.
		go_chat.gameObject.name = (ulong.MaxValue - _count++).ToString() + "_ChatItem";
		go_chat.gameObject.layer = _table.gameObject.layer;

		if (go_chat == null)
		{
			return null;
		}

		go_chat.SetMsg(type, SetMsg(msg));

		_table.repositionNow = true;
		_view.UpdateScrollbars(true);

		// Destroy takes effect at the end of the frame, so childCount and the GetChild indexes
		// stay unchanged during the loop. For example, 53 children with a cap of 50 destroys the
		// first 3 children in transform order.
		if (_view.panel != null && _table.transform.childCount > _MAX_CHAT_ITEM_COUNT)
		{
			int destroy_count = _table.transform.childCount - _MAX_CHAT_ITEM_COUNT;
			for (int i = 0; i < destroy_count; ++i)
			{
				Transform trans = _table.transform.GetChild(i);
				Destroy(trans.gameObject);
			}
		}

		return go_chat;
	}

	public void Show(bool show)
	{
		_view.gameObject.SetActive(show);
		_go_chat_ui.SetActive(show);
		// The drag scroll view is looked up once, on the first show, on the parent's "InerBG"
		// child. It is then wired to this view so that dragging the background scrolls the chat.
		if (show && _dsv == null)
		{
			fcGameObject.FindComponent<UIDragScrollView>(gameObject.transform.parent.gameObject, "InerBG", ref _dsv, true);
			_dsv.scrollView = _view;
		}

		ShowUI(show);
	}

	public void SetContentPivot()
	{
		_view.ResetPosition();
	}

	// 채팅창 드래그
	private void OnDragFinished()
	{
	}

	public void Clear_Chat_Window()
	{
		foreach (Transform child in _table.transform)
		{
			Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// A hook that lets a subclass rewrite the text before it reaches the item. The base returns
	/// the text unchanged.
	/// </summary>
	protected virtual string SetMsg(string msg)
	{
		return msg;
	}

	protected virtual void ShowUI(bool show) { }
	public virtual bool OnBack() { return false; }
}

/////////////////////////////

public class fcUIG_Chat_Whisper : fcUIG_Chat_types
{
	private UIPopupList _user_list;
	private UIInput _user_name;

	private void Awake()
	{
		// The whisper widgets are siblings under the parent object rather than children of this
		// one.
		GameObject go = gameObject.transform.parent.gameObject;

		fcGameObject.FindComponent<UIScrollView>(go, "ChatView_Whisper", ref _view);
		fcGameObject.FindComponent<UITable>(_view.gameObject, "Table", ref _table);
		fcGameObject.FindComponent<UIPopupList>(go, "UserList", ref _user_list);
		fcGameObject.FindComponent<UIInput>(go, "InputName", ref _user_name);

		_go_chat_ui = fcGameObject.FindChild(go, "ChatUI_Whisper");

		// The popup history starts empty. Changing the selection copies the chosen name into the
		// input, and submitting the input records the typed name in the history.
		_user_list.items.Clear();
		EventDelegate.Add(_user_list.onChange, SelectUser);
		EventDelegate.Add(_user_name.onSubmit, InputUserName);

		InitView();
		ResetUILabel();
	}

	public void ResetUILabel()
	{
		if (_user_name != null)
		{
			_user_name.defaultText = fcSingleton<fcGameText>.Instance.GetText("GT_Chat_UserName");
		}
	}

	/// <summary>
	/// Returns the name to whisper to, or an empty string after showing a message box when the
	/// input is empty or equals the player's own name. A valid name is also added to the history.
	/// </summary>
	public string CheckName()
	{
		if (_user_name.value.Length == 0)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Input_UserName", fcE_MESSAGE_BOX_TYPE.OK);
			return string.Empty;
		}

		if (_user_name.value == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Same_Name", fcE_MESSAGE_BOX_TYPE.OK);
			return string.Empty;
		}

		InputUserName();

		return _user_name.value;
	}

	// 리스트에 이름을 추가한다
	private void InputUserName()
	{
		// A name already in the history is not added again, so its position stays the same.
		var result = _user_list.items.Find(item => item == _user_name.value);

		if (result == null)
		{
			// The oldest name is dropped only when more than 10 are stored, so the history tops
			// out at 11. For example, with 11 names a new one removes the first and is appended,
			// leaving 11.
			if (_user_list.items.Count > 10)
			{
				_user_list.items.RemoveAt(0);
			}

			_user_list.items.Add(_user_name.value);
		}
	}

	// 리스트에서 선택한 이름을 Name에 넣는다
	private void SelectUser()
	{
		_user_name.value = _user_list.value;
	}

	public string UserName()
	{
		return (null != _user_name) ? _user_name.value : string.Empty;
	}

	protected override string SetMsg(string msg)
	{
		return msg;
	}

	public void SetUserName(string UserName)
	{
		// An empty name or the player's own name is ignored without any message.
		if (UserName.Length == 0 || UserName == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name)
		{
			return;
		}

		_user_name.value = UserName;

		InputUserName();
	}

	// handler
	private void Event_Click(string name)
	{
		// nothing
	}
}
