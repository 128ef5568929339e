/*
 * A message box that counts down on screen and answers OK by itself when the count reaches zero.
 * It uses the taller input-box layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIG_TimeBox : fcUIG_MessageBox
{
	private UILabel _time_label;
	/// <summary>
	/// Decremented in place by Count, so p_second reads the seconds still remaining. It can be set
	/// before the box is shown.
	/// </summary>
	private int _second = 5;

	public int p_second
	{
		get { return _second; }
		set { _second = value; }
	}

	protected override void _Awake()
	{
		base._Awake();
		fcGameObject.FindComponent<UILabel>(gameObject, "Time_Label", ref _time_label);
	}

	protected override void _ShowMessage(string message, fcE_MESSAGE_BOX_TYPE eType, Callback_1 handler = null)
	{
		SetUI(message, eType, true);
		StartCoroutine(Count());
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

		StopCoroutine(Count());
		Close();
	}

	/// <summary>
	/// Each run shows the current count, decrements it, waits one second and starts a new run.
	/// Starting at 5, the label shows 5, 4, 3, 2 and 1. The sixth run, about five seconds in, calls
	/// the handler with OK and closes the box.
	/// </summary>
	private IEnumerator Count()
	{
		if (_second == 0)
		{
			if (_handler != null)
			{
				_handler(fcE_MESSAGE_BOX_CONFIRM_TYPE.OK);
			}

			Close();

			yield break;
		}

		_time_label.text = _second.ToString();
		--_second;

		yield return new WaitForSeconds(1);
		StartCoroutine(Count());
	}
}
