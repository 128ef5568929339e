/*
 * Carries one attack's attacker, target, skill and target point. The point is a public field that
 * stays writable after construction, while the other three are fixed and read through getters.
 */
using UnityEngine;

public class fcAttackInfo
{
    fcCharacter _attacker;
    fcCharacter _target;
    fcSkill _skill;
    public Vector2 _target_position = Vector2.zero;

    public fcAttackInfo(fcCharacter attacker, fcCharacter target, fcSkill skill, Vector2 target_position)
    {
        _attacker = attacker;
        _target = target;
        _skill = skill;
        _target_position = target_position;
    }

    public fcCharacter p_attacker { get { return _attacker; } }
    public fcCharacter p_target { get { return _target; } }
    public fcSkill p_skill { get { return _skill; } }
}
