/*
 * Moves a camera rig after the player hero each frame. In Normal mode the rig snaps to the player
 * when the auto camera is on and otherwise follows smoothly. In WorldBoss mode it first scans the
 * battle's characters for a world boss and records it through SetWorldBossInfo. After that it
 * moves the rig by the player's own motion only while the player faces away from the rig. Parts of
 * that motion are cut when the boss's collider centre comes near a frustum plane the camera is
 * moving toward. Until a player object exists, Update only looks one up.
 */
using UnityEngine;

public class fcCameraControl : MonoBehaviour
{
    //////////////////////////////////////////////////////////////////// public members ;
    
    public fcE_Camera_Type _camera_type;
    
    /// <summary>
    /// Fraction of the boss radius used as the margin to a frustum plane; the default radius 4
    /// times 0.25 gives 1 unit.
    /// </summary>
    public float _world_boss_bound_rate = 0.25f;

    private GameObject _world_boss_object;
    private CapsuleCollider _world_boss_collider;
    private Camera _camera_script;

    private GameObject _player;
    public GameObject p_player { get { return _player; } }

    /// <summary>
    /// SmoothDamp velocity shared by both modes and kept across frames.
    /// </summary>
    private Vector3 _cam_speed = Vector3.one;
    /// <summary>
    /// Player position from the previous WorldBoss frame; the difference from it is the motion
    /// applied to the rig.
    /// </summary>
    private Vector3 _backup_player_pos = Vector3.zero;
    /// <summary>
    /// Horizontal forward and right axes derived from the camera in SetWorldBossInfo.
    /// </summary>
    private Vector3 _camera_forward = Vector3.zero;
    private Vector3 _camera_cross = Vector3.zero;

    private float _world_boss_radius = 4;
    
    public Vector3 _camera_position = Vector3.zero;

    //////////////////////////////////////////////////////////////////// public functions ;
    
    void Awake()
    {
        _camera_script = gameObject.GetComponentInChildren<Camera>();
    }

    void Start()
    {
        fcAspectUtility.UpdateAllCameraRect();
        // Records the child camera's starting local offset.
        _camera_position = _camera_script.gameObject.transform.localPosition;
    }

    void Update()
    {
        // SetPlayer can supply the player in advance; otherwise the hero's GameObject is taken
        // here and the frame is skipped.
        if( _player == null )
        {
            _player = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject;
            return;
        }

        switch( _camera_type )
        {
            case fcE_Camera_Type.Normal:
                if( fcCameraBattleZoom.p_isAuto_cam == true )
                {
                    gameObject.transform.position = _player.transform.position;
                }
                else
                {
                    gameObject.transform.position = Vector3.SmoothDamp( gameObject.transform.position, _player.transform.position, ref _cam_speed, 0.2f );
                }                
                break;

            case fcE_Camera_Type.WorldBoss:
                // Scanned every frame until found; the first WorldBoss-type character with a
                // GameObject wins.
                if( _world_boss_object == null )
                {
                    foreach( fcCharacter obj in fcSingleton<fcBattleManager>.Instance.p_character_list.Values )
                    {
                        if( obj.m_GameObject != null && obj.p_data_character._character_type == fcE_CHARACTER_TYPE.WorldBoss )
                        {
                            SetWorldBossInfo( obj.m_GameObject, obj.p_fRadiusSize );
                            break;
                        }
                    }   
                }
                else
                {
                    Vector3 cur_player_pos = _player.transform.position;

                    // A positive dot product of this rig-to-player direction with the player's
                    // forward means the player faces away from the rig.
                    Vector3 dir = cur_player_pos - gameObject.transform.position;
                    dir.Normalize();

                    // 지금 전방을 보고 있다면...
                    if( Vector3.Dot(dir, _player.transform.forward) > 0 )
                    {
                        // The rig is shifted by the player's motion first, so the frustum planes
                        // below are computed at the moved position.
                        Vector3 move_dir = cur_player_pos - _backup_player_pos;
                        Vector3 position = gameObject.transform.position;

                        gameObject.transform.position += move_dir;
                        
           
                        Vector3 cam_dir = move_dir.normalized;
                        
                        // Unity returns the planes as left, right, bottom, top, near, far, with
                        // normals pointing inward.
                        Plane[] planes = GeometryUtility.CalculateFrustumPlanes( _camera_script );
                        bool object_plane_flag = false;
                        
                        for( int i=0;i<planes.Length;i++ )
                        {
                            // Only planes whose normal has a non-negative component along the
                            // motion are checked; moving the camera that way brings fixed points
                            // closer to those planes.
                            if( Vector3.Dot( planes[i].normal, cam_dir) < 0 )
                                continue;
                            
                            Vector3 pos = _world_boss_object.transform.position + _world_boss_collider.center;
                            float distance = planes[i].GetDistanceToPoint(pos);
                            
                            // Example: radius 4 and rate 0.25 trigger when the boss centre is
                            // within 1 unit of the plane or already beyond it.
                            if (distance < _world_boss_radius * _world_boss_bound_rate)
                            {
                                // Near the left or right plane, motion keeps only its horizontal
                                // forward part. Near the bottom or top plane it keeps only its
                                // sideways part, or drops to zero if a side plane already hit;
                                // indices 0 and 1 come first, so the flag is set before it is
                                // read.
                                if( i==0 || i==1 )
                                {
                                    move_dir = Vector3.Project( move_dir, _camera_forward );
                                    object_plane_flag = true;
                                }
                                else if( i==2 || i==3 )
                                {
                                    move_dir = Vector3.Project( move_dir, _camera_cross );
                                    
                                    if( object_plane_flag == true )
                                        move_dir = Vector3.zero;
                                }
                            }
                        }

                        // The move restarts from the pre-shift position with a tiny smooth time,
                        // replacing the trial shift above; the height is then pinned to the
                        // player's.
                        gameObject.transform.position = Vector3.SmoothDamp( position, position + move_dir, ref _cam_speed, 0.001f );
                        gameObject.transform.position = new Vector3( gameObject.transform.position.x, cur_player_pos.y, gameObject.transform.position.z );
                    }

                    // Updated even while the player faces the rig, so motion in those frames is
                    // never caught up later.
                    _backup_player_pos = cur_player_pos;
                }
                break;
        }
    }

    public void SetPlayer( GameObject player )
    {
        _player = player;
    }

    /// <summary>
    /// Re-centres the rig on the player and builds horizontal axes from the camera: up crossed with
    /// forward gives the right axis, and right crossed with up gives a level forward.
    /// </summary>
    public void SetWorldBossInfo( GameObject world_boss, float radius_size )
    {
        _world_boss_object = world_boss;
        _world_boss_radius = radius_size;

        _backup_player_pos = _player.transform.position;
        gameObject.transform.position = _backup_player_pos;

        _camera_cross = Vector3.Cross(Vector3.up, _camera_script.gameObject.transform.forward);
        _camera_forward = Vector3.Cross(_camera_cross, Vector3.up);

        if( _world_boss_object != null )
        {
            // The boss's first Collider is kept only if it is a CapsuleCollider; its centre serves
            // as the boss position in the plane checks.
            _world_boss_collider = _world_boss_object.GetComponent(typeof(Collider)) as CapsuleCollider;
        }
    }

    
}
