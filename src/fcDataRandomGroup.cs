/*
 * Holds the weighted sub-groups of one random reward group and draws rewards from them in two
 * stages. AddRandomGroupData files each data row into the sub-group with a matching group index,
 * creating that sub-group the first time the index appears, and records the row's main-group rate.
 * A draw can first call IsGroupRate to decide whether the group fires at all.
 * GetRandomSubGroupData then picks a sub-group weighted by its group rate, and that sub-group
 * picks the final row. The list getters pass through to every sub-group and append into a list the
 * caller supplies.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcDataRandomGroup
{
	private int _main_group_rate;

	private List<fcDataRandomSubGroup> _SubGroupList = new List<fcDataRandomSubGroup>();

	public int p_key
	{
		get
		{
			return _SubGroupList[0].p_RewardKey;
		}
	}

	//	대표 확률
	public bool IsGroupRate()
	{
		// Rates are out of 1000: 1000 or more always passes; 250 passes when the roll in 0..999 is
		// below 250, about one time in four; 0 never passes.
		if (_main_group_rate < 1000 && Random.Range(0, 1000) >= _main_group_rate)
			return false;

		return true;
	}

	//	그룹 서브 데이터 넣기
	public void AddRandomGroupData(fcDataInfoRandomGroup reward)
	{
		//	그룹 서브 찾기
		fcDataRandomSubGroup _group = null;
		foreach (var item in _SubGroupList)
		{
			if (item.p_iGroupIndex == reward._group_index)
			{
				_group = item;
				break;
			}
		}

		//	없을시 생성
		if (_group == null)
		{
			_group = new fcDataRandomSubGroup();
			_SubGroupList.Add(_group);
		}

		_group.AddRandomGroupData(reward);
		// Each added row overwrites the main rate, so the last row added decides it.
		_main_group_rate = reward._main_group_rate;
	}

	//	데이터 리스트를 구함
	public void GetDataInfoRandomGroupList(ref List<fcDataInfoRandomGroup> data_list)
	{
		foreach (var item in _SubGroupList)
		{
			item.GetDataInfoRandomGroupList(ref data_list);
		}
	}

	//	앙겔스톤 데이터 리스트를 구함
	public void GetDataInfoRandomGroupAngelstone(ref List<fcRewardAngelStone> skill_list)
	{
		foreach (var item in _SubGroupList)
		{
			item.GetDataInfoRandomGroupAngelstone(ref skill_list);
		}
	}

	//	표시할 보물상자 보상 아이템 리스트를 구함
	public void GetDataInfoRandomGroupShowRewardItem(ref List<fcRewardItem> item_list)
	{
		foreach (var item in _SubGroupList)
		{
			item.GetDataInfoRandomGroupShowRewardItem(ref item_list);
		}
	}

	//	유물 등급을 갖고 있는지 확인 (리스트에 아이템이 0개 들어가는 예외 처리를 하기 위함..)
	public bool GetArtifactList()
	{
		foreach (var item in _SubGroupList)
		{
			return item.GetHaveArtifactGrade();
		}

		return false;
	}

	//	아이템 옵션 리스트를 구함
	public void GetItemOptionList(ref List<fcDataInfoItemOption> item_option_list)
	{
		foreach (var item in _SubGroupList)
		{
			item.GetItemOptionList(ref item_option_list);
		}
	}

	//	아이템 옵션 갯수를 구함
	public int GetItemOptionCount()
	{
		List<fcDataInfoItemOption> item_option_list = new List<fcDataInfoItemOption>();
		GetItemOptionList(ref item_option_list);

		return item_option_list.Count;
	}

	//	보상 리스트가 없으면 실패함
	public bool GetData(fcRandomGroupParam param, ref fcRandomGroupData return_data, List<int> except_list = null)
	{
		fcDataRandomSubGroup _sub_group = GetRandomSubGroupData(except_list);
		if (_sub_group == null)
			return false;

		return _sub_group.GetData(param, ref return_data, except_list);
	}

	public fcDataRandomSubGroup GetRandomSubGroupData(List<int> except_list = null)
	{
		if (_SubGroupList.Count <= 0)
			return null;

		int _rate_sum = 0;
		List<fcDataRandomSubGroup> _sub_group_list = new List<fcDataRandomSubGroup>();
		foreach (var item in _SubGroupList)
		{
			// Sub-groups whose rows are all excluded are left out, and their weight is not
			// counted.
			if (item.GetGroupCount(except_list) > 0)
			{
				_sub_group_list.Add(item);
				_rate_sum += item.p_iGroupRate;
			}
		}

		if (_sub_group_list.Count <= 0)
			return null;

		fcDataRandomSubGroup _sub_group = null;
		//	메인 뽑기
		if (_sub_group_list.Count > 1)
		{
			// Unity's int Range excludes the upper bound. With weights 30 and 70, a roll of 45
			// passes 30 and stops at the running total 100, choosing the second. If every weight
			// is 0 the roll is 0, nothing matches and null is returned.
			int _check_rate = Random.Range(0, _rate_sum);
			int _cur_rate = 0;
			foreach (var item in _sub_group_list)
			{
				_cur_rate += item.p_iGroupRate;
				if (_check_rate < _cur_rate)
				{
					_sub_group = item;
					break;
				}
			}
		}
		else
			_sub_group = _sub_group_list[0];

		return _sub_group;
	}

	//	보상 리스트가 없으면 실패함
	public bool GetData(fcRandomGroupParam param, ref fcRewardData reward_data, List<int> except_list = null)
	{
		fcRandomGroupData _rand_data = new fcRandomGroupData();
		if (GetData(param, ref _rand_data, except_list))
		{
			// A row type that converts to None counts as failure, leaving reward_data with type
			// None and its other fields untouched.
			reward_data.type = fcDataType.ConvertRewardType(_rand_data.type);
			if (reward_data.type != fcE_REWARD_TYPE.None)
			{
				reward_data.value = _rand_data.value;
				reward_data.count = _rand_data.count;

				return true;
			}
		}

		return false;
	}
}
