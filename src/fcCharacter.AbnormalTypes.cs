/// <summary>
/// Skill and Abnormal icons pair up for Auto, Buff and Debuff; Count is 7 including None.
/// </summary>
public enum fcE_ABNORMAL_ICON_TYPE
{
    None,

    SkillIcon_Auto,
    AbnormalIcon_Auto,
    SkillIcon_Buff,
    AbnormalIcon_Buff,
    SkillIcon_Debuff,
    AbnormalIcon_Debuff,
    Count,
}

/// <summary>
/// Attack is pinned to 0; Count is 3 and can size per-list arrays.
/// </summary>
public enum fcE_ABNORMAL_LIST_TYPE
{
    Attack = 0,
    Hit,
    Dead,
    Count,
}

/// <summary>
/// Values are ordinal with Count last; inserting a member mid-list shifts every later int, so
/// stored or table ints would map to other effects.
/// </summary>
public enum fcE_ABNORMAL_TYPE
{
    /// <summary>
    /// None is 0, the default meaning no effect.
    /// </summary>
    None,

    IncMoveSpeed,        // 이동속도 증가
    DecMoveSpeed,        // 이동속도 감소

    IncAttack,           // 공격력 증가
    DecAttack,           // 공격력 감소

    IncAttackSpeed,      // 공격속도 증가
    DecAttackSpeed,      // 공격속도 감소

    IncDefense,          // 방어력 증가
    DecDefense,          // 방어력 감소

    IncPoisonResistance, // 독 저항 증가
    DecPoisonResistance, // 독 저항 감소

    IncBleedingResistance, // 출혈 저항 증가
    DecBleedingResistance, // 출혈 저항 감소

    IncBurnResistance,   // 화상 상태이상 저항 증가
    DecBurnResistance,   // 화상 상태이상 저항 감소

    IncCurseResistance,  // 저주 상태이상 저항 증가
    DecCurseResistance,  // 저주 상태이상 저항 감소

    CriticalChance,      // 치명타 확률
    CriticalDamage,      // 치명타 데미지

    NormalEvade,         // 일반 회피

    DecSkillCooltime,    // 스킬 쿨타임 감소
    DecShortDamage,      // 근거리 대미지 감소
    DecLongDamage,       // 원거리 대미지 감소
    DecCCAbnormalTime,   // CC 상태이상 기간 감소

    /// <summary>
    /// From here on, entries are flat stat bonuses rather than Inc/Dec pairs.
    /// </summary>
    HP,                  // 체력
    Mana,                // 마나
    RecoveryMana,        // 마나 회복량
    DecUseMana,          // 마나 사용량

    DefensePenetration,             // 방어관통력
    CriticalChanceResistance,       // 치명타 확률 저항
    CriticalDamageResistance,       // 치명타 데미지 저항

    PoisonAddDamage,                // 독 데미지 증가(절대대미지)
    BleedingAddDamage,              // 출혈 데미지 증가(절대대미지)
    BurnAddDamage,                  // 화상 데미지 증가(절대대미지)
    CurseAddDamage,                 // 저주 데미지 증가(절대대미지)

    AddHeroDamage,                  // 데미지 증가(영웅, 대미지계산)
    DecHeroDamage,                  // 데미지 감소(영웅, 대미지계산)

    AttributeCriticalChance,        // 속성별 치명타 확률
    AttributeCriticalDamage,        // 속성별 치명타 데미지

    AddMonsterDamage,               // 데미지 증가(몬스터, 대미지계산)
    DecMonsterDamage,               // 데미지 감소(몬스터, 대미지계산)

    /// <summary>
    /// Per its note, a power of 0 gives no slow at all.
    /// </summary>
    Snare,                          // 이속감소(스킬올다운,스킬이펙트) 력 0일때 이속감소 효과가 0
    Blind,                          // 실명(명중률 감소)(스킬올다운,스킬이펙트)
    Silence,                        // 침묵(스킬이펙트)
    Sleep,                          // 수면(스킬이펙트)
    Stun,                           // 스턴(스킬올다운,스킬이펙트)
    Ice,                            // 빙결(스킬올다운,스킬이펙트)
    PlusHp,                         // 체력 추가(스킬이펙트)
    PlusMana,                       // 마나 추가(스킬이펙트)
    DotDamage,                      // 도트 데미지(스킬이펙트)

    Poison,                         // 중독(스킬이펙트)
    Bleeding,                       // 출혈(스킬이펙트)
    Burn,                           // 화상(스킬이펙트)
    Curse,                          // 저주(스킬이펙트)

    Summon,                         // 소환(스킬이펙트)
    Dispel,                         // 버프 해체(스킬이펙트)
    ConditionAbnormal,              // 조건 범위 어빌리티(스킬이펙트)
    Invincible,                     // 무적(스킬이펙트)
    Immunity,                       // 면역(스킬이펙트)
    RangeAbnormal,                  // 범위 어빌리티(스킬이펙트)
    AIOrder,                        // AI 오더(스킬이펙트)
    Suicide,                        // 자살(스킬이펙트)
    Provoke,                        // 도발(스킬이펙트)
    AddAggro,                       // 어그로 수치 증가(스킬이펙트)
    SetValue,                       // 값을 세팅한다.(스킬이펙트)
    SetAgentObject,                 // 스킬 사용 주체와 대상의 역활 변경(스킬이펙트)
    Hide,                           // 은신
    Fear,                           // 공포
    /// <summary>
    /// Count must stay last so it equals the number of entries before it.
    /// </summary>
    Count,
}
