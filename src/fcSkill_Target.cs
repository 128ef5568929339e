/*
 * Target skill that adds nothing to the base fcSkill behaviour.
 */
using UnityEngine;

public class fcSkill_Target : fcSkill 
{
    public fcSkill_Target(fcDataInfoSkill data_skill, int skill_level, fcCharacter character)
        : base(data_skill, skill_level, character)
    {}
}
