/*
 * Rush skill that adds nothing to the base fcSkill behaviour.
 */
using UnityEngine;

public class fcSkill_Rush : fcSkill 
{
    public fcSkill_Rush(fcDataInfoSkill data_skill, int skill_level, fcCharacter character)
        : base(data_skill, skill_level, character)
    {}
}
