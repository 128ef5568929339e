/*
 * Drives one projectile effect from an attacker toward either a tracked character or a fixed
 * ground point. Init must run first: it reads speed, launch angle and aiming rules from the
 * attacker or the skill's bullet data, places the effect at its launch point and, for a positive
 * launch angle, prepares a curved path. Update is then called once per frame. It steers the effect
 * straight or along that curve and returns false when the bullet should end. On arrival it reports
 * the hit through the battle manager and plays the hit effect, camera shake and decal once,
 * guarded by the arrival flag.
 */
using UnityEngine;

public class fcBullet
{
    fcAttackInfo _attack_info                                       = null;
    fcEffectObject _effect_object                                   = null;
    /// <summary>
    /// Launch point. Init first sets it from BulletStartPos, then replaces it with the attach bone
    /// or attacker position, and it is the first point of the curve.
    /// </summary>
    Vector3 _start_position                                         = Vector3.zero;
    /// <summary>
    /// Fixed destination used when the bullet does not track a character; Init stores the 2D attack
    /// point here as X and Z.
    /// </summary>
    Vector3 _target_position                                        = Vector3.zero;
    /// <summary>
    /// Middle control point of the quadratic curve built in Init.
    /// </summary>
    Vector3 _handle_point                                           = Vector3.zero;
    float _speed                                                    = 0;
    /// <summary>
    /// _dest_time is the planned flight time of the curve in seconds and _acc_time the time flown
    /// so far; Move_Parabola compares them.
    /// </summary>
    float _dest_time                                                = 0;
    float _acc_time                                                 = 0;
    bool _parabola_move                                             = false;
    /// <summary>
    /// Set on the first frame within reach, so hit effects fire once even when the ForceMove case
    /// keeps the bullet alive afterwards.
    /// </summary>
    bool _dest_arrive                                               = false;
    /// <summary>
    /// True when the bullet follows _attack_info.p_target; Position, RangeMoving and MovingShoot
    /// skills clear it so the bullet flies to _target_position instead.
    /// </summary>
    bool _is_target                                                 = true;
    fcE_Bullet_Target_Type _target_direction_type                   = fcE_Bullet_Target_Type.Center;
    fcE_Bullet_Target_Type _hit_target_position                     = fcE_Bullet_Target_Type.Center;
    string _hit_effect_name                                         = string.Empty;
    fcFrameShakeCamera _shake_camera                                = null;
    fcFrameDecal _decal                                             = null;
    public fcEffectObject p_effect_object                           { get { return _effect_object; } set { _effect_object = value; } }
    public Vector3 p_position                                       { get { return _effect_object.gameObject.transform.position; } }
    /// <summary>
    /// Advances the bullet one frame and returns true while it should keep flying. False means the
    /// effect object is missing, the tracked target is gone, or the bullet arrived, except for the
    /// ForceMove case below.
    /// </summary>
    public bool Update()
    {
        if (_effect_object == null)
        {
            return false;
        }

        // Without attack info the bullet has no goal; it stays alive but does not move.
        if (_attack_info != null)
        {
            Vector3 vTargetPos = Vector3.zero;
            if (_is_target == true)
            {
                // A tracked target that has vanished ends the bullet without any hit.
                if (_attack_info.p_target == null || _attack_info.p_target.m_GameObject == null)
                {
                    return false;
                }
                
                if (_target_direction_type == fcE_Bullet_Target_Type.Center)
                {
                    vTargetPos = _attack_info.p_target.p_ObjectCenter;
                }
                else
                {
                    vTargetPos = _attack_info.p_target.p_Position;
                }
            }
            else
            {
                vTargetPos = _target_position;
                // Straight shots at a ground point with Center aim keep their own height, so they
                // fly level instead of diving toward the terrain point.
                if (_parabola_move == false && _target_direction_type == fcE_Bullet_Target_Type.Center)
                {
                    vTargetPos.y = _effect_object.gameObject.transform.position.y;
                }
            }
            
            // Distance is measured before this frame's move, so arrival is detected on the frame
            // after the bullet gets within reach.
            float fBulletDistance = 0.0f;
            Vector3 vBulletDirection = vTargetPos - _effect_object.gameObject.transform.position;
            // A zero vector is skipped because it has no direction to face or normalize.
            if (vBulletDirection != Vector3.zero)
            {
                fBulletDistance = vBulletDirection.magnitude;
                vBulletDirection.Normalize();
                _effect_object.gameObject.transform.forward = vBulletDirection;
            }
            
            float fMoveRange = Time.deltaTime * _speed;
            if (_parabola_move == false)
            {
                Move_dir(vTargetPos, fMoveRange);
            }
            else
            {
                Move_Parabola(vTargetPos);
            }
            
            if (_is_target == true)
            {
                // Subtracting the target radius makes the bullet stop at the target's surface: at
                // distance 1.05 with radius 1.0 the remainder 0.05 is under 0.1 and counts as
                // arrived.
                fBulletDistance -= _attack_info.p_target.p_fRadiusSize;
            }
            if (fBulletDistance < 0.1f)
            {
                if (_dest_arrive == false)
                {
                    _dest_arrive = true;
                    if (_attack_info.p_skill != null)
                    {
                        // The hit effect spawns on the target's center only for tracked bullets
                        // whose hit type is Center; otherwise it goes to the terrain point under
                        // the aim position.
                        bool bEffecttoTarget = false;
                        if (_is_target == true)
                        {
                            if (_hit_target_position == fcE_Bullet_Target_Type.Center)
                            {
                                bEffecttoTarget = true;
                            }
                            
                            fcSingleton<fcBattleManager>.Instance.AttackHitEffect(_attack_info.p_attacker, _attack_info.p_target, _effect_object.gameObject.transform.position
                            , true, _attack_info.p_skill);
                        }

                        if (bEffecttoTarget == true)
                        {
                            if (_hit_effect_name.Length > 0)
                            {
                                fcSingleton<fcEffectManager>.Instance.CreateEffect(_hit_effect_name, _attack_info.p_target.p_ObjectCenter, Quaternion.identity, 1.0f, true);
                            }
                        }
                        else
                        {
                            if (_hit_effect_name.Length > 0)
                            {
                                // When a hit effect name is set, vTargetPos is snapped to the
                                // terrain here, so the decal below also lands on that snapped
                                // point.
                                fcSingleton<fcStageManager>.Instance.GetTerrainPosition(vTargetPos, out vTargetPos);
                                fcSingleton<fcEffectManager>.Instance.CreateEffect(_hit_effect_name, vTargetPos, Quaternion.identity, 1.0f, true);
                            }
                        }

                        if (_shake_camera != null)
                        {
                            _shake_camera.Execute();
                        }
                        if (_decal != null)
                        {
                            _decal.Execute(vTargetPos);
                        }
                    }
                    else
                    {
                        // Plain attacks without a skill still report the hit but get no hit
                        // effect, shake or decal.
                        fcSingleton<fcBattleManager>.Instance.AttackHitEffect(_attack_info.p_attacker, _attack_info.p_target, _effect_object.gameObject.transform.position
                            , true, null);
                    }
                }
                
                // ForceMove skills with param1 equal to 1 keep the bullet alive and pinned to the
                // target. Each frame it is turned away from its launch point and moved onto the
                // target, so the distance stays under 0.1 and this branch repeats.
                if (_attack_info.p_skill != null && _is_target == true)
                {
                    if (_attack_info.p_skill.p_data_skill._skill_type == fcE_SKILL_TYPE.ForceMove)
                    {
                        if (_attack_info.p_skill.p_data_skill._param1 == 1.0f)
                        {
                            // A target with zero move speed cannot be pushed, so the force move is
                            // cleared and the bullet ends.
                            if (_attack_info.p_target.p_data_character._move_speed == 0.0f)
                            {
                                fcSkill_ForceMove forceMove = _attack_info.p_skill as fcSkill_ForceMove;
                                if (forceMove != null)
                                {
                                    forceMove.Clear(true);
                                }
                                return false;
                            }
                            else
                            {
                                vBulletDirection = _effect_object.gameObject.transform.position - _start_position;
                                _effect_object.gameObject.transform.forward = vBulletDirection.normalized;
                                _effect_object.gameObject.transform.position = vTargetPos;

                                return true;
                            }
                        }
                    }
                }

                // Any other arrival ends the bullet.
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Vector3.MoveTowards moves at most the given distance and never overshoots the point.
    /// </summary>
    private void Move_dir( Vector3 target_position, float speed )
    {
        _effect_object.gameObject.transform.position = Vector3.MoveTowards( _effect_object.gameObject.transform.position, target_position, speed );
    }
    /// <summary>
    /// Follows a quadratic Bezier curve from _start_position, pulled by _handle_point, to the
    /// target passed in, with t as the share of _dest_time flown. At t = 0.5 the weights are 0.25,
    /// 0.5 and 0.25. Because the end point is the target given each frame, the curve bends toward a
    /// moving target. Once _dest_time has passed, the bullet keeps flying straight at _speed until
    /// Update sees arrival.
    /// </summary>
    private void Move_Parabola( Vector3 target_position )
    {
        _acc_time += Time.deltaTime;

        if (_acc_time <= _dest_time)
        {
            float t = _acc_time / _dest_time;
            if(t > 1.0f) t = 1.0f;
            // The three weights sum to 1, so the result is a blend of the three points.
            float t_zegop = (1.0f - t) * (1.0f - t);
            float tjegop = 2.0f * t * (1.0f - t);
            float t_jegop = t * t;

            _effect_object.gameObject.transform.position = ( _start_position * t_zegop ) + (_handle_point * tjegop) + ( target_position * t_jegop );
        }
        else
        {
            Move_dir(target_position, _speed * Time.deltaTime);
        }
    }
    /// <summary>
    /// Prepares the bullet for one shot. The effect object should be assigned beforehand so it can
    /// be placed at the launch point. Values from the skill's bullet info override the attacker's
    /// speed and launch angle.
    /// </summary>
    public void Init( fcAttackInfo attack_info, fcBulletInfo bullet_info )
    {
        _dest_arrive    = false;
        _is_target      = true;
        _attack_info    = attack_info;
        _speed          = attack_info.p_attacker.p_bullet_speed;
        _start_position = _attack_info.p_attacker.BulletStartPos();
        // The attack point is a 2D ground point, so its y becomes the world Z and the height is
        // taken from the start point.
        _target_position = new Vector3(_attack_info._target_position.x, _start_position.y, _attack_info._target_position.y);
        _parabola_move = false;
        _target_direction_type = bullet_info._target_type;
        _hit_effect_name = bullet_info._hit_effect_name;
        _hit_target_position = bullet_info._hit_target_type;
        _shake_camera = bullet_info._shake_camera;
        _decal = bullet_info._decal;

        float fLaunchAngle = attack_info.p_attacker.p_bullet_launch_angle;
        if ( attack_info.p_skill != null )
        {
            _speed = attack_info.p_skill.p_data_skill._bullet_info._bullet_speed;
            fLaunchAngle = attack_info.p_skill.p_data_skill._bullet_info._launch_angle;

            // Position skills fly to a fixed terrain point and show the damage circle there.
            if ( attack_info.p_skill.p_skill_type == fcE_SKILL_TYPE.Position)
            {
                _target_position = new Vector3(_attack_info._target_position.x, _start_position.y, _attack_info._target_position.y);
                fcSingleton<fcStageManager>.Instance.GetTerrainPosition(_target_position, out _target_position);
                _is_target = false;
                fcSingleton<fcSkillGuideLine>.Instance.DrawCircle(attack_info.p_attacker, attack_info.p_skill, attack_info.p_skill.p_data_skill._damage_range, _target_position, 1000.0f);
            }
            else if (attack_info.p_skill.p_skill_type == fcE_SKILL_TYPE.RangeMoving || attack_info.p_skill.p_skill_type == fcE_SKILL_TYPE.MovingShoot)
            {
                // Moving skills aim a fixed distance from the attacker. For _distance 5 and an aim
                // point along +X of the attacker, the target becomes its object center plus (5, 0,
                // 0), or (-5, 0, 0) when _is_reverse_target_dir is set. The point is then snapped
                // to the terrain and raised by the center's height.
                Vector2 vDirect = Vector2.zero;
                vDirect =_attack_info._target_position - new Vector2(_attack_info.p_attacker.p_Position.x, _attack_info.p_attacker.p_Position.z);
                vDirect.Normalize();
                
                vDirect *= (_attack_info.p_skill.p_data_skill._is_reverse_target_dir == true?-1.0f:1.0f);
                vDirect *= _attack_info.p_skill.p_data_skill._distance;
                _target_position = new Vector3(vDirect.x, 0.0f, vDirect.y) + _attack_info.p_attacker.p_ObjectCenter;
                fcSingleton<fcStageManager>.Instance.GetTerrainPosition(_target_position, out _target_position);

                _target_position.y += Mathf.Abs(_attack_info.p_attacker.p_ObjectCenter.y);
                
                _is_target = false;
            }
            else
            {
                // Other skills keep tracking the target. With a damage range, the circle is drawn
                // at the target's center, because _is_target is still true at this point.
                if (attack_info.p_skill.p_data_skill._damage_range > 0.0f)
                {
                    if (_is_target == true)
                    {
                        _target_position = _attack_info.p_target.p_ObjectCenter;
                    }
                    fcSingleton<fcSkillGuideLine>.Instance.DrawCircle(attack_info.p_attacker, attack_info.p_skill, attack_info.p_skill.p_data_skill._damage_range, _target_position, 1000.0f);
                }
            }
            
        }

        // The launch point is the attach bone when the attacker has a child of that name, and
        // otherwise the attacker's own transform.
        string attach_bone = string.Empty;
        if (bullet_info._attach_bone.Length > 0)
        {
            attach_bone = bullet_info._attach_bone;
        }

        Transform bullet_trans = attack_info.p_attacker.m_GameObject.transform;
        if (attach_bone.Length > 0)
        {
            GameObject attach_parent = fcGameObject.FindChild(attack_info.p_attacker.m_GameObject, attach_bone);
            if (attach_parent != null)
            {
                bullet_trans = attach_parent.transform;
            }
        }
        // This replaces the BulletStartPos value, while _target_position keeps the height taken
        // from that earlier value.
        _start_position = bullet_trans.position;

        
        if (_effect_object != null)
        {
            if (bullet_trans != null)
            {
                // The local offset is rotated by the launch transform, so it follows the
                // attacker's facing.
                Vector3 vPosition = bullet_trans.rotation * bullet_info._local_position;
                _effect_object.gameObject.transform.position = _start_position + vPosition;
            }
            else
            {
                _effect_object.gameObject.transform.position = _start_position;
            }
        }

        // A positive launch angle switches to the curved path. The handle sits above the straight
        // line's midpoint by half its length times tan(angle): for a 10 unit shot at 45 degrees it
        // is 5 units up. Flight time uses the horizontal distance, so 10 units at speed 5 gives 2
        // seconds.
        if (fLaunchAngle > 0.0f)
        {
            Vector3 vDir = _target_position - _start_position;
            float fHeight = vDir.magnitude * 0.5f;
            float fl = Mathf.Tan(fLaunchAngle * Mathf.Deg2Rad);
            Vector2 _d = new Vector2(_target_position.x, _target_position.z) - new Vector2(_start_position.x, _start_position.z);
            _dest_time = _d.magnitude / _speed;

            float side = fHeight * fl;
            vDir = vDir.normalized * fHeight;
            _handle_point = vDir + ( Vector3.up * side );
            _handle_point += _start_position;
            _acc_time = 0.0f;
            _parabola_move = true;
        }
    }
}
