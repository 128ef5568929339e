/*
 * The standard message box with OK, Cancel and centre buttons. SetUI writes the text, sizes the
 * background to the measured text height and shows the button set that matches the box type.
 * Event_Click turns the pressed button into a confirm result for the stored handler and then
 * closes the box. The input and timed boxes reuse SetUI and the button names.
 */
using UnityEngine;

public class fcUIG_MessageBox : fcUIG_BoxBase
{
	protected const string _ok_button = "OKButton";
	protected const string _close_button = "CloseButton";
	protected const string _center_button = "CenterButton";

	private GameObject _go_ok;
	private GameObject _go_close;
	private GameObject _go_center;

	private UIAnchor _button_anchor;
	private int _try_count;
	private UISprite _main_bg;
	private UISprite _none_type_bg;

	//프로그레싱 메시지. 몇번째 시도인지 나타냄
	public string GetAddTryMessage(string org_message, bool reset_try_count = false)
	{
		if (reset_try_count)
		{
			_try_count = 0;
		}

		string org_string = org_message;

		if (_try_count % 2 == 1)
		{
			org_string += ".";
		}

		++_try_count;
		return org_string;
	}

	protected override void _Awake()
	{
		_go_ok = fcUIEventButton.EventClick(gameObject, _ok_button);
		_go_close = fcUIEventButton.EventClick(gameObject, _close_button, fcE_SOUND_TYPE.Btn_Cancel);
		_go_center = fcUIEventButton.EventClick(gameObject, _center_button);
		
		fcGameObject.FindComponent<UILabel>(gameObject, "Message", ref _message);
		fcGameObject.FindComponent<UIAnchor>(gameObject, "Buttons", ref _button_anchor);
		fcGameObject.FindComponent<UISprite>(gameObject, "BG", ref _main_bg);
		fcGameObject.FindComponent<UISprite>(gameObject, "NoneTypeBG", ref _none_type_bg);
	}

	protected override void _ShowMessage(string message, fcE_MESSAGE_BOX_TYPE eType, Callback_1 handler = null)
	{
		SetUI(message, eType);
	}

	protected void SetUI(string message, fcE_MESSAGE_BOX_TYPE eType, bool is_input_box = false)
	{
		_message.text = message;
		// The text height is measured with a temporary collider fitted to the label. Its size.y is
		// read before Destroy removes it.
		NGUITools.AddWidgetCollider(_message.gameObject);
		BoxCollider col = _message.gameObject.GetComponent<BoxCollider>();

		int msg_size_y = (int)col.size.y;

		Destroy(col);

		if (eType != fcE_MESSAGE_BOX_TYPE.NONE)
		{
			_main_bg.gameObject.SetActive(true);

			//컨펌 버튼이 있을 때. 컨펌 버튼이 없을 때는 배경크기는 자동으로 생성됨
			if (null != _none_type_bg)
			{
				_none_type_bg.gameObject.SetActive(false);
			}

			// The background is the text height plus room for the buttons. For example, 60-pixel
			// text gives 260, or 360 for the input and timed boxes.
			_main_bg.SetDimensions(_main_bg.width, msg_size_y + (is_input_box ? 300 : 200));
		}
		else
		{
			_main_bg.gameObject.SetActive(false);
			if (null != _none_type_bg)
			{
				_none_type_bg.gameObject.SetActive(true);

				// NONE boxes have no buttons, so a separate background only 40 pixels taller than
				// the text is used.
				_none_type_bg.SetDimensions(_none_type_bg.width, msg_size_y + 40);
			}
		}

		// All buttons are hidden before the ones for this type are enabled, so NONE leaves all
		// three hidden.
		_go_ok.SetActive(false);
		_go_close.SetActive(false);
		_go_center.SetActive(false);

		_type = eType;
		if (eType == fcE_MESSAGE_BOX_TYPE.OK)
		{
			_go_center.SetActive(true);
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_center, "GT_OK");
			fcUIEventButton ev_btn = _go_center.GetComponent<fcUIEventButton>();
			if (ev_btn != null)
			{
				ev_btn._sound = fcE_SOUND_TYPE.Button;
			}
		}
		else if (eType == fcE_MESSAGE_BOX_TYPE.CANCEL)
		{
			_go_center.SetActive(true);
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_center, "GT_Cancel");
			fcUIEventButton ev_btn = _go_center.GetComponent<fcUIEventButton>();
			if (ev_btn != null)
			{
				ev_btn._sound = fcE_SOUND_TYPE.Btn_Cancel;
			}
		}
		else if (eType == fcE_MESSAGE_BOX_TYPE.OK_CANCEL)
		{
			_go_ok.SetActive(true);
			_go_close.SetActive(true);
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_ok, "GT_OK");
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_close, "GT_Cancel");
		}

		_button_anchor.side = UIAnchor.Side.Bottom;
	}

	private void Event_Click(string name)
	{
		if (name == _ok_button)
		{
			if (_handler != null)
			{
				_handler(fcE_MESSAGE_BOX_CONFIRM_TYPE.OK);
			}
		}
		else if (name == _close_button)
		{
			if (_handler != null)
			{
				_handler(fcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL);
			}
		}
		else if (name == _center_button)
		{
			// The centre button means OK or CANCEL depending on the type it was laid out for.
			if (_handler != null)
			{
				if (_type == fcE_MESSAGE_BOX_TYPE.OK)
				{
					_handler(fcE_MESSAGE_BOX_CONFIRM_TYPE.OK);
				}
				else if (_type == fcE_MESSAGE_BOX_TYPE.CANCEL)
				{
					_handler(fcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL);
				}
			}
		}

		// Closing may immediately display the next queued message.
		Close();
	}
}
