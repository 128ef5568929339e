/*
 * Runs a force-move skill that draws a line from the attacker's bullet start point to its bullet
 * while the target stays valid. StartSkill locks the current target and derives a time limit from
 * server positions and bullet speed. UpdateSkill then updates the line each frame until that limit
 * passes or the target becomes invalid, and Clear removes the line and resets the timers.
 */
using UnityEngine;

public class fcSkill_ForceMove : fcSkill 
{
    LineRenderer _line;
    fcTexture_Tiling _tiling;

    fcCharacter _target = null;
    float _update_time = 0f;
    float _accTime = 0f;
    bool _update = false; 
    
    public fcSkill_ForceMove(fcDataInfoSkill data_skill, int skill_level, fcCharacter character)
        : base(data_skill, skill_level, character)
    {}
    bool _IsValidTarget()
    {
        if (true == IsUseTarget())
        {
            if (null == _target || false == _target.p_live)
                return false;
        }
        return true;
    }

    protected override void StartSkill()
    {
        Clear();
        _target = _attacker.p_Target;
        
        if (null != _target)
        {
            Vector2 dist = _attacker.p_server_position - _target.p_server_position;
            // The limit is twice the travel time: a distance of 10 at bullet speed 20 gives 10 × 2
            // / 20 = 1 s.
            _update_time = dist.magnitude * 2 / _data_skill._bullet_info._bullet_speed;

            _update = true;
        }
    }

    protected override void UpdateSkill()
    {
        // Nothing runs until a bullet exists and StartSkill has found a target.
        if (null == p_bullet || !_update)
            return;

        _accTime += Time.deltaTime;

        if (_IsValidTarget() == false || _accTime >= _update_time)
        {
            Clear();
            return;
        }

        // The line is created lazily, and only when the skill data names a line shader.
        if (null == _line && _data_skill._line_shader.Length > 0)
        {
            _line = fcSingleton<fcLineRenderer>.Instance.CreateLine(0.3f, 2, Color.white, _data_skill._line_shader);
            _tiling = _line.gameObject.AddComponent<fcTexture_Tiling>();
        }

        if (null != _line)
        {
            _line.SetPosition(0, _attacker.BulletStartPos());
            _line.SetPosition(1, p_bullet.p_position);
            
            // The tiling component is given the current line length as its width.
            if (null != _tiling)
                _tiling.SetSize(new Vector2((_attacker.BulletStartPos() - p_bullet.p_position).magnitude, 0f));
        }
    }
    
    public void Clear(bool dont_remove_bullet = false)
    {
        // The bullet is destroyed or released only when a line also exists; without a line,
        // p_bullet stays set.
        if (null != p_bullet && _line)
        {
            if (!dont_remove_bullet)
                fcBattleManager.Instance.DestroyBullet(p_bullet);

            p_bullet = null;
        }

        if (null != _line)
        {
            fcSingleton<fcLineRenderer>.Instance.Delete(_line);
            _line = null;
        }

        _update = false;
        _accTime = 0f;
    }

    public override void Reset()
    {
        Clear();
    }
}
