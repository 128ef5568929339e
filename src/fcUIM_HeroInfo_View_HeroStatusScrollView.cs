/*
 * Builds a scrollable view of one character's stats in four groups (attack, defense, attribute,
 * resources), each group led by a header row whose text joins a tip for every stat in that group.
 * The first call to CreateStutasItem creates every row through AddItem. Later calls find
 * _item_list filled and only pass the new character to the existing stat rows through UpdateLabel.
 * _GetTipMassage writes each tip into the shared static fcGameText buffer, so each call resets
 * that buffer first and then returns its text.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_HeroInfo_View_HeroStatusScrollView : fcUIScrollView
{
    /// <summary>
    /// The character last passed to CreateStutasItem; _CreateItem reads it, so it is assigned
    /// before any row is built.
    /// </summary>
    fcCharacter _data;
    /// <summary>
    /// One-based position of stat rows only. It is reset to 0 before building, so Attack gets 1 and
    /// MoveSpeed, the last of the 7+10+10+5 stat rows, gets 32.
    /// </summary>
    int _count;
    /// <summary>
    /// Holds stat rows only, never headers; being non-empty is what marks the view as already
    /// built.
    /// </summary>
    List<fcUIM_HeroInfo_View_HeroStatusItem> _item_list = new List<fcUIM_HeroInfo_View_HeroStatusItem>();

    public void CreateStutasItem(fcCharacter data)
    {
        this._data = data;

        // The set of stats is fixed, so a rebuilt view would match the existing one and only
        // values need refreshing. Header rows are not in the list, so their tip text is not
        // refreshed here.
        if (this._item_list.Count > 0)
        {
            foreach (fcUIM_HeroInfo_View_HeroStatusItem item in this._item_list)
            {
                item.UpdateLabel(this._data);
            }

            return;
        }

        // Numbering must restart at zero so the first stat row created below gets index 1.
        this._count = 0;
        this.DeleteItemAll();
        
        // Tips are joined with "\n" and the last has none, so there is no trailing blank line.
        // Each tip already holds a newline between its title and its game tip, so every stat takes
        // two lines.
        string text = string.Empty;
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.Attack) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.AttackSpeed) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.CriticalChance) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.CriticalDamage) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.DefensePenetration) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.AddHeroDamage) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.AddMonsterDamage);

        // 공격력 군
        this._CreateItem("GT_ITEM_HERO_STATUS_ATTACK_TYPE", text);
        // Stat rows follow the same order as the tip lines in the header above.
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.Attack);                   // 공격력
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.AttackSpeed);              // 공격속도
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.CriticalChance);           // 치명타 확률
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.CriticalDamage);           // 치명타 피해
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.DefensePenetration);       // 방어 무시율
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.AddHeroDamage);            // 대인간 학삭 추가
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.AddMonsterDamage);         // 면력화 피해 증가

        text = string.Empty;
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.HP) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.Defense) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.NormalEvade) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.DecShortDamage) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.DecLongDamage) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.CriticalChanceResistance) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.CriticalDamageResistance) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.DecCCAbnormalTime) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.DecHeroDamage) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.DecMonsterDamage);

        // 방어력 군
        this._CreateItem("GT_ITEM_HERO_STATUS_DEFENSE_TYPE", text);
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.HP);                   // 체력
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.Defense);              // 방어력
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.NormalEvade);          // 회피력
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.DecShortDamage);       // 근거리 피해 감소
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.DecLongDamage);        // 원거리 피해 감소
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.CriticalChanceResistance);// 치명타 확률 저항
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.CriticalDamageResistance);// 치명타 피해 저항
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.DecCCAbnormalTime);    // 군중제어 효과지속 시간 감소
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.DecHeroDamage);        // 대인간 피해 감소
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.DecMonsterDamage);     // 면역화 피해감소

        text = string.Empty;
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.PoisonAddDamage) + "\n";              // 중독 속성 피해 강화
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.BleedingAddDamage) + "\n";            // 출혈 속성 피해 강화
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.BurnAddDamage) + "\n";                // 화상 속성 피해 강화
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.CurseAddDamage) + "\n";               // 저주 속성 피해 강화
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.PoisonResistance) + "\n";                // 중독 속성 저항
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.BleedingResistance) + "\n";              // 출혈 속성 저항
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.BurnResistance) + "\n";              // 화상 속성 저항
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.CurseResistance) + "\n";             // 저주 속성 저항
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.AttributeCriticalChance) + "\n";     // 속성 치명타 확률
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.AttributeCriticalDamage);            // 속성 치명타 피해

        //속성 군
        this._CreateItem("GT_ITEM_HERO_STATUS_ATTRIBUTE_TYPE", text);
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.PoisonAddDamage);              // 중독 속성 피해 강화
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.BleedingAddDamage);            // 출혈 속성 피해 강화
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.BurnAddDamage);                // 화상 속성 피해 강화
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.CurseAddDamage);               // 저주 속성 피해 강화
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.PoisonResistance);             // 중독 속성 저항
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.BleedingResistance);           // 출혈 속성 저항
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.BurnResistance);               // 화상 속성 저항
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.CurseResistance);              // 저주 속성 저항
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.AttributeCriticalChance);      // 속성 치명타 확률
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.AttributeCriticalDamage);      // 속성 치명타 피해

        text = string.Empty;
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.DecSkillCooltime) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.Mana) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.RecoveryMana) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.DecUseMana) + "\n";
        text += this._GetTipMassage(fcE_CHARACTER_STAT_TYPE.MoveSpeed);

        // 소모류 군
        this._CreateItem("GT_ITEM_HERO_STATUS_RESOURCES_TYPE", text);
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.DecSkillCooltime);         // 스킬 쿨타임 감소
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.Mana);                       // 마나 신장
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.RecoveryMana);             // 마나 재생
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.DecUseMana);               // 마나 소모 감소
        this._CreateItem(fcE_CHARACTER_STAT_TYPE.MoveSpeed);                 // 이동속도

        // The pivot is set only while the scroll view's object is active; an inactive view keeps
        // its current pivot.
        if (this.gameObject.activeSelf)
        {
            this.SetPivot(UIWidget.Pivot.Top);
        }
    }

    /// <summary>
    /// Increments _count before AddItem, so indices start at 1 and stay in creation order.
    /// </summary>
    void _CreateItem(fcE_CHARACTER_STAT_TYPE type, int value = 0)
    {
        this._count++;
        var item = this.AddItem<fcUIM_HeroInfo_View_HeroStatusItem>("UIM_HeroInfo_StatusItem");
        item.SetData(this._count, this._data, type);
        this._item_list.Add(item);
    }

    /// <summary>
    /// Header overload: it takes no index and is not added to _item_list, so _count and later
    /// UpdateLabel refreshes skip it.
    /// </summary>
    void _CreateItem(string title, string contents)
    {
        var item = this.AddItem<fcUIM_HeroInfo_View_HeroStatusItem>("UIM_HeroInfo_StatusItem");
        item.SetData(title, contents);
    }

    string _GetTipMassage(fcE_CHARACTER_STAT_TYPE type)
    {
        // fcGameText is a static shared buffer; without Reset the previous stat's tip would be
        // prepended to this one.
        fcGameText.Reset();
        // The stat name comes from a key built from the enum name, for example
        // "GT_ITEM_HERO_STATUS_Attack", wrapped in a color tag closed by [-].
        fcGameText.Append("[ffc321]" + fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_HERO_STATUS_" + type) + "[-]");
        // The max-value note is added only for stats that GetStatBool enables; otherwise the tip
        // is just the name and the game tip.
        if (fcSingleton<fcDataManager>.Instance._other_data.GetStatBool(type))
        {
            // Percent and attribute stats get a "%" suffix. A max of 50 shows as "(<GT_Max text>
            // 50%)", other stats as "(<GT_Max text> 50)".
            if (fcDataManager.IsPercentValue(type) || fcDataManager.IsAttributeStatValue(type))
            {
                fcGameText.Append(" [909090](" + fcSingleton<fcGameText>.Instance.GetText("GT_Max") + " {Value}%)[-]");
            }
            else
            {
                fcGameText.Append(" [909090](" + fcSingleton<fcGameText>.Instance.GetText("GT_Max") + " {Value})[-]");
            }
            int max_value = fcSingleton<fcDataManager>.Instance._other_data.GetStatMaxValue(type);
            // Replace runs after the placeholder is appended, so it fills the single {Value} that
            // was just added.
            fcGameText.Replace("{Value}", max_value.ToString());
        }
        fcGameText.Append("\n");
        // The game tip key also uses the enum name, for example "GT_GameTip_Attack", and follows
        // the newline added just before it.
        fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_GameTip_" + type));
        return fcGameText.p_temp_text;
    }
}
