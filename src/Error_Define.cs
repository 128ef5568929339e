/// <summary>
/// 모든 enum 타입은 fcE_ 로 시작하도록 하겠습니다.
/// </summary>

#region fcsAddHero

enum fcE_ADD_HERO_TYPE
{
    /// <summary>
    /// Declared without an access modifier, so this enum is internal to its own assembly.
    /// </summary>
    fcAHT_Create,
    fcAHT_Select,
    fcAHT_Change,
}

#endregion fcsAddHero

/// <summary>
/// Admin command names start at none with value 0, so reordering entries shifts every later numeric
/// value.
/// </summary>
public enum fcE_ADMIN_COMMAND
{
	none,
	kill,
	item,
	speed,
	plevel,
	hlevel,
	carat,
	gold,
	stamina,
	present,
	monster,
	skill,
	angel,
	mission,
	allclear,
	cooltime,
	hp,
	vip,
    reinforce,
    optionrate,
    tutorial,
    die,
	auto,
    hero,
    worldboss,
    timeover,
    guildpoint,
    deathmatchrating,
    deathmatchratingrank,
    areinforce,
    skillup,
    sreinforce,
    hvclear,
    delinven,
    creinforce,
    reset,
}
