/// <summary>
/// Declares the value sets the rest of the program switches on and stores: item change reasons,
/// character, chat, deck, item, mission, message and network kinds, among others. It has no methods
/// and no shared state. Most enums number their members implicitly from 0 in declared order, so
/// inserting or reordering a member shifts every later value. Only a few pin numbers explicitly,
/// such as the item change reasons, community codes and deck types. Many end with a Count member,
/// but several put members after Count or give members values beyond it, so each Count has to be
/// read for its own enum.
/// </summary>
public enum fcE_CHANGE_ITEM_REASON
{
    ADD_DEFAULT = 0,
    ADD_PICKUP = 1,
    ADD_ADMIN = 2,
    ADD_EQUIP = 3,
    ADD_DISMANTLE = 4,
    ADD_MOVE = 5,
    ADD_PRESENT = 6,
    ADD_PURCHASE = 7,
    ADD_USE = 8,
    ADD_COMBINATION = 9,
    ADD_RANDOM_SHOP = 10,
    ADD_BUDDY_POINT = 11,
    ADD_WORLD_BOSS = 12,
    ADD_ARTIFACT_EXP_LEVEL = 13,
    ADD_ARTIFACT_COMBINATION = 14,
    ADD_ARTIFACT_GRADEUP = 15,
    ADD_DEATH_MATCH_POINT_PURCHASE = 16,
    ADD_DEATH_MATCH = 17,
    ADD_MULTI_ARTIFACT_PURCHASE = 18,
    ADD_ENDLESS = 19,
    ADD_ITEM_PURCHASE = 20,
    ADD_MULTI_ITEM_PURCHASE = 21,
    ADD_COMBINATION_CONSUMABLE = 22,
    ADD_COSTUME_REINFORCE = 23,
    ADD_COSTUME_GRADE_UP = 24,
    ADD_GUILD_WAR = 25,
    ADD_ARTIFACT_TRANS = 26,
    ADD_ITEM_DECK_NO_CHANGE = 27,
    ADD_RANKING_MATCH = 28,
    ADD_MISSION_FIRST_CLEAR = 29,
    ADD_BUDDY_REWARD = 30,
    ADD_ATTEND_REWARD = 31,
    ADD_QUEST_REWARD = 32,
    ADD_VIP_POINT = 33,
    ADD_TRADE_RESULT = 34,
    ADD_TRADE_CANCEL = 35,
    /// <summary>
    /// Removal reasons restart at 100, so every add reason here is in 0–35 and every remove reason
    /// is in 100–127. A new add reason must stay below 100 to keep the two ranges apart.
    /// </summary>
    REMOVE_DEFAULT = 100,
    REMOVE_SELL = 101,
    REMOVE_ADMIN = 102,
    REMOVE_EQUIP = 103,
    REMOVE_DISMANTLE = 104,
    REMOVE_REINFORCE = 105,
    REMOVE_SKILLSTONEEXPUP = 106,
    REMOVE_REOPTION = 107,
    REMOVE_MOVE = 108,
    REMOVE_USE = 109,
    REMOVE_GEM_EQUIP = 110,
    REMOVE_COMBINATION = 111,
    REMOVE_SELECT_ABNORMAL = 112,
    REMOVE_ARTIFACT_EXP_LEVEL = 113,
    REMOVE_ARTIFACT_COMBINATION = 114,
    REMOVE_ARTIFACT_GRADEUP = 115,
    REMOVE_ARTIFACT_TRANS = 116,
    REMOVE_SKILLSTONE_REINFORCE = 117,
    REMOVE_COMBINATION_CONSUMABLE = 118,
    REMOVE_SKILL_GRADE_UP = 119,
    REMOVE_PURCHASE = 120,
    REMOVE_COSTUME_REINFORCE = 121,
    REMOVE_COSTUME_GRADE_UP = 122,
    REMOVE_ITEM_DECK_NO_CHANGE = 123,
    REMOVE_USE_BUDDY_POINT = 124,
    REMOVE_USE_FREE = 125,
    REMOVE_TRADE_SELL = 126,
    REMOVE_EXCHANGE_RED_CARAT = 127
}

public enum fcE_CHARACTER_DISABLE_TYPE
{
    Move,
    Attack,
    Skill,
    /// <summary>
    /// Count is implicitly 3, the number of members before it, so it can size an array indexed by
    /// Move, Attack and Skill.
    /// </summary>
    Count
}


public enum fcE_CHARACTER_EFFECT_POSITION
{
    None,
    Base,
    Up,
    Forward,
    Center,
    Hands,
    Foots,
    Count
}

public enum fcE_CHARACTER_STAT_TYPE
{
    /// <summary>
    /// None takes slot 0, so the 34 real stats run from MoveSpeed (1) to HitRate (34). Count at the
    /// end is 35, which includes the None slot.
    /// </summary>
    None,
    MoveSpeed,
    Attack,
    AttackSpeed,
    CriticalChance,
    CriticalDamage,
    DecSkillCooltime,
    Defense,
    NormalEvade,
    PoisonResistance,
    BleedingResistance,
    BurnResistance,
    CurseResistance,
    DecShortDamage,
    DecLongDamage,
    DecCCAbnormalTime,
    HP,
    Mana,
    RecoveryMana,
    DecUseMana,
    DefensePenetration,
    CriticalChanceResistance,
    CriticalDamageResistance,
    PoisonAddDamage,
    BleedingAddDamage,
    BurnAddDamage,
    CurseAddDamage,
    AddHeroDamage,
    DecHeroDamage,
    AttributeCriticalChance,
    AttributeCriticalDamage,
    AddMonsterDamage,
    DecMonsterDamage,
    CriticalRate,
    HitRate,
    Count
}

public enum fcE_CHARACTER_TYPE
{
    /// <summary>
    /// Implicit numbering gives None 0 through GuildTower 12, so Count is 13 and counts None as
    /// well.
    /// </summary>
    None,
    Knight,
    Ranger,
    Wizard,
    PlayerHero,
    Monster,
    SkillMonster,
    NamedMonster,
    MidBoss,
    Boss,
    BigBoss,
    WorldBoss,
    GuildTower,
    Count
}

public enum fcE_CHARACTER_VIEW_TYPE
{
    CreateHero,
    Main,
    Inventory,
    RaidParty,
    Count
}

public enum fcE_CHAT_TYPE : int
{
    All,
    Whisper,
    Guild,
    Party,
    /// <summary>
    /// Count is 4, and Max and MaxCount alias it. System therefore continues from 4 and gets 5,
    /// then Guild_System 6 and so on up to Notices 11. An array sized by Count covers only All,
    /// Whisper, Guild and Party. The later kinds fall outside it, and a switch cannot list Count,
    /// Max and MaxCount as separate cases.
    /// </summary>
    Count,
    Max = Count,
    MaxCount = Count,
    System,
    Guild_System,
    Party_System,
    Whisper_To,
    Whisper_From,
    Guild_Log,
    Notices
}

public enum fcE_CLEAR_REWARD_TYPE
{
    Gold,
    Exp,
    Item,
    /// <summary>
    /// All is its own value, 3, after Gold 0, Exp 1 and Item 2. The enum is not declared with
    /// Flags, so All is compared as a plain member, not tested as a bit union.
    /// </summary>
    All
}

public enum fcE_COMMUNITY_CAST_TYPE
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 of this enum matches no named cast. A
    /// zero-initialised field of this type is unnamed rather than CAST_CHAT.
    /// </summary>
    CAST_CHAT = 1,
    CAST_ADD_GUILD_MEMBER = 2,
    CAST_SET_GUILD_MEMBER_GRADE = 3,
    CAST_SET_GUILD_MEMBER_LEVEL = 4,
    CAST_SET_GUILD_MEMBER_LEADER = 5,
    CAST_SET_GUILD_MEMBER_NAME = 6,
    CAST_SET_GUILD_MEMBER_LEADER_SEX = 7,
    CAST_REMOVE_GUILD_MEMBER = 8,
    CAST_REMOVE_GUILD_MEMBER_BY_STAFF = 9,
    CAST_SET_GUILD_NAME = 10,
    CAST_SET_GUILD_SYMBOL = 11,
    CAST_SET_GUILD_JOIN_INFO = 12,
    CAST_SET_GUILD_INTRODUCTION = 13,
    CAST_SET_GUILD_NOTICE = 14,
    CAST_SET_GUILD_NATION_CODE = 15,
    CAST_REQUEST_TO_JOIN_GUILD = 16,
    CAST_PARTY_INVITATION = 17,
    CAST_PARTY_ACCEPTANCE = 18,
    CAST_PARTY_REJECTION = 19,
    CAST_PARTY_REQUEST_TO_ADD_PLAYER = 20,
    CAST_PARTY_FAILED_TO_ACCEPT = 21,
    CAST_PARTY_NOT_AVAILABLE_PLAYER = 22,
    CAST_PARTY_HERALD_GET_ITEM = 23,
    CAST_FRIEND_ACCEPTED = 24,
    CAST_GUILD_POINT = 25,
    CAST_GUILD_MEMBER_POINT = 26,
    CAST_GUILD_LEVEL = 27,
    CAST_GUILD_SKILL_LEVEL = 28,
    CAST_TRAINING_INVITATION = 29,
    CAST_TRAINING_REJECTION = 30,
    CAST_DEATH_MATCH_INVITATION = 31,
    CAST_DEATH_MATCH_ACCEPTANCE = 32,
    CAST_DEATH_MATCH_REQUEST_TO_ADD_PLAYER = 33,
    CAST_HERALD_ANGELSTONE_GRADE_UP = 34,
    CAST_HERALD_OBTAIN_EQUIPMENT_ITEM = 35,
    CAST_HERALD_WORLD_BOSS_RANKING_REWARD = 36,
    CAST_HERALD_DEATH_MATCH_RANKING_REWARD = 37,
    CAST_HERALD_RANKING_MATHC_RANKING_REWARD = 38,
    CAST_HERALD_GAMBLE_GET_ANCIENT_ARTIFACT = 39,
    CAST_GUILD_WAR_MATCHED = 40,
    CAST_GUILD_WAR_BATTLE_STARTED = 41,
    CAST_GUILD_WAR_BATTLE_FINISHED = 42,
    CAST_SET_GUILD_GUILD_WAR_WIN_COUNT = 43,
    CAST_SET_GUILD_GUILD_WAR_LOSE_COUNT = 44,
    CAST_SET_LAST_GUILD_WAR_OPPONENT = 45,
    CAST_GUILD_DELETED = 46,
    CAST_SET_GUILD_MEMBER_NATION_CODE = 47,
    CAST_SET_GUILD_MEMBER_VIP_POINT = 48,
    CAST_SET_GUILD_MEMBER_FRAME_NO = 49,
}


public enum fcE_COMMUNITY_GROUP_TYPE
{
    /// <summary>
    /// Group values start at 1, so 0 is not a named group and is what an uninitialised field holds.
    /// </summary>
    STRING_GROUP_CHANNEL = 1,
    STRING_GROUP_UNICAST = 2,
    SCALAR_GROUP_FRIEND = 3,
    SCALAR_GROUP_GUILD = 4,
    SCALAR_GROUP_PARTY = 5,
    SCALAR_GROUP_BATTLE_ROOM = 6,
    SCALAR_GROUP_BATTLE_TEAM = 7,
}

public enum fcE_COSTUME_REINFORCE_TYPE
{
    None,
    Success,
    Fail,
    Down,
    Count
}

public enum fcE_CREATE_CHARACTER_TYPE
{
    None,
    MonsterRespawn,
    SummonRespawn,
}

public enum fcE_CREATE_TEXTRUE_OPETION
{
    Transparant_With_Alpha_Texture,
    Transparant,
    Not_Transparant
}


public enum fcE_Called_From
{
    Skill_Button,
    Valrelio,
    Picking
}
public enum fcE_Camera_Type
{// fcE_Camera_Type
    Normal,
    WorldBoss
}

public enum fcE_CutSceneType
{
    ActiveObject,
}

public enum fcE_CutSceneType_OnlyOne
{
    Translation,
    Rotation,
    Scale,
    ChangeAnimation,
    ChangeAnimationSpeed,
    Target,
    UnityAnimation,
    BossUI,
}

public enum fcE_DAMAGE_TYPE : int
{
    /// <summary>
    /// Each damage-over-time kind is followed by its critical form, so the critical value is always
    /// the base value plus one. For example, Poison 3 pairs with PoisonCritical 4 and Curse 9 with
    /// CurseCritical 10. Adding a member inside this run would break that pairing.
    /// </summary>
    Normal,
    Critical,
    Miss,
    Poison,
    PoisonCritical,
    Bleeding,
    BleedingCritical,
    Burn,
    BurnCritical,
    Curse,
    CurseCritical,
    Invincible,
    Immunity,
    PlusHp,
    PlusMana,
    Gold
}

public enum fcE_DATAINFO_TYPE : int
{
    /// <summary>
    /// Implicit numbering runs from OtherDataOne 0 to Guild 30, giving Count 31. New kinds belong
    /// before Count so that Count keeps matching the number of kinds.
    /// </summary>
    OtherDataOne,
    Mission,
    PVPSkill,
    PVPAbnormal,
    Skill,
    Abnormal,
    CharacterLevelStat,
    Character,
    MonsterDrop,
    PlayerLevel,
    CharacterLevel,
    Item,
    ItemOption,
    RandomGroup,
    Combine,
    CombineGroup,
    PlayerSkill,
    Shop,
    VIP,
    OtherDataList,
    GuildIcon,
    Attendance,
    TutorialCondition,
    Tutorial,
    MainQuest,
    GuildSkill,
    GuildLevel,
    Flag,
    ShopPart,
    Quest,
    Guild,

    Count
}
public enum fcE_DATA_TYPE : int
{
    /// <summary>
    /// NONE is 0, so a default field of this type reads as no data type rather than INT.
    /// </summary>
    NONE,
    INT,
    STRING,
    FLOAT,
    BOOL,
    STRINGTRANS
}

public enum fcE_DEATH_MATCH_TEAM_TYPE
{
    Red,
    Blue,
    /// <summary>
    /// Red is 0 and Blue is 1, so Count is 2 and a two-slot array indexed by team covers both.
    /// </summary>
    Count,
}

public enum fcE_DECK_TYPE
{
    /// <summary>
    /// Only None through Development (0–10) are contiguous. The other members jump to fixed values,
    /// and new contiguous members must stay below 70 to avoid colliding with WorldBoss1.
    /// </summary>
    None,
    Normal,
    BattleZone,
    DeathMatch,
    TrainingZone,
    EndlessDungeon,
    GuildMatch,
    NonePVPZone,
    RankingMatch,
    RankingMatchDefense,
    Development,

    /// <summary>
    /// The four world boss decks hold the consecutive values 70–73, so WorldBoss1 plus 0 to 3 gives
    /// each of them.
    /// </summary>
    WorldBoss1 = 70, //fcE_DECK_TYPE
    WorldBoss2 = 71, //fcE_DECK_TYPE
    WorldBoss3 = 72, //fcE_DECK_TYPE
    WorldBoss4 = 73, //fcE_DECK_TYPE

    Raid = 80,

    Treasure = 101,

    DailyDungeon = 102,

	/// <summary>
	/// Ten spare decks reserve 200–209.
	/// </summary>
	Spare_01 = 200,
	Spare_02 = 201,
	Spare_03 = 202,
	Spare_04 = 203,
	Spare_05 = 204,
	Spare_06 = 205,
	Spare_07 = 206,
	Spare_08 = 207,
	Spare_09 = 208,
	Spare_10 = 209,
	/// <summary>
	/// Count is fixed at 210, one past Spare_10, so it bounds the largest value rather than
	/// counting the 28 named members. An array indexed by deck value needs all 210 slots.
	/// </summary>
	Count = 210,
}

public enum fcE_Down_State
	{
		Idle,
		Download,
		Error,
		Stop,
	}

public enum fcE_EFFECT_TYPE
{
    /// <summary>
    /// The members are implicitly numbered 0 to 109 in declared order, so Hit_Short is 0 and
    /// DropItemGradeSSRLight is 109.
    /// </summary>
    Hit_Short,
    Hit_Long,
    Hit_Skill,
    Hit_Monster,
    Picking,
    LevelUp,
    UISectorSelect,
    UILineHead,
    UISector_S_E,
    UISkillButton,
    UIGetItemHit,
    UIGetItemAura,
    UIGetItem,
    UINewOpenMission,
    DropHp,
    DropItemGradeRLight,
    DropItemGetEffect,
    Stage_1,
    Stage_2,
    Stage_3,
    Stage_4,
    Stage_5,
    Stage_6,
    Stage_Raid,
    Stage_BattleZone,
    Stage_WorldBoss,
    Stage_Crack,
    Stage_DailyDungeon,
    Stage_Select,
    Mission_clear,
    HealHp,
    Smithing_Dismantle_A,
    Smithing_Dismantle_B,
    Smithing_Reoption_A,
    Smithing_Reoption_B,
    Smithing_Reinforce_A,
    Smithing_Reinforce_B,
    Smithing_Combination_A,
    UIDropItemBoxItemHit_Box,
    UIDropItemBoxItemGrade1,
    UIDropItemBoxItemGrade2,
    Resurrection,
    GoldOnMobDead,
    UISkillMaxCooltime,
    UIMissionGrade,
    UIAngelStoneGradeUp,
    FriendGamble_Special,
    HeroInfoButton,
    MainStartButton,
    MainStartButtonBack,
    NormalAttackButton,
    ResultUILevelUp,
    DropItem_Stone_Active,
    DropItem_Stone_Passive,
    DropItem_Stone_Ultimate,
    DropItem_Normal,
    Skill_Learn_Icon_Effect,
    SkillLevelup,
    FingerSkillEffect,
    RewardPopup,
    AchievementEffect,
    AchievementStarEffect,
    ShopAngelstoneEffect,
    ShopFreeGamebleEffect,
    ShopArtifactEffect,
    PotionAlarm,
    ConditionSkill,
    CreateSummon,
    CreateMonster,
    MissionInfoButton,
    EquipItem,
    ExpandSlot,
    ReturnAlarm,
    ComboSkill,
    StaminaPurchase,
    KillCount,
    EquipArtifact,
    PKTeamScoreRed,
    PKTeamScoreBlue,
    GuildDungeon,
    DropItem_Artifact1,
    DropItem_Artifact2,
    BattleWinUI,
    BattleLoseUI,
    ShopArtifactGameble,
    ShopArtifactGameble_open,
    ShopArtifactGameble_4,
    ShopArtifactGameble_5,
    ShopArtifactGameble_Open_4,
    ShopArtifactGameble_Open_5,
    Smithing_Alchemy,
    Stage_Infinite_Dungeon,
    ShopAvartaGameble_open,
    ShopAvartaGameble_5,
    ShopAvartaGameble_Open_5,
    MainGuildMatchButtonEffect,
    ShopAvatarEffect,
    MiniMapPing,
    Stage_NonePvp,
    ShopArtifactGameble_6,
    ShopArtifactGameble_Open_6,
    GameStartBtnEffect,
    PartyinfoBtnEffect,
    Goblin,
    UIMissionFinish,
    Skip_10,
    StageUIFire,
    UIDropItemBoxItemGrade3,
    DropItemGradeSRLight,
    DropItemGradeSSRLight,

    /// <summary>
    /// Implicit numbering makes count 110, one past the last effect. New effects go above it to
    /// keep count as the total.
    /// </summary>
    count
}

public enum fcE_EMOTICON_TYPE
{
    Chat,
    Notify,
    UpTriangle,
    DownTriangle,
    LeftTriangle,
    RigheTriangle,
    Lozenge,
    Sector_Start,
    Sector_End,
    Star,
    Blood,
    Burn,
    Poison,
    Curse,
    Next_Arrow,
    Back_Arrow,
    Up_Arrow,
    Down_Arrow,
    Chat_All,
    Chat_Whisper,
    Chat_Whisper_To,
    Chat_Whisper_From,
    Chat_Guild,
    Chat_Party,
    Herald,
    EquipScore,
    Change,
    HelpTip,
    Collections,
    Relic,
    Decor,
    Statue,
    Machine,
    ArtifactScore,
    AngelStoneScore,
    BattleScore,
    AvatarScore
}

/// <summary>
/// Declared internal, so code outside this assembly cannot name this result type.
/// </summary>
internal enum fcE_ENTER_TRAININGZONE_RESULT
{
    None,
    NotFoundPlayer,
    MaxPlayerCount
}

public enum fcE_EVALUATION_BOARD_SORT_TYPE
{
	None,
	Recent,
	Like
}

public enum fcE_EVALUATION_BOARD_TYPE
{
	/// <summary>
	/// Skill is the only member and is pinned to 1, so 0 has no name here.
	/// </summary>
	Skill = 1,
}

public enum fcE_EVENT_CONDITION_TYPE
{
	/// <summary>
	/// Value 2 is unnamed. ShopType 5 and CalendarType 6 do not line up with the event type enum
	/// below, where 5 is NoCondition and 6 is EventShopType. Casting between the two enums changes
	/// the meaning.
	/// </summary>
	RandomshopRewardType = 1,
	AngelstoneType = 3,
	MissionType = 4,
	ShopType = 5,
	CalendarType = 6,
}

public enum fcE_EVENT_REWARD_TYPE
{
	/// <summary>
	/// None is implicitly 0, and every reward after it is pinned from 1 to 10.
	/// </summary>
	None,
	RandomshopDiscount = 1,
	NormalMissionEngelstonePlusOne = 2,
	AddMissionGold = 3,
	AddExp = 4,
	ReinforcementDiscount = 5,
	AddWorldBossReward = 6,
	DailyDungeonOpenAll = 7,
	BattleZoneAngelstonePlusOne = 8,
	WebPromotion = 9,
	ArtifactReinforcementDiscount = 10,
}

public enum fcE_EVENT_TYPE
{
	/// <summary>
	/// As with the condition enum, value 2 is skipped. Here 7 is AttendCalendarType, which has no
	/// counterpart among the condition values.
	/// </summary>
	RandomshopRewardType = 1,
	AngelstoneType = 3,
	MissionType = 4,
	NoCondition = 5,
	EventShopType = 6,
    AttendCalendarType = 7,
}

public enum fcE_Effect_Distance_Pos_Type
{
    None,
    Bound,
}

public enum fcE_Effect_Height_Pos_Type
{
    Center,
    Bottom
}
public enum fcE_EnemyGroupCreateType
{
    All,
    Random,
}
public enum fcE_FrameType
{
    Effect,
    Sound,
    Trail, // 잔상
    Attack, // 공격 (Damage 계산)
    Decal,
    Dissolve,
    Lightning,
    ShakeCamera,
    EnableTag,
    CamZoom,
    CharacterColor,
    CharacterIlluminated,
    FootStep,
}

public enum fcE_Frame_Effect_Target_Type
{
    None,
    Center,
    Bottom,
    Root,
}

public enum fcE_Friend_SubPart
{
	Tab_RecommendFriend,
	Tab_ReceiveList,
	Tab_RequestList
}

public enum fcE_GAMESCENE_TYPE
{
    StartScene,
    LoginScene,
    SelectServerScene,
    MainScene,
    BattleScene,
}

public enum fcE_GAME_CONTENTS_TYPE
{
    PlayerSkill,
    BuyCarat,
    AutoSkill,
    MatchGameMode,
    ArtifactTranscendence,
    GuildDungeon,
    NonePVPZone,
    Avatar,
    SkillUpgrade,
    Deathmatch,
    HelpParty,
    ArtifactUpgrade,
    Gift,        
    ShowDrawRate,
    ShowPartyInfo,
    TradeMarket,
    Goblin,

    /// <summary>
    /// Implicit numbering runs PlayerSkill 0 through Goblin 16, so Count is 17.
    /// </summary>
    Count
}

/// <summary>
/// Low, Normal and High are 0, 1 and 2 in both quality enums, so a cast between them keeps these
/// three. Custom (3) exists only in the mode enum.
/// </summary>
public enum fcE_GRAPHIC_QUALITY
{
    Low,
    Normal,
    High
}

public enum fcE_GRAPHIC_QUALITY_MODE
{
    Low,
    Normal,
    High,
    Custom
} // fcE_GRAPHIC_QUALITY_MODE

public enum fcE_GUILD_ICON_TYPE
{
    First,
    Second,
    Third,
    Count,
    /// <summary>
    /// MAX aliases Count at 3. The member after it continues from MAX, so _MAX_TYPE_ is 4.
    /// </summary>
    MAX = Count,
    // A guild symbol has four layers: the three icon types and one more.
    _MAX_TYPE_,
}

public enum fcE_GUILD_JOIN_TYPE
{
	AUTO,
	ACCEPT,
	DISABLE,
}

public enum fcE_GUILD_MEMBER_GRADE
{
	/// <summary>
	/// MEMBER, STAFF and MASTER take 0, 1 and 2 in declared order, and a default field reads as
	/// MEMBER.
	/// </summary>
	MEMBER,
	STAFF,
	MASTER,
}

public enum fcE_GUILD_SKILL
{
    None,
    AddAttack,
    AddDefense,
    AddNormalMissionEXP,
    AddNormalMissionGold,
    AddNormalMissionMoveSpeed,
    AddPartyMissionGold,
    AddPartyMissionMoveSpeed,
    Count
} // fcE_GUILD_SKILL

public enum fcE_GuildMatch_UI_Type
{
    None,
    request,
    wait,
    enter
}

public enum fcE_HERO_INFO_TYPE
{
    None,
    Normal,
    Ranking,
    Count
}

public enum fcE_IMMUNITY_ABNORMAL_TYPE
{
    None,
    CC,
    Count
}

public enum fcE_ITEM_ARTIFACT_TYPE
{
    None,
    Collections,
    Relic,
    Decor,
    Statue,
    Machine,
    Count
}

public enum fcE_ITEM_AVATAR_TYPE
{
    None,
    Helmet,
    Shoulder,
    Chest,
    /// <summary>
    /// Helmet 1, Shoulder 2, Chest 3, Weapon 9 and SubWeapon 10 share their numbers with the same
    /// names in the equip type enum. Count is pinned to 6, the number of named members including
    /// None. It is not an upper bound, since Weapon and SubWeapon are larger than it.
    /// </summary>
    Weapon = 9,
    SubWeapon = 10,
    Count = 6
}

public enum fcE_ITEM_CONSUMABLE_TYPE
{
    None,
    Normal,
    CombineMaterial,
    Sell,
    Alchemy,
    Point,
    Frame,
    Free,
    Count
}

public enum fcE_ITEM_DECK_TYPE
{
    None,
    /// <summary>
    /// Equip_Deck_1 to Equip_Deck_3 are 1–3, and Equip_Deck_Count is 4 because None takes 0.
    /// Rank_Deck is pinned at 100, outside that range.
    /// </summary>
    Equip_Deck_1,
    Equip_Deck_2,
    Equip_Deck_3,
    Equip_Deck_Count,
    Rank_Deck = 100,
}

public enum fcE_ITEM_EQUIP_TYPE
{
    None,
    Helmet,
    Shoulder,
    Chest,
    Gloves,
    Boots,
    Necklace,
    Bracelet,
    Ring,
    Weapon,
    SubWeapon,
    /// <summary>
    /// Implicit numbering runs None 0 to SubWeapon 10, giving Count 11.
    /// </summary>
    Count
}

public enum fcE_ITEM_GAMEPOINT_TYPE
{
    /// <summary>
    /// BuddyPoint is 0, so it is also the default value. Count at the end is 9.
    /// </summary>
    BuddyPoint,
    WorldBossPoint,
    BattleZonePoint,
    GuildPoint,
    BattlezoneResurrection,
    NormalResurrection,
    Skip,
    MileagePoint,
    VIPPoint,
    Count
}

public enum fcE_ITEM_GRADE : int
{
    /// <summary>
    /// Grades are numbered 0 for Grade_C up to 5 for Grade_SSR in declared order, so Count is 6.
    /// </summary>
    Grade_C,
    Grade_B,
    Grade_A,
    Grade_R,
    Grade_SR,
    Grade_SSR,
    Count
}

public enum fcE_ITEM_OPTION_TYPE
{
    Normal,
    Avatar,
    Count
}

public enum fcE_ITEM_SKILLSTONE_TYPE
{
    None,
    Active,
    Passive,
    Ultimate,
    Count
}

public enum fcE_ITEM_STATE
{
	None,
	Tradable,
	Lock
}

public enum fcE_ITEM_TYPE
{
    None,
    Equip,
    Consumable,
    Use,
    Artifact,
    Avatar,
    Count
}

public enum fcE_ITEM_USE_TYPE
{
    None,
    Box,
    RandomBox,
    EnterMission,
    Buff,
    SelectBox,
    Count
}

public enum fcE_LANGUAGE_TYPE
{
    /// <summary>
    /// Languages are numbered 0 for ENG through 14 for THA. There is no Count member, so the total
    /// has to be taken from the enum itself.
    /// </summary>
    ENG,
    KOR,
    JPN,
    CHN,
    TWN,
    DEU,
    ESP,
    FRA,
    ITA,
    RUS,
    SWE,
    TUR,
    IDN,
    PRT,
    THA
}

public enum fcE_MAIN_QUEST_STATE
{
    /// <summary>
    /// Complete is 0, so a default field of this type reads as Complete rather than Ready.
    /// </summary>
    Complete,
    Ready,
    Ready_Battle,
    Running,
    End,
}

public enum fcE_MANA_PLUS_TYPE
{
    None,
    Time,
    AttackAndHit,
    Count
}

public enum fcE_MESSAGE_BOX_CONFIRM_TYPE
{
	OK,
	CANCEL,
	/// <summary>
	/// Every alias here equals OK (0), so these names compare equal and a switch cannot have
	/// separate cases for them. Enum.ToString on 0 is not guaranteed to return OK, because .NET
	/// does not say which name it picks for a value shared by several names.
	/// </summary>
	CONFIRM = OK,
	CONFIRM_OK = OK,
	Confirm = OK,
	Confirm_OK = OK,
	Ok = OK,
	YES = OK,
}

public enum fcE_MESSAGE_BOX_TYPE
{
    OK,
    CANCEL,
    OK_CANCEL,
    /// <summary>
    /// NONE comes last with value 3, so the default value of this type is OK, not NONE.
    /// </summary>
    NONE
}

public enum fcE_MESSAGE_TYPE
{
    NONE,
    MESSAGE_VALUE,
    REJECTED_REQUEST_TO_JOIN_GUILD,
    EXPEL_FROM_GUILD,
    ACCEPTED_TO_JOIN_GUILD,
    ADMIN,
    PURCHASE_CARAT,
    PURCHASE_FRIST_REWARD,
    PACKAGE_PURCHASE,
    /// <summary>
    /// Counting from NONE 0 puts USER_REWARD_1 at 9 and USER_REWARD_14 at 22, and COUPON_REWARD
    /// follows at 23. Inserting any member above shifts all of these values.
    /// </summary>
    USER_REWARD_1,
    USER_REWARD_2,
    USER_REWARD_3,
    USER_REWARD_4,
    USER_REWARD_5,
    USER_REWARD_6,
    USER_REWARD_7,
    USER_REWARD_8,
    USER_REWARD_9,
    USER_REWARD_10,
    USER_REWARD_11,
    USER_REWARD_12,
    USER_REWARD_13,
    USER_REWARD_14,
    COUPON_REWARD,
    CASH_PACKAGE_PURCHASE,
    GUILD_WAR_WON,
    GUILD_WAR_LOST,
    CASH_PACKAGE_PENSION_PURCHASE,
    GUILD_WAR_KILL_REWARD,
    GIFT, //fcE_MESSAGE_TYPE
    PURCHASE_BONUS_POINT,
    PURCHASE_LEVEL_UP_PACKAGE,
    TRADE_COMPLETE
}

public enum fcE_MISSION_CLEAR_GRADE
{
    /// <summary>
    /// None takes 0, then C through S run 1–4, so Count is 5.
    /// </summary>
    None,
    C,
    B,
    A,
    S,
    Count
}

public enum fcE_MISSION_DIFFICULTY_TYPE
{
    None,
    Normal,
    Hard,
    VeryHard,
    Count
}

public enum fcE_MISSION_TYPE
{
    None,
    Normal,
    BattleZone,
    Raid,
    WorldBoss,
    Tutorial,
    Treasure,
    DailyDungeon,
    DeathMatch,
    TrainingZone,
    EndlessDungeon,
    GuildMatch,
    RankingMatch,
    Count
}

public enum fcE_MapEvent_Condition_Type
{
    SectorStart,
    SectorEnd,
    InBoundCircle,
    NotExistEnemyGroup,
    KillEnemy
}

public enum fcE_MapEvent_Display_Type
{
    None,
    Prefab,
    Fade,
    Looping,
}

public enum fcE_MapEvent_Execution_Type
{
    MonsterActive,
    EventActive,
    CutScene,
    ProcessClear,
    ActiveObstacle,
    WarpPosition
}

public enum fcE_MapEvent_Operator_Type
{
    And,
    Or
}

public enum fcE_MapEvent_State
{
    Disable,
    Active,
    Stay,
    /// <summary>
    /// None is an alias of Disable (0), so both names read back as the same state.
    /// </summary>
    None = Disable,
}

public enum fcE_NAK_TYPE : int
{
    /// <summary>
    /// Implicit numbering runs None 0 to Retry 22.
    /// </summary>
    None,
    Error_DataVerion,
    Error_ClientVerion,
    NotUseSkill_WrongInfo,
    NotUseSkill_Action,
    NotUseSkill_Cooltime,
    NotUseSkill_Mana,
    NotUseSkill_NoTarget,
    NotUseSkill_Long_Distance,
    BattleMove_CanNotMove,
    NotUsePotion_HP,
    NotUsePotion_Cooltime,
    Battleroom_NotFound,
    NoGameplaySession,
    DifferentAppId,
    InvalidCredentials,
    InvalidAccountNo,
    InternalServerError,
    StartBattleError,
    Error_ServiceType,
    PartyAlreadyExist,
    StartBattleEnterTime,
    Retry
}

/**
fcE_NET_TYPE
*/
public enum fcE_NET_TYPE
{
    Game,
    Community,
    /// <summary>
    /// FEMTO_NET_TYPE is 2. The next member does not take 3, because it is pinned to Game's 0. Game
    /// and Loadbalance therefore cannot appear as separate switch cases.
    /// </summary>
    FEMTO_NET_TYPE,
    // The load balancer is reached on the Game socket, which carries CheckCredentials only from it.
    Loadbalance = Game,
}

public enum fcE_NOTIFY_TYPE
{
	/// <summary>
	/// None takes 0 and TimeAttend is 3, so Count is 4.
	/// </summary>
	None,
	NomalAttend,
	NewAttend,
	TimeAttend,
	Count
}

public enum fcE_ORDER_TYPE
{
    /// <summary>
    /// And is 0 and Or is 1 here and in the map event operator enum, so the two can be cast into
    /// each other without changing meaning.
    /// </summary>
    And,
    Or
}
