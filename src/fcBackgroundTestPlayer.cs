/*
 * Provides click-to-move control for a test player. While the left button is held, each frame
 * casts a ray from the camera onto the terrain layer; a hit sets the target and switches to the
 * run state with BattleRun. In the run state the player moves on the XZ plane toward the target,
 * turns toward it and has its height snapped to the terrain. Within 0.1 of the target it returns
 * to wait with BattleIdle. Every frame also wraps the player in a new fcCharacter for the stage
 * manager's hide update.
 */
using UnityEngine;

public class fcBackgroundTestPlayer : MonoBehaviour
{
    //테스트 설정
    public GameObject PLAYER;//얼를 직접 움직일 것.
    public GameObject CAMERA;
    public float Move_Speed = 5.0f;

    enum player_state
    {
        wait = 0,
        run,
    }

    player_state _state = player_state.wait;

    /// <summary>
    /// Set on the mouse-down frame and cleared on the mouse-up frame. Both checks run in the same
    /// frame, so a press and release within one frame leaves it false.
    /// </summary>
    bool _is_press = false;

    Vector3 _pick_position = Vector3.zero;

    fcAnimationController _anim_control;

    public GameObject WorldBoss;
    public float WorldBossDataSize = 4.0f;

	// Use this for initialization
	void Start () 
    {
        if (null != PLAYER)
            _anim_control = PLAYER.GetComponent<fcAnimationController>();
    }

    void _ChangeAnimation(string anim_name)
    {
        // Animation calls do nothing when Start found no fcAnimationController on PLAYER.
        if (null == _anim_control)
            return;

        _anim_control.Play(anim_name, string.Empty, 1, 0.2f, 0.0f);
    }


	// Update is called once per frame
	void Update () 
    {
        if( Input.GetMouseButtonDown(0) )
        {
            _is_press = true;
        }

        if( Input.GetMouseButtonUp(0))
        {
            _is_press = false;
        }

	    if( _is_press && null != CAMERA )
        {
            // The camera is looked up under CAMERA's children every frame while the button is
            // held.
            Camera _camera = CAMERA.GetComponentInChildren<Camera>() as Camera;

            if( null != _camera)
            {
                RaycastHit _pick_result;
                Ray _mouse_pos_ray = _camera.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(_mouse_pos_ray, out _pick_result, 1000.0f, fcSingleton<fcLayer>.Instance.p_pick_terrain))
                {
                    _pick_position = _pick_result.point;

                    _state = player_state.run;
                    // BattleRun is requested again on every held frame whose ray hits the terrain.
                    _ChangeAnimation( "BattleRun" );
                }
            }
        }

        if( null != PLAYER && player_state.run == _state)
        {
            // 지정한 위치에 도달했는지 확인
            if ( Vector3.Distance(_pick_position, PLAYER.transform.position) < 0.1f)
            {
                _state = player_state.wait;
                _ChangeAnimation("BattleIdle");
            }
            else
            {
                // Height is dropped, so movement is horizontal at Move_Speed units per second (5
                // by default).
                Vector3 _dir = new Vector3(_pick_position.x,0, _pick_position.z) - new Vector3(PLAYER.transform.position.x, 0, PLAYER.transform.position.z);
                _dir.Normalize();
                PLAYER.transform.position += _dir * Time.deltaTime * Move_Speed;

                Vector3 _from_dir = new Vector3(PLAYER.transform.forward.x, 0, PLAYER.transform.forward.z);

                float f_angle = Vector3.Angle(_from_dir, _dir);

                // Turns at most 16 * deltaTime radians per frame from the flattened forward vector
                // toward the travel direction.
                PLAYER.transform.forward = Vector3.RotateTowards(_from_dir, _dir, 16 * Time.deltaTime, f_angle / 360.0f);

                // 높이 지정
                RaycastHit _hit;
                // A ray starting at y=500 and running 1000 units down finds terrain between
                // heights 500 and -500. With no hit, the height is left unchanged.
                Ray _ray_check = new Ray(new Vector3(PLAYER.transform.position.x, 500.0f, PLAYER.transform.position.z), new Vector3(0.0f, -1.0f, 0.0f));

                if( Physics.Raycast(_ray_check, out _hit, 1000.0f, fcSingleton<fcLayer>.Instance.p_pick_terrain))
                {
                    PLAYER.transform.position = new Vector3( PLAYER.transform.position.x, _hit.point.y, PLAYER.transform.position.z);
                }
            }
        }

        if( null != PLAYER)
        {
            // A new fcCharacter is created every frame, with only its GameObject set.
            fcCharacter _character = new fcCharacter();

            _character.m_GameObject = PLAYER;

            fcSingleton<fcStageManager>.Instance.UpdateObjectHide(_character, false);
        }
	}
}
