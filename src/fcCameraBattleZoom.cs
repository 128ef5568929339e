/*
 * Drives the battle camera each frame: it eases the field of view toward a target chosen from
 * player state and the user's zoom mode, and eases the camera's local position toward a stored
 * goal. Init_CameraZoom has to run first, because it attaches this component to the given camera,
 * records that camera's pose and the scene fog distances, and sets the normal fov range. While
 * auto-zoom is enabled in a running Normal mission, a stretch with no touch or key input switches
 * to an auto view with a wider fov range, a fixed pose, and closer fog and clip planes. Any input
 * then restores the recorded normal settings. Most state is static, so it is shared across
 * instances and holds the values from the last Init_CameraZoom call.
 */
using UnityEngine;

public class fcCameraBattleZoom : MonoBehaviour
{
    /// <summary>
    /// Goal position that Update eases the camera toward; StartAutoCamera and EndAutoCamera swap it
    /// between the auto and the recorded pose.
    /// </summary>
    static Vector3 _cam_pos;
    Vector3 _current_cam_velocity = Vector3.zero;
    float _current_velocity;

    /// <summary>
    /// Multiplied by Time.deltaTime to give the SmoothDamp smooth time, so at 60 fps it is about
    /// 8/60 ≈ 0.13 s.
    /// </summary>
    const float _fov_speed = 8;
    /// <summary>
    /// Height above the player hero of the point from which Auto mode measures the angle down to
    /// the farthest target.
    /// </summary>
    const float _tan_height = 30;

    Camera _main_camera;

    /// <summary>
    /// Set by Init_CameraZoom; UpdateZoomMode returns early while this is null.
    /// </summary>
    public static fcCameraBattleZoom _instant;

    /// <summary>
    /// Seconds since the last touch or key input; starting at 6 places it past the 5 s idle
    /// threshold.
    /// </summary>
    float _time = 6f;

    static readonly float _normal_min_cam_fov = 17.0f;
    static readonly float _normal_idle_cam_fov = 20.0f;
    static readonly float _normal_max_cam_fov = 23.0f;

    static readonly float _auto_min_cam_fov = 55.0f;
    static readonly float _auto_idle_cam_fov = 65.0f;
    static readonly float _auto_max_cam_fov = 75.0f;

    /// <summary>
    /// Active fov range read by Update, holding either the normal or the auto triple.
    /// </summary>
    static float _min_cam_fov = 0.0f;
    static float _idle_cam_fov = 0.0f;
    static float _max_cam_fov = 0.0f;

    static Vector3 _narmal_cam_pos = Vector3.one;
    static Quaternion _narmal_cam_quater = Quaternion.identity;

    static float _narmal_fog_start_distance = 0;
    static float _narmal_fog_end_distance = 0;

    static readonly Vector3 _auto_cam_pos = new Vector3(-3.2f, 3.6f, 2.6f);
    static readonly Quaternion _auto_cam_quater = Quaternion.Euler(33, 130, 0);

    static readonly float _auto_fog_start_distance = 6f;
    static readonly float _auto_fog_end_distance = 35f;

    static bool _isAuto = false;

    /// <summary>
    /// While false, the auto view starts on the first input-free frame instead of waiting 5 s.
    /// </summary>
    bool _is_auto_zoom_camera_ues = false;

    public static bool p_isAuto_cam
    {
        get 
        {
            return _isAuto;
        }
    }

    public static void Init_CameraZoom(Camera cam)
    {
        if (cam == null)
            return;

        _instant = cam.gameObject.AddComponent<fcCameraBattleZoom>();
        _instant._main_camera = cam;

        _min_cam_fov = _normal_min_cam_fov;
        _idle_cam_fov = _normal_idle_cam_fov;
        _max_cam_fov = _normal_max_cam_fov;

        _narmal_cam_pos = cam.transform.localPosition;
        _narmal_cam_quater = cam.transform.localRotation;

        _cam_pos = cam.transform.localPosition;

        _narmal_fog_start_distance = RenderSettings.fogStartDistance;
        _narmal_fog_end_distance = RenderSettings.fogEndDistance;

        _isAuto = false;

        // Writes back the configured mode and zeroes the fov velocity.
        UpdateZoomMode(fcUserConfig.Instance._cam_zoom_mode);
    }

    public static void UpdateZoomMode(fcE_CAM_ZOOM_TYPE mode)
    {
        if (_instant == null)
            return;

        fcUserConfig.Instance._cam_zoom_mode = mode;
        // Zeroed so the next fov transition starts from rest instead of carrying speed from the
        // previous one.
        _instant._current_velocity = 0;
    }

    void Update()
    {
        // Auto view is allowed only when all four conditions hold; otherwise the else branch
        // leaves it.
        if (fcUserConfig.Instance.p_auto_zoom_camera == true && fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run && fcPlayerInfo.Instance.p_select_mission_data != null && fcPlayerInfo.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Normal)
        {
            if (Input.touchCount > 0 || Input.anyKey)
            {
                _time = 0;

                if (_isAuto == true)
                    EndAutoCamera();
            }

            else
            {
                if (_isAuto == false)
                {
                    // Enters auto view after more than 5 s without input, or at once the first
                    // time; _time only grows inside this branch.
                    if (_time > 5f || _is_auto_zoom_camera_ues == false)
                    {
                        StartAutoCamera();
                        _is_auto_zoom_camera_ues = true;
                    }
                }

            }
            _time += Time.deltaTime;
        }

        else
        {
            if (_isAuto == true)
            {
                _time = 0;

                EndAutoCamera();
            }
        }

        // Turning auto-zoom off re-arms the immediate first start for the next time it is enabled.
        if (_is_auto_zoom_camera_ues == true && fcUserConfig.Instance.p_auto_zoom_camera == false)
            _is_auto_zoom_camera_ues = false;

        fcCharacter enemy = fcBattleManager.Instance.GetFarTagetCharacter();

        float angle = _idle_cam_fov;

        // Priority: a dead hero zooms in fully, a readied skill zooms out fully, then the zoom
        // mode applies, and any other mode keeps the idle fov.
        if (fcPlayerInfo.Instance.m_PlayerHero.p_hp <= 0)
        {
            angle = _min_cam_fov;
        }
        else if (fcPlayerInfo.Instance.p_ready_skill != null)
        {
            angle = _max_cam_fov;
        }
        else if (fcUserConfig.Instance._cam_zoom_mode == fcE_CAM_ZOOM_TYPE.Auto)
        {
            if (enemy == null)
            {
                angle = _idle_cam_fov;
            }
            else
            {
                // Example: an enemy 30 units to the side at hero height gives a vector (30,-30,0),
                // which is 45° from down, and 45 × 1.85 = 83.25, clamped to 23 in the normal range
                // or 75 in the auto range.
                angle = Vector3.Angle(Vector3.down, Vector3.Normalize(enemy.p_Position - (fcPlayerInfo.Instance.m_PlayerHero.p_Position + Vector3.up * _tan_height))) * 1.85f;
                angle = Mathf.Clamp(angle, _min_cam_fov, _max_cam_fov);
            }
        }
        else if (fcUserConfig.Instance._cam_zoom_mode == fcE_CAM_ZOOM_TYPE.ZoomIn)
        {
            angle = _min_cam_fov;
        }
        else if (fcUserConfig.Instance._cam_zoom_mode == fcE_CAM_ZOOM_TYPE.ZoomOut)
        {
            angle = _max_cam_fov;
        }

        // Exact float comparison, so SmoothDamp keeps being applied until the value lands exactly
        // on the target.
        if (_main_camera.fieldOfView != angle)
            _main_camera.fieldOfView = Mathf.SmoothDamp(_main_camera.fieldOfView, angle, ref _current_velocity, _fov_speed * Time.deltaTime);

        // Vector3.Equals compares components exactly, so easing continues until the position
        // matches exactly.
        if (_main_camera.transform.localPosition.Equals(_cam_pos) == false)
        {
            _main_camera.transform.localPosition = Vector3.SmoothDamp(_main_camera.transform.localPosition, _cam_pos, ref _current_cam_velocity, _fov_speed * Time.deltaTime);

            if (_isAuto == true)
            {
                // While the auto view is on and the camera is still moving, any shake timer on the
                // camera is removed.
                fcTimer_ShakeCamera timer = gameObject.GetComponent<fcTimer_ShakeCamera>();
                if (timer != null)
                {
                    Destroy(timer);
                }
            }
        }
                  
    }

    /// <summary>
    /// A zero-size box at the point is tested against the six frustum planes, so this returns true
    /// when the point lies inside the view volume.
    /// </summary>
    public bool IsVisible(Vector3 position, Camera camera)
    {
        var bounds = new Bounds(position, Vector3.zero);
        var planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, bounds);
    }

    public void StartAutoCamera()
    {
        _isAuto = true;
        
        // The auto view uses a near/far range of 0.1–35; EndAutoCamera sets 5–100 instead of
        // restoring earlier values.
        _main_camera.nearClipPlane = 0.1f;
        _main_camera.farClipPlane = 35f;

        _min_cam_fov = _auto_min_cam_fov;
        _idle_cam_fov = _auto_idle_cam_fov;
        _max_cam_fov = _auto_max_cam_fov;

        // Rotation snaps at once, while position eases in Update through _cam_pos.
        _main_camera.transform.localRotation = _auto_cam_quater;
        _cam_pos = _auto_cam_pos;

        RenderSettings.fogStartDistance = _auto_fog_start_distance;
        RenderSettings.fogEndDistance = _auto_fog_end_distance;
    }

    public void EndAutoCamera()
    {
        _isAuto = false;

        _main_camera.nearClipPlane = 5; 
        _main_camera.farClipPlane = 100;

        _min_cam_fov = _normal_min_cam_fov; 
        _idle_cam_fov = _normal_idle_cam_fov; 
        _max_cam_fov = _normal_max_cam_fov;

        // Restores the pose and fog values recorded by Init_CameraZoom.
        _main_camera.transform.localRotation = _narmal_cam_quater; 
        _cam_pos = _narmal_cam_pos;

        RenderSettings.fogStartDistance = _narmal_fog_start_distance;
        RenderSettings.fogEndDistance = _narmal_fog_end_distance;
    }
}
