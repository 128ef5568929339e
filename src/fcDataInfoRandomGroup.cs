/*
 * Loads one random-group table row and turns it into rewards, item or skill lists, or one randomly
 * resolved drop. Load registers the row with the data manager's other-data store, but only after
 * every column has been read. In every query method, _type picks the branch. Item and AngelStone
 * rows look up one record by _value_key and filter it by character type. Group and grade rows pass
 * the work to the other-data store: _drop_grade_rate_index picks a random grade and
 * _drop_group_index picks the pool. GetRandomGroupData builds on the GetRandom* helpers below.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataInfoRandomGroup : fcDataInfoBase
{
	public int _group_key;

	public int _main_group_rate;

	public int _group_index;

	public int _group_rate;

	public int _rate;

	public fcE_RANDOM_GROUP_TYPE _type;

	public int _value_key;

	public int _count;

	public int _drop_group_index;

	public int _drop_grade_rate_index;



	/// <summary>
	/// Columns are read in a fixed order, and the first missing one returns false. Such a row is
	/// left partly filled and is not registered, because AddRandomGroupData runs only after every
	/// read succeeds.
	/// </summary>
	public override bool Load(fcDataSheet dataSheet)
	{
		if(!base.Load(dataSheet))
		{
			return false;
		}

		if(!dataSheet.GetData<int>("GroupKey", ref this._group_key, false))
		{
			return false;
		}

		float tempValue = 0.0f;

		if(!dataSheet.GetData<float>("MainGroupRate", ref tempValue, false))
		{
			return false;
		}

		// MainGroupRate arrives as a float and is stored times ten, truncated toward zero: 12.5
		// becomes 125, and 0.07 becomes 0.
		this._main_group_rate = (int)(tempValue * 10.0f);

		if(!dataSheet.GetData<int>("GroupIndex", ref this._group_index, false))
		{
			return false;
		}

		if(!dataSheet.GetData<int>("GroupRate", ref this._group_rate, false))
		{
			return false;
		}

		if(!dataSheet.GetData<int>("Rate", ref this._rate, false))
		{
			return false;
		}

		string tempStr = string.Empty;

		if(!dataSheet.GetData<string>("RandomGroupType", ref tempStr, false))
		{
			return false;
		}

		// The converted type decides which branch every query method below takes.
		this._type = fcDataType.GetRandomGroupType(tempStr);

		if(!dataSheet.GetData<int>("ValueKey", ref this._value_key, false))
		{
			return false;
		}

		if(!dataSheet.GetData<int>("Count", ref this._count, false))
		{
			return false;
		}

		if(!dataSheet.GetData<int>("DropGroupIndex", ref this._drop_group_index, false))
		{
			return false;
		}

		if(!dataSheet.GetData<int>("DropGradeRateIndex", ref this._drop_grade_rate_index, false))
		{
			return false;
		}

		// Root Info
		fcSingleton<fcDataManager>.Instance._other_data.AddRandomGroupData(this);

		return true;
	}

	/// <summary>
	/// Appends this row's rewards to the caller's list. Item rows pass when the item is
	/// unrestricted (None) or matches the character. AngelStone rows need an exact character match
	/// on the skill. AngelStoneGroup adds one AngelStone entry per skill in the group. Any other
	/// type goes through ConvertRewardType and adds one entry when the result is not None.
	/// </summary>
	public bool GetRewardInfoList(fcE_CHARACTER_TYPE character_type, ref List<fcRewardData> return_reward_list)
	{
		// The single-entry branches fill this one object, while the loops below create a new
		// object for each entry.
		fcRewardData rewardData = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);

		if(this._type == fcE_RANDOM_GROUP_TYPE.Item)
		{
			fcDataInfoItem dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(this._value_key, fcE_DATAINFO_TYPE.Item);

			if(dataInfo != null)
			{
				if(dataInfo.p_character_type == fcE_CHARACTER_TYPE.None || dataInfo.p_character_type == character_type)
				{
					rewardData.type = fcE_REWARD_TYPE.Item;
					rewardData.value = this._value_key;
					rewardData.count = this._count;
					return_reward_list.Add(rewardData);
					return true;
				}
			}

			return false;
		}
		else if(this._type == fcE_RANDOM_GROUP_TYPE.AngelStone)
		{
			fcDataInfoSkill dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(this._value_key, fcE_DATAINFO_TYPE.Skill);

			if(dataInfo != null && dataInfo._character_type == character_type)
			{
				rewardData.type = fcE_REWARD_TYPE.AngelStone;
				rewardData.value = this._value_key;
				rewardData.count = this._count;
				return_reward_list.Add(rewardData);
				return true;
			}

			return false;
		}
		else if(this._type == fcE_RANDOM_GROUP_TYPE.AngelStoneGroup)
		{
			List<fcDataInfoSkill> skill_list = new List<fcDataInfoSkill>();

			if(fcSingleton<fcDataManager>.Instance._other_data.GetGroupSkillList(character_type, this._drop_group_index, ref skill_list))
			{
				foreach(fcDataInfoSkill dataInfo in skill_list)
				{
					rewardData = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
					rewardData.type = fcE_REWARD_TYPE.AngelStone;
					rewardData.value = dataInfo._key;
					rewardData.count = this._count;
					return_reward_list.Add(rewardData);
				}

				return true;
			}

			return false;
		}
		else
		{
			// Only when this conversion gives None does control fall through to the grade section
			// below.
			rewardData.type = fcDataType.ConvertRewardType(this._type);

			if(rewardData.type != fcE_REWARD_TYPE.None)
			{
				rewardData.value = this._value_key;
				rewardData.count = this._count;
				return_reward_list.Add(rewardData);

				return true;
			}
		}

		// GradeRate
		List<fcDataInfoItem> item_list = new List<fcDataInfoItem>();

		// Each grade type first draws a random grade from _drop_grade_rate_index, so repeated
		// calls can return different items. The artifact lookup ignores the character type. A type
		// that is none of these three reaches the final check with item_list still empty.
		if(this._type == fcE_RANDOM_GROUP_TYPE.EquipItemGrade)
		{
			if(!fcSingleton<fcDataManager>.Instance._other_data.GetGroupEquipItemList(character_type, fcSingleton<fcDataManager>.Instance._other_data.GetItemRandomGrade(this._drop_grade_rate_index), this._drop_group_index, ref item_list))
			{
				return false;
			}
		}
		else if(this._type == fcE_RANDOM_GROUP_TYPE.AvatarGrade)
		{
			if(!fcSingleton<fcDataManager>.Instance._other_data.GetGroupAvatarItemList(character_type, fcSingleton<fcDataManager>.Instance._other_data.GetItemRandomGrade(this._drop_grade_rate_index), this._drop_group_index, ref item_list))
			{
				return false;
			}
		}
		else if(this._type == fcE_RANDOM_GROUP_TYPE.ArtifactGrade)
		{
			if(!fcSingleton<fcDataManager>.Instance._other_data.GetGroupArtifactItemList(fcSingleton<fcDataManager>.Instance._other_data.GetItemRandomGrade(this._drop_grade_rate_index), this._drop_group_index, ref item_list))
			{
				return false;
			}
		}

		foreach(fcDataInfoItem dataInfo in item_list)
		{
			rewardData = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
			rewardData.type = fcE_REWARD_TYPE.Item;
			rewardData.value = dataInfo._key;
			rewardData.count = this._count;
			return_reward_list.Add(rewardData);
		}

		// The result tests the whole list, not only what this call added. If the caller passed in
		// two entries and this row added none, the method still returns true.
		return return_reward_list.Count > 0;
	}

	/// <summary>
	/// Uses the same type filter as GetRewardInfoList but adds item records instead of reward
	/// entries. AngelStone, AngelStoneGroup and every other type return false and add nothing.
	/// </summary>
	public bool GetItemInfoList(fcE_CHARACTER_TYPE character_type, ref List<fcDataInfoItem> return_item_list)
	{
		if(this._type == fcE_RANDOM_GROUP_TYPE.Item)
		{
			fcDataInfoItem dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(this._value_key, fcE_DATAINFO_TYPE.Item);

			if(dataInfo != null)
			{
				if(dataInfo.p_character_type == fcE_CHARACTER_TYPE.None || dataInfo.p_character_type == character_type)
				{
					return_item_list.Add(dataInfo);
					return true;
				}
			}
		}
		else if(this._type == fcE_RANDOM_GROUP_TYPE.EquipItemGrade)
		{
			return fcSingleton<fcDataManager>.Instance._other_data.GetGroupEquipItemList(character_type, fcSingleton<fcDataManager>.Instance._other_data.GetItemRandomGrade(this._drop_grade_rate_index), this._drop_group_index, ref return_item_list);
		}
		else if(this._type == fcE_RANDOM_GROUP_TYPE.AvatarGrade)
		{
			return fcSingleton<fcDataManager>.Instance._other_data.GetGroupAvatarItemList(character_type, fcSingleton<fcDataManager>.Instance._other_data.GetItemRandomGrade(this._drop_grade_rate_index), this._drop_group_index, ref return_item_list);
		}
		else if(this._type == fcE_RANDOM_GROUP_TYPE.ArtifactGrade)
		{
			return fcSingleton<fcDataManager>.Instance._other_data.GetGroupArtifactItemList(fcSingleton<fcDataManager>.Instance._other_data.GetItemRandomGrade(this._drop_grade_rate_index), this._drop_group_index, ref return_item_list);
		}

		return false;
	}

	/// <summary>
	/// Skill counterpart of GetItemInfoList. An AngelStone row adds its skill only on an exact
	/// character match, so a skill typed None does not pass for a specific character. An
	/// AngelStoneGroup row passes the work to the group skill lookup.
	/// </summary>
	public bool GetSkillInfoList(fcE_CHARACTER_TYPE character_type, ref List<fcDataInfoSkill> return_skill_list)
	{
		if(this._type == fcE_RANDOM_GROUP_TYPE.AngelStone)
		{
			fcDataInfoSkill dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(this._value_key, fcE_DATAINFO_TYPE.Skill);

			if(dataInfo != null && dataInfo._character_type == character_type)
			{
				return_skill_list.Add(dataInfo);
				return true;
			}
		}
		else if(this._type == fcE_RANDOM_GROUP_TYPE.AngelStoneGroup)
		{
			return fcSingleton<fcDataManager>.Instance._other_data.GetGroupSkillList(character_type, this._drop_group_index, ref return_skill_list);
		}

		return false;
	}

	/// <summary>
	/// Returns the key of one random equip item at a randomly drawn grade. It returns 0 when the
	/// character type is not ordered below Knight in the enum, or when no item is found.
	/// GetRandomGroupData reads 0 as failure.
	/// </summary>
	public int GetRandomEquipItemGrade(fcRandomGroupParam param)
	{
		if(param.character_type < fcE_CHARACTER_TYPE.Knight)
		{
			fcDataInfoItem item = fcSingleton<fcDataManager>.Instance._other_data.GetOneEquipItem(param.character_type, fcSingleton<fcDataManager>.Instance._other_data.GetItemRandomGrade(this._drop_grade_rate_index), this._drop_group_index);

			if(item != null)
			{
				return item._key;
			}
		}

		return 0;
	}

	public int GetRandomAvatarItemGrade(fcRandomGroupParam param)
	{
		if(param.character_type < fcE_CHARACTER_TYPE.Knight)
		{
			fcE_ITEM_GRADE grade = fcSingleton<fcDataManager>.Instance._other_data.GetItemRandomGrade(this._drop_grade_rate_index);

			fcDataInfoItem item = fcSingleton<fcDataManager>.Instance._other_data.GetOneAvatarItem(param.character_type, grade, this._drop_group_index);

			if(item != null)
			{
				return item._key;
			}
		}

		return 0;
	}

	/// <summary>
	/// Unlike the equip, avatar and skill versions, this one applies no character-type check.
	/// </summary>
	public int GetRandomArtifactGrade()
	{
		fcDataInfoItem item = fcSingleton<fcDataManager>.Instance._other_data.GetOneArtifactItem(fcSingleton<fcDataManager>.Instance._other_data.GetItemRandomGrade(this._drop_grade_rate_index), this._drop_group_index);

		if(item != null)
		{
			return item._key;
		}

		return 0;
	}

	public int GetRandomSkill(fcRandomGroupParam param)
	{
		if(param.character_type < fcE_CHARACTER_TYPE.Knight)
		{
			fcDataInfoSkill item = fcSingleton<fcDataManager>.Instance._other_data.GetOneSkill(param.character_type, this._drop_group_index);

			if(item != null)
			{
				return item._key;
			}
		}

		return 0;
	}

	/// <summary>
	/// Copies this row's type, value and count into return_data, then resolves the random types
	/// into a concrete result. Types without a case, AngelStone included, return true with the raw
	/// values. Grade types become a single Item with count 1. AngelStoneGroup becomes AngelStone
	/// and keeps _count. Every failure falls to Reset and false.
	/// </summary>
	public bool GetRandomGroupData(fcRandomGroupParam param, ref fcRandomGroupData return_data)
	{
		return_data.type = this._type;
		return_data.value = this._value_key;
		return_data.count = this._count;

		switch(return_data.type)
		{
		default:
		{
			return true;
		}
		case fcE_RANDOM_GROUP_TYPE.Item:
		{
			bool result = true;

			// With character None, the item is accepted without any lookup. Otherwise it must
			// exist and be either unrestricted or matched to this character.
			if(param.character_type != fcE_CHARACTER_TYPE.None)
			{
				fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(this._value_key, fcE_DATAINFO_TYPE.Item);

				if(item == null)
				{
					result = false;
				}
				else if(item.p_character_type != fcE_CHARACTER_TYPE.None && item.p_character_type != param.character_type)
				{
					result = false;
				}
			}

			if(result == true)
			{
				return true;
			}
		}
		break;
		case fcE_RANDOM_GROUP_TYPE.EquipItemGrade:
		{
			int result = this.GetRandomEquipItemGrade(param);

			if(result > 0)
			{
				return_data.type = fcE_RANDOM_GROUP_TYPE.Item;
				return_data.value = result;
				return_data.count = 1;

				return true;
			}
		}
		break;
		case fcE_RANDOM_GROUP_TYPE.AvatarGrade:
		{
			int result = this.GetRandomAvatarItemGrade(param);

			if(result > 0)
			{
				return_data.type = fcE_RANDOM_GROUP_TYPE.Item;
				return_data.value = result;
				return_data.count = 1;

				return true;
			}
		}
		break;
		case fcE_RANDOM_GROUP_TYPE.ArtifactGrade:
		{
			int result = this.GetRandomArtifactGrade();

			if(result > 0)
			{
				return_data.type = fcE_RANDOM_GROUP_TYPE.Item;
				return_data.value = result;
				return_data.count = 1;

				return true;
			}
		}
		break;
		case fcE_RANDOM_GROUP_TYPE.AngelStoneGroup:
		{
			int result = this.GetRandomSkill(param);

			if(result > 0)
			{
				// Count is left alone here, so the group row's _count carries over to the chosen
				// skill.
				return_data.type = fcE_RANDOM_GROUP_TYPE.AngelStone;
				return_data.value = result;

				return true;
			}
		}
		break;
		}

		// Reached only when a case breaks out, so no partial values from this row are left in
		// return_data.
		return_data.Reset();
		return false;
	}
}
