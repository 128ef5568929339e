/*
 * Keeps the rows of one sub-group together with their summed weight and draws one row from them.
 * AddRandomGroupData appends each row and adds its rate to the running sum, while the key, group
 * rate and group index are read from the first row. GetData copies the rows, drops excluded keys
 * and rows unfit for the requested character, and reduces the weight sum to match. It then makes a
 * weighted roll and hands off to the chosen row. The other methods resolve rows through the data
 * manager to build display lists of angel stones, items and item options.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataRandomSubGroup
{
	/// <summary>
	/// Sum of every row's rate. GetData starts from it and subtracts the weights of rows it
	/// removes, and it changes only in AddRandomGroupData.
	/// </summary>
	private int _iRateSum = 0;

	private List<fcDataInfoRandomGroup> _random_group_list = new List<fcDataInfoRandomGroup>();

	public int p_RewardKey
	{
		get
		{
			return _random_group_list.Count > 0 ? _random_group_list[0]._group_key : 0;
		}
	}

	public int p_iGroupRate
	{
		get
		{
			return _random_group_list.Count > 0 ? _random_group_list[0]._group_rate : 0;
		}
	}

	public int p_iGroupIndex
	{
		get
		{
			return _random_group_list.Count > 0 ? _random_group_list[0]._group_index : 0;
		}
	}

	public void AddRandomGroupData(fcDataInfoRandomGroup reward)
	{
		_iRateSum += reward._rate;
		_random_group_list.Add(reward);
	}

	public void GetDataInfoRandomGroupList(ref List<fcDataInfoRandomGroup> data_list)
	{
		foreach (var item in _random_group_list)
		{
			data_list.Add(item);
		}
	}

	public void GetDataInfoRandomGroupAngelstone(ref List<fcRewardAngelStone> skill_list)
	{
		foreach (var item in _random_group_list)
		{
			if (item._type == fcE_RANDOM_GROUP_TYPE.AngelStone)
			{
				fcDataInfoSkill _data_skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(item._value_key, fcE_DATAINFO_TYPE.Skill);
				if (_data_skill != null)
				{
					// Entries are matched by skill data reference, so a skill listed in several
					// rows yields one entry whose count is the sum; for example, counts 2 and 3
					// give 5.
					var _angelstone = skill_list.Find(stone => stone._skill_data == _data_skill);
					if (_angelstone == null)
						skill_list.Add(new fcRewardAngelStone(_data_skill, item._count));
					else
						_angelstone._skill_count += item._count;
				}
			}
			else if (item._type == fcE_RANDOM_GROUP_TYPE.AngelStoneGroup)
			{
				// Starts at 1, skipping the enum's first value, and stops before Count, gathering
				// each character type's drop skills for this row's drop group.
				for (int i = 1; i < (int)fcE_CHARACTER_TYPE.Count; ++i)
				{
					var _skill_list = fcSingleton<fcDataManager>.Instance._other_data.GetDropSkillList((fcE_CHARACTER_TYPE)i, item._drop_group_index);
					if (_skill_list != null && _skill_list.Count > 0)
					{
						foreach (var _item in _skill_list)
						{
							fcDataInfoSkill _data_skill = _item;
							var _angelstone = skill_list.Find(stone => stone._skill_data == _data_skill);
							if (_angelstone == null)
								skill_list.Add(new fcRewardAngelStone(_data_skill, item._count));
							else
								_angelstone._skill_count += item._count;
						}
					}
				}
			}
		}
	}

	private void _AddRewardItemList(ref List<fcRewardItem> item_list, fcDataInfoRandomGroup group_data, fcDataInfoItem data_item)
	{
		// 이미 데이터가 있을 땐 같은 거나 겹칠 수 없는 거를 확인해야함
		var _item = item_list.Find(item => item._item_data == data_item);
		// A new item starts with the row's count. A repeat adds to that count only when the item
		// is stackable; otherwise the repeat is ignored.
		if (_item == null)
		{
			item_list.Add(new fcRewardItem(data_item, group_data._count));
		}
		else if(data_item.p_is_stackable)
		{
			_item._item_count += group_data._count;
		}
	}

	public void GetDataInfoRandomGroupShowRewardItem(ref List<fcRewardItem> item_list)
	{
		foreach (var item in _random_group_list)
		{
			if (item._type == fcE_RANDOM_GROUP_TYPE.Item)
			{
				var _data_item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(item._value_key, fcE_DATAINFO_TYPE.Item);
				if (_data_item != null)
				{
					_AddRewardItemList(ref item_list, item, _data_item);
				}
			}
			else if (item._type == fcE_RANDOM_GROUP_TYPE.ArtifactGrade)
			{
				// Every grade that the row's grade-rate table can roll contributes all artifacts
				// of its drop group, so the list shows each possible outcome rather than one draw.
				for (fcE_ITEM_GRADE i = fcE_ITEM_GRADE.Grade_C; i < fcE_ITEM_GRADE.Count; ++i)
				{
					if (fcSingleton<fcDataManager>.Instance._other_data.IsItemRandomGrade(item._drop_grade_rate_index, i))
					{
						List<fcDataInfoItem> _data_item_list = new List<fcDataInfoItem>();
						// 보상 아이템 종류 확인
						if (fcSingleton<fcDataManager>.Instance._other_data.GetGroupArtifactItemList(i, item._drop_group_index, ref _data_item_list))
						{
							foreach (var _data_item in _data_item_list)
							{
								_AddRewardItemList(ref item_list, item, _data_item);
							}
						}
					}
				}
			}
			else if (item._type == fcE_RANDOM_GROUP_TYPE.AvatarGrade)
			{
				// Knight through Monster inclusive, crossed with every rollable grade.
				for (fcE_CHARACTER_TYPE i = fcE_CHARACTER_TYPE.Knight; i <= fcE_CHARACTER_TYPE.Monster; ++i)
				{
					for (fcE_ITEM_GRADE grade = fcE_ITEM_GRADE.Grade_C; grade < fcE_ITEM_GRADE.Count; ++grade)
					{
						if (fcSingleton<fcDataManager>.Instance._other_data.IsItemRandomGrade(item._drop_grade_rate_index, grade))
						{
							List<fcDataInfoItem> _data_item_list = new List<fcDataInfoItem>();
							// 보상 아이템 종류 확인
							if (fcSingleton<fcDataManager>.Instance._other_data.GetGroupAvatarItemList(i, grade, item._drop_group_index, ref _data_item_list))
							{
								foreach (var _data_item in _data_item_list)
								{
									_AddRewardItemList(ref item_list, item, _data_item);
								}
							}
						}
					}
				}
			}
			else if (item._type == fcE_RANDOM_GROUP_TYPE.EquipItemGrade)
			{
				for (fcE_CHARACTER_TYPE i = fcE_CHARACTER_TYPE.Knight; i <= fcE_CHARACTER_TYPE.Monster; ++i)
				{
					for (fcE_ITEM_GRADE grade = fcE_ITEM_GRADE.Grade_C; grade < fcE_ITEM_GRADE.Count; ++grade)
					{
						if (fcSingleton<fcDataManager>.Instance._other_data.IsItemRandomGrade(item._drop_grade_rate_index, grade))
						{
							List<fcDataInfoItem> _data_item_list = new List<fcDataInfoItem>();
							// 보상 아이템 종류 확인
							if (fcSingleton<fcDataManager>.Instance._other_data.GetGroupEquipItemList(i, grade, item._drop_group_index, ref _data_item_list))
							{
								foreach (var _data_item in _data_item_list)
								{
									_AddRewardItemList(ref item_list, item, _data_item);
								}
							}
						}
					}
				}
			}
		}
	}

	public bool GetHaveArtifactGrade()
	{
		foreach (var item in _random_group_list)
		{
			if (item._type == fcE_RANDOM_GROUP_TYPE.ArtifactGrade)
			{
				return true;
			}
		}

		return false;
	}

	public bool GetData(fcRandomGroupParam param, ref fcRandomGroupData return_data, List<int> except_list)
	{
		return_data.Reset();

		if (_random_group_list.Count <= 0)
			return false;

		fcDataInfoRandomGroup _group = null;
		// A copy, so removing excluded or unfit rows below never alters the stored rows.
		List<fcDataInfoRandomGroup> _random_list = new List<fcDataInfoRandomGroup>(_random_group_list.ToArray());
		int _rate_sum = _iRateSum;

		// 예외 확인
		if(except_list != null)
		{
			foreach (var except_key in except_list)
			{
				// Only the first row with that value key is removed for each except key.
				fcDataInfoRandomGroup _data = _random_list.Find(item => item._value_key == except_key);
				if (_data != null)
				{
					_rate_sum -= _data._rate;
					_random_list.Remove(_data);
				}
			}
		}

		// 특수 타입 예외 처리
		// 캐릭터 타입 확인
		if (param.character_type != fcE_CHARACTER_TYPE.None)
		{
			List<fcDataInfoRandomGroup> _remove_list = new List<fcDataInfoRandomGroup>();
			foreach (var item in _random_list)
			{
				if (item._type == fcE_RANDOM_GROUP_TYPE.Item)
				{
					var _item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(item._value_key, fcE_DATAINFO_TYPE.Item);
					// Items with no character type stay for everyone, while angel stones below
					// must match exactly. Rows whose data cannot be resolved are removed too.
					if (_item == null || (_item.p_character_type != fcE_CHARACTER_TYPE.None && _item.p_character_type != param.character_type))
						_remove_list.Add(item);
				}
				else if (item._type == fcE_RANDOM_GROUP_TYPE.AngelStone)
				{
					var _item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(item._value_key, fcE_DATAINFO_TYPE.Skill);
					if (_item == null || _item._character_type != param.character_type)
						_remove_list.Add(item);
				}
			}

			foreach(var item in _remove_list)
			{
				_rate_sum -= item._rate;
				_random_list.Remove(item);
			}
			_remove_list.Clear();
		}

		if (_random_list.Count <= 0)
			return false;

		if (_random_list.Count > 1)
		{
			// Same weighted roll as at the group level: rates 10, 20 and 70 give a sum of 100, and
			// a roll of 25 passes 10, stops at 30 and picks the second row. A zero sum leaves
			// _group null, and the draw fails.
			int _check_rate = Random.Range(0, _rate_sum);
			int _cur_rate = 0;
			foreach (var item in _random_list)
			{
				_cur_rate += item._rate;
				if (_check_rate < _cur_rate)
				{
					_group = item;
					break;
				}
			}
		}
		else
			_group = _random_list[0];

		if (_group == null)
			return false;

		return _group.GetRandomGroupData(param, ref return_data);
	}

	//	랜덤 그룹의 가능 갯수를 리턴 (가능한 모든 그룹 리스트 - 뽑지 않을 그룹 리스트)
	public int GetGroupCount(List<int> except_list)
	{
		// Example: four rows with except keys 10 and 20, where only 10 appears, give 3. The group
		// draw skips sub-groups where this reaches 0.
		int _count = _random_group_list.Count;
		if(except_list != null)
		{
			foreach(var except_key in except_list)
			{
				var _item = _random_group_list.Find(item => item._value_key == except_key);
				if (_item != null)
					_count--;
			}
		}

		return _count;
	}

	//	아이템 옵션 리스트를 구함
	public void GetItemOptionList(ref List<fcDataInfoItemOption> item_option_list)
	{
		foreach (var item in _random_group_list)
		{
			if (item._type != fcE_RANDOM_GROUP_TYPE.ItemOption)
				continue;

			fcDataInfoItemOption _data_option = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItemOption>(item._value_key, fcE_DATAINFO_TYPE.ItemOption);
			// Option keys that cannot be resolved add nothing, so the count taken from the group
			// can be smaller than the number of ItemOption rows.
			if (_data_option != null)
			{
				item_option_list.Add(_data_option);
			}
		}
	}
}
