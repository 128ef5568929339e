/*
 * A tutorial entry built from one data record. Init turns each condition key in that record into a
 * condition object through the data manager and the tutorial manager, and reads the "and"/"or"
 * order. Update then polls every condition on each call and reports whether that combination is
 * met. The state and the attached UI object are held for outside callers, and Reset puts the state
 * back to Ready and drops the UI reference.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class fcTutorial
{
	fcDataInfoTutorial _data_tutorial;
	public fcDataInfoTutorial p_data_tutorial { get { return _data_tutorial; } }

	fcE_ORDER_TYPE _order;
	List<fcTutorialCondition> _condition_list = new List<fcTutorialCondition>();

	fcE_TUTORIAL_STATE _state = fcE_TUTORIAL_STATE.Ready;
	public fcE_TUTORIAL_STATE p_state { get { return _state; } set { _state = value; } }

	fcUITutorial _ui_tutorial;
	public fcUITutorial p_ui_tutorial { get { return _ui_tutorial; } set { _ui_tutorial = value; } }

	public int p_key { get { return _data_tutorial._key; } }

	public fcTutorial(fcDataInfoTutorial data, int step = 0)
	{
		_data_tutorial = data;
	}

	public void Init()
	{
		fcTutorialCondition condition = null;

		foreach (int key in _data_tutorial._condition_list)
		{
			fcDataInfoTutorialCondition data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoTutorialCondition>(key, fcE_DATAINFO_TYPE.TutorialCondition);
			if (data == null)
				continue ;			

			condition = fcSingleton<fcTutorialManager>.Instance.CreateCondition(data);
			if (condition == null)
				continue ;			

			// Previous-tutorial conditions point at the key one below this tutorial's own, so
			// tutorial 5 waits on tutorial 4.
			if (data._condition_type == fcE_TUTORIAL_CONDITION_TYPE.PrevTutorial)
				(condition as fcTC_PrevTutorial).m_key = this.p_key - 1;

			_condition_list.Add(condition);
		}



		// Any order string other than exactly "and" maps to value 1, including null or a different
		// case.
		_order = (fcE_ORDER_TYPE)( (_data_tutorial._order == "and") ? 0 : 1);
	}

	public bool Update()
	{
		int count = 0;
		// Every condition is updated on each call, even after one has already passed.
		foreach (var condition in _condition_list)
		{
			if (condition.Update())
				count++;
		}

		// Under Or, one passing condition is enough. Under And, all must pass, so an empty list
		// passes.
		if (_order == fcE_ORDER_TYPE.Or && count > 0)
			return true;

		if (_order == fcE_ORDER_TYPE.And && count == _condition_list.Count)
			return true;

		return false;
	}

	public void Reset()
	{
		_state = fcE_TUTORIAL_STATE.Ready;
		if (p_ui_tutorial != null)
			p_ui_tutorial = null;
	}
}
