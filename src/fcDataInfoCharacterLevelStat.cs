/*
 * Holds per-level growth rates and base combat values for a character, read column by column from
 * a sheet row. Every column is required, so one missing column fails the whole row. Character rows
 * link to these records by key, and the four resistance values feed the character's
 * strong-attribute text.
 */
using UnityEngine;

public class fcDataInfoCharacterLevelStat : fcDataInfoBase
{
    /// <summary>
    /// Per-level growth for attack, defense and HP is kept as floats, unlike the integer base
    /// values below.
    /// </summary>
    public float _attack_per_level;
    public float _defense_per_level;
    public float _hp_per_level;

    public int _base_mana;
    public int _base_recovery_mana;
    public int _base_critical_chance;
    public int _base_critical_damage;
    public int _base_dec_short_damage;
    public int _base_dec_long_damage;
    /// <summary>
    /// This and the next three resistances are compared against 70 by the character's
    /// strong-attribute text.
    /// </summary>
    public int _base_poison_resistance;
    public int _base_bleeding_resistance;
    public int _base_burn_resistance;
    public int _base_curse_resistance;
    public int _base_attribute_critical_chance = 0;
    public int _base_attribute_critical_damage = 0;
    /// <summary>
    /// Set from the UseAdmin column; false until Load reads it.
    /// </summary>
    public bool _use_admin = false;

    
    // Mana 획득 시간
    public fcE_MANA_PLUS_TYPE _mana_plus_type;
    public float _mana_plus_time;

    public fcDataInfoCharacterLevelStat()
        : base()
    {
    }

    public override bool Load(fcDataSheet dataSheet)
    {
        if (base.Load(dataSheet) == false) return false;

        if (false == dataSheet.GetData("AttackPerLevel", ref _attack_per_level)) return false;
        if (false == dataSheet.GetData("DefensePerLevel", ref _defense_per_level)) return false;
        if (false == dataSheet.GetData("HPPerLevel", ref _hp_per_level)) return false;

        if (false == dataSheet.GetData("BaseMana", ref _base_mana)) return false;
        if (false == dataSheet.GetData("BaseRecoveryMana", ref _base_recovery_mana)) return false;
        if (false == dataSheet.GetData("BaseCriticalChance", ref _base_critical_chance)) return false;
        if (false == dataSheet.GetData("BaseCriticalDamage", ref _base_critical_damage)) return false;
        if (false == dataSheet.GetData("BaseDecShortDamage", ref _base_dec_short_damage)) return false;
        if (false == dataSheet.GetData("BaseDecLongDamage", ref _base_dec_long_damage)) return false;

        if (false == dataSheet.GetData("BasePoisonResistance", ref _base_poison_resistance)) return false;
        if (false == dataSheet.GetData("BaseBleedingResistance", ref _base_bleeding_resistance)) return false;
        if (false == dataSheet.GetData("BaseBurnResistance", ref _base_burn_resistance)) return false;
        if (false == dataSheet.GetData("BaseCurseResistance", ref _base_curse_resistance)) return false;

        if (false == dataSheet.GetData("BaseAttributeCriticalChance", ref _base_attribute_critical_chance)) return false;
        if (false == dataSheet.GetData("BaseAttributeCriticalDamage", ref _base_attribute_critical_damage)) return false;
        
        if (false == dataSheet.GetData("UseAdmin", ref _use_admin)) return false;
        
        string mana_plus_type = string.Empty;
        if (false == dataSheet.GetData("ManaPlusType", ref mana_plus_type)) return false;
        // The ManaPlusType text is converted to the enum through an extension method, so what
        // unknown text yields depends on that method.
        _mana_plus_type = mana_plus_type.GetManaPlusType();

        if (false == dataSheet.GetData("ManaPlusTime", ref _mana_plus_time)) return false;

        return true;
    }
}
