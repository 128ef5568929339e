using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Events of the game. The game server sends the active event compositions (the list at login,
/// then one activated / deactivated at a time); an active composition with a reward of a type
/// makes that reward apply (GetEvent). Compositions of the event-shop type open the event shop with
/// the shop rows their rewards name. The web API sends the coming events shown on the notice screen.
/// </summary>
public class fcEventManager : fcSingleton<fcEventManager>
{
	Dictionary<int, EventComposition> _active_events = new Dictionary<int, EventComposition>();
	Dictionary<int, fcDataInfoShop> _event_shop_data = new Dictionary<int, fcDataInfoShop>();
	List<RelayGetEventsComing.Event> _web_events = new List<RelayGetEventsComing.Event>();
	List<string> _eventpopup_indexs = new List<string>();
	long _top_evnet_number = 0;

	#region Parameters
	/// <summary>
	/// The whole active list has arrived since login.
	/// </summary>
	public bool p_is_get_event_info { get; set; }
	public bool p_first_eventpopup { get; set; }
	/// <summary>
	/// Keys of the event popups to show.
	/// </summary>
	public List<string> p_eventpopup_indexs { get { return _eventpopup_indexs; } }
	/// <summary>
	/// Shop rows sold while an event-shop event is active, by shop key.
	/// </summary>
	public Dictionary<int, fcDataInfoShop> p_event_shop_data { get { return _event_shop_data; } }
	public List<RelayGetEventsComing.Event> p_web_events { get { return _web_events; } }
	/// <summary>
	/// Highest number of the web events.
	/// </summary>
	public long p_top_evnet_number { get { return _top_evnet_number; } }
	#endregion

	/// <summary>
	/// One page of the active list; the first page replaces the list, the last one completes it.
	/// </summary>
	public void AddEventList(fcPacket_GetActiveEventsAck ack)
	{
		if (ack.start)
			_active_events.Clear();

		for (int i = 0; i < ack.event_composition_count && i < ack.event_compositions.Length; ++i)
		{
			EventComposition composition = ack.event_compositions[i];
			if (composition != null)
				_active_events[composition.no] = composition;
		}

		if (ack.end)
		{
			p_is_get_event_info = true;
			_Refresh();
		}
	}

	public void NotifyEventActivated(EventComposition composition)
	{
		_active_events[composition.no] = composition;
		_Refresh();
	}

	public void NotifyEventDeactivated(int composition_no)
	{
		_active_events.Remove(composition_no);
		_Refresh();
	}

	/// <summary>
	/// True while an active composition has a reward of the type; it is returned in composition.
	/// </summary>
	public bool GetEvent(fcE_EVENT_REWARD_TYPE type, ref EventComposition composition)
	{
		EventReward reward = null;
		return _FindReward(type, ref composition, ref reward);
	}

	/// <summary>
	/// True while an active composition has a reward of the type; value is the reward's first
	/// value (e.g. the discount).
	/// </summary>
	public bool GetEvent(fcE_EVENT_REWARD_TYPE type, ref int value)
	{
		EventComposition composition = null;
		EventReward reward = null;
		if (_FindReward(type, ref composition, ref reward) == false)
			return false;

		value = reward.values[0];
		return true;
	}

	/// <summary>
	/// Asks the web API for the coming events of the player's world.
	/// </summary>
	public void RequestList()
	{
		fcSingleton<fcNetManager>.Instance.m_WebApiValrelioEvent.GetEventsComing(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
	}

	/// <summary>
	/// The coming events arrived from the web API.
	/// </summary>
	public void SetEventWindowUI(List<RelayGetEventsComing.Event> events)
	{
		_web_events = events;

		_top_evnet_number = 0;
		foreach (RelayGetEventsComing.Event web_event in _web_events)
		{
			if (web_event.No > _top_evnet_number)
				_top_evnet_number = web_event.No;
		}

		if (fcSingleton<fcUIManager>.Instance.p_main_ui != null)
			fcSingleton<fcUIManager>.Instance.p_main_ui.SetEvent();

		// The event screen asked for this list when it opened (fcUIM_Notify._ChangeScene).
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Notify)
			fcSingleton<fcUIManager>.Instance.p_notify_ui.SetUI();
	}

	/// <summary>
	/// True when a web event (not an event-shop one) is in its notice period now.
	/// </summary>
	public bool ActiveWebEventList()
	{
		DateTime now = DateTime.UtcNow.AddSeconds(fcSingleton<fcPlayerInfo>.Instance.p_relay_server_utc);
		foreach (RelayGetEventsComing.Event web_event in _web_events)
		{
			bool is_shop = false;
			foreach (RelayGetEventsComing.Event.Composition composition in web_event.Compositions)
			{
				if ((fcE_EVENT_TYPE)composition.Type == fcE_EVENT_TYPE.EventShopType)
					is_shop = true;
			}
			if (is_shop)
				continue;

			if (web_event.NoticeStartTime <= now && now <= web_event.NoticeEndTime)
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when the notice screen has an event to show.
	/// </summary>
	public bool GetEventOpen()
	{
		return ActiveWebEventList();
	}

	/// <summary>
	/// The reward lines of a web event, one per reward, from the text GT_Event_Contents_&lt;reward
	/// type&gt; with {Value} set to the reward's value.
	/// </summary>
	public string GetEventContentsString(RelayGetEventsComing.Event web_event)
	{
		List<string> lines = new List<string>();
		foreach (RelayGetEventsComing.Event.Composition composition in web_event.Compositions)
		{
			foreach (RelayGetEventsComing.Event.Composition.Reward reward in composition.Rewards)
			{
				fcE_EVENT_REWARD_TYPE type = (fcE_EVENT_REWARD_TYPE)reward.Type;
				if (type == fcE_EVENT_REWARD_TYPE.None)
					continue;

				string text = fcSingleton<fcGameText>.Instance.GetText("GT_Event_Contents_" + type);
				lines.Add(text.Replace("{Value}", reward.Value1.ToString()));
			}
		}
		return string.Join("\n", lines.ToArray());
	}

	bool _FindReward(fcE_EVENT_REWARD_TYPE type, ref EventComposition found, ref EventReward found_reward)
	{
		foreach (EventComposition composition in _active_events.Values)
		{
			foreach (EventReward reward in composition.rewards)
			{
				if (reward != null && reward.type == (short)type)
				{
					found = composition;
					found_reward = reward;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Rebuilds the event shop from the active event-shop compositions and refreshes the main
	/// screen's event marks.
	/// </summary>
	void _Refresh()
	{
		_event_shop_data.Clear();
		foreach (EventComposition composition in _active_events.Values)
		{
			if (composition.type != (short)fcE_EVENT_TYPE.EventShopType)
				continue;

			foreach (EventReward reward in composition.rewards)
			{
				if (reward == null || reward.values[0] <= 0 || _event_shop_data.ContainsKey(reward.values[0]))
					continue;

				fcDataInfoShop shop = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(reward.values[0], fcE_DATAINFO_TYPE.Shop);
				if (shop != null)
					_event_shop_data.Add(reward.values[0], shop);
			}
		}

		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene
			&& fcSingleton<fcUIManager>.Instance.p_main_ui != null)
			fcSingleton<fcUIManager>.Instance.p_main_ui.SetEvent();
	}
}
