/*
 * Drives the guild-match stage panel by switching among request, wait and enter sub-views. SetUI
 * stores the state, hides all three views and closes any open popup window, then activates and
 * refreshes only the view for that state. ChangePart sets the None state, which leaves every view
 * hidden, and sends a guild war info request. Member lists arrive in chunks through
 * SetGuildMemberList and are shown in the member list window once the final chunk arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class fcUIM_Stage_GuildMatch : fcUIPart
{
	fcUITween		_tp;
	GameObject		_left_ui		= null;
	GameObject		_go_request;
	GameObject		_go_wait;
	GameObject		_go_enter;
	
	fcUIM_GuildMatch_RequestGame		_request_game;
	fcUIM_GuildMatch_WaitGame			_wait_game;
	fcUIM_GuildMatch_EnterGame			_enter_game;
	fcUIM_GuildMatch_MemberListWindow	_member_list_window;
	fcUIM_GuildMatch_EnterWindow		_enter_window;
	
	fcE_GuildMatch_UI_Type _state = fcE_GuildMatch_UI_Type.request;
	public fcE_GuildMatch_UI_Type p_state { get { return _state; } }
	
	public fcUIM_GuildMatch_RequestGame p_request_game { get { return _request_game; } set { _request_game = value; } }
	public fcUIM_GuildMatch_WaitGame p_wait_game { get { return _wait_game; } set { _wait_game = value; } }
	public fcUIM_GuildMatch_EnterGame p_enter_game { get { return _enter_game; } set { _enter_game = value; } }
	public fcUIM_GuildMatch_MemberListWindow p_member_list_window { get { return _member_list_window; } set { _member_list_window = value; } }
	public fcUIM_GuildMatch_EnterWindow p_enter_window { get { return _enter_window; } set { _enter_window = value; } }
	
	void Awake()
	{
		_left_ui		= fcGameObject.FindChild(gameObject, "UI_Left");
		
		fcGameObject.FindComponent(_left_ui, "Ani",			ref _tp, true);
		
		fcGameObject.FindComponent(gameObject, "RequestGame",	ref _request_game, false);
		fcGameObject.FindComponent(gameObject, "WaitGame",		ref _wait_game, false);
		fcGameObject.FindComponent(gameObject, "EnterGame",		ref _enter_game, false);
		fcGameObject.FindComponent(gameObject, "MemberListWindow",		ref _member_list_window, false);
		fcGameObject.FindComponent(gameObject, "EnterWindow",			ref _enter_window, false);
		
		_go_request	= fcGameObject.FindChild(gameObject, "RequestGame");
		_go_wait	= fcGameObject.FindChild(gameObject, "WaitGame");
		_go_enter	= fcGameObject.FindChild(gameObject, "EnterGame");
		
		// The member list starts hidden and is shown only by ReqMemberList or _SetMemberList.
		_member_list_window.gameObject.SetActive(false);
	}

	void OnEnable()
	{
		_tp.Forward();
	}

	#region Override
	/// <summary>
	/// Each back press closes only the first open window, in this order: member list, enter window,
	/// wait buff window, enter popup, enter reward window. Only when none of these is open and the
	/// current part is 11 does it close the whole mission flow.
	/// </summary>
	public override bool OnBack()
	{
		if (_member_list_window != null && _member_list_window.gameObject.activeSelf)
		{
			_member_list_window.Close();
			
			return true;
		}
		if (_enter_window != null && _enter_window.gameObject.activeSelf)
		{
			_enter_window.Close();
			
			return true;
		}
		if (_wait_game.p_buff_window != null && _wait_game.p_buff_window.gameObject.activeSelf)
		{
			_wait_game.p_buff_window.Close();
			
			return true;
		}
		if (_enter_game.p_go_popup != null && _enter_game.p_go_popup.activeSelf)
		{
			_enter_game.ClosePopup();
			
			return true;
		}
		if (_enter_game.p_reward_window != null && _enter_game.p_reward_window.gameObject.activeSelf)
		{
			_enter_game.p_reward_window.Close();
			
			return true;
		}
		
		if (p_scene.p_cur_part == 11 && gameObject.activeSelf)
		{
			fcUIManager.Instance.p_stage_ui.p_mission.CloseAni();
			return true;
		}
		return false;
	}

	public override void ChangePart()
	{
		SetUI(fcE_GuildMatch_UI_Type.None);
		
		fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildMatch.Packet_GetGuildWarInfoReq();
	}

	public override void ClosePart()
	{
		_state = fcE_GuildMatch_UI_Type.None;
	}
	#endregion
	
	/// <summary>
	/// Any state other than request, wait or enter, such as None, leaves all three views hidden.
	/// </summary>
	public void SetUI(fcE_GuildMatch_UI_Type type)
	{
		_state = type;
		
		_go_request.SetActive(false);
		_go_wait.SetActive(false);
		_go_enter.SetActive(false);
		
		_CloseWindows();
		
		switch (_state)
		{
		case fcE_GuildMatch_UI_Type.request:
			_go_request.SetActive(true);
			_request_game.UpdateUI();
			break;
		case fcE_GuildMatch_UI_Type.wait:
			_go_wait.SetActive(true);
			_wait_game.SetGuildInfo();
			break;
		case fcE_GuildMatch_UI_Type.enter:
			_go_enter.SetActive(true);
			_enter_game.SetGuildInfo();
			break;
		}
	}

	void CloseSceneMove(bool close_by_mission=false)
	{
		// When close_by_mission is true, the scene change after the reverse tween is skipped.
		// CloseAni takes this path.
		_tp.Reverse(()=>
		{
			if (!close_by_mission)
				fcUIManager.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, 2);
		});
	}

	/// <summary>
	/// Collects members across chunked acks. It keeps its contents between requests and is cleared
	/// only by an ack flagged start.
	/// </summary>
	List<GuildWarMember> _member_list = new List<GuildWarMember>();
	public void ReqMemberList()
	{
		// With a continent key of zero or less, no request is sent and the window opens with null
		// data instead.
		if (fcPlayerInfo.Instance.p_guild_info._continent_key <= 0)
		{
			// A window that is already open is closed before it is reactivated with new data.
			if (_member_list_window.gameObject.activeSelf)
			{
				_member_list_window.Close();
			}
			
			_member_list_window.gameObject.SetActive(true);
			
			_member_list_window.SetData(null);
			
			return;
		}
		
		fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildMatch.Packet_GetGuildWarMembersReq();
	}
	public void SetGuildMemberList(fcPacket_GetGuildWarMembersAck data)
	{
		if (data.start)
		{
			_member_list.Clear();
		}
		
		// Only the first member_count entries are read, and entries the list already Contains are
		// skipped. For example, chunks of 3 and 2 members sharing one member give 4 entries.
		for (int i=0; i<data.member_count; ++i)
		{
			GuildWarMember member = data.members[i];
			if (!_member_list.Contains(member))
			{
				_member_list.Add(member);
			}
		}
		
		// The window is refreshed only on the chunk flagged end, using an array copy of the
		// accumulated list.
		if (data.end)
		{
			_SetMemberList();
		}
	}
	void _SetMemberList()
	{
		if (_member_list_window.gameObject.activeSelf)
		{
			_member_list_window.Close();
		}
		
		_member_list_window.gameObject.SetActive(true);
		
		_member_list_window.SetData(_member_list.ToArray());
	}
	
	public void CloseAni()
	{
		fcUIManager.Instance.p_stage_ui.p_mission_info.Onback();
		
		CloseSceneMove(true);
	}
	/// <summary>
	/// Runs the same checks as OnBack but closes every open window instead of stopping at the
	/// first.
	/// </summary>
	void _CloseWindows()
	{
		if (_member_list_window != null && _member_list_window.gameObject.activeSelf)
		{
			_member_list_window.Close();
		}
		if (_enter_window != null && _enter_window.gameObject.activeSelf)
		{
			_enter_window.Close();
		}
		if (_wait_game.p_buff_window != null && _wait_game.p_buff_window.gameObject.activeSelf)
		{
			_wait_game.p_buff_window.Close();
		}
		if (_enter_game.p_go_popup != null && _enter_game.p_go_popup.activeSelf)
		{
			_enter_game.ClosePopup();
		}
		if (_enter_game.p_reward_window != null && _enter_game.p_reward_window.gameObject.activeSelf)
		{
			_enter_game.p_reward_window.Close();
		}
	}
}
