/*
 * Turns NGUI click and press messages on a child object into SendMessage calls on a receiver
 * GameObject, passing the child's name. In click mode a click plays the optional sound and, after
 * m_delayTime, sends Event_Click. In press mode, pressing sends Event_Press and plays the sound,
 * and releasing sends Event_Up. The static EventClick and EventPressUp helpers find the named
 * child, reuse or add this component on it, and set the receiver and the mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class fcUIEventButton : MonoBehaviour
{
	private GameObject _EventReceiver;
	public int m_iParam1 = 0;
	/// <summary>
	/// fcE_SOUND_TYPE.Count means no sound, and both handlers skip playback for it.
	/// </summary>
	public fcE_SOUND_TYPE _sound = fcE_SOUND_TYPE.Count;
	bool run = false;

	public bool m_is_right_click = false;

	public float m_delayTime = 0.2f;

	bool _clickEvent = true;

	public bool m_is_left_click = true;

	public void SetEventReceiver(GameObject eventReceiver, bool click, fcE_SOUND_TYPE sound)
	{
		_EventReceiver = eventReceiver;
		_clickEvent = click;
		_sound = sound;
	}

	void OnClick ()
	{

		// Unless the virtual pad is on, a click counts only when the mouse button released this
		// frame is one this button accepts: left by default, and right when m_is_right_click is
		// set.
		if (!fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad)
		{
			bool is_click = false;
			if (Input.GetMouseButtonUp(0) && m_is_left_click)
			{
				is_click = true;
			}
			if (Input.GetMouseButtonUp(1) && m_is_right_click)
			{
				is_click = true;
			}
			if (!is_click)
			{
				return;
			}
		}

		if (_EventReceiver == null)
		{
			return;
		}
		if (!_clickEvent)
		{
			return;
		}

		if (_sound != fcE_SOUND_TYPE.Count )
		{
			fcSingleton<fcSoundManager>.Instance.PlaySound(_sound, true, 1.0f);			
		}

		StartCoroutine(_Click());
	}

	IEnumerator _Click()
	{
		// A second click while one is pending waits the delay, clears run and sends nothing; with
		// the default 0.2 delay, clicks at 0 and 0.1 seconds give a single Event_Click at 0.2.
		if (run)
		{
			yield return StartCoroutine(fcCoroutineUtilities.WaitForRealTime(m_delayTime));
			run = false;
			yield break;
		}
		run = true;
		yield return StartCoroutine(fcCoroutineUtilities.WaitForRealTime(m_delayTime));
		_EventReceiver.SendMessage("Event_Click", gameObject.name, SendMessageOptions.DontRequireReceiver);
		run = false;
	}

	void OnPress(bool bPress)
	{
		if (_EventReceiver == null)
		{
			return;
		}
		// Press and release events go out only in press mode, which is set by passing click as
		// false.
		if (_clickEvent)
		{
			return;
		}
		if (bPress)
		{
			_EventReceiver.SendMessage("Event_Press",gameObject.name);
			if (_sound != fcE_SOUND_TYPE.Count)
			{
				fcSingleton<fcSoundManager>.Instance.PlaySound(_sound, true, 1.0f);
			}
		}
		else
		{
			_EventReceiver.SendMessage("Event_Up",gameObject.name);
		}			
	}

	public static GameObject EventClick(GameObject go, string object_name,  fcE_SOUND_TYPE sound_type = fcE_SOUND_TYPE.Count)
	{
		return AddComponent(go, object_name, true, sound_type);
	}

	public static GameObject EventClick(GameObject parent, GameObject reciever, string object_name, fcE_SOUND_TYPE sound_type = fcE_SOUND_TYPE.Count)
	{
		return AddComponent(parent, reciever, object_name, true, sound_type);
	}

	public static GameObject EventPressUp(GameObject go, string object_name, fcE_SOUND_TYPE sound_type = fcE_SOUND_TYPE.Count)
	{
		return AddComponent(go, object_name, false, sound_type);
	}

	public static GameObject EventPressUp(GameObject parent, GameObject reciever, string object_name, fcE_SOUND_TYPE sound_type = fcE_SOUND_TYPE.Count)
	{
		return AddComponent(parent, reciever, object_name, false, sound_type);
	}

	/// <summary>
	/// Returns null when no child has that name; otherwise it returns the child, with go acting as
	/// both the search root and the receiver.
	/// </summary>
	static GameObject AddComponent(GameObject go, string strObjectName, bool click, fcE_SOUND_TYPE sound_type)
	{		
		GameObject _event = fcGameObject.FindChild(go, strObjectName);
		if (_event == null)
		{			
            return null;
		}
		fcUIEventButton button_script = _event.GetComponent<fcUIEventButton>();
		if (button_script == null)
		{
			button_script = _event.AddComponent<fcUIEventButton>();
		}
		button_script.SetEventReceiver(go, click, sound_type);
		return _event;
	}

	/// <summary>
	/// Same as the overload above, except that the receiver may differ from the object searched.
	/// </summary>
	static GameObject AddComponent(GameObject Parent, GameObject Reciever, string strObjectName, bool click, fcE_SOUND_TYPE sound_type)
	{		
		GameObject _event = fcGameObject.FindChild(Parent, strObjectName);
		if (_event == null)
		{			
            return null;
		}
		fcUIEventButton button_script = _event.GetComponent<fcUIEventButton>();
		if (button_script == null)
		{
			button_script = _event.AddComponent<fcUIEventButton>();
		}
		button_script.SetEventReceiver(Reciever, click, sound_type);
		return _event;
	}

	/// <summary>
	/// Only ensures the component exists and leaves the receiver unset, so both handlers return
	/// early until SetEventReceiver is called.
	/// </summary>
	public static void AddComponent(GameObject go)
	{
		fcUIEventButton button_script = go.GetComponent<fcUIEventButton>();
		if (button_script == null)
		{
			button_script = go.AddComponent<fcUIEventButton>();
		}
	}
}
