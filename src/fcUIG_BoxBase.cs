/*
 * Modal message boxes that show one message at a time and queue the rest. Every show request goes
 * through SetMessage. If the box is hidden, SetMessage activates it and stores the reply callback.
 * If the box is already visible, it queues the request instead. Close hides the box and replays
 * the oldest queued request. Subclasses find their widgets in _Awake and lay out the text and
 * buttons in one of the two _ShowMessage overloads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A request waiting while another message is visible. Close replays it through the string path
/// when _handler_string is non-null and through the Callback_1 path otherwise.
/// </summary>
public class fcUIMessageBoxInfo
{
	public string _message = null;
	public fcE_MESSAGE_BOX_TYPE _type;
	public Callback_1 _handler = null;
	public Callback_string _handler_string = null;
}

public class fcUIG_BoxBase : fcUIGlobal
{
	protected fcE_MESSAGE_BOX_TYPE _type;
	protected Callback_1 _handler = null;
	protected Callback_string _handler_string = null;
	protected UILabel _message;
	protected fcUITween _ts;
	/// <summary>
	/// First-in, first-out queue of pending requests. It is filled only while the box is visible
	/// and drained one entry per Close.
	/// </summary>
	protected List<fcUIMessageBoxInfo> _msg_info = new List<fcUIMessageBoxInfo>();
	protected bool _on_back = true;

	/// <summary>
	/// Returns an empty string when no label was found.
	/// </summary>
	public string p_message { get { return _message != null ? _message.text : string.Empty; } }
	public bool p_is_show { get { return this.gameObject.activeSelf; } }

	private void Awake()
	{
		// _Awake runs before the box is hidden so that subclasses can locate _message and their
		// buttons while the object is still active.
		_Awake();

		_ts = fcGameObject.FindComponent<fcUITween>(gameObject, "UI", ref _ts, true);
		gameObject.SetActive(false);
	}

	public override bool OnBack()
	{
		if (gameObject.activeSelf && _on_back)
		{
			return true;
		}

		return false;
	}

	public void Clear()
	{
		_msg_info.Clear();
		Close();
	}

	public void ShowMessageFromGameText(string key, fcE_MESSAGE_BOX_TYPE eType = fcE_MESSAGE_BOX_TYPE.OK, Callback_1 handler = null)
	{
		ShowMessage(fcSingleton<fcGameText>.Instance.GetText(key), eType, handler);
	}

	public void ShowMessageFromGameTextString(string key, fcE_MESSAGE_BOX_TYPE eType, Callback_string handler)
	{
		ShowMessageString(fcSingleton<fcGameText>.Instance.GetText(key), eType, handler);
	}

	public void ShowMessage(string message, fcE_MESSAGE_BOX_TYPE eType = fcE_MESSAGE_BOX_TYPE.OK, Callback_1 handler = null)
	{
		if (SetMessage(message, eType, handler, null))
		{
			_ShowMessage(message, eType, handler);
		}
	}

	public void ShowMessageString(string message, fcE_MESSAGE_BOX_TYPE eType, Callback_string handler)
	{
		if (SetMessage(message, eType, null, handler))
		{
			_ShowMessage(message, eType, handler);
		}
	}

	/// <summary>
	/// Returns true only when the caller should lay out a new message. The loading indicator is
	/// hidden first. If a box is already showing, the request is queued unless its text equals the
	/// visible text. For example, while "A" is shown, another "A" is dropped and "B" is queued.
	/// Either way the method returns false.
	/// </summary>
	private bool SetMessage(string message, fcE_MESSAGE_BOX_TYPE eType, Callback_1 handler, Callback_string handler_string)
	{
		if (fcSingleton<fcUIManager>.Instance.p_loading.p_is_loading)
		{
			fcSingleton<fcUIManager>.Instance.p_loading.Show(false);
		}

		if (gameObject.activeSelf)
		{
			if (_message.text != message)
			{
				fcUIMessageBoxInfo info = new fcUIMessageBoxInfo();
				info._message = message;
				info._type = eType;
				info._handler = handler;
				info._handler_string = handler_string;

				_msg_info.Add(info);
			}

			return false;
		}

		// Activates the box before the tween plays forward. The handlers are stored here, so a
		// queued request takes its own handlers only when it is replayed.
		gameObject.SetActive(true);
		if (_ts != null)
		{
			_ts.Forward(null);
		}

		_handler = handler;
		_handler_string = handler_string;
		return true;
	}

	/// <summary>
	/// Hides the box first, so that the replay below reaches SetMessage with an inactive box and is
	/// displayed rather than queued again. The queue entry is removed only after it has been shown.
	/// </summary>
	public void Close()
	{
		_handler = null;
		gameObject.SetActive(false);
		_on_back = true;

		//Invoke! Need to fire ShowMessage event
		if (_msg_info.Count > 0)
		{
			if (_msg_info[0]._handler_string != null)
			{
				ShowMessageString(_msg_info[0]._message, _msg_info[0]._type, _msg_info[0]._handler_string);
			}
			else
			{
				ShowMessage(_msg_info[0]._message, _msg_info[0]._type, _msg_info[0]._handler);
			}
			_msg_info.RemoveAt(0);
		}
	}

	protected virtual void _Awake() { }
	/// <summary>
	/// ShowMessage passes a Callback_1, which selects this overload. ShowMessageString passes a
	/// Callback_string, which selects the next one. A subclass overrides whichever one it lays out.
	/// </summary>
	protected virtual void _ShowMessage(string message, fcE_MESSAGE_BOX_TYPE eType, Callback_1 handler = null) { }
	protected virtual void _ShowMessage(string message, fcE_MESSAGE_BOX_TYPE eType, Callback_string handler = null) { }
}
