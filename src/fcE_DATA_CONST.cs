public class fcE_DATA_CONST
{
	/// <summary>
	/// Fixed game-wide values shared by data and UI code.
	/// </summary>
	public const int MISSION_SECTOR_COUNT = 9;

	// 스테이지 인덱스: 특수 던전은 스테이지 100 단위로
	// 레이드
	public const int RAID_STAGE = 100;
	// 월드보스
	public const int WORLDBOSS_STAGE = 200;
	// 일일던전
	public const int DAILYDUNGEON_STAGE = 300;
	// 배틀존
	public const int BATTLE_ZONE_STAGE = 400;
	// 무한 던전
	public const int ENDLESS_DUNEON_STAGE = 500;
	// 길드 던전
	public const int GUILD_DUNGEON_STAGE = 600;
	// 협동 던전
	public const int COOPERRATION_STAGE = 700;
	// 최대 레벨 달성 보상
	public const int MAX_LEVEL_HERO_STAGE = 800;
	// 방랑의 고블린(최대 레벨 달성 보상)
	public const int GOBLIN = 900;

	//	아이템 세트 옵션 최대 갯수
	public const int SET_OPTION_ITEM_COUNT = 5;

	//	스킬 초월 가능 등급
	public const int SKILL_TRANCENDENCE_GRADE = 6;
	//	덱 스킬 가능 갯수
	public const int DECK_SKILL_COUNT = 9;

	//	덱 스킬 - 전체 리스트 생성 개수
	public const int DECK_SKILL_LIST_COUNT = 10;

	//	클래스 변경 npc 스킬 소켓 데이터
	public const int CLASS_CHANGE_CHARACTER_TYPE_VALUE = 1000000;
	//	클래스 변경 npc 스킬 소켓 데이터 중에서 - 클래스 변경 가능 여부 값
	public const int CLASS_CHANGE_ENABLE_VALUE = 100000;
}
