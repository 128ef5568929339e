/*
 * Pulls the camera away when something on the evasion layer lies between the hero and the camera,
 * and returns it once the view has been clear for half a second. While blocked, the local position
 * moves 1% per frame toward (0,10,0); while clear and past the hold, it moves 10% per frame back
 * to where it started. In both cases the camera keeps looking at its parent's origin.
 */
using UnityEngine;

public class fcCameraEvasion : MonoBehaviour
{
    ////////////////////////////////////////////////////////////////// private members;
    
    private Transform			_base_transform;
    private Vector3				_org_position;
    private Vector3				_cur_position;
    private float				_delay_time;
	
	private Vector3				_taget_position		= new Vector3(0,10,0);
    ////////////////////////////////////////////////////////////////// public functions;
    
    void Start()
    {
        _base_transform     = transform;
        _org_position       = _base_transform.localPosition;
    }

    void Update ()
    {
        // The ray starts at the hero and runs backward along the camera's forward, toward the
        // camera, with no length limit, so hits beyond the camera also count.
        if( Physics.Raycast	( fcSingleton<fcPlayerInfo>.Instance.p_hero_position, -_base_transform.forward, float.PositiveInfinity, fcSingleton<fcLayer>.Instance.p_mask_evasion_object ) )
		{
            _cur_position       = _base_transform.localPosition;
            _base_transform.localPosition	= Vector3.Lerp( _base_transform.localPosition, _taget_position , 0.01f );
            _base_transform.localRotation	= Quaternion.LookRotation( Vector3.zero - _base_transform.localPosition, Vector3.up );

            // Every blocked frame restarts the half-second hold before the camera may return.
            _delay_time		= 0.5f;

            // If this small step already clears the view, it is kept. The camera then holds at
            // the first clear position instead of climbing further.
            if( !Physics.Raycast( fcSingleton<fcPlayerInfo>.Instance.p_hero_position, -_base_transform.forward, float.PositiveInfinity, fcSingleton<fcLayer>.Instance.p_mask_evasion_object ) )
            {
                _cur_position = _base_transform.localPosition;
                _base_transform.localRotation	= Quaternion.LookRotation( Vector3.zero - _base_transform.localPosition, Vector3.up );
            }
        }
        else
        {
            // The return starts only once the hold has gone below zero.
            if( _delay_time < 0.0f )
            {
                _base_transform.localPosition	= Vector3.Lerp( _base_transform.localPosition, _org_position , 0.1f );
                _base_transform.localRotation	= Quaternion.LookRotation( Vector3.zero - _base_transform.localPosition, Vector3.up );
            }

            _delay_time		-= Time.deltaTime;
        }
	}

}
