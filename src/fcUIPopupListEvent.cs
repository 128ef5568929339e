/*
 * Runs registered callbacks around an NGUI UIPopupList on the same object. Show callbacks run when
 * a click or double click matching the list's openOn mode finds it open. Close callbacks run when
 * the list loses selection, when that click finds it closed, or when this component is disabled.
 * AddReposition registers a show callback that slides the generated drop-down list into place.
 */
using System.Collections.Generic;

using UnityEngine;

public class fcUIPopupListEvent : MonoBehaviour
{
	UIPopupList  _popup_list = null;
	GameObject _go_drop_down = null;

	List<Callback>	_show_call = new List<Callback> ();
	List<Callback>	_close_call = new List<Callback> ();

	public fcUIPopupListEvent()
	{
	}
	
	public void AddShowCallback( Callback call)
	{
		if (call == null)
		{
			return;
		}
		
		_show_call.Add(call);
	}

	public void AddCloseCallback(Callback call)
	{
		if (call == null)
		{
			return;
		}

		_close_call.Add(call);
	}

	public void AddReposition()
	{
		// The drop-down child may not exist yet when the show callbacks run, so a miss is retried
		// once after 0.1 seconds.
		AddShowCallback(delegate {
			_go_drop_down = fcGameObject.FindChild(gameObject.transform.parent.gameObject, "Drop-down List");
			if (_go_drop_down == null)
			{
				Invoke("RepositionWait", 0.1f);
			}
			else
			{
				Reposition();
			}
			
		});
	}

	void OnClick()
	{
		if (_popup_list == null)
		{
			_popup_list = this.gameObject.GetComponent<UIPopupList>();
			if (_popup_list == null)
			{
				return;
			}
		}
		if (_popup_list.openOn == UIPopupList.OpenOn.DoubleClick || _popup_list.openOn == UIPopupList.OpenOn.Manual)
		{
			return;
		}
		// In right-click mode only NGUI's right-button touch id, -2, opens the list.
		if (_popup_list.openOn == UIPopupList.OpenOn.RightClick && UICamera.currentTouchID != -2) return;

		Show();
	}
	void OnDoubleClick()
	{
		if (_popup_list == null)
		{
			_popup_list = this.gameObject.GetComponent<UIPopupList>();
			if (_popup_list == null)
			{
				return;
			}
		}

		if (_popup_list.openOn == UIPopupList.OpenOn.DoubleClick)
		{
			Show();
		}
	}
	
	void OnSelect(bool isSelected)
	{
		if (isSelected == false) 
		{
			// Close callbacks run 0.3 seconds later, not at once.
			Invoke("Close" , 0.3f);
		}
	}

	void OnDisable()
	{
		Close();
	}

    void Close()
	{		
		foreach( Callback call in _close_call )
		{
			call();
		}
	}
	void Show()
	{		
		if (_popup_list.isOpen)
		{
			foreach( Callback call in _show_call )
			{
				call();
			}
		}	
		else
		{
			OnSelect(false);
		}
	}

	void Reposition()
	{
		if (_go_drop_down == null)
		{
			return;
		}

		// A widget collider supplies the BoxCollider whose width sets the slide target. The list
		// moves at y -80 from its tween's start x to minus that width over 0.3 seconds, and each
		// call adds another TweenPosition.
		NGUITools.AddWidgetCollider(_go_drop_down);
		BoxCollider box = _go_drop_down.GetComponent<BoxCollider>();
		TweenPosition pos = _go_drop_down.AddComponent<TweenPosition>();
		pos.duration = 0.3f;
		pos.from = new Vector3(pos.from.x, -80, 0);
		pos.to = new Vector3(-box.size.x, -80, 0);
	}

	void RepositionWait()
	{
		_go_drop_down = fcGameObject.FindChild(gameObject.transform.parent.gameObject,  "Drop-down List");
		Reposition();	
	}
}
