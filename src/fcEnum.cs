//	PART.01: Definition ___________________________
/// <summary>
/// Fc_Server_Detail type.
/// </summary>
public enum fcE_SERVICE_TYPE
{
	/// <summary>
	/// DEV is 0, so a field of this type that is never assigned holds DEV; CHN is 1.
	/// </summary>
	DEV,
	CHN,
}

/// <summary>
/// Store type.
/// </summary>
public enum fcE_STORE_TYPE
{
	/// <summary>
	/// No member is 0, so a field of this type left at its default holds a number outside
	/// GOOGLE_PLAY (1) to FACEBOOK (3) and matches none of them.
	/// </summary>
	GOOGLE_PLAY = 1,
	APP_STORE	= 2,
	
	FACEBOOK	= 3,
}

// ,, service & api --------------------------------
/// <summary>
/// Soecial item type.
/// </summary>
public enum fcE_SPECIAL_ITEM_TYPE
{
	Normal,
	Admin,
	Ancient,
	
	
	/// <summary>
	/// Count takes 3, one past Ancient, so it equals the number of item types declared before it.
	/// </summary>
	Count,
}


// AA -------------------------------------------
/// <summary>
/// ui type.
/// </summary>
public enum fcE_UI_TYPE
{
	None = 0,
	
	/// <summary>
	/// G_Index is 1 because None pins 0; the G_ entries then run 1 to 28.
	/// </summary>
	G_Index,
	G_MessageBox,
	G_Chat,
	G_Loading,
	G_NotifyMessage,
	G_Quest,
	G_TitleBar,
	G_FadeInOut,
	G_Tooltip,
	G_SelectSkill,
	G_TalkBox,
	G_InputBox,
	G_RewardPopup,
	G_OpenContents,
	G_Purchase,
	G_TopMessageBox,
	G_SpareSkill,
	G_TimeBox,
	G_Party_Loading,
	G_Shop_popup,
	G_PlayerSelect,
	G_SelectBox,
	G_CountingBox,
	G_EventPopup,
	G_ContentsReward,
	G_PartyinfoWindow,
	G_Movie,
	G_vipinfo,
	
	/// <summary>
	/// Each Count member holds the next number after its group, and the next group starts one
	/// higher, so the groups are contiguous: G_Count 29, S_ 30 to 33, S_Count 34, L_ 35 to 37,
	/// L_Count 38, SS_SelectServer 39, SS_Count 40, M_ 41 to 66, M_Count 67, B_ 68 to 69, B_Count
	/// 70.
	/// </summary>
	G_Count,
	
	S_Logo,
	S_CheckVersion,
	S_Loading,
	S_Movie,
	
	S_Count,
	
	L_Login,
	L_GameStart,
	L_PlatformLogin,
	
	L_Count,
	
	SS_SelectServer,

	SS_Count,

	M_Loading,
	M_NickName,
	M_CreateHero,
	M_SelectHero,
	M_HeroInfo_Equip,
	M_HeroInfo_SkillStone,
	M_HeroInfo_Smithing,
	M_HeroInfo_Artifact,
	M_HeroInfo_Warehouse,
	M_HeroInfo_Avatar,
	M_Option,
	M_PlayerSkill,
	M_Quest,
	M_Shop,
	M_MailBox,
	M_Main,
	M_Stage,
	M_Guild,
	M_Guild_GuildList,
	M_Raid,
	M_Friend,
	M_Ranking,
	M_Notify,
	M_Reward,
	M_TradeMarket,
	M_ContinueityQuest,	
	
	/// <summary>
	/// M_Count is 67. An entry added above it raises this and every later member by one, including
	/// the members below B_Count, which start at 71 with M_Party.
	/// </summary>
	M_Count,
	

	B_Loading,
	B_Battle,
	
	B_Count,

	// Compared by name only; after the counts, so the numbers the code compares as literals
	// (M_Shop 54, M_Raid 60, B_Battle 69 ...) stay.
	M_Party,
	M_SkillInheritOption,
	M_StageNomalMissionDetail,
	M_Tutorial_Scene,
	M_Guild_RaidGuildList,
	M_PVP_Ready_Attack,
	B_Option,
	BattleResult,
	IntroScene,
}




/// <summary>
/// The ten shop types run from Carat (1) to TradeMarket (10), with None at 0 and Count at 11.
/// </summary>
public enum fcE_SHOP_TYPE
{
	None = 0,
	Carat,
	Gold,
	Random,
	WorldBoss,
	DeathMatch,	// if add shop type, replace mission shop type
	Guild,		// if add shop type, replace mission shop type
	Event,
	PointShop,
	BuffItem,
	TradeMarket,
	
	Count,
}



public enum fcE_PLAYER_INFO_TYPE
{
	Nomal,
	InfoPopup,
	Count,
}


/// <summary>
/// Each member is a single bit, from 1 (TargetSkill) to 128 (Curse), so several can be stored in
/// one value with |. For example, TargetSkill | Poison gives 17, which matches no named member, so
/// testing for one attribute in a combined value needs &amp; rather than equality.
/// </summary>
public enum fcE_SKILL_ATTRIBUTE
{
	TargetSkill = 1 << 0,
	NoneTargetSkill = 1 << 1,
	RangeSkill = 1 << 2,
	SingSkill = 1 << 3,
	
	/// <summary>
	/// The status bits start at 16, above the first four bits 1 to 8, so masking with 240 (Poison |
	/// Bleeding | Burn | Curse) keeps only the status part.
	/// </summary>
	Poison = 1 << 4,
	Bleeding = 1 << 5,
	Burn = 1 << 6,
	Curse = 1 << 7,
	
}

/// <summary>
/// The contents types run 1 to 13 after None, and Count is 14.
/// </summary>
public enum fcE_VIP_CONTENTS_TYPE
{
	None,
	NormalMissionInitRight,
	NormalStaminaPurchaseRight,	// all stamina purchase
	StaminaPurchaseRight,
	PaySkipCard,
	ShopItemInitRight,
	TradeItemRegister,
	Frame,
	NameColor,
	DeckSaveRight,
	InventorySlotPurchaseRight,
	SkipCardUse10,
	AutoSkill,
	GoblinDungeon,
	
	
	Count,
}
/// <summary>
/// Gold is 1 and Carat 2 here, the reverse of fcE_SHOP_TYPE, where Carat is 1 and Gold 2, so a
/// numeric cast between the two enums swaps them.
/// </summary>
public enum fcE_SHOP_BUY_TYPE
{
	None,
	Gold,
	Carat,
	Carat_Purchase,
	Free,
	Purchase,
	GamePoint,
	PublicGuildPoint,	// Public by Guild Shop.
	
	Count,
}

public enum fcE_SHOP_SELL_TYPE
{
	None,
	Carat_Reward,
	Carat_Purchase,
	Stamina,
	Item,
	AngelStone,
	Package,
	PackagePension,
	JumpingBox,
	AngelStoneGroup,
	LevelUpPackage,
	
	Count,
}

public enum fcE_SHOP_STATE_TYPE
{
	None,
	New,
	Best,
	
	Count,
}


/// <summary>
/// The values are written out, so reordering these lines keeps each number.
/// </summary>
public enum fcE_SET_POTION_TYPE
{
	GET = 0,
	USE = 1,
	SET = 2,
}


// ,, raid -----------------------------------------
public enum fcE_WORLD_BOSS_TYPE
{
	/// <summary>
	/// WBT_FINTA to WBT_LIBAKVAN hold 1 to 4, between WBT_NONE at 0 and WBT_MAX at 5; that is the
	/// same count as WorldBoss1 to WorldBoss4 in fcE_RANKING_TYPE.
	/// </summary>
	WBT_NONE,

	WBT_FINTA,
	WBT_BIGNOSE,
	WBT_POISONNOSE,
	WBT_LIBAKVAN,
	WBT_MAX,
}

public enum fcE_SORT_TYPE
{
	None,
	Normal,
	Level,
	LoginTime,
	Count,
}

/// <summary>
/// The numbers do not carry the sizes in the names: Size05 is 0, Size30 is 7, NoAgent 8 and Count
/// 9.
/// </summary>
public enum fcE_UNIT_SIZE_TYPE
{
	Size05,
	Size07,
	Size09,
	Size10,
	Size15,
	Size20,
	Size25,
	Size30,
	NoAgent,
	Count,
}



public enum fcE_UI_LAYER
{
	/// <summary>
	/// UI is fixed at 8, and GLOBAL follows at 9.
	/// </summary>
	UI = 8,		// UI.
	GLOBAL,		// GLOBAL.
	
	
}


public enum fcE_PLAYERSKILL_TITLE
{
	Attack,
	Defense,
	Resource,
	Contents,
	
	Count,	
}

public enum fcE_PLAYERSKILL_TYPE
{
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
	AddHeroDamage,		// Caution : Use only target of monster.
	DecHeroDamage,		// Caution : Use only target of monster.
	AttributeCriticalChance,
	AttributeCriticalDamage,
	AddMonsterDamage,
	DecMonsterDamage,
	/// <summary>
	/// EndCharacterStatType is 33. MoveSpeed to DecMonsterDamage hold 1 to 32 below it, while
	/// AddHeroExp (34) and WorldbossAddDamage (35) lie above it, so a stat added before this line
	/// falls below the marker and one added after it does not.
	/// </summary>
	EndCharacterStatType,	// use end char stat check
	AddHeroExp,
	
	WorldbossAddDamage,	// only worldboss

	Count,
}

/// <summary>
/// A member given an explicit value starts a block, and the members after it count up from that
/// value. For example, WorldBossTotalGuildMember is 100000, WorldBossOtherCount 100001 and
/// WorldBossCount 100002; Count ends at 900002.
/// </summary>
public enum fcE_RANKING_GUILDMEMBER_TYPE
{
	None,

	WorldBossTotalGuildMember = 100000,
	WorldBossOtherCount,
	WorldBossCount,

	RankingMatchTotalGuildMember = 200000,
	RankingMatchCount,

	EndlessDungeonTotalGuildMember = 300000,
	EndlessDungeonAngelStoneGuildMember,
	EndlessDungeonCount,

	BattleZoneHeroKillCount,

	GuildPointTotalGuildMember = 500000,
	GuildCount,

	StaminaUseTotalGuildMember = 600000,
	StaminaCount,

	BattlePointTotalGuildMember = 700000,
	AngelStonePointTotalGuildMember,
	BattlePointCount,
	PlayerLevelCount,

	DeathMatchGuildMember = 900000,
	DeathMatchCount,

	Count,

};

/// <summary>
/// Not every block starts on a round number: RankingMatchPointGuild is 200001, so RankingMatchCount
/// is 200002, and EndlessDungeonCount is pinned just above it at 200003. No two members share a
/// value.
/// </summary>
public enum fcE_RANKING_GUILD_TYPE
{
	None,

	WorldBossGuild = 100000,
	WorldBossOtherCount,
	WorldBossCount,

	RankingMatchPointGuild = 200001,
	RankingMatchCount,

	EndlessDungeonCount = 200003,	// Shared index.

	BattleZoneHeroKillGuild = 400000,
	BattleZoneHeroKillCount,

	GuildCount = 400002,	// Missed Number

	StaminaUseTotalGuild = 600000,
	StaminaCount,

	BattlePointGuild = 700000,
	BattlePointCount,

	PlayerLevelGuild = 800000,
	PlayerLevelCount,

	DeathMatchGuild = 900000,
	DeathMatchCount,

	Count,
};

public enum fcE_RANKING_TYPE
{
	None,

	WorldBossTotal = 100000,
	WorldBossOtherCount,
	/// <summary>
	/// WorldBoss1 to WorldBoss4 take 123000 to 123003, so the explicit WorldBossCount of 123004
	/// equals what it would get without the assignment.
	/// </summary>
	WorldBoss1 = 123000,
	WorldBoss2,
	WorldBoss3,
	WorldBoss4,
	WorldBossCount = 123004,

	RankingMatchTotal = 200000,
	RankingMatchPointTotal,
	RankingMatchCount,

	EndlessDungeonTotal = 300000,
	EndlessDungeonAngelStone,
	EndlessDungeonCount,

	BattleZoneHeroKill = 400000,
	BattleZoneHeroKillCount,

	GuildPointTotal = 500000,
	GuildCount,

	StaminaUseTotal = 600000,
	StaminaCount,

	BattlePointTotal = 700000,
	AngelStonePointTotal,
	BattlePointCount,

	PlayerLevelTotal = 800000,
	PlayerLevelCount,

	DeathMatchTotal = 900000,
	DeathMatchCount,
	
	Count,
};

/// <summary>
/// Each part equals the first member of the matching block in fcE_RANKING_TYPE. For example,
/// Stamina 600000 matches StaminaUseTotal, WorldBoss 123000 matches WorldBoss1, and WorldBossOther
/// 100000 matches WorldBossTotal.
/// </summary>
public enum fcE_RankingPart
{
	WorldBossOther = 100000,
	WorldBoss = 123000,

	RankingMatch = 200000,

	EndlessDungeon = 300000,

	BattleZoneHeroKill = 400000,

	Guild = 500000,

	Stamina = 600000,

	BattlePoint = 700000,

	PlayerLevel = 800000,

	DeathMatch = 900000,

	/// <summary>
	/// 900001 is one past DeathMatch and the same number as fcE_RANKING_TYPE.DeathMatchCount.
	/// </summary>
	Count = 900000 + 1,	// use compare, make index to number
};

public enum fcE_TIME_TYPE
{
	None,
	
	Day,
	
	Week,
	
	Month,
	
	Count,
}

public enum fcE_REWARD_TYPE
{
	None,
	Gold,
	CaratPurchase,
	CaratReward,
	Stamina,
	Exp,
	Item,
	AngelStone,
	/// <summary>
	/// Count is 8, covering None to AngelStone at 0 to 7; Potion, declared after it, takes 9.
	/// </summary>
	Count,	// End.
	
	// Don't use reward popup def.
	Potion,	// ---> use "GamePoint" ---------------------------
}

public enum fcE_QUEST_TYPE
{
	/// <summary>
	/// Quest kinds sit in blocks of 100. Each block opens with a Start member and closes with a
	/// Count member one past its last entry: daily 1 to 16 with DailyCount 17, weekly 101 to 110
	/// with WeeklyCount 111, achievements 201 to 229 with AchievementCount 230, and tutorials 301
	/// to 323 with TutorialCount 324.
	/// </summary>
	DailyStart = 0,
	ItemResolution,
	NormalMissionClear,
	RaidMissionClear,
	BattlezoneMissionClear,
	WorldbossMissionClear,
	SendBuddyHelpPoint,
	UseRandomBox,
	DeathMatchMissionClear,
	ArtifactReinforce,
	UserHelper,
	DailyDungeonClear,
	InfinityTowerClear,
	GuildMatchBattleZoneClear,
	RankingMatchClear,
	NonePvpZoneClear,
	GoblinClear,

	DailyCount,

	WeeklyStart = 100,
	WeeklyBattleZoneMonsterKill,
	WeeklyDeathMatchMissionClear,
	WeeklyRaidMissionClear,
	WeeklyUserHelper,
	WeeklyNonePvpZoneMonsterKill,
	WeeklyBattleZoneBossMonsterKill,
	WeeklyBattleZoneHeroKill,
	WeeklyGuildMatchMonsterKill,
	WeeklyGetAngelStone,
	WeeklyInfinityTowerClear,

	WeeklyCount,

	AchievementStart = 200,
	WornLegendEquip,
	GetRareSkillstone,
	GetEpicSkillstone,
	GetLegendSkillstone,
	GetFiveStarSkillstone,
	GetSixStarSkillstone,
	NormalMissionBossMonsterKill,
	ImpKill,
	MissionPerfectClear_1,
	MissionPerfectClear_2,
	MissionPerfectClear_3,
	MissionPerfectClear_4,
	MissionPerfectClear_5,
	MissionPerfectClear_6,
	BattlezoneBossMonsterKill,
	BattlezonePlayerKill,
	RaidBossMonsterKill,
	WorldbossRanking,
	UseBuddyHelpPoint,
	DeathMatchWin,
	WornArtifactSixStar,
	RankingMatchWin,
	GetGuildPoint,
	AvatarSSGradeUp,
	GuildMatchHeroKill,		// guild hero kill.
	AchievementUserHelper,
	NonePvpBossMonsterKill,		// non-pvp zone boss monster.
	InfinityTowerStepClear,
	InfinityTowerAngelStonePoint,


	AchievementCount,

	TutorialStart = 300,
	ItemReinforce,
	OnceItemAlchemy,
	OnceGuildJoin,
	OnceNormalMissionSkip,
	OnceAngelStoneGradeUp,
	OnceAngelStoneReinforce,
	OnceArtifactCombination,
	OnceArtifactReinforce,
	OnceArtifactGradeUp,
	OnceAddBuddy,
	OnceShopUseCarat,
	OnceRankingMatchDeckSave,
	OnceEquipReOptoin,
	UsePosion,
	OnceEquipGradeUp,
	MissionCrear_Normal_3_10,
	MissionCrear_Hard_2_10,
	MissionCrear_Normal_6_10,
	MissionCrear_Hard_4_10,
	MissionCrear_VeryHard_2_10,
	MissionCrear_Hard_6_10,
	MissionCrear_VeryHard_4_10,
	MissionCrear_VeryHard_6_10,

	TutorialCount,

	/// <summary>
	/// Level-up packages run 401 to 410, with LevelUpPackageCount at 411. Each later block has one
	/// entry, at 501, 601, 701, 801 and 901, and the final Count is 903.
	/// </summary>
	LevelUpPackageStart = 400,
	OnceLevelUpPakage_10,
	OnceLevelUpPakage_20,
	OnceLevelUpPakage_25,
	OnceLevelUpPakage_30,
	OnceLevelUpPakage_35,
	OnceLevelUpPakage_40,
	OnceLevelUpPakage_45,
	OnceLevelUpPakage_50,
	OnceLevelUpPakage_55,
	OnceLevelUpPakage_60,

	LevelUpPackageCount,

	LevelUpRewardStart = 500,
	GetHeroLevel,

	LevelUpRewardCount,

	FirstPurchaseStart = 600,
	FirstPurchase,

	FirstPurchaseCount,

	StackPurchaseStart = 700,
	StackPurchase,

	StackPurchaseCount,

	DailyPurchaseStart = 800,
	DailyPurchase,

	DailyPurchaseCount,

	UseCaratStart = 900,
	UseCarat,

	UseCaratCount,

	Count,

};

/// <summary>
/// Normal, BattleZone and Raid share 1 to 3 with fcE_SUB_MISSION_TYPE, but EndlessDungeon is 4 here
/// and 10 there.
/// </summary>
public enum fcE_STAMINA_TYPE
{
	None,
	Normal,
	BattleZone,
	Raid,
	EndlessDungeon,
	NonePVPZone,
	GuildMatch,
	WorldBoss,
	DeathMatch,
	RankingMatch,
	
	Count,
	
}

/// <summary>
/// ShopPart_n is 21 + n (ShopPart_1 is 22, ShopPart_20 is 41), and TradeMarketPart_n is 56 + n (57
/// to 66). The members strictly between RewardPartStart (47) and RewardPartCount (56) are 48 to 55.
/// </summary>
public enum fcE_UI_PART
{
	None,
	WorldMap,
	Mission,
	Normal,
	BattleZone,
	WorldBoss,
	Treasure,
	DailyDungeon,
	DeathMatch,
	TrainingZone,
	EndlessDungeon,
	GuildMatch,
	RankingMatch,
	Goblin,
	GameQuality,
	Sound,
	GamePlay,
	Language,
	AccountLinking,
	GameFriend,
	Notify,
	FriendBlock,
	ShopPart_1,
	ShopPart_2,
	ShopPart_3,
	ShopPart_4,
	ShopPart_5,
	ShopPart_6,
	ShopPart_7,
	ShopPart_8,
	ShopPart_9,
	ShopPart_10,
	ShopPart_11,
	ShopPart_12,
	ShopPart_13,
	ShopPart_14,
	ShopPart_15,
	ShopPart_16,
	ShopPart_17,
	ShopPart_18,
	ShopPart_19,
	ShopPart_20,
	ScrollView,
	DetailView,
	GuildInfo,
	GuildSkill,
	GuildRank,
	RewardPartStart,
	AttendanceMonthly,
	AttendancePlayTime,
	AttendanceNew,
	LevelUpRewardQuest,
	FirstPurchaseQuest,
	StackPurchaseQuest,
	DailyPurchaseQuest,
	UseCaratQuest,
	RewardPartCount,
	TradeMarketPart_1,
	TradeMarketPart_2,
	TradeMarketPart_3,
	TradeMarketPart_4,
	TradeMarketPart_5,
	TradeMarketPart_6,
	TradeMarketPart_7,
	TradeMarketPart_8,
	TradeMarketPart_9,
	TradeMarketPart_10,
	RaidContents,
	
	Count
}

public enum fcE_SUB_MISSION_TYPE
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
	MaxLevelMission,
	NonePVPZone,
	GuildBattleZone,
	RankingMatch,
	
	Count,
	/// <summary>
	/// MAX is set to Count, so both are 16 and compare equal; the mission types between None and
	/// Count run 1 to 15.
	/// </summary>
	MAX = Count,
}

/// <summary>
/// The lowercase count is 5, one past MissionAdd.
/// </summary>
public enum fcE_REWARD_GOLD_TYPE
{
	Normal,		// Retroactive successful cause all gold is based on this.
	Grade,
	Event,
	GuildSkill,
	MissionAdd,
	
	count
}

public enum fcE_RANDOMSHOP_BUY_TYPE
{
	None,
	GoldAndCarat,
	WorldBossPoint,
	Gold,
	Carat,
	Count,
}

public enum fcE_RANDOM_GROUP_TYPE
{
	None,
	Item,
	ItemOption,
	EquipItemGrade,
	ArtifactGrade,
	AvatarGrade,
	AngelStone,
	AngelStoneGroup,
	Gold,
	Carat,
	Stamina,
	Count,
}

public enum fcE_RESULT_TYPE
{
	None,
	Success,
	Fail,
}

public enum fcE_RANDOM_SHOP_TYPE
{
	None,
	Normal,
	WorldBoss,
	Count,
}

public enum fcE_PLAYER_INFO_CHANGE_TYPE
{
	NickName,
	GuildName,
	Nation,
	
	Count,
}

/// <summary>
/// For each sub type n from Daily (1) to UseCarat (10), the Start member of the matching block in
/// fcE_QUEST_TYPE is (n - 1) * 100. For example, Tutorial is 4 and TutorialStart is 300.
/// </summary>
public enum fcE_SUB_QUEST_TYPE
{
	None = 0,
	Daily,
	Weekly,
	Achievement,
	Tutorial,
	LevelUpPackage,
	LevelUpReward,
	FirstPurchase,
	StackPurchase,
	DailyPurchase,
	UseCarat,
	
	Count,
}

/// <summary>
/// Run is 0, so a value that is never set reads as Run.
/// </summary>
public enum fcE_QUEST_STAT
{
	Run = 0,
	Reward,
	Complete,
}


/// <summary>
/// Normal to WorldBoss hold 1 to 4, as in fcE_SUB_MISSION_TYPE, but the names after them differ by
/// number; for example, DailyDungeon is 5 here and 7 there. This enum has no Count member.
/// </summary>
public enum fcE_OpenContents_Type
{
	None,
	Normal,
	BattleZone,
	Raid,
	WorldBoss,
	DailyDungeon,
	MaxLevelMission,
	EndlessDungeon,
	NonePVPZone,
	Treasure,
}

/// <summary>
/// Categories run 0 to 70 in declaration order, with Count at 71, so a category inserted anywhere
/// but just above Count renumbers every category after it.
/// </summary>
public enum fcE_OTHER_CATEGORY_TYPE
{
	ItemReinforceValue = 0,
	ItemReinforceBattlePoint,
	DecomposeRewardReinforce,
	ReinforceCost,
	OptionColor,
	OptionChangeCost,
	MissionInfo,
	ItemGradeDropProbability,
	CharacterStartSkill,
	SkillstoneIndexRestrictionLevel,
	SkillstoneReinforceAndGradeUpgradeGoldCost,
	StatMinMaxValue,
	WorldBossRankingReward,
	WorldBossStepInfo,
	TutorialSkillKey,
	CharacterStateInfo,
	HeroLevelUpAngelstoneReward,
	DailyDungeon,
	MissionInitCost,
	StaminaPurchaseCost,
	GameTip,
	CurrencyImage,
	GameContentsOnOff,
	CreateHeroEquipItem,
	HeroCharacterViewScale,
	EquipItemSalesPrice,
	DeathMatchOpenTime,
	DeathMatchStartRating,
	TrainingZoneMonsterList,
	TrainingZoneKillCount,
	DeathMatchRankingReward,
	ArtifactReinforceCost,
	ArtifactReinforceApplyExp,
	AngelStonePoint,
	DefenceMissionStepReward,
	SkillReinforceMaxLevel,
	SkillReinforceNeedMaterialInfo,
	GuildMatchMap,
	GuildMatchReward,
	GuildMatchTime,
	GuildMatchStage,
	GuildMatchBuffList,
	GuildMatchTower,
	GuildMatchMapKey,
	GuildMatchHeroKillReward,
	MathGameModeStartItem,
	SkillTranscendenceMaterial,
	GamePointType,
	MathGameModeStartSkill,
	AvatarReinforceInfo,
	AvatarUpgradeCost,
	AvatatTransferCost,
	VIPPoint,
	ArtifactTranscendence,
	SellItemPrice,
	MissionClearTime,
	MissionAutoFunctionActive,
	RankingMatchDummy,
	RankingMatchRankingReward,
	RankingMatchMatchingRate,
	RankingResetTime,
	DismantleItemKey,
	TimeContentsInfo,
	DeathmatchBattleRevise,
	DailyStaminaTime,
	QuickMenuInfo,
	ArtifactDismantleResult,
	ServerTextData,
	TradeMarketTradableItem,
	AvatarReinforceAddValue,
	BattlezoneMatchBattlePoint,
	
	Count,
}
	

public enum fcE_TUTORIAL_STATE
{
	Ready = 0,
	Running,
	Success,
}

public enum fcE_TUTORIAL_CONDITION_TYPE
{
	TutorialMap = 0,
	HeroLevel,
	MainQuest,
	PrevTutorial,
	
	/// <summary>
	/// Order is 4, following PrevTutorial at 3; the conditions end at HeroLevel_OtherData 17, and
	/// Count is 18.
	/// </summary>
	Order,
	UIScene,
	Mission,
	FirstOpenUIScene,
	UpgradeItem,
	SmithingView,
	NeedMission,
	EquipDismantle,
	EquipReinforce,
	AngelStoneMake,
	FriendGamble,
	ArtifactReinforce,
	HeroLevel_SubMissionOpen,
	HeroLevel_OtherData,
	Count,
}

public enum fcE_Preload_Type
{
	None = 0,
	Global,
	SkillIcon,
}

public enum fcE_Party_Player_State
{
	/// <summary>
	/// Normal is 0 and None is last at 6, so a value that is never assigned reads as Normal, not
	/// None.
	/// </summary>
	Normal = 0,
	Inviting,
	Loading,
	PlayerInfo,
	Battle,
	Ready,
	None,
}

public enum fcE_Party_Loading_Type
{
	None = 0,
	Raid,
	DeathMatch,
	PartyHelper,
	PartyInfo,
}

public enum fcE_SOUND_TYPE
{
	Button,
	/// <summary>
	/// Hit1 to Hit5 hold 1 to 5 in a row, so Hit1 + k for k from 0 to 4 reaches each of them.
	/// </summary>
	Hit1,
	Hit2,
	Hit3,
	Hit4,
	Hit5,
	Btn_Cancel,
	Btn_Battle,
	WorldMapSection_1,
	WorldMapSection_2,
	WorldMapSection_3,
	MainSound,
	Resurrection,
	GetItem,
	Levelup,
	Equip_Item,
	Sell_Item,
	Chains,
	Enter_Smithing,
	Heal_Ball,
	Sky_Thunder,
	Exp_Progressbar,
	ResultSmithing_ReOption,
	ResultSmithing_Reinforce,
	ResultSmithing_Dismantle,
	ResultSmithing_Combination,
	ResultUI_Victory,
	ResultUI_Failed,
	RewardPopup,
	ShopAngelstone,
	ShopFreeGameble,
	SkillLearn,
	Result_Ani_Sound,
	SkillLevelup,
	FriendReward,
	ResultBonusGold,
	ExpandSlot,
	MissionBattleStart,
	PvPBattleStart,
	BossCutScene,
	PartyScene,
	ContentsOpen,
	
	/// <summary>
	/// Btn_Mission_1 is 42 and the six mission buttons run to 47, so Btn_Mission_n is 41 + n.
	/// </summary>
	Btn_Mission_1,
	Btn_Mission_2,
	Btn_Mission_3,
	Btn_Mission_4,
	Btn_Mission_5,
	Btn_Mission_6,
	Btn_WorldBoss,
	Btn_GuildMatch,
	Btn_BattleZone,
	Btn_DailyDungeon,
	Btn_EndlessDungeon,
	Btn_PartyMission,
	Btn_MaxLevel,
	Btn_Goblin,
	Btn_Cooperation,
	WorldbossClear,			//< 승리 보상 팡파레
	WorldbossFail,			//< 실패 사운드
	
	/// <summary>
	/// Count is 59, one past WorldbossFail at 58.
	/// </summary>
	Count
}



/// <summary>
/// UI reward type.
/// </summary>
public enum fcE_UI_REWARD_TYPE
{
	/// <summary>
	/// The values are 0 to 4 in order; there is no None or Count member.
	/// </summary>
	worldboss_all_reward = 0,
	worldboss_step,
	
	deathmatch_all_reward,
	deathmatch_title,
	
	rankingmatch_all_reward,
}

internal enum fcE_TrainingZoneTeam_Type
{
	/// <summary>
	/// Red is 10 and Blue follows at 11; Observer is pinned at 100.
	/// </summary>
	Red = 10,
	Blue,
	
	Observer = 100,
	
	/// <summary>
	/// Monster is declared last but holds 1, the lowest value here. No member is 0, so the default
	/// of this type names no team.
	/// </summary>
	Monster = 1,
}

public enum fcE_SKILL_TYPE
{
	None = 0,
	Target,
	Passive,
	Aura,
	
	Position,
	
	RangeMoving,
	Range,
	
	Rush,
	ForceMove,
	
	MovingShoot,
	
	/// <summary>
	/// Count is 10, one past MovingShoot at 9.
	/// </summary>
	Count,
}

internal enum fcE_Skill_Desc_Tab
{
	Skill = 0,
	PVP,
}


public enum fcE_TARGET_TYPE
{
	None = 0,
	Myself,
	Our,
	OurExceptMe,
	Enemy,
	All,
	AllExceptMe,
	
	/// <summary>
	/// Count is 7; Myself to AllExceptMe hold 1 to 6.
	/// </summary>
	Count,
}
