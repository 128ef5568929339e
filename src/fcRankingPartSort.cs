/// <summary>
/// Ten members valued 0 through 9 in declaration order, BattlePoint first.
/// </summary>
internal enum fcRankingPartSort
{
	BattlePoint	= 0,
	WorldBossOther,
	WorldBoss,
	RankingMatch,
	DeathMatch,
	EndlessDungeon,
	BattleZoneHeroKill,
	PlayerLevel,
	Stamina,
	Guild,
}

