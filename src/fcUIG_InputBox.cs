/*
 * A message box with a text field. It uses the taller input-box layout and replies through the
 * string callback with the typed text.
 */
using UnityEngine;

public class fcUIG_InputBox : fcUIG_MessageBox
{
	private UIInput _input;

	protected override void _Awake()
	{
		base._Awake();
		fcGameObject.FindComponent<UIInput>(gameObject, "Input", ref _input);
	}

	protected override void _ShowMessage(string message, fcE_MESSAGE_BOX_TYPE eType, Callback_string handler = null)
	{
		// The field is cleared on every show, so earlier text never carries over.
		_input.value = string.Empty;
		SetUI(message, eType, true);
	}

	private void Event_Click(string name)
	{
		if (name == _ok_button)
		{
			if (_handler_string != null)
			{
				_handler_string(_input.value);
			}
		}
		else if (name == _close_button)
		{
			if (_handler_string != null)
			{
				// The cancel button reports an empty string, which callers receive as "no input".
				_handler_string(string.Empty);
			}
		}
		else if (name == _center_button)
		{
			if (_handler_string != null)
			{
				_handler_string(_input.value);
			}
		}

		Close();
	}

	/// <summary>
	/// Routes a submit to the default button: OK for OK_CANCEL boxes and the centre button for OK
	/// boxes. Other box types ignore it.
	/// </summary>
	public void OnReturn()
	{
		if (_type == fcE_MESSAGE_BOX_TYPE.OK_CANCEL)
		{
			Event_Click(_ok_button);
		}
		else if (_type == fcE_MESSAGE_BOX_TYPE.OK)
		{
			Event_Click(_center_button);
		}
	}
}
