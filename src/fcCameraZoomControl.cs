/*
 * Pinch-to-zoom through the camera's field of view. Start stores the starting FOV as the wide
 * limit and 70% of it as the narrow limit, for example 60 and 42. Each frame with two moving
 * touches turns the change in finger spread into a zoom amount.
 */
using UnityEngine;


public class fcCameraZoomControl : MonoBehaviour
{
	////////////////////////////////////////////////////////////////// private members;
	
	private float _min_cam_fov;  
	private float _max_cam_fov;  
	private Camera _main_camera;
	
	//////////////////////////////////////////////
	// Use this for initialization

	void Start()
	{
		_main_camera = GetComponent<Camera>();
		// Without a Camera component the script disables itself, so LateUpdate never runs.
		if (_main_camera == null)
		{
			enabled = false;
			return;
		}
		_min_cam_fov = _main_camera.fieldOfView;
		_max_cam_fov = _main_camera.fieldOfView * 0.7f;
	}
	
	// ::::::::::::::::::::::::::::::::::::::::::::::::::::::::: //	
	// value : zoom amount, positive zooms in, negative zooms out;
	// ::::::::::::::::::::::::::::::::::::::::::::::::::::::::: //

	public void ZoomInOut( float value )
	{
		// Positive values move toward the narrow limit and negative values back toward the start;
		// Mathf.Lerp clamps the fraction to 1.
		if (value > 0)
		{
			_main_camera.fieldOfView = Mathf.Lerp (_main_camera.fieldOfView, _max_cam_fov, value);
		}
		else
		{
			_main_camera.fieldOfView = Mathf.Lerp (_main_camera.fieldOfView, _min_cam_fov, -value);
		}
	}
	
	void LateUpdate()
	{
		if( Input.touchCount == 2 ) // multi Touch
		{
			if( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
				if( Input.GetTouch(1).phase == TouchPhase.Moved )
				{
					Vector2	current_dis	= Input.GetTouch( 0 ).position - Input.GetTouch( 1 ).position;
					// The previous spacing comes from subtracting each touch's delta; spreading
					// the fingers gives a positive diff, and a 50-pixel spread becomes 0.5, a
					// halfway step.
					Vector2 prev_dis	= (Input.GetTouch( 0 ).position - Input.GetTouch( 0 ).deltaPosition ) - ( Input.GetTouch( 1 ).position - Input.GetTouch( 1 ).deltaPosition );
					float	diff		= current_dis.magnitude - prev_dis.magnitude;
					ZoomInOut( diff * 0.01f );
				}
			}
		}
	}
	
}
