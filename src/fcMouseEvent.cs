/*
 * Turns NGUI press and drag events that reach this fall-through object into static mouse flags for
 * other scripts. Down and click flags are set on press and release and cleared in this object's
 * LateUpdate. Drag flags stay set until the button is released.
 */
using UnityEngine;

public class fcMouseEvent : MonoBehaviour
{
		
	static public bool L_button_click = false;
	
	static public bool R_button_click;
	
	static public bool L_button_down;
	static public bool R_button_down;
	
	static public bool L_button_drag;
	static public bool R_button_drag;

	void Start ()
	{
		// Registering as the fall-through receiver makes presses that hit no UI arrive here.
		UICamera.fallThrough = gameObject;
		UICamera h_cam = gameObject.AddComponent<UICamera>();
		h_cam.eventReceiverMask = 0; //통과되는 레이어 0은 전부통과
	}
		
	void OnClick()
	{
	}
	
	public void OnPress (bool press)
	{
		if(press)
		{
			if( Input.GetMouseButtonDown(0) )
			{
				L_button_down = true;
			}
				
			if( Input.GetMouseButtonDown(1) )
			{
				R_button_down = true;
			}
		}
		else
		{
			if( Input.GetMouseButtonUp(0) )
			{
				L_button_click = true;
			}
			
			if( Input.GetMouseButtonUp(1) )
			{
				R_button_click = true;
			}

			// Releasing either button clears both drag flags.
			if( L_button_drag )
			{
				L_button_drag = false;
			}
			
			if( R_button_drag )
			{
				R_button_drag = false;
			}
		}
	}
		
	void OnDrag(Vector2 delta)
	{
		if( Input.GetMouseButton(0) )
		{
			L_button_drag = true;
		}
		
		if( Input.GetMouseButton(1) )
		{
			R_button_drag = true;
		}
	}
		
	/// <summary>
	/// Down and click flags last one frame; other scripts see them only if they read before this
	/// LateUpdate runs.
	/// </summary>
	void LateUpdate()
	{
		if( L_button_click )
		{
			L_button_click = false;
		}
		
		if( R_button_click )
		{
			R_button_click = false;
		}
		
		if( L_button_down )
		{
			L_button_down = false;
		}
		
		if( R_button_down )
		{
			R_button_down = false;
		}
	}
}
