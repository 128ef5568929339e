/*
 * Turns text names into values of the game's enum types, and maps a few enum values onto other
 * values. Each Get...Type method walks a range of enum values and formats each one with ToString.
 * It returns the first value whose name equals the input exactly, letter case included. When
 * nothing matches, it returns a fallback value fixed for that method (None, Count, Normal or DEV).
 * Most methods walk a hard-coded integer range cast to the enum; others walk Enum.GetValues, so
 * only those follow the enum when members are added. No state is kept between calls.
 */
using System;
using UnityEngine;

public static class fcDataType
{
	/// <summary>
	/// Tries the integers 0 to 12 cast to the enum, so a member whose value lies outside that range
	/// can never be matched. An integer with no declared name formats as its digits, so it can only
	/// match a numeric string. Unknown text, and null (which compares unequal to every name),
	/// yields None.
	/// </summary>
	public static fcE_MISSION_TYPE GetMissionType(string strType)
	{
		for (int i = 0; i < 13; i++)
		{
			fcE_MISSION_TYPE type = (fcE_MISSION_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_MISSION_TYPE.None;
	}

	/// <summary>
	/// Same ordinal name search over the values 0 to 15; text that differs only in letter case from
	/// a member name still falls back to None.
	/// </summary>
	public static fcE_SUB_MISSION_TYPE GetSubMissionType(string strType)
	{
		for (int i = 0; i < 16; i++)
		{
			fcE_SUB_MISSION_TYPE type = (fcE_SUB_MISSION_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_SUB_MISSION_TYPE.None;
	}

	/// <summary>
	/// Walks every declared value from Enum.GetValues, so members added later are found without
	/// touching a bound. If two names share one underlying value, ToString yields only one of them,
	/// so only that name can match and the other returns None.
	/// </summary>
	public static fcE_STAMINA_TYPE GetStaminaType(string strType)
	{
		Array values = Enum.GetValues(typeof(fcE_STAMINA_TYPE));
		for (int i = 0; i < values.Length; i++)
		{
			fcE_STAMINA_TYPE type = (fcE_STAMINA_TYPE)values.GetValue(i);
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_STAMINA_TYPE.None;
	}

	/// <summary>
	/// Tries values 0 through 9 and returns None when the text names none of them.
	/// </summary>
	public static fcE_SKILL_TYPE GetSkillType(string strType)
	{
		for (int i = 0; i < 10; i++)
		{
			fcE_SKILL_TYPE type = (fcE_SKILL_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_SKILL_TYPE.None;
	}

	/// <summary>
	/// Reads strType.Length before searching, so a null argument throws NullReferenceException here
	/// instead of returning None. An empty string skips the loop and returns None directly.
	/// </summary>
	public static fcE_ITEM_SKILLSTONE_TYPE GetItemSkillStoneType(string strType)
	{
		if (0 < strType.Length)
		{
			// Only the values 0 to 3 are tried.
			for (int i = 0; i < 4; i++)
			{
				fcE_ITEM_SKILLSTONE_TYPE type = (fcE_ITEM_SKILLSTONE_TYPE)i;
				if (type.ToString() == strType)
				{
					return type;
				}
			}
		}
		return fcE_ITEM_SKILLSTONE_TYPE.None;
	}

	/// <summary>
	/// Tries 0 through 12 and returns None on no match.
	/// </summary>
	public static fcE_CHARACTER_TYPE GetCharacterType(string strType)
	{
		for (int i = 0; i < 13; i++)
		{
			fcE_CHARACTER_TYPE type = (fcE_CHARACTER_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_CHARACTER_TYPE.None;
	}

	/// <summary>
	/// Tries only 0, 1 and 2; any other name gives None.
	/// </summary>
	public static fcE_MANA_PLUS_TYPE GetManaPlusType(string strType)
	{
		for (int i = 0; i < 3; i++)
		{
			fcE_MANA_PLUS_TYPE type = (fcE_MANA_PLUS_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_MANA_PLUS_TYPE.None;
	}

	/// <summary>
	/// Values 0 to 6 are tried before falling back to None.
	/// </summary>
	public static fcE_ABNORMAL_ICON_TYPE GetAbnormalIcon(string strType)
	{
		for (int i = 0; i < 7; i++)
		{
			fcE_ABNORMAL_ICON_TYPE type = (fcE_ABNORMAL_ICON_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ABNORMAL_ICON_TYPE.None;
	}

	/// <summary>
	/// The bound is inclusive (i &lt;= 68), so 69 values, 0 through 68, are tried before falling
	/// back to None.
	/// </summary>
	public static fcE_ABNORMAL_TYPE GetAbnormalType(string strType)
	{
		for (int i = 0; i <= 68; i++)
		{
			fcE_ABNORMAL_TYPE type = (fcE_ABNORMAL_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ABNORMAL_TYPE.None;
	}

	/// <summary>
	/// Inclusive bound again, so the values 0, 1 and 2 are tried.
	/// </summary>
	public static fcE_IMMUNITY_ABNORMAL_TYPE GetImmunityAbnormalType(string strType)
	{
		for (int i = 0; i <= 2; i++)
		{
			fcE_IMMUNITY_ABNORMAL_TYPE type = (fcE_IMMUNITY_ABNORMAL_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_IMMUNITY_ABNORMAL_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 5; None when nothing matches.
	/// </summary>
	public static fcE_ITEM_TYPE GetItemType(string strType)
	{
		for (int i = 0; i < 6; i++)
		{
			fcE_ITEM_TYPE type = (fcE_ITEM_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ITEM_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 13; None when nothing matches.
	/// </summary>
	public static fcE_VIP_CONTENTS_TYPE GetVIPContentsType(string strType)
	{
		for (int i = 0; i < 14; i++)
		{
			fcE_VIP_CONTENTS_TYPE type = (fcE_VIP_CONTENTS_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_VIP_CONTENTS_TYPE.None;
	}

	/// <summary>
	/// Falls back to Normal rather than None when the text names none of the values 0 to 2.
	/// </summary>
	public static fcE_SPECIAL_ITEM_TYPE GetSpecialItemType(string strType)
	{
		for (int i = 0; i < 3; i++)
		{
			fcE_SPECIAL_ITEM_TYPE type = (fcE_SPECIAL_ITEM_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_SPECIAL_ITEM_TYPE.Normal;
	}

	/// <summary>
	/// Only the values 0 and 1 are tried; anything else becomes Normal.
	/// </summary>
	public static fcE_ITEM_OPTION_TYPE GetItemOptionType(string strType)
	{
		for (int i = 0; i < 2; i++)
		{
			fcE_ITEM_OPTION_TYPE type = (fcE_ITEM_OPTION_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ITEM_OPTION_TYPE.Normal;
	}

	/// <summary>
	/// Tries 0 to 10; None on no match.
	/// </summary>
	public static fcE_ITEM_EQUIP_TYPE GetItemEquipType(string strType)
	{
		for (int i = 0; i < 11; i++)
		{
			fcE_ITEM_EQUIP_TYPE type = (fcE_ITEM_EQUIP_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ITEM_EQUIP_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 10; None on no match.
	/// </summary>
	public static fcE_ITEM_AVATAR_TYPE GetItemAvatarType(string strType)
	{
		for (int i = 0; i < 11; i++)
		{
			fcE_ITEM_AVATAR_TYPE type = (fcE_ITEM_AVATAR_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ITEM_AVATAR_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 5; None on no match.
	/// </summary>
	public static fcE_ITEM_ARTIFACT_TYPE GetArtifactType(string strType)
	{
		for (int i = 0; i < 6; i++)
		{
			fcE_ITEM_ARTIFACT_TYPE type = (fcE_ITEM_ARTIFACT_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ITEM_ARTIFACT_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 7; None on no match.
	/// </summary>
	public static fcE_ITEM_CONSUMABLE_TYPE GetItemConsumableType(string strType)
	{
		for (int i = 0; i < 8; i++)
		{
			fcE_ITEM_CONSUMABLE_TYPE type = (fcE_ITEM_CONSUMABLE_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ITEM_CONSUMABLE_TYPE.None;
	}

	/// <summary>
	/// Unmatched text yields Count instead of None, so callers must treat Count as the not-found
	/// result. The values 0 to 8 are tried.
	/// </summary>
	public static fcE_ITEM_GAMEPOINT_TYPE GetItemGamePointType(string strType)
	{
		for (int i = 0; i < 9; i++)
		{
			fcE_ITEM_GAMEPOINT_TYPE type = (fcE_ITEM_GAMEPOINT_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ITEM_GAMEPOINT_TYPE.Count;
	}

	/// <summary>
	/// Tries 0 to 5; None on no match.
	/// </summary>
	public static fcE_ITEM_USE_TYPE GetItemUseType(string strType)
	{
		for (int i = 0; i < 6; i++)
		{
			fcE_ITEM_USE_TYPE type = (fcE_ITEM_USE_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ITEM_USE_TYPE.None;
	}

	/// <summary>
	/// Returns Count when no grade from 0 to 5 matches.
	/// </summary>
	public static fcE_ITEM_GRADE GetItemGrade(string strType)
	{
		for (int i = 0; i < 6; i++)
		{
			fcE_ITEM_GRADE type = (fcE_ITEM_GRADE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ITEM_GRADE.Count;
	}

	/// <summary>
	/// Tries 0 to 10 and returns None on no match; ConvertRewardType below turns the result into a
	/// reward type.
	/// </summary>
	public static fcE_RANDOM_GROUP_TYPE GetRandomGroupType(string strType)
	{
		for (int i = 0; i < 11; i++)
		{
			fcE_RANDOM_GROUP_TYPE type = (fcE_RANDOM_GROUP_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_RANDOM_GROUP_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 4; None on no match.
	/// </summary>
	public static fcE_RANDOMSHOP_BUY_TYPE GetRandomShopBuyType(string strType)
	{
		for (int i = 0; i < 5; i++)
		{
			fcE_RANDOMSHOP_BUY_TYPE type = (fcE_RANDOMSHOP_BUY_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_RANDOMSHOP_BUY_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 6; None on no match.
	/// </summary>
	public static fcE_TARGET_TYPE GetTargetType(string strType)
	{
		for (int i = 0; i < 7; i++)
		{
			fcE_TARGET_TYPE type = (fcE_TARGET_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_TARGET_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 3; Count on no match.
	/// </summary>
	public static fcE_PLAYERSKILL_TITLE GetPlayerSkillTitle(string strType)
	{
		for (int i = 0; i < 4; i++)
		{
			fcE_PLAYERSKILL_TITLE type = (fcE_PLAYERSKILL_TITLE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_PLAYERSKILL_TITLE.Count;
	}

	/// <summary>
	/// Tries 36 values, 0 to 35, with Count as the fallback.
	/// </summary>
	public static fcE_PLAYERSKILL_TYPE GetPlayerSkillType(string strType)
	{
		for (int i = 0; i < 36; i++)
		{
			fcE_PLAYERSKILL_TYPE type = (fcE_PLAYERSKILL_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_PLAYERSKILL_TYPE.Count;
	}

	/// <summary>
	/// Every declared quest type is reachable because the values come from Enum.GetValues. Count is
	/// returned when nothing matches. The text "Count" returns that same member, so a caller cannot
	/// tell it apart from a failed lookup.
	/// </summary>
	public static fcE_QUEST_TYPE GetQuestType(string strType)
	{
		Array values = Enum.GetValues(typeof(fcE_QUEST_TYPE));
		for (int i = 0; i < values.Length; i++)
		{
			fcE_QUEST_TYPE type = (fcE_QUEST_TYPE)values.GetValue(i);
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_QUEST_TYPE.Count;
	}

	/// <summary>
	/// Tries the values 0 to 7. ProcessAdmin relies on the None result from here to reject a
	/// present command that names an unknown reward.
	/// </summary>
	public static fcE_REWARD_TYPE GetRewardType(string strType)
	{
		for (int i = 0; i < 8; i++)
		{
			fcE_REWARD_TYPE type = (fcE_REWARD_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
			// No formatted enum value is ever an empty string, so empty input returns None on the
			// first pass, the same result the loop would reach at its end.
			if (strType == string.Empty)
			{
				return fcE_REWARD_TYPE.None;
			}
		}
		return fcE_REWARD_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 2; Count on no match.
	/// </summary>
	public static fcE_GUILD_ICON_TYPE GetGuildIconType(string strType)
	{
		for (int i = 0; i < 3; i++)
		{
			fcE_GUILD_ICON_TYPE type = (fcE_GUILD_ICON_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_GUILD_ICON_TYPE.Count;
	}

	/// <summary>
	/// Tries 0 to 7; None on no match.
	/// </summary>
	public static fcE_SHOP_BUY_TYPE GetShopBuyType(string strType)
	{
		for (int i = 0; i < 8; i++)
		{
			fcE_SHOP_BUY_TYPE type = (fcE_SHOP_BUY_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_SHOP_BUY_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 10; None on no match.
	/// </summary>
	public static fcE_SHOP_SELL_TYPE GetShopSellType(string strType)
	{
		for (int i = 0; i < 11; i++)
		{
			fcE_SHOP_SELL_TYPE type = (fcE_SHOP_SELL_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_SHOP_SELL_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 2; None on no match.
	/// </summary>
	public static fcE_BUFF_TYPE GetBuffType(string strType)
	{
		for (int i = 0; i < 3; i++)
		{
			fcE_BUFF_TYPE type = (fcE_BUFF_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_BUFF_TYPE.None;
	}

	/// <summary>
	/// Has the widest hard-coded range in the class, values 0 to 70, and returns Count when none
	/// matches.
	/// </summary>
	public static fcE_OTHER_CATEGORY_TYPE GetOtherCategoryType(string strType)
	{
		for (int i = 0; i < 71; i++)
		{
			fcE_OTHER_CATEGORY_TYPE type = (fcE_OTHER_CATEGORY_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_OTHER_CATEGORY_TYPE.Count;
	}

	/// <summary>
	/// Tries 0 to 8 and returns Count on no match; GetUnitSize turns Count, like any unlisted
	/// value, into 0.
	/// </summary>
	public static fcE_UNIT_SIZE_TYPE GetUnitSizeType(string strType)
	{
		for (int i = 0; i < 9; i++)
		{
			fcE_UNIT_SIZE_TYPE type = (fcE_UNIT_SIZE_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_UNIT_SIZE_TYPE.Count;
	}

	/// <summary>
	/// Tries 0 to 2; Count on no match.
	/// </summary>
	public static fcE_ABNORMAL_LIST_TYPE GetAbnormalListType(string strType)
	{
		for (int i = 0; i < 3; i++)
		{
			fcE_ABNORMAL_LIST_TYPE type = (fcE_ABNORMAL_LIST_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ABNORMAL_LIST_TYPE.Count;
	}

	/// <summary>
	/// The returned scale equals the two digits in the member name divided by ten; for example,
	/// Size15 gives 1.5 and Size05 gives 0.5. Any value without a case, including the Count
	/// fallback from GetUnitSizeType, yields 0, so a size multiplied by the result becomes zero.
	/// </summary>
	public static float GetUnitSize(fcE_UNIT_SIZE_TYPE unit_size)
	{
		switch (unit_size)
		{
		case fcE_UNIT_SIZE_TYPE.Size05:
			return 0.5f;
		case fcE_UNIT_SIZE_TYPE.Size07:
			return 0.7f;
		case fcE_UNIT_SIZE_TYPE.Size09:
			return 0.9f;
		case fcE_UNIT_SIZE_TYPE.Size10:
			return 1f;
		case fcE_UNIT_SIZE_TYPE.Size15:
			return 1.5f;
		case fcE_UNIT_SIZE_TYPE.Size20:
			return 2f;
		case fcE_UNIT_SIZE_TYPE.Size25:
			return 2.5f;
		case fcE_UNIT_SIZE_TYPE.Size30:
			return 3f;
		default:
			return 0f;
		}
	}

	/// <summary>
	/// Maps the five random-group kinds that have a reward counterpart; Carat becomes CaratReward
	/// rather than a same-named member. Every other group type, including None, gives None.
	/// </summary>
	public static fcE_REWARD_TYPE ConvertRewardType(fcE_RANDOM_GROUP_TYPE type)
	{
		switch (type)
		{
		case fcE_RANDOM_GROUP_TYPE.Item:
			return fcE_REWARD_TYPE.Item;
		case fcE_RANDOM_GROUP_TYPE.Gold:
			return fcE_REWARD_TYPE.Gold;
		case fcE_RANDOM_GROUP_TYPE.Carat:
			return fcE_REWARD_TYPE.CaratReward;
		case fcE_RANDOM_GROUP_TYPE.Stamina:
			return fcE_REWARD_TYPE.Stamina;
		case fcE_RANDOM_GROUP_TYPE.AngelStone:
			return fcE_REWARD_TYPE.AngelStone;
		default:
			return fcE_REWARD_TYPE.None;
		}
	}

	/// <summary>
	/// Tries 0 to 17; Count on no match.
	/// </summary>
	public static fcE_TUTORIAL_CONDITION_TYPE GetTutorialConditionType(string strType)
	{
		for (int i = 0; i < 18; i++)
		{
			fcE_TUTORIAL_CONDITION_TYPE type = (fcE_TUTORIAL_CONDITION_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_TUTORIAL_CONDITION_TYPE.Count;
	}

	/// <summary>
	/// Tries 0 to 33; None on no match.
	/// </summary>
	public static fcE_CHARACTER_STAT_TYPE GetCharacterStatType(string strType)
	{
		for (int i = 0; i < 34; i++)
		{
			fcE_CHARACTER_STAT_TYPE type = (fcE_CHARACTER_STAT_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_CHARACTER_STAT_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 16; Count on no match.
	/// </summary>
	public static fcE_GAME_CONTENTS_TYPE GetGameContentsType(string strType)
	{
		for (int i = 0; i < 17; i++)
		{
			fcE_GAME_CONTENTS_TYPE type = (fcE_GAME_CONTENTS_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_GAME_CONTENTS_TYPE.Count;
	}

	/// <summary>
	/// Tries 0 to 3; Count on no match.
	/// </summary>
	public static fcE_CHARACTER_VIEW_TYPE GetCharacterViewType(string strType)
	{
		for (int i = 0; i < 4; i++)
		{
			fcE_CHARACTER_VIEW_TYPE type = (fcE_CHARACTER_VIEW_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_CHARACTER_VIEW_TYPE.Count;
	}

	/// <summary>
	/// Tries 0 to 7; None on no match.
	/// </summary>
	public static fcE_GUILD_SKILL GetGuildSkillType(string strType)
	{
		for (int i = 0; i < 8; i++)
		{
			fcE_GUILD_SKILL type = (fcE_GUILD_SKILL)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_GUILD_SKILL.None;
	}

	/// <summary>
	/// Searches all declared deck types and returns None when the name is unknown.
	/// </summary>
	public static fcE_DECK_TYPE GetDeckType(string strType)
	{
		Array values = Enum.GetValues(typeof(fcE_DECK_TYPE));
		for (int i = 0; i < values.Length; i++)
		{
			fcE_DECK_TYPE type = (fcE_DECK_TYPE)values.GetValue(i);
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_DECK_TYPE.None;
	}

	/// <summary>
	/// Searches all declared attendance states and returns None when the name is unknown.
	/// </summary>
	public static fcE_ATTENDANCE_STATE_TYPE GetAttendanceType(string strType)
	{
		Array values = Enum.GetValues(typeof(fcE_ATTENDANCE_STATE_TYPE));
		for (int i = 0; i < values.Length; i++)
		{
			fcE_ATTENDANCE_STATE_TYPE type = (fcE_ATTENDANCE_STATE_TYPE)values.GetValue(i);
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_ATTENDANCE_STATE_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 10; None on no match.
	/// </summary>
	public static fcE_SHOP_TYPE GetShopType(string strType)
	{
		for (int i = 0; i < 11; i++)
		{
			fcE_SHOP_TYPE type = (fcE_SHOP_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_SHOP_TYPE.None;
	}

	/// <summary>
	/// Searches all declared members; None on no match. The two guild ranking lookups below follow
	/// the same pattern.
	/// </summary>
	public static fcE_RANKING_TYPE GetRankingType(string strType)
	{
		Array values = Enum.GetValues(typeof(fcE_RANKING_TYPE));
		for (int i = 0; i < values.Length; i++)
		{
			fcE_RANKING_TYPE type = (fcE_RANKING_TYPE)values.GetValue(i);
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_RANKING_TYPE.None;
	}

	public static fcE_RANKING_GUILD_TYPE GetRankingGuildType(string strType)
	{
		Array values = Enum.GetValues(typeof(fcE_RANKING_GUILD_TYPE));
		for (int i = 0; i < values.Length; i++)
		{
			fcE_RANKING_GUILD_TYPE type = (fcE_RANKING_GUILD_TYPE)values.GetValue(i);
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_RANKING_GUILD_TYPE.None;
	}

	public static fcE_RANKING_GUILDMEMBER_TYPE GetRankingGuildMemberType(string strType)
	{
		Array values = Enum.GetValues(typeof(fcE_RANKING_GUILDMEMBER_TYPE));
		for (int i = 0; i < values.Length; i++)
		{
			fcE_RANKING_GUILDMEMBER_TYPE type = (fcE_RANKING_GUILDMEMBER_TYPE)values.GetValue(i);
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_RANKING_GUILDMEMBER_TYPE.None;
	}

	/// <summary>
	/// Tries 0 to 3; None on no match.
	/// </summary>
	public static fcE_TIME_TYPE GetTimeType(string strType)
	{
		for (int i = 0; i < 4; i++)
		{
			fcE_TIME_TYPE type = (fcE_TIME_TYPE)i;
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_TIME_TYPE.None;
	}

	/// <summary>
	/// Searches all declared shop states; None on no match.
	/// </summary>
	public static fcE_SHOP_STATE_TYPE GetShopStateType(string strType)
	{
		Array values = Enum.GetValues(typeof(fcE_SHOP_STATE_TYPE));
		for (int i = 0; i < values.Length; i++)
		{
			fcE_SHOP_STATE_TYPE type = (fcE_SHOP_STATE_TYPE)values.GetValue(i);
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_SHOP_STATE_TYPE.None;
	}

	/// <summary>
	/// Unlike every other lookup in this class, an unmatched name yields DEV, so an unknown or
	/// missing service string selects that member.
	/// </summary>
	public static fcE_SERVICE_TYPE GetServiceType(string strType)
	{
		Array values = Enum.GetValues(typeof(fcE_SERVICE_TYPE));
		for (int i = 0; i < values.Length; i++)
		{
			fcE_SERVICE_TYPE type = (fcE_SERVICE_TYPE)values.GetValue(i);
			if (type.ToString() == strType)
			{
				return type;
			}
		}
		return fcE_SERVICE_TYPE.DEV;
	}
}
