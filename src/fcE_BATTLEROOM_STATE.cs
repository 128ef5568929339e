using UnityEngine;

public enum fcE_BATTLEROOM_STATE
{
    /// <summary>
    /// Wait is 0, so a new room starts here until confirm arrives.
    /// </summary>
    Wait,       // 대기 상태 - 생성 후 BATTLE_CHARACTER_CONFIRM 메시지 수신 전 까지 이 상태.
    GameStart,  // 모든 클라이언트가 BATTLE_CHARACTER_CONFIRM 수신하여 전투 시작명령 받기까지와 전투 시작명령을 수신 후 실제 모든 캐릭터들이 앉음 -> Stand 로 시작하기까지의 상태.
    Run,        // 몬스터들을 스폰하여 등장시키고 전투 진행 상태.
    GameOver,   // 몬스터 조건 또는 시간 조건으로 게임 오버로 처리.
    GameClear,
    TimeOver,
    None,
}
