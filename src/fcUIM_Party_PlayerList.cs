/*
 * Lays out party members in three on-screen slots for Raid and DeathMatch missions and keeps each
 * member's slot in step with party events. _member_info maps slot numbers 1 to 3 to slot widgets,
 * and _pos_member maps a player number to the slot that player occupies. Every event handler reads
 * _pos_member to find a member's widget. SetPartyMember builds the slots on first use and rebuilds
 * _pos_member from the party manager's member list. SetCharacterData then attaches a member's
 * character, gear, flag and guild and lets the widget draw them, while removal, master change,
 * battle end and connection changes act on the matching slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Party_PlayerList : MonoBehaviour
{
    /// <summary>
    /// Slot number to slot widget. _SetPartyObject fills it once and it is never cleared here, so
    /// the widgets stay in place while members come and go.
    /// </summary>
    Dictionary<int, fcUIM_Party_PlayerList_Item> _member_info = new Dictionary<int, fcUIM_Party_PlayerList_Item>();
    /// <summary>
    /// Player number to slot number; a slot number missing from the values is free. SetPartyMember
    /// clears and refills this map, and RemovePartyMember drops one entry.
    /// </summary>
    Dictionary<ulong, int> _pos_member = new Dictionary<ulong, int>();

    /// <summary>
    /// Creates three slot widgets numbered 1 to 3 under the Grid child, but only for Raid and
    /// DeathMatch; for any other mission type no slot is created.
    /// </summary>
    private void _SetPartyObject()
    {
		fcE_MISSION_TYPE type = fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type;

        if (type == fcE_MISSION_TYPE.Raid ||
            type == fcE_MISSION_TYPE.DeathMatch)
        {
            GameObject grid = fcGameObject.FindChild(this.gameObject, "Grid");
            for (int i = 0; i < 3; ++i)
            {
                fcUIM_Party_PlayerList_Item item = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Party_PlayerList_Item>(grid.transform, "UIM_Party_PlayerItem", true);
                item.p_index = i + 1;
                _member_info.Add(item.p_index, item);
            }
        }
    }
    
    public void SetPartyMember()
    {
        // Slots are created lazily on the first call.
        if (_member_info.Count <= 0)
        {
            _SetPartyObject();
        }

        // Picks the middle slot for the local player: with 3 slots, 3/2 + 3%2 = 1 + 1 = 2, which
        // leaves slots 1 and 3 for the others.
        int index = ((_member_info.Count / 2) + (_member_info.Count % 2));

        string sender_name = string.Empty;

        // The map is rebuilt from scratch on every call; slot widgets keep their old contents
        // until SetData overwrites them.
        _pos_member.Clear();

        foreach (fcPartyMemeberInfo data in fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.Values)
        {
            // A member who joined through an invitation has the inviter's name stored under their
            // account number; that name ties the member to the slot that showed the invitation.
            if (!fcSingleton<fcPartyManager>.Instance.p_party_invite_account_no.TryGetValue(data.player_info.account_no, out sender_name))
            {
                sender_name = string.Empty;
            }

            // A player already placed in this pass is not placed twice.
            if (_pos_member.ContainsKey(data.player_info.player_no) )
            {
                continue;
            }

            if(data.player_info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
            {
                // The local player always takes the middle slot and is never matched against an
                // inviter name.
                _member_info[index].SetData(data, fcE_MISSION_TYPE.Raid);
                _pos_member.Add(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no, index);
                continue;
            }

            // Each other member takes the first slot, in the dictionary's enumeration order, that
            // is neither the middle slot nor already held by someone placed in this pass.
            foreach (fcUIM_Party_PlayerList_Item t in _member_info.Values)
            {
                if(t.p_index == index)
                {
                    continue;
                }

                bool is_pos = false;
                // Linear scan of the slot numbers taken so far; with three slots this is at most
                // three checks.
                foreach(int pos in _pos_member.Values)
                {
                    if(pos == t.p_index)
                    {
                        is_pos = true;
                        break;
                    }
                }

                if(is_pos)
                {
                    continue;
                }

                // An invited member may only take the slot whose widget shows the same inviter.
                // Once a match is found, the pending invitation entry is consumed so it cannot
                // match again. If no slot carries that name, the member gets no slot in this pass.
                if (sender_name != string.Empty)
                {
                    if (t.p_sender_name != sender_name)
                        continue;

                    fcSingleton<fcPartyManager>.Instance.p_party_invite_account_no.Remove(data.player_info.account_no);
                }

                t.SetData(data, fcE_MISSION_TYPE.Raid);
                _pos_member.Add(data.player_info.player_no, t.p_index);
                break;
            }
       }
    }

    /// <summary>
    /// Removes the member from the party manager's list first, even when no slot shows them. It
    /// then deletes the slot's 3D model, empties the widget and refreshes the invite button.
    /// </summary>
    public void RemovePartyMember(ulong remove_player_no, bool not_stamina = false)
    {
        fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.Remove(remove_player_no);

        if (!_pos_member.ContainsKey(remove_player_no) )
        {
            return;
        }

        fcUIM_Party_PlayerList_Item item = _member_info[_pos_member[remove_player_no]];
        if(item == null )
        {
            return;
        }

        // The chat message is skipped while the slot has no character. Message_2 is used when
        // not_stamina is false and Message_1 when it is true, each with {Value} replaced by
        // p_color_name.
        if (item.p_member_info != null && item.p_member_info.character != null)
        {
            if (!not_stamina)
            {
                fcGameText.SetText("GT_Party_System_Message_2");
            }
            else
            {
                fcGameText.SetText("GT_Party_System_Message_1");
            }

            fcGameText.Replace("{Value}", item.p_member_info.character.p_color_name);
            fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Party_System, fcGameText.p_temp_text, string.Empty);
        }

        fcSingleton<fcPartyManager>.Instance.p_party_view.DeleteCharacter(remove_player_no);
        item.RemoveMember();

        if (_pos_member.ContainsKey(remove_player_no))
        {
            _pos_member.Remove(remove_player_no);
        }

        fcSingleton<fcPartyManager>.Instance.SetInviteButton();
    }

    /// <summary>
    /// Marks the given player as master on their slot and redraws the master icon; players without
    /// a slot are ignored.
    /// </summary>
    public void ChangeMaster(ulong master_player_no)
    {
        fcUIM_Party_PlayerList_Item player_item; 

        int index_no = 0;
        if (!_pos_member.TryGetValue(master_player_no, out index_no))
        {
            return;
        }
        if (!_member_info.TryGetValue(index_no, out player_item))
        {
            return;
        }

        player_item.p_member_info.player_info.is_master = true;
        player_item.SetMaster();

        // If the local player is the new master and was marked ready, a not-ready request is sent
        // for the selected mission type, Raid or DeathMatch. No request is sent for any other
        // type.
        if (master_player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no && player_item.p_member_info.player_info.ready)
        {
            if(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RaidPartyPlayerReadyReq(false);
            }
            else if(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_DeathMatchPartyPlayerReadyReq(false);
            }
        }
    }

    /// <summary>
    /// Returns a member's slot from Battle to PlayerInfo and clears their battle flag; a slot in
    /// any other state is left as it is.
    /// </summary>
    public void SetFinishBattle(ulong player_no)
    {
        foreach (fcUIM_Party_PlayerList_Item item in _member_info.Values)
        {
            if (item.p_member_info == null || item.p_member_info.player_info == null)
                continue;

            if (item.p_member_info.player_info.player_no != player_no)
                continue;

            if (item.p_state == fcE_Party_Player_State.Battle)
            {
                item.p_member_info.player_info.battle = false;
                item.SetUI(fcE_Party_Player_State.PlayerInfo);
            }
        }
    }

    /// <summary>
    /// Only a slot showing Battle records the connection flag. Redrawing Battle switches its label
    /// between the playing text and the offline text.
    /// </summary>
    public void SetConnected(ulong player_no, bool connect)
    {
        foreach (fcUIM_Party_PlayerList_Item item in _member_info.Values)
        {
            if (item.p_member_info == null || item.p_member_info.player_info == null)
                continue;

            if (item.p_member_info.player_info.player_no != player_no)
                continue;

            if (item.p_state == fcE_Party_Player_State.Battle)
            {
                item.p_member_info.player_info.connected = connect;
                item.SetUI(fcE_Party_Player_State.Battle);
            }
        }
    }

    /// <summary>
    /// Applies a member's character packet. It stores the packet on the slot, creates the character
    /// through the party manager and copies the nation flag and guild into the manager's member
    /// entry. It then equips the listed items, initialises the character and lets the slot draw it.
    /// </summary>
    public void SetCharacterData(fcOtherPlayerInfo data, List<ItemProperty> items)
    {
		if(data == null)
			return;

        fcUIM_Party_PlayerList_Item temp_item = null;

        int index_no = 0;
        if (!_pos_member.TryGetValue(data.receiver_player_no, out index_no))
        {
            // The packet can arrive before the member has a slot. The slots are then rebuilt once
            // and the packet is applied again only if the member now has a slot, so this never
            // repeats when the member still cannot be placed.
            if (_pos_member.Count != fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.Count)
            {
                SetPartyMember();
                if (_pos_member.ContainsKey(data.receiver_player_no))
                {
                    SetCharacterData(data, items);
                }
            }
            return;
        }
        if (!_member_info.TryGetValue(index_no, out temp_item))
        {
            return;
        }
        
        temp_item.p_packet_data = data;
        temp_item.p_member_info.character = fcSingleton<fcPartyManager>.Instance.AddPartyMemberCharacter(data);

        if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.ContainsKey(data.receiver_player_no))
        {
            fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info[data.receiver_player_no].flag = (int)data.nation_code;
            // Guild info is attached only for a positive guild number; otherwise the entry keeps
            // whatever guild_info it already had.
            if (data.guild_no > 0 )
            {
                GuildPublicInfo info = new GuildPublicInfo();
                info.name = data.guild_name;
                info.symbol.symbol = data.guild_symbol;
                info.no = data.guild_no;

                fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info[data.receiver_player_no].guild_info = info;
            }
        }

        List<fcItemInfo> equip_items = new List<fcItemInfo>();
        foreach (ItemProperty ip in items)
        {
            // Items with key 0, and items whose key has no item data, are dropped before
            // equipping.
            if(ip.key == 0)
            {
                continue;
            }

            if(fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(ip.key, fcE_DATAINFO_TYPE.Item) == null)
            {
                continue;
            }
            equip_items.Add(new fcItemInfo(ip));
        }

        foreach(fcItemInfo item in equip_items)
        {
            temp_item.p_member_info.character.EquipItem(item);            
        }

		temp_item.p_member_info.character.Init();

		if(fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.ContainsKey(data.receiver_player_no))
		{
			// The same character object is stored on the manager's member entry, if that entry
			// still exists, so later lookups by player number find it.
			fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info[data.receiver_player_no].character = temp_item.p_member_info.character;
		}

        // SetCharacter builds the 3D model and replaces the slot's Loading state with Battle,
        // Ready or PlayerInfo.
        temp_item.SetCharacter();
    }

    /// <summary>
    /// Rebuilds the 3D model of one member's slot; a player without a slot is ignored.
    /// </summary>
    public void UpdateCharacterEquip(ulong player_no)
    {
        fcUIM_Party_PlayerList_Item temp_item = null;

        int index_no = 0;
        if (!_pos_member.TryGetValue(player_no, out index_no))
        {
            return;
        }
        if (!_member_info.TryGetValue(index_no, out temp_item))
        {
            return;
        }
        
        temp_item.UpdateCharacterEquip();        
    }

    /// <summary>
    /// Clears the inviter name on every slot that shows it; more than one slot may match.
    /// </summary>
    public void RemoveSenderName(string name)
    {
        foreach (fcUIM_Party_PlayerList_Item temp_item in _member_info.Values)
        {
            if (temp_item.p_sender_name != name)
                continue;

            temp_item.p_sender_name = string.Empty;
        }
    }

    /// <summary>
    /// Reports whether any slot is in the Normal state, which is the state of a slot with no
    /// member. Returns false when no slots exist.
    /// </summary>
    public bool GetEnptyPlayer()
    {
        foreach (fcUIM_Party_PlayerList_Item item in _member_info.Values)
        {
            if (item.p_state != fcE_Party_Player_State.Normal)
                continue;

            return true;
        }

        return false;
    }
}
