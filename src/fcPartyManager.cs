using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Party state of the player: the party info, the party scene's parts (view, player list), the
/// invitation round trip over the community server, the local ready state, work queued while the
/// party scene is not shown, and the player lists of the deathmatch / ranking match loading screens.
///
/// Invitation (raid): the master sends CAST_PARTY_INVITATION; the invitee answers with
/// CAST_PARTY_ACCEPTANCE, CAST_PARTY_REJECTION or CAST_PARTY_NOT_AVAILABLE_PLAYER; on acceptance the
/// master keeps the name in p_party_invite_name and asks for the party (create, or "exists"); the
/// create reply sends CAST_PARTY_REQUEST_TO_ADD_PLAYER with the party number, and the invitee joins
/// with it. A deathmatch runs the same way with the CAST_DEATH_MATCH_* casts.
/// </summary>
public class fcPartyManager : fcSingleton<fcPartyManager>
{
	// Text keys of the messages this manager shows.
	const string _text_invite_popup = "GT_Party_System_Message_3";		// {Name} invites you to a party
	const string _text_rejected = "GT_Party_System_Message_4";			// {Name} declined the invitation
	const string _text_not_available = "GT_Party_System_Message_5";	// {Name} can not join now
	const string _text_failed_to_accept = "GT_Party_System_Message_6";	// joining the party failed
	const string _text_invite_sent = "GT_Party_System_Message_7";		// invitation sent to {Name}
	const string _text_ready_cancel_first = "GT_Party_System_Message_8";	// cancel ready first
	const string _text_invite_failed = "GT_Raid_System_Message_1";		// the player is not connected

	/// <summary>
	/// Codes sent with CAST_PARTY_REJECTION.
	/// </summary>
	const long _reject_busy = 1;
	const long _reject_declined = 2;

	fcPartyInfo _party_info = new fcPartyInfo();
	fcUIM_Party_View _party_view;
	fcUIM_Party_PlayerList _party_list;
	GameObject _ui_root;
	fcE_UI_TYPE _party_scene = fcE_UI_TYPE.None;

	List<char[]> _party_invite_name = new List<char[]>();
	Dictionary<ulong, string> _party_invite_account_no = new Dictionary<ulong, string>();
	List<string> _party_accept_reject_list = new List<string>();

	List<Action> _stack_invite_list = new List<Action>();
	List<ulong> _stack_member_info = new List<ulong>();
	List<fcPacket_NotifyPartyPlayerReadyAck> _stack_ready_info = new List<fcPacket_NotifyPartyPlayerReadyAck>();
	List<ulong> _stack_remove_member = new List<ulong>();

	List<DeathMatchPlayer> _death_match_loading_info = new List<DeathMatchPlayer>();
	List<RankingMatchPlayer> _ranking_match_loading_info = new List<RankingMatchPlayer>();

	/// <summary>
	/// Ready state of the local player (a member, not the master).
	/// </summary>
	public bool is_ready = false;

	/// <summary>
	/// Set by the party master's scene: called with true when no slot is free to invite into.
	/// </summary>
	public Action<bool> UpdateUI;

	#region Parameters
	public fcPartyInfo p_party_info { get { return _party_info; } }
	public fcUIM_Party_View p_party_view { get { return _party_view; } set { _party_view = value; } }
	public GameObject p_ui_root { get { return _ui_root; } set { _ui_root = value; } }
	public fcE_UI_TYPE p_party_scene { get { return _party_scene; } }
	public bool p_show_player_window { get; set; }

	/// <summary>
	/// The player list of the party scene, found under p_ui_root (or beside it).
	/// </summary>
	public fcUIM_Party_PlayerList p_party_list
	{
		get
		{
			if (_party_list == null && _ui_root != null)
			{
				_party_list = _ui_root.GetComponentInChildren<fcUIM_Party_PlayerList>(true);
				if (_party_list == null && _ui_root.transform.parent != null)
					_party_list = _ui_root.transform.parent.gameObject.GetComponentInChildren<fcUIM_Party_PlayerList>(true);
			}
			return _party_list;
		}
	}

	/// <summary>
	/// Names that accepted an invitation and wait for the add-player cast.
	/// </summary>
	public List<char[]> p_party_invite_name { get { return _party_invite_name; } }
	/// <summary>
	/// Account number to name of players invited by this master.
	/// </summary>
	public Dictionary<ulong, string> p_party_invite_account_no { get { return _party_invite_account_no; } }
	/// <summary>
	/// Senders whose invitation popup is open and not yet answered.
	/// </summary>
	public List<string> p_party_accept_reject_list { get { return _party_accept_reject_list; } }

	/// <summary>
	/// Invitations that came while another one was open; shown one after the other.
	/// </summary>
	public List<Action> p_stack_invite_list { get { return _stack_invite_list; } }
	public List<ulong> p_stack_member_info { get { return _stack_member_info; } }
	public List<fcPacket_NotifyPartyPlayerReadyAck> p_stack_ready_info { get { return _stack_ready_info; } }
	public List<ulong> p_stack_remove_member { get { return _stack_remove_member; } }

	public List<DeathMatchPlayer> p_death_match_loading_info { get { return _death_match_loading_info; } }
	public List<RankingMatchPlayer> p_ranking_match_loading_info { get { return _ranking_match_loading_info; } }
	#endregion

	/// <summary>
	/// No members, mission or ready state; the party number stays (the game asks for the members
	/// of its party after this, and clears p_party_info itself, or the number, where it leaves).
	/// </summary>
	public void Clear()
	{
		_party_info.p_member_info.Clear();
		_party_info._mission = null;
		_party_info.p_my_party_info = null;
		is_ready = false;
	}

	/// <summary>
	/// The party scene of the given type shows the party: its slots are filled from the members.
	/// </summary>
	public void SetData(fcE_UI_TYPE scene_type)
	{
		_party_scene = scene_type;

		// Without a party the player leads a party of one on the mission chosen.
		if (_party_info._mission == null)
			_party_info._mission = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
		if (_party_info.p_member_info.Count == 0 && _party_info._mission != null)
		{
			PartyPlayerInfo me = new PartyPlayerInfo();
			me.account_no = (ulong)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
			me.player_no = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no;
			me.is_master = true;
			me.connected = true;
			_party_info.AddMember(me);
		}

		if (p_party_list != null && _party_info._mission != null)
			p_party_list.SetPartyMember();
	}

	/// <summary>
	/// Runs the work queued while the party scene was not shown: member characters, removed
	/// members, ready changes and the next invitation.
	/// </summary>
	public void StackWork()
	{
		if (p_party_list != null && _party_info._mission != null)
		{
			p_party_list.SetPartyMember();

			Dictionary<ulong, fcOtherPlayerInfo> hero_info = fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info;
			Dictionary<ulong, List<ItemProperty>> equip_info = fcSingleton<fcPlayerInfo>.Instance.p_other_hero_equip_info;
			foreach (ulong player_no in _stack_member_info)
			{
				if (hero_info.ContainsKey(player_no) && equip_info.ContainsKey(player_no))
					p_party_list.SetCharacterData(hero_info[player_no], equip_info[player_no]);
			}
			_stack_member_info.Clear();

			foreach (ulong player_no in _stack_remove_member)
				p_party_list.RemovePartyMember(player_no, false);
			_stack_remove_member.Clear();

			foreach (fcPacket_NotifyPartyPlayerReadyAck ack in _stack_ready_info)
				SetReadyPlayer(ack.ready_player, ack.ready);
			_stack_ready_info.Clear();
		}

		_ShowNextInvite();
	}

	/// <summary>
	/// The party scene was left: its parts are gone.
	/// </summary>
	public void ClosePartyScene()
	{
		_party_view = null;
		_party_list = null;
		_ui_root = null;
		_party_scene = fcE_UI_TYPE.None;
		UpdateUI = null;
		p_show_player_window = false;
		_stack_member_info.Clear();
		_stack_remove_member.Clear();
		_stack_ready_info.Clear();
	}

	/// <summary>
	/// Builds the hero of another party member from the hero info the community server sent.
	/// </summary>
	public fcCharacter AddPartyMemberCharacter(fcOtherPlayerInfo data)
	{
		fcDataInfoCharacter data_character = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(data.hero_key, fcE_DATAINFO_TYPE.Character);
		if (data_character == null)
			return null;

		fcCharacterInfo info = new fcCharacterInfo();
		info._data_character = data_character;
		info._level = data.hero_level;
		info._name = fcNetManager.ConvertString(data.player_name);

		fcCharacter hero = new fcCharacter(data_character);
		hero.p_is_other_player = true;
		hero.Init(info);
		hero.p_vip = fcSingleton<fcDataManager>.Instance.GetVipLevel((int)data.vip_point);
		hero.p_player_level = data.player_level;
		return hero;
	}

	/// <summary>
	/// Sets a member's ready flag, on the party data, on its slot and, for the local player, on
	/// the scene's start button.
	/// </summary>
	public void SetReadyPlayer(ulong player_no, bool ready)
	{
		fcPartyMemeberInfo member;
		if (_party_info.p_member_info.TryGetValue(player_no, out member) && member.player_info != null)
			member.player_info.ready = ready;

		fcUIM_Party_PlayerList_Item item = _FindItem(player_no);
		if (item != null)
			item.IsReady(ready);

		if (player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
		{
			is_ready = ready;
			if (_party_scene == fcE_UI_TYPE.M_Raid && _party_info.p_my_party_info != null && fcSingleton<fcUIManager>.Instance.p_raid_ui != null)
				fcSingleton<fcUIManager>.Instance.p_raid_ui.SetReadyPlayer(ready);
		}
	}

	/// <summary>
	/// True while the local player is ready; the player is told to cancel it first.
	/// </summary>
	public bool CheckReady()
	{
		if (is_ready == false)
			return false;

		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText(_text_ready_cancel_first), fcE_MESSAGE_BOX_TYPE.OK);
		return true;
	}

	/// <summary>
	/// True when any slot of the party scene is in the given state; for Ready, when a member (not
	/// the master) is not ready yet.
	/// </summary>
	public bool GetStateCheck(fcE_Party_Player_State state)
	{
		foreach (fcUIM_Party_PlayerList_Item item in _Items())
		{
			if (state == fcE_Party_Player_State.Ready)
			{
				if (item.p_member_info != null && item.p_member_info.player_info != null && !item.p_member_info.player_info.is_master && item.p_state != state)
					return true;
			}
			else if (item.p_state == state)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Index of the first slot that is empty and not held for an invitation; 0 when there is none.
	/// </summary>
	public int GetEmptyIndex()
	{
		int index = 0;
		foreach (fcUIM_Party_PlayerList_Item item in _Items())
		{
			if (item.p_state != fcE_Party_Player_State.Normal || string.IsNullOrEmpty(item.p_sender_name) == false)
				continue;
			if (index == 0 || item.p_index < index)
				index = item.p_index;
		}
		return index;
	}

	/// <summary>
	/// Tells the master's scene whether the invite button is closed (no free slot).
	/// </summary>
	public void SetInviteButton()
	{
		if (UpdateUI == null || p_party_list == null)
			return;
		if (_party_info.p_my_party_info == null || _party_info.p_my_party_info.player_info.is_master == false)
			return;

		UpdateUI(p_party_list.GetEnptyPlayer() == false);
	}

	/// <summary>
	/// A member came back from its battle.
	/// </summary>
	public void FinishBattle(ulong player_no)
	{
		if (p_party_list != null)
			p_party_list.SetFinishBattle(player_no);
	}

	/// <summary>
	/// The master withdraws an invitation: the slot is freed and the invitee is told.
	/// </summary>
	public void SetPartyRejection(string name, fcE_COMMUNITY_CAST_TYPE cast_type)
	{
		if (string.IsNullOrEmpty(name))
			return;

		_FreeInviteSlot(name);
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(name, cast_type, (long)_party_info._no);
	}

	#region Invitation, invitee side
	/// <summary>
	/// An invitation to a raid party for the mission of the given key.
	/// </summary>
	public void SuccessCastPartyInvitation(char[] sender_name, int mission_key)
	{
		string name = fcNetManager.ConvertString(sender_name);
		if (_RejectInvitation(sender_name, name, () => SuccessCastPartyInvitation(sender_name, mission_key)))
			return;

		fcDataInfoMission mission = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
		if (mission == null)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REJECTION, _reject_busy);
			return;
		}

		_ShowInvitePopup(name, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
		{
			_party_accept_reject_list.Remove(name);
			if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
			{
				_party_info._mission = mission;
				fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(mission);
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_ACCEPTANCE, mission_key);
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REJECTION, _reject_declined);
			}
			_ShowNextInvite();
		});
	}

	/// <summary>
	/// An invitation to a deathmatch party on the given map.
	/// </summary>
	public void SuccessCastDeathMatchInvitation(char[] sender_name, int map_key, int mode)
	{
		string name = fcNetManager.ConvertString(sender_name);
		if (_RejectInvitation(sender_name, name, () => SuccessCastDeathMatchInvitation(sender_name, map_key, mode)))
			return;

		fcDataInfoMission mission = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(map_key, fcE_DATAINFO_TYPE.Mission);
		if (mission == null)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REJECTION, _reject_busy);
			return;
		}

		_ShowInvitePopup(name, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
		{
			_party_accept_reject_list.Remove(name);
			if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
			{
				_party_info._mission = mission;
				fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(mission);
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastBinary16_Death_Match_Req(name, fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_ACCEPTANCE, map_key, mode);
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REJECTION, _reject_declined);
			}
			_ShowNextInvite();
		});
	}

	/// <summary>
	/// The master made the party: join it.
	/// </summary>
	public void SuccessCastPartyRequestToAddPlayer(ulong party_no)
	{
		if (_party_info._mission == null)
			return;
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_AddRaidPartyPlayerReq(party_no);
	}

	public void SuccessCastDeathMatchRequestToAddPlayer(ulong party_no)
	{
		if (_party_info._mission == null)
			return;
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_AddDeathMatchPartyPlayerReq(party_no);
	}

	/// <summary>
	/// The master could not take this player into the party.
	/// </summary>
	public void SuccessCastPartyFailedToAccept()
	{
		Clear();
		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText(_text_failed_to_accept), fcE_MESSAGE_BOX_TYPE.OK);
	}

	/// <summary>
	/// The acceptance did not reach the master.
	/// </summary>
	public void ErrorCastPartyAccept()
	{
		Clear();
		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText(_text_failed_to_accept), fcE_MESSAGE_BOX_TYPE.OK);
	}
	#endregion

	#region Invitation, master side
	/// <summary>
	/// The invitation reached the player: its slot waits for the answer.
	/// </summary>
	public void ReturningCastPartyInvitation(char[] receiver_name, ulong receiver_account_no)
	{
		string name = fcNetManager.ConvertString(receiver_name);
		_party_invite_account_no[receiver_account_no] = name;

		foreach (fcUIM_Party_PlayerList_Item item in _Items())
		{
			if (item.p_sender_name == name && item.p_state == fcE_Party_Player_State.Normal)
			{
				item.SetUI(fcE_Party_Player_State.Inviting);
				break;
			}
		}

		fcGameText.SetText(_text_invite_sent);
		fcGameText.Replace("{Name}", name);
		fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(fcGameText.p_temp_text, fcColor._color_Battle_message, 5f);
	}

	/// <summary>
	/// The invited player is not connected.
	/// </summary>
	public void ErrorCastPartyInvitation(char[] receiver_name)
	{
		_FreeInviteSlot(fcNetManager.ConvertString(receiver_name));
		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText(_text_invite_failed), fcE_MESSAGE_BOX_TYPE.OK);
	}

	/// <summary>
	/// The invited player accepted: ask for the party; its reply sends the add-player cast.
	/// </summary>
	public void SuccessCastPartyAcceptance(char[] sender_name, ulong sender_account_no)
	{
		if (_party_info._mission == null)
			return;

		_AddAccepted(sender_name, sender_account_no);
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_CreateRaidPartyReq(_party_info._mission._key);
	}

	public void SuccessCastDeathMatchAcceptance(char[] sender_name, ulong sender_account_no, int mode)
	{
		if (_party_info._mission == null)
			return;

		_AddAccepted(sender_name, sender_account_no);
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_CreateDeathMatchPartyReq();
	}

	/// <summary>
	/// The invited player declined.
	/// </summary>
	public void SuccessCastPartyRejection(char[] sender_name, int error)
	{
		string name = fcNetManager.ConvertString(sender_name);
		_FreeInviteSlot(name);
		_ShowNameMessage(error == _reject_busy ? _text_not_available : _text_rejected, name);
	}

	/// <summary>
	/// The other side can not take part any more: a master withdrew the invitation (its popup is
	/// dropped) or an invited player is busy (its slot is freed).
	/// </summary>
	public void SuccessCastPartyNotAvailablePlayer(char[] sender_name)
	{
		string name = fcNetManager.ConvertString(sender_name);
		if (_party_accept_reject_list.Remove(name))
		{
			fcSingleton<fcUIManager>.Instance.p_top_message_box.Close();
			_ShowNextInvite();
			return;
		}

		_FreeInviteSlot(name);
		_ShowNameMessage(_text_not_available, name);
	}
	#endregion

	void _AddAccepted(char[] sender_name, ulong sender_account_no)
	{
		string name = fcNetManager.ConvertString(sender_name);
		_party_invite_account_no[sender_account_no] = name;
		_party_invite_name.Add(sender_name);
	}

	/// <summary>
	/// Answers an invitation at once when the player can't take it: busy (not in the main scene,
	/// in a party, on the party scene or its loading), blocked. An invitation that comes while
	/// another popup is open waits in p_stack_invite_list.
	/// </summary>
	bool _RejectInvitation(char[] sender_name, string name, Action show_later)
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene
			|| _party_info._no > 0
			|| fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Raid
			|| fcSingleton<fcUIManager>.Instance.p_party_loading.p_is_active)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REJECTION, _reject_busy);
			return true;
		}

		if (fcSingleton<fcUserConfig>.Instance.p_block_name_list.Contains(name))
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REJECTION, _reject_declined);
			return true;
		}

		if (_party_accept_reject_list.Count > 0)
		{
			_stack_invite_list.Add(show_later);
			return true;
		}

		return false;
	}

	void _ShowInvitePopup(string name, Callback_1 answer)
	{
		_party_accept_reject_list.Add(name);

		fcGameText.SetText(_text_invite_popup);
		fcGameText.Replace("{Name}", name);
		fcSingleton<fcUIManager>.Instance.p_top_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, answer);
	}

	void _ShowNextInvite()
	{
		if (_stack_invite_list.Count == 0 || _party_accept_reject_list.Count > 0)
			return;

		Action next = _stack_invite_list[0];
		_stack_invite_list.RemoveAt(0);
		next();
	}

	void _ShowNameMessage(string key, string name)
	{
		fcGameText.SetText(key);
		fcGameText.Replace("{Name}", name);
		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
	}

	/// <summary>
	/// Frees the slot held for an invitation to this name and forgets the invitation.
	/// </summary>
	void _FreeInviteSlot(string name)
	{
		ulong account_no = 0;
		bool found = false;
		foreach (KeyValuePair<ulong, string> pair in _party_invite_account_no)
		{
			if (pair.Value == name)
			{
				account_no = pair.Key;
				found = true;
				break;
			}
		}
		if (found)
			_party_invite_account_no.Remove(account_no);

		foreach (fcUIM_Party_PlayerList_Item item in _Items())
		{
			if (item.p_sender_name != name || item.p_member_info != null)
				continue;
			item.RemoveMember();
		}

		SetInviteButton();
	}

	fcUIM_Party_PlayerList_Item _FindItem(ulong player_no)
	{
		foreach (fcUIM_Party_PlayerList_Item item in _Items())
		{
			if (item.p_member_info != null && item.p_member_info.player_info != null && item.p_member_info.player_info.player_no == player_no)
				return item;
		}
		return null;
	}

	fcUIM_Party_PlayerList_Item[] _Items()
	{
		if (p_party_list == null)
			return new fcUIM_Party_PlayerList_Item[0];
		return p_party_list.gameObject.GetComponentsInChildren<fcUIM_Party_PlayerList_Item>(true);
	}
}
