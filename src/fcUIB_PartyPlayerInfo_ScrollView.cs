/*
 * Keeps one fcUIB_PartyPlayerInfo_Item row per allied player hero in the party panel, keyed by
 * battle uid. It routes joins, removals, disconnects, reconnects and stat updates to the matching
 * row. Every public entry point returns early for guild matches and for mission types that
 * _PartyCheck rejects. The update calls also do nothing for a uid that has no row. Creating or
 * deleting a row lays the list out again with AfterDo. In raids or non-PvP zones it also adds or
 * removes the player's battle zone score entry in fcBattleManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIB_PartyPlayerInfo_ScrollView : fcUIScrollView
{
    /// <summary>
    /// Rows keyed by p_battle_uid; a uid is present here exactly when its row was added and not yet
    /// deleted or cleared.
    /// </summary>
    Dictionary<int, fcUIB_PartyPlayerInfo_Item> _player_list = new Dictionary<int, fcUIB_PartyPlayerInfo_Item>();

    public void CreatePartyPlayerInfo(fcCharacter character) 
    {
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch) return;
        if (false == _PartyCheck()) return;
        // Only player heroes other than the local one, on the local hero's team, not being
        // destroyed and not yet listed get a row.
        if (false == character.p_data_character.p_IsPlayerHero) return;
        if ( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero == character ) return;
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id != character.p_team_id) return;
        if (character.p_destroy_object) return;
        if (_player_list.ContainsKey(character.p_battle_uid)) return;

        fcUIB_PartyPlayerInfo_Item item = AddItem<fcUIB_PartyPlayerInfo_Item>("PartyPlayerInfo_Item");
        // Only in the training zone does the row get a click callback, routed to the battle UI's
        // ClickObserver.
        if (null != fcSingleton<fcBattleManager>.Instance._mission_data && fcE_MISSION_TYPE.TrainingZone == fcSingleton<fcBattleManager>.Instance._mission_data._mission_type)
            item.SetData(character, fcSingleton<fcUIManager>.Instance.p_battle_ui.ClickObserver);
        else
            item.SetData(character);

        if (_player_list.ContainsKey(character.p_battle_uid))
            _player_list.Remove(character.p_battle_uid);

        _player_list.Add(character.p_battle_uid, item);
        // Lays the rows out again from the top pivot so the new row takes its place.
        AfterDo(UIWidget.Pivot.Top);

        if (null != fcSingleton<fcBattleManager>.Instance._mission_data)
        {
            if (fcE_MISSION_TYPE.Raid == fcSingleton<fcBattleManager>.Instance._mission_data._mission_type ||
                fcE_SUB_MISSION_TYPE.NonePVPZone == fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type)
            {
                // A fresh score entry with only the uid set, registering the new member in the
                // battle zone score list.
                fcBattleZoneScoreInfo set_data = new fcBattleZoneScoreInfo();
                set_data._battle_uid = character.p_battle_uid;

                fcSingleton<fcBattleManager>.Instance.SetBattleZoneScore(new fcBattleZoneScoreInfo[] { set_data }, false);
            }
        }
    }

    public void DeletePlayer(fcCharacter player) 
    {
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch) return;
        if (false == _PartyCheck()) return;
        if (false == _player_list.ContainsKey(player.p_battle_uid) ) return;

        // Destroys the row's GameObject before dropping the map entry, so no row stays in the
        // scroll view without a key.
        GameObject.Destroy(_player_list[player.p_battle_uid].gameObject);
        _player_list.Remove(player.p_battle_uid);

        // Also forgets the member by name in the battle UI's party member table.
        if (true == fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_member.ContainsKey(player.p_name) )
            fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_member.Remove(player.p_name);

        AfterDo(UIWidget.Pivot.Top);

        if (null != fcSingleton<fcBattleManager>.Instance._mission_data)
        {
            if (fcE_MISSION_TYPE.Raid == fcSingleton<fcBattleManager>.Instance._mission_data._mission_type ||
                fcE_SUB_MISSION_TYPE.NonePVPZone == fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type)
            {
                fcSingleton<fcBattleManager>.Instance.RemoveBattleZoneScore(player.p_battle_uid);
            }
        }
    }

    public void DisconnectPlayer(fcCharacter player) 
    {
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch) return;
        if (false == _PartyCheck()) return;

        fcUIB_PartyPlayerInfo_Item item = null;
        if (false == _player_list.TryGetValue(player.p_battle_uid, out item))
            return;

        item.SetDisconnect(player);
    }

    public void EnterPlayer(fcCharacter player) 
    {
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch) return;
        if (false == _PartyCheck()) return;

        fcUIB_PartyPlayerInfo_Item item = null;
        if (false == _player_list.TryGetValue(player.p_battle_uid, out item))
            return;

        item.SetEnter(player);
    }

    public void UpdatePartyCharacterInfo(fcCharacter player) 
    {
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch) return;
        if (false == _PartyCheck()) return;
        fcUIB_PartyPlayerInfo_Item item = null;
        if (false == _player_list.TryGetValue(player.p_battle_uid, out item))
            return;

        item.UpdateUI(player);
    }

    /// <summary>
    /// True only for Raid, BattleZone, TrainingZone and DeathMatch; for any other mission type the
    /// panel methods do nothing.
    /// </summary>
    bool _PartyCheck()
    {
        if (fcE_MISSION_TYPE.Raid != fcSingleton<fcBattleManager>.Instance._mission_data._mission_type &&
            fcE_MISSION_TYPE.BattleZone != fcSingleton<fcBattleManager>.Instance._mission_data._mission_type &&
            fcE_MISSION_TYPE.TrainingZone != fcSingleton<fcBattleManager>.Instance._mission_data._mission_type &&
            fcE_MISSION_TYPE.DeathMatch != fcSingleton<fcBattleManager>.Instance._mission_data._mission_type)
            return false;

        return true;
    }

    public void Clear()
    {
        // Removes the row objects and then empties the map, keeping both in step.
        DeleteItemAll();
        _player_list.Clear();
    }
}
