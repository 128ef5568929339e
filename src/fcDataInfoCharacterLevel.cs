/*
 * Reads a level row's maximum hero experience and skill upgrade gold cost, then hands the record
 * to the data manager's character-level setter. A missing column fails the row before that call.
 */
using UnityEngine;

public class fcDataInfoCharacterLevel : fcDataInfoBase
{
    public int _hero_max_exp;

	public int _skill_upgrade_gold_cost;

    public fcDataInfoCharacterLevel()
        : base()
    {
    }

    public override bool Load(fcDataSheet dataSheet)
    {
        if (base.Load(dataSheet) == false) return false;

        if (false == dataSheet.GetData("HeroMaxExp", ref _hero_max_exp)) return false;

		if (false == dataSheet.GetData("SkillUpgradeGold", ref _skill_upgrade_gold_cost)) return false;

        fcDataManager.Instance.SetCharacterLevel(this);

        return true;
    }
}
