/*
 * Popup for choosing the movement input. Show(true, cb) activates it and stores the callback.
 * Tapping either button calls that callback once, with true for the virtual pad or false for
 * touch, then clears it and hides the popup. Awake registers both buttons, collects the
 * TweenPosition components under the VirtualPad_Control child and sets the localized labels.
 * ResetTween restarts each collected tween from its start.
 */
using UnityEngine;

public class fcUI_Tutorial_Select_MoveType : MonoBehaviour
{
	const string _btn_virtual_pad = "Btn_VirtualPad";
	const string _btn_touch = "Btn_Touch";

	TweenPosition[] _tp;

	public SelectCallBack _callback;
	public delegate void SelectCallBack(bool is_virtual_pad);

	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_virtual_pad, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_touch, fcE_SOUND_TYPE.Button);

		GameObject root = fcGameObject.FindChild (gameObject, "VirtualPad_Control");
		_tp = root.GetComponentsInChildren<TweenPosition> ();

		ResetUILabel ();
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "GuideDesc", "GT_Select_Move_Type");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, "Btn_VirtualPad", "GT_GameMenu_VirtualPad");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, "Btn_Touch", "GT_Touch");
	}

	public void Show(bool is_show, SelectCallBack cb = null)
	{
		if (is_show)
		{
			gameObject.SetActive(true);
			_callback = cb;
		}
		else
		{
			// Hiding leaves any stored callback in place, and it is replaced by the next
			// Show(true).
			gameObject.SetActive(false);
		}
	}

	void Event_Click(string name)
	{
		if (name == _btn_virtual_pad)
		{
			if (_callback != null)
			{
				_callback(true);
				_callback = null;
			}
			Show(false);
		}
		else if (name == _btn_touch)
		{
			if (_callback != null)
			{
				_callback(false);
				_callback = null;
			}
			Show(false);
		}
	}

	public void ResetTween()
	{
		if (_tp == null)
			return ;  		

		for (int i=0; i<_tp.Length; ++i)
		{
			_tp[i].tweenFactor = 0f;
			_tp[i].PlayForward();
		}
	}
}
