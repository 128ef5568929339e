using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the tutorials of the Tutorial sheet. Each row becomes an fcTutorial with the conditions of
/// the TutorialCondition sheet. While checking is on (p_update_tutorial) and none runs,
/// UpdateTutorial starts the first tutorial, by key, that is neither complete nor running and whose
/// conditions hold: its UI prefab (the row's UIPrefab) is created and told to start. Steps of the
/// running tutorial go through NextStep. A tutorial is complete when the server acknowledges it
/// (EndAckTutorial, also for every key of the login list).
/// </summary>
public class fcTutorialManager : fcSingleton<fcTutorialManager>
{
	SortedDictionary<int, fcTutorial> _tutorial_list = new SortedDictionary<int, fcTutorial>();
	HashSet<int> _complete_list = new HashSet<int>();
	fcTutorial _running;

	#region Parameters
	/// <summary>
	/// A tutorial is running.
	/// </summary>
	public bool p_is_running { get { return _running != null; } }
	/// <summary>
	/// Tutorials are started only while this is on (set once the loading screens are done).
	/// </summary>
	public bool p_update_tutorial { get; set; }
	/// <summary>
	/// Key of a tutorial whose UI stays after its completion ack until the UI closes itself.
	/// </summary>
	public int p_delay_remove_key { get; set; }
	/// <summary>
	/// Called once when the next completion ack arrives.
	/// </summary>
	public Callback p_cb_end_tutorial { get; set; }
	public bool p_stop_net_message { get; set; }
	public bool p_use_key_skill { get; set; }
	#endregion

	/// <summary>
	/// Builds the tutorials from the data sheets; nothing complete, nothing running.
	/// </summary>
	public void Init(int step)
	{
		AllClear();

		Dictionary<int, fcDataInfoBase> data_list = fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Tutorial];
		if (data_list == null)
			return;

		foreach (fcDataInfoBase info in data_list.Values)
		{
			fcDataInfoTutorial data = info as fcDataInfoTutorial;
			if (data == null || _tutorial_list.ContainsKey(data._key))
				continue;

			fcTutorial tutorial = new fcTutorial(data, step);
			tutorial.Init();
			_tutorial_list.Add(data._key, tutorial);
		}
	}

	/// <summary>
	/// Forgets every tutorial; a running tutorial's UI is destroyed.
	/// </summary>
	public void AllClear()
	{
		_DestroyRunningUI();
		_running = null;
		_tutorial_list.Clear();
		_complete_list.Clear();
		p_update_tutorial = false;
		p_delay_remove_key = 0;
		p_cb_end_tutorial = null;
		p_stop_net_message = false;
		p_use_key_skill = false;
	}

	public fcTutorial GetTutorial(int key)
	{
		fcTutorial tutorial = null;
		_tutorial_list.TryGetValue(key, out tutorial);
		return tutorial;
	}

	public bool IsComplete(int key)
	{
		return _complete_list.Contains(key);
	}

	/// <summary>
	/// The condition object for a TutorialCondition row, by its type. Types without an own check
	/// get the base condition, which always holds.
	/// </summary>
	public fcTutorialCondition CreateCondition(fcDataInfoTutorialCondition data)
	{
		if (data == null)
			return null;

		fcTutorialCondition condition = null;
		switch (data._condition_type)
		{
			case fcE_TUTORIAL_CONDITION_TYPE.TutorialMap:		condition = new fcTC_TutorialMap(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.HeroLevel:			condition = new fcTC_HeroLevel(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.MainQuest:			condition = new fcTC_MainQuest(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.PrevTutorial:		condition = new fcTC_PrevTutorial(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.Order:				condition = new fcTC_Order(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.UIScene:			condition = new fcTC_UIScene(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.Mission:			condition = new fcTC_Mission(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.UpgradeItem:		condition = new fcTC_UpgradeItem(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.SmithingView:		condition = new fcTC_SmithingView(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.EquipDismantle:	condition = new fcTC_EquipDismantle(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.EquipReinforce:	condition = new fcTC_EquipReinforce(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.ArtifactReinforce:	condition = new fcTC_ArtifactReinforce(); break;
			case fcE_TUTORIAL_CONDITION_TYPE.AngelStoneMake:	condition = new fcTC_AngelStoneMake(); break;
			default:											condition = new fcTutorialCondition(); break;
		}

		condition.SetData(data);
		return condition;
	}

	/// <summary>
	/// Starts the first waiting tutorial whose conditions hold, when checking is on and none runs.
	/// </summary>
	public void UpdateTutorial()
	{
		if (p_update_tutorial == false || _running != null)
			return;

		foreach (fcTutorial tutorial in _tutorial_list.Values)
		{
			if (tutorial.p_state != fcE_TUTORIAL_STATE.Ready || IsComplete(tutorial.p_key))
				continue;

			if (tutorial.Update() == false)
				continue;

			if (_Start(tutorial))
				return;
		}
	}

	/// <summary>
	/// Moves the running tutorial's UI to its next step.
	/// </summary>
	public void NextStep(Callback start, Callback update = null, float delay = 0.5f)
	{
		if (_running == null || _running.p_ui_tutorial == null)
			return;

		_running.p_ui_tutorial.ChangeStep(start, update, delay);
	}

	/// <summary>
	/// The tutorial UI finished: the server is told and the UI removed; the tutorial does not start
	/// again while the server's answer is on its way.
	/// </summary>
	public void EndTutorial(int key)
	{
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_TutorialCompleteReq(key);
		fcTutorial tutorial = GetTutorial(key);
		if (tutorial != null)
			tutorial.p_state = fcE_TUTORIAL_STATE.Success;
		Remove(key);
	}

	/// <summary>
	/// The server has the tutorial as complete. Its UI is removed unless it is the delayed one; the
	/// waiting end callback runs.
	/// </summary>
	public void EndAckTutorial(int key)
	{
		_complete_list.Add(key);

		fcTutorial tutorial = GetTutorial(key);
		if (tutorial != null)
			tutorial.p_state = fcE_TUTORIAL_STATE.Success;

		if (_running != null && _running.p_key == key && p_delay_remove_key != key)
			Remove(key);

		if (p_cb_end_tutorial != null)
		{
			Callback cb = p_cb_end_tutorial;
			p_cb_end_tutorial = null;
			cb();
		}
	}

	/// <summary>
	/// Removes the UI of the running tutorial of this key; an unfinished one waits again. Then the
	/// next tutorial may start.
	/// </summary>
	public void Remove(int key)
	{
		if (_running == null || _running.p_key != key)
			return;

		_DestroyRunningUI();
		if (_running.p_state != fcE_TUTORIAL_STATE.Success)
			_running.p_state = fcE_TUTORIAL_STATE.Ready;
		_running.p_ui_tutorial = null;
		_running = null;

		if (p_delay_remove_key == key)
			p_delay_remove_key = 0;
		p_stop_net_message = false;
		p_use_key_skill = false;

		UpdateTutorial();
	}

	/// <summary>
	/// Stops the running tutorial without completing it (the battle was left).
	/// </summary>
	public void ResetTutorial()
	{
		if (_running == null)
			return;

		_DestroyRunningUI();
		_running.Reset();
		_running = null;
		p_delay_remove_key = 0;
		p_cb_end_tutorial = null;
		p_stop_net_message = false;
		p_use_key_skill = false;
	}

	bool _Start(fcTutorial tutorial)
	{
		GameObject root = fcSingleton<fcUIManager>.Instance.p_goUIGlobal;
		GameObject go = fcSingleton<fcUIManager>.Instance.CreateUI(root != null ? root.transform : null, tutorial.p_data_tutorial._param);
		if (go == null)
			return false;

		fcUITutorial ui = go.GetComponent<fcUITutorial>();
		if (ui == null)
		{
			UnityEngine.Object.Destroy(go);
			return false;
		}

		ui.p_key = tutorial.p_key;
		if (ui.IsRun(tutorial.p_key) == false)
		{
			UnityEngine.Object.Destroy(ui.gameObject);
			return false;
		}

		tutorial.p_ui_tutorial = ui;
		tutorial.p_state = fcE_TUTORIAL_STATE.Running;
		_running = tutorial;

		ui.StartTutorial();
		return true;
	}

	void _DestroyRunningUI()
	{
		if (_running != null && _running.p_ui_tutorial != null)
			UnityEngine.Object.Destroy(_running.p_ui_tutorial.gameObject);
	}
}
