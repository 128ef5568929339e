using UnityEngine;

//===========================================
public enum fcE_AI_STATE
{
    /// <summary>
    /// Comments tie each state to the BT node of the same name.
    /// </summary>
    GameStart,      // BT와 동일
    Wait,           // BT Wait와 동일.
    Move,           // 뭔가로 이동중... 
    ForceMove,      // NPC가 원거리 어택할 때 타겟이 너무 가까이 올경우 포지션 조절을 위한 무빙.(뒤로 걸어가면서 계속 팔로우)
    SearchMove,     // 근거리 살피러 이동중.
    AttackMove,     // 공격 대상을 향해 이동.
    Attack,         // BT Combat와 동일
    Dead,           // BT와 동일


    /// <summary>
    /// Skill states mirror Wait, Move, Attack and AttackMove for skill use.
    /// </summary>
    SkillWait,      // BT Combat와 동일
    SkillMove,      // 스킬쓰기 위한 이동.
    SkillAttack,    // BT Combat Attack와 동일
    SkillAttackMove,// BT Combat AttackMove와 동일

    Damage,         // BT Damage와 동일
    /// <summary>
    /// Follow, StartIdle, Spawn and Warp are marked NPC only.
    /// </summary>
    Follow,         // NPC전용. BT Follow와 동일
    Return,         // BT Return와 동일
    StartIdle,        // NPC전용. BT StartIdle와 동일
    Spawn,          // NPC전용. BT Spawn과 동일
    Warp,           // NPC전용. BT Warp와 동일

    /// <summary>
    /// Count is 18; keep it last so it tracks the state total.
    /// </summary>
    Count,
    None,
    Init,
    Idle,
}

/// <summary>
/// Equal is 0, so a default compare is ==.
/// </summary>
public enum fcE_AI_COMPARE_TYPE
{
    Equal,          // ==
    NotEqual,       // !=
    Greater,        // >
    Smaller,        // <
    GreaterEqual,   // >=
    SmallerEqual,   // <=
}

#region FSM 정리

// BT Combat: 셀렉터는 '공격 범위(AttackRange)'에 적이 있으면 공격, '근거리(SearchCloseRange)'에 적이 있으면 스킬체크 / 아니면 다시 Mode Wait Node
// BT Follow: 항상 액션
// BT Return: 복귀를 하지만 추가 공격 등에 의해서 AgroList에 적이 있을때만 모드 이동 셋 나머지는 EventManager에서 따로 처리한다. 이 모드는 복귀만 함.
// BT Wait: 셀렉터는 NPC일때는 Spawn체크(Spawn, Follow, StartIdle). PET은 달려감. 근거리(CloseRange)에 적이 있으면 스킬체크, 아니면 다시 Mode Wait Node
// BT Damage: 셀렉터는 나한테(this) 적이 있으면 그 적으로 타겟을 바꾼다. 공격 범위(AttackRange)로 모드 변경. 아니면 다시 Mode wait Node
// BT Dead: EventManager 또는 particle end time event.
// BT Spawn: Start Idle위치까지 이동만.
// BT Warp: 배치된 주변 랜덤이동만.
// BT StartIdle: Mode 변화 없고 주변 짱 달림(큰 상자에만 달림). 공격 범위(AttackRange)에 적이 있을때만 공격모드 전환. 이 모드는 복귀하지 않는다.

#endregion
