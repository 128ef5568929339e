/*
 * Holds the players of one party keyed by player number, along with the party number, mission,
 * list items and the local player's entry. AddMember inserts or updates an entry, GetIsPlaying
 * reports whether anyone is in battle, and Clear resets the party.
 */
using UnityEngine; 
using System.Collections.Generic; 

public class fcPartyMemeberInfo
{
    public GuildPublicInfo guild_info;
    public PartyPlayerInfo player_info;
    public fcCharacter character;
    public int flag;

    /// <summary>
    /// Drops the references but keeps flag.
    /// </summary>
    public void Clear()
    {
        guild_info = null;
        player_info = null;
        character = null;
    }
}
 
public class fcPartyInfo
{
    public ulong _no;
    Dictionary<ulong, fcPartyMemeberInfo> _member_info = new Dictionary<ulong, fcPartyMemeberInfo>();
    public List<fcUIM_Party_PlayerList_Item> _member_item = new List<fcUIM_Party_PlayerList_Item>();
    public fcDataInfoMission _mission;
    fcPartyMemeberInfo _my_party_info;
    public Dictionary<ulong, fcPartyMemeberInfo> p_member_info { get { return _member_info; } set { _member_info = value; } }
    public fcPartyMemeberInfo p_my_party_info { get { return _my_party_info; } set { _my_party_info = value; } }

    public void Clear()
    {
        _no = 0;
        _member_info.Clear();
        _mission = null;
        _my_party_info = null;
    }
    
    /// <summary>
    /// Updates in place when the player is already present, keeping the guild info and character;
    /// otherwise adds a new entry.
    /// </summary>
    public void AddMember(PartyPlayerInfo data)
    {
        fcPartyMemeberInfo info;
        if (_member_info.TryGetValue(data.player_no, out info) == false)
        {
            fcPartyMemeberInfo item = new fcPartyMemeberInfo();
            item.player_info = data;
            _member_info.Add(data.player_no, item);
        }
        else
        {
            info.player_info = data;
        }
    }
    /// <summary>
    /// True if any member's player info is marked as in battle; an empty party gives false.
    /// </summary>
    public bool GetIsPlaying()
    {
        foreach (fcPartyMemeberInfo member in _member_info.Values)
        {
            if (member.player_info.battle == false)
            {
                continue;
            }
            return true;
        }
        return false;
    }
}
