/*
 * Range-moving skill that adds nothing to the base fcSkill behaviour.
 */
using UnityEngine;

public class fcSkill_RangeMoving : fcSkill 
{
    public fcSkill_RangeMoving(fcDataInfoSkill data_skill, int skill_level, fcCharacter character)
        : base(data_skill, skill_level, character)
    {}
}
