/*
 * Shows the ranking match battle history. Show sets the title, requests the history from the
 * server and tweens the window in. The reply arrives through SetData, possibly over several
 * packets, and the scroll view is filled once the last packet is in.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_RankingMatch_BattleHistoryWindow : MonoBehaviour 
{
	protected fcUITween _ts;

	const string _btn_exit = "Btn_Exit";
	const string _bg = "BlackBG";

	fcUIM_RankingMatch_History_ScrollView _scrollview;
	List<RankingMatchHistoryInfo> _list = new List<RankingMatchHistoryInfo>();

	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_exit, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);

		fcGameObject.FindComponent<fcUIM_RankingMatch_History_ScrollView>(gameObject, "ScrollView", ref _scrollview);
		_ts = fcGameObject.FindComponent<fcUITween>(gameObject, "BG", ref _ts, true);
	}

	public void Show()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "HistoryTitle_Label", "GT_BattleHistory");
		fcSingleton<fcNetManager>.Instance.m_packetHandler_RankingMatch.Packet_GetRankingMatchHistoryReq();

		if(_ts != null)
		{
			_ts.Forward(null);
		}
	}
	
	/// <summary>
	/// A packet flagged start clears earlier results. Entries already held are removed and added
	/// again, so each appears once and moves to the end. The scroll view is built only when a
	/// packet flagged end arrives.
	/// </summary>
	public void SetData(fcPacket_GetRankingMatchHistoryAck data)
	{
		if(data.start == true) _list.Clear();

		for(int i = 0; i < data.history_count; i++)
		{
			if(_list.Contains(data.history[i]) == true) _list.Remove(data.history[i]);
			_list.Add(data.history[i]);
		}
		
		if(data.end == true)
		{
			_scrollview.CreateItem(_list);
		}
	}

	void Event_Click(string strName)
	{
		if (strName == _btn_exit || _bg == strName)
			Close();
	}

	public void Close()
	{
		_ts.Reverse(()=>
		            {
						gameObject.SetActive(false);
		            });
	}
}
