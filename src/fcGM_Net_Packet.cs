/*
 * Client-side handlers for server acknowledgement packets covering friends, announcements, other
 * players' profiles, rankings, herald broadcasts, events and the guild list. Each class derives
 * from fcGameMessage. SetData decodes the raw bytes through the matching fcPacket type's
 * ByteToPacket, then either keeps the fields for Update or applies them at once, and every Update
 * returns false. All effects go through shared singletons such as fcNetManager, fcUIManager,
 * fcPlayerInfo, fcDataManager, fcEventManager and fcGameText. Handlers that keep fields need
 * SetData to run before Update, and multi-part replies use start and end flags to reset and finish
 * the data they accumulate.
 */
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Handles the reply to accepting a friend request. SetData copies the result and the new friend's
/// account number, player number and name, and Update reacts to the result.
/// </summary>
public class fcGM_Net_Packet_AcceptBuddyAck : fcGameMessage
{
	/// <summary>
	/// Server result code. Update treats 0 as success, 1 to 3 as errors with their own text, and
	/// anything else as a generic error.
	/// </summary>
	private int _result = 0;

	private UInt64	_player_account_no	= 0;	

	private UInt64	_player_no			= 0;

	private string	_name				= string.Empty;
	
	public fcGM_Net_Packet_AcceptBuddyAck() { }

	public override void SetData(byte[] pData)
	{
		fcPacket_AcceptBuddyAck ack = new fcPacket_AcceptBuddyAck();
		ack.ByteToPacket(pData);

		_result				= ack.result;
		_player_account_no	= ack.buddy_account_no;
		_player_no			= ack.buddy_player_no;
		// The converted name is what Update passes to Packet_UnicastScalarReq as the target.
		_name				= fcNetManager.ConvertString(ack.buddy_name);
	}

	public override bool Update()
	{
		// On success the friend is registered for friend scalar-group updates and told of the
		// acceptance by name, with this player's account number. The request is then removed from
		// the received-requests list by player number.
		switch(_result)
		{
		case 0:
			// The unsigned account number is cast to Int64, so values above Int64.MaxValue come
			// out negative.
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_FRIEND, (Int64)(_player_account_no));
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(_name, fcE_COMMUNITY_CAST_TYPE.CAST_FRIEND_ACCEPTED, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no);
			fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_receive_scrollview.DeleteItem(_player_no);
			break;
		case 1:
		case 2:
		case 3:
			// The text key is built from the code, so result 2 looks up GT_Friend_Accept_Error_2.
			// A new code in this range needs a matching game text entry.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Friend_Accept_Error_" + _result), fcE_MESSAGE_BOX_TYPE.OK, null);
			break;
		default:
			// Any other non-zero code, negative ones included, falls back to the default error
			// text.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Friend_Accept_Error_Default"), fcE_MESSAGE_BOX_TYPE.OK, null);
			break;
		}		

		return false;
	}
}

/// <summary>
/// Handles the reply to refusing a friend request. On result 0 the request is removed from the
/// received list by player number; otherwise a refusal error box is shown.
/// </summary>
public class fcGM_Net_Packet_RefuseBuddyAck : fcGameMessage
{
	private int _result = 0;
	
	private UInt64 _player_no	= 0;
	
	public fcGM_Net_Packet_RefuseBuddyAck() {}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_RefuseBuddyAck ack = new fcPacket_RefuseBuddyAck();
		ack.ByteToPacket(pData);
		
		_result 	= ack.result;
		_player_no 	= ack.buddy_player_no;
	}
	
	public override bool Update()
	{
		if( _result == 0 )
		{
			fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_receive_scrollview.DeleteItem( _player_no );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(
				fcSingleton<fcGameText>.Instance.GetText("GT_Friend_Refuse_Error"),
				fcE_MESSAGE_BOX_TYPE.OK,
				null
			);
		}
		
		return false;
	}
}

/// <summary>
/// Handles the reply to withdrawing a sent friend request. It removes the request from the
/// sent-requests list on success and shows a message box otherwise.
/// </summary>
public class fcGM_Net_Packet_CancelBuddyRequestAck : fcGameMessage
{
	private int _result = 0;
	
	private UInt64 _player_no	= 0;
	
	public fcGM_Net_Packet_CancelBuddyRequestAck() {}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_CancelBuddyRequestAck ack = new fcPacket_CancelBuddyRequestAck();
		ack.ByteToPacket(pData);
		
		_result 	= ack.result;
		_player_no 	= ack.buddy_player_no;
	}
	
	public override bool Update()
	{
		if( _result == 0 )
		{
			fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_request_scrollview.DeleteItem( _player_no );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(
				fcSingleton<fcGameText>.Instance.GetText("GT_Friend_Request_Cancel"),
				fcE_MESSAGE_BOX_TYPE.OK,
				null
			);
		}
		
		return false;
	}
}

/// <summary>
/// Handles friend search results, which SetData collects and Update shows only when the friend
/// screen is open on the matching tab.
/// </summary>
public class fcGM_Net_Packet_SearchBuddyAck : fcGameMessage
{
	private int _result = 0;
	
	private List<BuddyInfo> _search_list = new List<BuddyInfo>();
	
	public fcGM_Net_Packet_SearchBuddyAck() {}
	
	public override void SetData(byte[] pData)
	{		
		fcPacket_SearchBuddyAck ack = new fcPacket_SearchBuddyAck();
		ack.ByteToPacket(pData);
		
		// Only the first search_count entries of search_buddies are read. An entry already in the
		// list, as judged by List.Contains and so by BuddyInfo's equality, is added once.
		for(int i = 0; i < ack.search_count; ++i)
		{
			if(false == _search_list.Contains(ack.search_buddies[i]))
				_search_list.Add(ack.search_buddies[i]);
		}
	}
	
	public override bool Update()
	{
		if( _result == 0 )
		{
			// An empty result list shows the same search error as a failure code.
			if(_search_list.Count > 0)
			{
				// The results are shown only when the UI manager's current UI type, part and
				// notify sub-tab equal these fixed values. On any other screen they are dropped
				// without a message.
				if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == 61 && fcSingleton<fcUIManager>.Instance.m_iCurPart == 20 && fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_now_subTab == 0)
				{
					fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_recommend_scrollview.AddSearchItem(_search_list);
				}
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Friend_Seach_Error", 
					fcE_MESSAGE_BOX_TYPE.OK, null);
			}
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Friend_Seach_Error", 
					fcE_MESSAGE_BOX_TYPE.OK, null);
		}
		
		return false;
	}
}

/// <summary>
/// Handles the reply to sending help to a friend. A failure code leaves the UI unchanged and shows
/// no message.
/// </summary>
public class fcGM_Net_Packet_HelpBuddyAck : fcGameMessage
{
	private int _result = 0;
	
	private UInt64	_player_no	= 0;
	
	public fcGM_Net_Packet_HelpBuddyAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_HelpBuddyAck ack = new fcPacket_HelpBuddyAck();
		ack.ByteToPacket(pData);
		
		_result		= ack.result;
		_player_no	= ack.buddy_player_no;
	}
	
	public override bool Update()
	{
		if( _result == 0 )
		{
			// Player number 0 makes the client request the whole buddy list again, rather than
			// update one friend's row through SendStamina.
			if(_player_no == 0)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_BuddyListReq();
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.p_gamefriend_scrollview.SendStamina( _player_no );
			}

		}
		
		return false;
	}
}
/// <summary>
/// Handles the reply to collecting help from friends. _is_all chooses between updating one friend's
/// row and reloading the whole buddy list.
/// </summary>
public class fcGM_Net_Packet_ReceiveBuddyHelpAck : fcGameMessage
{
	private int _result = 0;
	
	private UInt64 _player_no = 0;
	
	private byte _is_all = 0;
	
	public fcGM_Net_Packet_ReceiveBuddyHelpAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_ReceiveBuddyHelpAck ack = new fcPacket_ReceiveBuddyHelpAck();
		ack.ByteToPacket(pData);
		
		_result		= ack.result;
		_player_no	= ack.buddy_player_no;
		_is_all		= ack.is_all;
	}
	
	public override bool Update()
	{
		if( _result == 0 )
		{
			// A value of 0 updates the single row of the friend in _player_no through
			// ReceivePoint. Any other value requests the full buddy list.
			if( _is_all == 0 )
			{
				fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.p_gamefriend_scrollview.ReceivePoint( _player_no );
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_BuddyListReq();
			}
		}
		
		return false;
	}
}
/// <summary>
/// Stores recommended-friend replies, and in Update merges them into the player's recommendation
/// dictionary, keyed by name.
/// </summary>
public class fcGM_Net_Packet_RecommendBuddyListAck : fcGameMessage
{
	private fcPacket_RecommendBuddyListAck _ack = null;

	public fcGM_Net_Packet_RecommendBuddyListAck() {}

	public override void SetData(byte[] pData)
	{
		fcPacket_RecommendBuddyListAck ack = new fcPacket_RecommendBuddyListAck();
		ack.ByteToPacket(pData);
		
		_ack = ack;
	}

	public override bool Update ()
	{
		// Without a friend UI the packet is dropped and the recommendation dictionary is left as
		// it was.
		if(null == fcSingleton<fcUIManager>.Instance.p_friend_ui)
		{
			return false;
		}
		
		// _ack is set only by SetData, so SetData must have run first. A name is skipped if it is
		// the player's own, already a friend, already requested or already received. It is added
		// only if not yet recommended, so repeated replies do not duplicate entries.
		for(int i = 0; i < _ack.buddy_count; ++i)
		{
			string name = fcNetManager.ConvertString(_ack.buddy_info[i].name);
			
			if(name == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name)
			{
				continue;
			}
			else if(fcSingleton<fcPlayerInfo>.Instance.p_game_friend_list.ContainsKey(name))
			{
				continue;
			}
			else if(fcSingleton<fcPlayerInfo>.Instance.p_request_friend_list.ContainsKey(name))
			{
				continue;
			}
			else if(fcSingleton<fcPlayerInfo>.Instance.p_friend_info._receive_friend_list.ContainsKey(name))
			{
				continue;
			}
			
			if(false == fcSingleton<fcPlayerInfo>.Instance.p_recommend_friend_list.ContainsKey(name))
			{
				fcSingleton<fcPlayerInfo>.Instance.p_recommend_friend_list.Add(name, _ack.buddy_info[i]);
			}
		}
		
		// The recommendation list view is rebuilt only under the same screen check used for search
		// results. Otherwise the data waits in p_recommend_friend_list.
		if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == 61 && fcSingleton<fcUIManager>.Instance.m_iCurPart == 20 && fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_now_subTab == 0)
		{
			fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_notify.p_recommend_scrollview.AddItemList();
		}
		
		return false;
	}
}
/// <summary>
/// Shows server announcements in the system chat and the on-screen notice. The string constructor
/// does the same for a message made on the client.
/// </summary>
public class fcGM_Net_Packet_AnnounceAck : fcGameMessage
{
	public fcGM_Net_Packet_AnnounceAck() {}
	
	public fcGM_Net_Packet_AnnounceAck(string s)
	{
		// The notify emoticon and a space are prefixed, so these lines match those built in
		// SetData.
		string msg = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Notify) + " "; 
		msg += s;
		
		fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.System, msg);
		fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(msg, fcColor._GM_message, 5.0f, 40);
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_AnnounceAck ack = new fcPacket_AnnounceAck();
		ack.ByteToPacket(pData);
		
		string msg = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Notify) + " "; 
		msg += fcNetManager.ConvertString(ack.message);
		
		// A start packet clears the per-language announcement store, so a multi-part announcement
		// replaces the previous one instead of adding to it.
		if( ack.start )
		{
			fcSingleton<fcUIManager>.Instance.p_announce_info.Clear();
			fcSingleton<fcUIManager>.Instance.p_do_notify = false;
		}

		// Each part is stored under its language code and also shown at once.
		fcSingleton<fcUIManager>.Instance.p_announce_info.Add(ack.language, msg);
		
		fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.System, msg);
		fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(msg, fcColor._GM_message, 5.0f, 40);

		fcSingleton<fcUIManager>.Instance.p_do_notify = true;
		
		if( true == ack.end )
		{
			if(false == fcSingleton<fcUIManager>.Instance.p_do_notify)
			{
			    int key = 0;
				msg = string.Empty;
				
		    	if( fcSingleton<fcUIManager>.Instance.p_announce_info.TryGetValue(key, out msg)
		    		&& null != msg
		    		&& msg.Length > 0)
				{
					fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.System, msg);
					fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(msg, fcColor._GM_message, 5.0f, 40);
					
					fcSingleton<fcUIManager>.Instance.p_do_notify = true;
				}
			}
		}
	}
	
	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Fills the hero part of another player's profile entry, creating the entry on first use.
/// </summary>
public class fcGM_Net_Packet_GetHeroInfoAck : fcGameMessage
{
	public fcGM_Net_Packet_GetHeroInfoAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetHeroInfoAck ack = new fcPacket_GetHeroInfoAck();
		ack.ByteToPacket( pData );

		// GetHeroInfoAck, GetPlayerInfoAck and GetPlayerGuildInfoAck each create the entry keyed
		// by receiver_player_no when it is missing, then set only their own fields. The three
		// replies can therefore arrive in any order.
		if(false == fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info.ContainsKey(ack.receiver_player_no))
		{
			fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info.Add(ack.receiver_player_no, new fcOtherPlayerInfo());
		}
		
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].receiver_player_no	= ack.receiver_player_no;
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].receiver_hero_no	= ack.receiver_hero_no;
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].hero_key			= ack.hero_key;
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].hero_level			= ack.hero_level;
	}

	public override bool Update()
	{
		return false;
	}
}

public class fcGM_Net_Packet_SelectPlayerInfoAck : fcGameMessage
{
	public fcGM_Net_Packet_SelectPlayerInfoAck() { }

	public override void SetData(byte[] pData)
	{
		fcPacket_SelectPlayerInfoAck ack = new fcPacket_SelectPlayerInfoAck();
		ack.ByteToPacket( pData );
	}

	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Fills the name, level, nation code and frame number of another player's profile entry.
/// </summary>
public class fcGM_Net_Packet_GetPlayerInfoAck : fcGameMessage
{
	public fcGM_Net_Packet_GetPlayerInfoAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetPlayerInfoAck ack = new fcPacket_GetPlayerInfoAck();
		ack.ByteToPacket( pData );

		if(false == fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info.ContainsKey(ack.receiver_player_no))
		{
			fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info.Add(ack.receiver_player_no, new fcOtherPlayerInfo());
		}
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].player_name = ack.player_name;
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].player_level = ack.player_level;
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].nation_code = ack.nation_code;
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].frame_no = ack.frame_no;
	}
	
	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Fills the guild number, name and symbol of another player's profile entry.
/// </summary>
public class fcGM_Net_Packet_GetPlayerGuildInfoAck : fcGameMessage
{
	public fcGM_Net_Packet_GetPlayerGuildInfoAck() { }

	public override void SetData(byte[] pData)
	{
		fcPacket_GetPlayerGuildInfoAck ack = new fcPacket_GetPlayerGuildInfoAck();
		ack.ByteToPacket( pData );
		
		if(false == fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info.ContainsKey(ack.receiver_player_no))
		{
			fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info.Add(ack.receiver_player_no, new fcOtherPlayerInfo());
		}
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].guild_no	= ack.guild_no;
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].guild_name	= ack.guild_name;
		fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.receiver_player_no].guild_symbol = ack.guild_symbol;
	}

	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Collects another player's equipped items over one or more packets. On the last packet it copies
/// their VIP point count into the profile entry.
/// </summary>
public class fcGM_Net_Packet_GetHeroEquipItemListAck : fcGameMessage
{
	public fcGM_Net_Packet_GetHeroEquipItemListAck() { }

	public override void SetData(byte[] pData)
	{
		fcPacket_GetHeroEquipItemListAck ack = new fcPacket_GetHeroEquipItemListAck();
		ack.ByteToPacket( pData );
		
		// A start packet replaces any earlier list for that owner. A later part with no prior
		// start would hit a missing key in the indexer below and throw KeyNotFoundException.
		if(ack.start)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.p_other_hero_equip_info.ContainsKey(ack.owner_player_no))
			{
				fcSingleton<fcPlayerInfo>.Instance.p_other_hero_equip_info.Remove(ack.owner_player_no);
			}
			fcSingleton<fcPlayerInfo>.Instance.p_other_hero_equip_info.Add(ack.owner_player_no, new List<ItemProperty>());
		}

		for(int i = 0; i < ack.item_count; ++i)
		{
			// Items with a position of 0 or below are left out of the list.
			if( ack.item_list[i].position <= 0)
				continue;
			
			fcSingleton<fcPlayerInfo>.Instance.p_other_hero_equip_info[ack.owner_player_no].Add(ack.item_list[i]);
		}
		
		// The VIP lookup runs only after the end packet, and only if a profile entry for the owner
		// exists. The first item whose key matches the VIPPoint game-point key supplies its
		// stack_count; if none matches, vip_point keeps its old value.
		if(true == ack.end && fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info.ContainsKey(ack.owner_player_no))
		{
			int key = fcSingleton<fcDataManager>.Instance._other_data.GetGamePointTypeKey(fcE_ITEM_GAMEPOINT_TYPE.VIPPoint);
			
			foreach(ItemProperty item in fcSingleton<fcPlayerInfo>.Instance.p_other_hero_equip_info[ack.owner_player_no])
			{
				if(item.key != key)
					continue;
				
				fcSingleton<fcPlayerInfo>.Instance.p_other_hero_info[ack.owner_player_no].vip_point = item.stack_count;
				break;
			}
		}
	}

	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Collects another player's skills over one or more packets and passes them to the other-player
/// window while that window is shown.
/// </summary>
public class fcGM_Net_Packet_GetHeroSkillListAck : fcGameMessage
{
	/// <summary>
	/// The list belongs to this handler instance, so parts are combined only while the same
	/// instance receives them, and a start packet clears it.
	/// </summary>
	private List<SkillInfo> _skills = new List<SkillInfo>();
	
	public fcGM_Net_Packet_GetHeroSkillListAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetHeroSkillListAck ack = new fcPacket_GetHeroSkillListAck();
		ack.ByteToPacket( pData );
		
		if(ack.start)
		{
			_skills.Clear();
		}
		
		for(int i=0; i<ack.skill_info_count; ++i)
		{
			_skills.Add(ack.skill_info[i]);
		}
		
		// Each part sends the whole list so far, together with the start and end flags, so the
		// window can tell a first part from a final one. If the window is missing or hidden, the
		// data is kept here but not shown.
		if(fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window != null &&
			fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.gameObject.activeSelf)
		{
			fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.SetLoading();
			fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.SetSkillData(_skills, ack.start, ack.end);
		}
	}

	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Hands ranking data to the other-player window, refreshing the rank labels only when that part is
/// visible.
/// </summary>
public class fcGM_Net_Packet_Packet_GetPlayerRankingAck : fcGameMessage
{
	public fcGM_Net_Packet_Packet_GetPlayerRankingAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetPlayerRankingAck ack = new fcPacket_GetPlayerRankingAck();
		ack.ByteToPacket( pData );
		
		// If the window does not exist the data is dropped. The ranking-match and endless-score
		// handlers below follow the same pattern.
		if(fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window != null)
		{
			fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.SetLoading();
			fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_ranking_data = ack;
			if(fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_part_player_rank.gameObject.activeSelf)
			{
				fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_part_player_rank.UpdateLabel();
			}
		}
	}
	
	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Same flow as the ranking handler, with the data stored in p_rankingmatch_data.
/// </summary>
public class fcGM_Net_Packet_GetPlayerRankingMatchAck : fcGameMessage
{
	public fcGM_Net_Packet_GetPlayerRankingMatchAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetPlayerRankingMatchAck ack = new fcPacket_GetPlayerRankingMatchAck();
		ack.ByteToPacket( pData );
		
		if(fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window != null)
		{
			fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.SetLoading();
			fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_rankingmatch_data = ack;
			if(fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_part_player_rank.gameObject.activeSelf)
			{
				fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_part_player_rank.UpdateLabel();
			}
		}
	}
	
	public override bool Update()
	{
		return false;
	}
}

public class fcGM_Net_BroadcastBinary32Ack : fcGameMessage
{	
	public fcGM_Net_BroadcastBinary32Ack() {}
	
	public fcGM_Net_BroadcastBinary32Ack(string name, fcE_COMMUNITY_CAST_TYPE type, int key) 
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_BroadcastBinary32Ack ack = new fcPacket_BroadcastBinary32Ack();
		ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Turns herald broadcasts into chat lines in the All channel. SetData decodes the cast type and
/// payload from the server, and the four-argument constructor raises the same messages from values
/// already on the client.
/// </summary>
public class fcGM_Net_BroadcastBinary64Ack : fcGameMessage
{	
	public fcGM_Net_BroadcastBinary64Ack() {}
	
	public fcGM_Net_BroadcastBinary64Ack(string name, fcE_COMMUNITY_CAST_TYPE type, int obtain_key, int key) 
	{
		// Only the item-obtained and angel-stone grade-up cast types are handled here; other types
		// do nothing. For items, obtain_key is passed on as the mission key.
		switch(type)
		{
		case fcE_COMMUNITY_CAST_TYPE.CAST_HERALD_OBTAIN_EQUIPMENT_ITEM:
			Herald_GetItem(name, obtain_key, key);
			break;
			
        case fcE_COMMUNITY_CAST_TYPE.CAST_HERALD_ANGELSTONE_GRADE_UP:
            herald_skill(name, key);
            break;
		}
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_BroadcastBinary64Ack ack = new fcPacket_BroadcastBinary64Ack();
		ack.ByteToPacket(pData);

		// The binary payload is read with a layout chosen by cast type. HeraldObject gives a name
		// and object key, HeraldName only a name, and HeraldSubjectObject a name, subject key and
		// object key. Cast types not listed are ignored.
		switch((fcE_COMMUNITY_CAST_TYPE)ack.cast_type)
		{
		case fcE_COMMUNITY_CAST_TYPE.CAST_HERALD_ANGELSTONE_GRADE_UP:
            HeraldObject ho = new HeraldObject();
		    fcByteStream ms = new fcByteStream(ack.binary);
			ho.Deserialize(ref ms);
            herald_skill(fcNetManager.ConvertString(ho.name), ho.object_key);
            break;

		case fcE_COMMUNITY_CAST_TYPE.CAST_HERALD_WORLD_BOSS_RANKING_REWARD:
			HeraldName hn1 = new HeraldName();
		    fcByteStream ms1 = new fcByteStream(ack.binary);
			hn1.Deserialize(ref ms1);
            herald_WorldBossReward(fcNetManager.ConvertString(hn1.name));
            break;

		case fcE_COMMUNITY_CAST_TYPE.CAST_HERALD_DEATH_MATCH_RANKING_REWARD:
			HeraldName hn2 = new HeraldName();
		    fcByteStream ms2 = new fcByteStream(ack.binary);
			hn2.Deserialize(ref ms2);
			herald_DeathMatchReward(fcNetManager.ConvertString(hn2.name));
            break;

		case fcE_COMMUNITY_CAST_TYPE.CAST_HERALD_RANKING_MATHC_RANKING_REWARD:
			HeraldName hn3 = new HeraldName();
		    fcByteStream ms3 = new fcByteStream(ack.binary);
			hn3.Deserialize(ref ms3);
			herald_RankingMatchReward(fcNetManager.ConvertString(hn3.name));
            break;

		case fcE_COMMUNITY_CAST_TYPE.CAST_HERALD_GAMBLE_GET_ANCIENT_ARTIFACT:
			HeraldObject ho2 = new HeraldObject();
		    fcByteStream ms4 = new fcByteStream(ack.binary);
			ho2.Deserialize(ref ms4);
			herald_GambleGetAncientArtifact(fcNetManager.ConvertString(ho2.name), ho2.object_key);
            break;

		case fcE_COMMUNITY_CAST_TYPE.CAST_HERALD_OBTAIN_EQUIPMENT_ITEM:
            HeraldSubjectObject hso = new HeraldSubjectObject();
		    fcByteStream ms5 = new fcByteStream(ack.binary);
			hso.Deserialize(ref ms5);
			// The subject key is passed as the mission key and the object key as the item key.
			Herald_GetItem(fcNetManager.ConvertString(hso.name), hso.subject_key, hso.object_key);
			break;
		}
	}
    
    
    /// <summary>
    /// Builds the angel-stone message from the skill's data entry. If no skill exists for the key,
    /// nothing is posted.
    /// </summary>
    void herald_skill(string name, int key){
        fcDataInfoSkill info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(key, fcE_DATAINFO_TYPE.Skill);
        
        if(info == null)
            return;
        
        // The first Replace call takes the text key and the later ones only a placeholder and
        // value, and the finished text is read from fcGameText.p_temp_text. These calls must stay
        // together and in this order before p_temp_text is read.
        fcGameText.Replace("GT_Herald_AngelStone", "{name}", name);
        fcGameText.Replace("{skill}", info.p_name);
        int g = 6;
        fcGameText.Replace("{g}", g.ToString());
		
		string msg = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Herald) + " "; 
		msg += fcGameText.p_temp_text;
        fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, msg);
    }

    /// <summary>
    /// Posts the world boss reward message naming the player. The three reward helpers differ only
    /// in their text key.
    /// </summary>
    void herald_WorldBossReward(string name)
    {
        fcGameText.Replace("GT_Herald_WorldBoss_Reward", "{name}", name);
		
		string msg = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Herald) + " "; 
		msg += fcGameText.p_temp_text;
        fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, msg);
    }

    void herald_DeathMatchReward(string name)
    {
        fcGameText.Replace("GT_Herald_DeathMatch_Reward", "{name}", name);
		
		string msg = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Herald) + " "; 
		msg += fcGameText.p_temp_text;
        fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, msg);
    }
	
    void herald_RankingMatchReward(string name)
    {
        fcGameText.Replace("GT_Herald_RankingMatch_Reward", "{name}", name);
		
		string msg = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Herald) + " "; 
		msg += fcGameText.p_temp_text;
        fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, msg);
    }

    /// <summary>
    /// Posts the ancient artifact message, or nothing if the item key has no data entry.
    /// </summary>
    void herald_GambleGetAncientArtifact(string name, int key)
    {
        fcDataInfoItem info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item);
        
        if(info == null)
            return;
        
        fcGameText.Replace("GT_Herald_GambleGetAncientArtifact", "{name}", name);
        fcGameText.Replace("{item}", info.p_name);
        
		string msg = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Herald) + " "; 
		msg += fcGameText.p_temp_text;
        fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, msg);
    }
	
	/// <summary>
	/// Both the item and the mission must exist in the data tables, or the message is skipped.
	/// Their display names fill {item} and {mission}.
	/// </summary>
	void Herald_GetItem(string name, int mission_key, int key)
	{
        fcDataInfoItem info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item);
        
        if(info == null)
            return;
        
        fcDataInfoMission mission = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(mission_key, fcE_DATAINFO_TYPE.Mission);
        
        if(mission == null)
            return;
		
        fcGameText.Replace("GT_Herald_Obtain_Item", "{name}", name);
        fcGameText.Replace("{mission}", mission.p_name);
        fcGameText.Replace("{item}", info.p_name);
        
        string msg = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Herald) + " "; 
		msg += fcGameText.p_temp_text;
        fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, msg);
	}

	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Same flow as the ranking handler for endless score data, stored in p_endless_data.
/// </summary>
public class fcGM_Net_Packet_GetPlayerEndlessScoreAck : fcGameMessage
{
	public fcGM_Net_Packet_GetPlayerEndlessScoreAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetPlayerEndlessScoreAck ack = new fcPacket_GetPlayerEndlessScoreAck();
		ack.ByteToPacket( pData );
		
		if(fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window != null)
		{
			fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.SetLoading();
			fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_endless_data = ack;
			if(fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_part_player_rank.gameObject.activeSelf)
			{
				fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_part_player_rank.UpdateLabel();
			}
		}
	}
	
	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Passes the whole active event list to fcEventManager.
/// </summary>
public class fcGM_Packet_GetActiveEventsAck : fcGameMessage
{
	public fcGM_Packet_GetActiveEventsAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetActiveEventsAck ack = new fcPacket_GetActiveEventsAck();
		ack.ByteToPacket( pData );
		
		fcSingleton<fcEventManager>.Instance.AddEventList(ack);
	}
	
	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Forwards an event activation, with its event composition, to fcEventManager.
/// </summary>
public class fcGM_Packet_NotifyEventActivatedAck : fcGameMessage
{
	public fcGM_Packet_NotifyEventActivatedAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyEventActivatedAck ack = new fcPacket_NotifyEventActivatedAck();
		ack.ByteToPacket( pData );
		
		fcSingleton<fcEventManager>.Instance.NotifyEventActivated(ack.event_composition);
	}
	
	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Forwards an event deactivation, which carries only the composition number.
/// </summary>
public class fcGM_Packet_NotifyEventDeactivatedAck : fcGameMessage
{
	public fcGM_Packet_NotifyEventDeactivatedAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyEventDeactivatedAck ack = new fcPacket_NotifyEventDeactivatedAck();
		ack.ByteToPacket( pData );
		
		fcSingleton<fcEventManager>.Instance.NotifyEventDeactivated(ack.event_composition_no);
	}
	
	public override bool Update()
	{
		return false;
	}
}

/// <summary>
/// Keeps the guild list reply so Update can add it to the guild list UI. If Update runs before
/// SetData, _ack is still null and nothing happens.
/// </summary>
public class fcGM_Packet_GetGuildListAck : fcGameMessage
{
	private fcPacket_GetGuildListAck _ack = null;
	
	public fcGM_Packet_GetGuildListAck() { }
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetGuildListAck ack = new fcPacket_GetGuildListAck();
		ack.ByteToPacket( pData );
		
		_ack = ack;
	}
	
	public override bool Update()
	{
		if(null != _ack)
		{
			fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_scroll.AddItemList(_ack);
		}
		
		return false;
	}
}
