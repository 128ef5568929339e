/*
 * Shows one quick-menu slot for a mission and guards entry into it. SetData resolves the mission
 * from the menu entry's map key. It then sets the title, a level-limit notice, the content on/off
 * state, a stamina or play-count readout and a type icon, and _ContentsOnOff can mark the slot
 * inactive and locked. On click, Event_Click checks that state and the entry requirements in turn
 * and shows a message box for the first one the player fails. When none fails, it hands the
 * mission to the quick-menu window's EnterMission.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_QuickMenu_Item : MonoBehaviour
{
    const string                    _btn_enter                = "Slot";

    private fcDataInfoMission       _mi;
    private UISprite                _icon;
    private UISprite                _stamina_icon;
    private GameObject              _go_lock;

    /// <summary>
    /// Starts true and is only ever set false, by _ContentsOnOff; once it is false, clicks on the
    /// slot are ignored.
    /// </summary>
    private bool                    _active                   = true;
    //--------------------------------------------------------------------------------------------------------------------------
    void Awake()
    {
        fcUIEventButton.EventClick( gameObject, _btn_enter, fcE_SOUND_TYPE.Button );
        
        _go_lock = fcGameObject.FindChild( gameObject, "Lock" );
        fcGameObject.FindComponent( gameObject, "Icon", ref _icon, false );
        fcGameObject.FindComponent( gameObject, "StaminaIcon", ref _stamina_icon, false );
    }
    //--------------------------------------------------------------------------------------------------------------------------
    private void Event_Click( string strName )
    {
        if( _btn_enter == strName )
        {
            if( _active == false )
                return;

            // The checks run in order and each failing one returns; the guild, level and
            // battle-point checks show their own message box first.
            if( fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey( _mi, true ) == false )
                return;

            // A guild number of 0 or less counts as having no guild.
            if( _mi._mission_type == fcE_MISSION_TYPE.GuildMatch 
             && fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no <= 0L )
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Chat_NoGuild", fcE_MESSAGE_BOX_TYPE.OK );
                return;
            }

            if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel( _mi._sub_mission_type ) )
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Mission_Message_01", fcE_MESSAGE_BOX_TYPE.OK );
                return;
            }

            // Battle power is only checked when the mission sets a positive requirement, and it is
            // compared against the power of the mission's deck type.
            if( _mi._enter_battle_point > 0 )
            {
                int battle_point = fcSingleton<fcPlayerInfo>.Instance.GetBattlePoint( _mi._deck_type );
                if( battle_point < _mi._enter_battle_point )
                {
                    // The message is assembled through fcGameText's static calls and read back
                    // from p_temp_text, with {Point} and {MyPoint} filled by the comma-formatted
                    // required and current values.
                    string enter_point = fcSingleton<fcGameText>.Instance.GetNumberComma( _mi._enter_battle_point );
                    string my_point    = fcSingleton<fcGameText>.Instance.GetNumberComma( battle_point );

                    fcGameText.SetText( "GT_Enter_Mission_Erorr_Message" );
                    fcGameText.Append( "\n" );
                    fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_MyBattlePoint" ) );
                    fcGameText.Replace( "{Point}", enter_point);
                    fcGameText.Replace( "{MyPoint}", my_point);
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }
            }

            fcSingleton<fcUIManager>.Instance.p_main_ui.p_quickmesnu_window.EnterMission( _mi );
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------
    public void SetData( fcOtherData.fcQuickMenuInfo data )
    {   
        _mi     = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>( data._map_key, fcE_DATAINFO_TYPE.Mission );
        // Lock and description start hidden so that only the checks below decide whether they
        // show.
        _go_lock.SetActive( false );

        fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Desc_Label", false );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Title_Label", data._name, true );

        // When the hero is below the mission's start level, the description shows the sub type's
        // restriction level in red. The lock appears only if the hero is also below that
        // restriction level, which can differ from the start level.
        if( _mi._start_enter_level > 0 )
        {
            // 무료 입장 레벨 체크
            if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < _mi._start_enter_level )
            {
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Desc_Label", true );
                fcGameText.Reset();

                int restriction = fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel( _mi._sub_mission_type );

                fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_BattleZone_Limited" ) );
                fcGameText.Replace( "{Value}", restriction.ToString() );

                if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < restriction )
                {
                    _go_lock.SetActive( true );
                }

                // [ff0000] and [-] are NGUI color tags that open and close red text.
                fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Desc_Label", "[ff0000]" + fcGameText.p_temp_text + "[-]", false );
            }
        }

        // Runs after the level notice, so an inactive slot's coming-soon text replaces that
        // notice, and its lock is set before the stamina check below reads the lock.
        _ContentsOnOff();

        // Stamina and count details show only for missions that have a stamina type and are not
        // locked at this point; otherwise the whole Stamina group is hidden. The guild lock is
        // applied after this, so it does not hide them.
        if( _mi._stamina_type != fcE_STAMINA_TYPE.None
         && _go_lock.activeSelf == false )
        {
            if( _mi._stamina_type == fcE_STAMINA_TYPE.Normal )
            {
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "StaminaIcon", false );
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Stamina_Label", false );

                // For normal stamina the slot shows a play count summed over the missions listed
                // for the sub type at the hero's level, skipping the ones the player cannot enter.
                List<fcDataInfoMission> restriction_list = new List<fcDataInfoMission>();
                if( fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList( _mi._sub_mission_type, ref restriction_list, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level ) )
                {
                    fcGameText.SetText( "GT_Mission_Count" );
                    
                    int     total_count     = 0;
                    int     clear_count     = 0;
                    int     group_key       = 0;

                    foreach( fcDataInfoMission mi in restriction_list )
                    {
                        // 일일던전은 부족한 스탯으로 표시 되지 않도록 수정
                        if( mi._mission_type == fcE_MISSION_TYPE.DailyDungeon && fcSingleton<fcPlayerInfo>.Instance.IsActiveDailyDungeon( mi ) == false )
                            continue;

                        if( mi._sub_mission_type == fcE_SUB_MISSION_TYPE.MaxLevelMission
                         && fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey( mi, false ) == false )
                            continue;

                        if( mi._enter_battle_point > fcSingleton<fcPlayerInfo>.Instance.GetBattlePoint( mi._deck_type ) )
                            continue;

                        if( mi._start_enter_level > fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level )
                            continue;

                        // 숫자 증가는 그룹핑 키가 0보다 클때만 중복 처리
                        if( mi._clear_count_group_key > 0 && group_key == mi._clear_count_group_key )
                            continue;

                        // Only a repeat of the last counted mission's group key is skipped, and
                        // only for keys above 0. Keys 5, 5, 0, 0, 7 count four missions: the two
                        // 5s merge, but the two 0s do not.
                        group_key = mi._clear_count_group_key;

                        // Treasure missions take their maximum from the VIP goblin-dungeon value
                        // for the player's VIP level instead of the mission's own max clear count.
                        if( mi._sub_mission_type == fcE_SUB_MISSION_TYPE.Treasure )
                             total_count += fcSingleton<fcDataManager>.Instance.GetVipContentsValue( fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.GoblinDungeon );
                        else total_count += mi._max_clear_count;

                        // clear_count sums GetMissionPlayableCount for each counted mission and
                        // fills {c}, while total_count fills {m}.
                        clear_count += fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount( mi._key );
                    }

                    if( total_count > 0 )
                    {
                        fcGameText.Replace( "{c}", clear_count.ToString() );
                        fcGameText.Replace( "{m}", total_count.ToString() );

                        // The text turns red when the summed playable count is 0 or less.
                        if( clear_count <= 0 )
                             fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Counting_Label", "[ff0000]" + fcGameText.p_temp_text + "[-]", false );
                        else fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Counting_Label", fcGameText.p_temp_text, false );
                    }
                    else
                    {
                        // With no total to show, for example when every mission was skipped, the
                        // count label is hidden.
                        fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Counting_Label", false );
                    }
                }
            }
            else
            {
                // Other stamina types show the player's current stamina of that type against its
                // maximum, with the icon picked by stamina type.
                fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Counting_Label", false );

                _stamina_icon.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType( fcE_REWARD_TYPE.Stamina, (int)_mi._stamina_type );
                    
                int      max_stamina    = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaMaximum( _mi._stamina_type );
                int      now_stamina    = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)_mi._stamina_type];

                // Red when the mission costs more than the player has: a cost of 10 with 6 of 30
                // gives [ff0000]6/30[-].
                if( _mi._stamina_value > now_stamina )
                    fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Stamina_Label", "[ff0000]" + now_stamina + "/" + max_stamina + "[-]", false );
                else fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Stamina_Label", now_stamina + "/" + max_stamina, false );
            }
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Stamina", false );
        }

        // A guild match is locked for a player without a guild; Event_Click runs its own guild
        // check with a message.
        if( _mi._mission_type == fcE_MISSION_TYPE.GuildMatch
         && fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no <= 0L )
        {
            _go_lock.SetActive( true );
        }

        // Mission types not listed below, and Normal or BattleZone missions with other sub types,
        // leave the name empty and the icon's sprite unchanged.
        string      sprite_name     = string.Empty;
        
        switch( _mi._mission_type )
        {
        case fcE_MISSION_TYPE.Normal:
            {
                if( _mi._sub_mission_type == fcE_SUB_MISSION_TYPE.MaxLevelMission )
                    sprite_name = "EventIcon";
            }
            break;

        case fcE_MISSION_TYPE.BattleZone:
            {
                if( _mi._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone )
                    sprite_name = "PVPIcon";
                else if( _mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone )
                    sprite_name = "Cooperation";
            }
            break;

        case fcE_MISSION_TYPE.DailyDungeon:
            {
                sprite_name = "DailyDungeonIcon";
            }
            break;

        case fcE_MISSION_TYPE.DeathMatch:
        case fcE_MISSION_TYPE.TrainingZone:
        case fcE_MISSION_TYPE.RankingMatch:
            {
                sprite_name = "PVPIcon";
            }
            break;

        case fcE_MISSION_TYPE.EndlessDungeon:
            {
                sprite_name = "SingleDungeion";
            }
            break;

        case fcE_MISSION_TYPE.Raid:
            {
                sprite_name = "RaidIcon";
            }
            break;

            case fcE_MISSION_TYPE.WorldBoss:
            {
                sprite_name = "WorldBossIcon";
            }
            break;

        case fcE_MISSION_TYPE.GuildMatch:
            {
                sprite_name = "GuildDungeon";
            }
            break;

        case fcE_MISSION_TYPE.Treasure:
            {
                sprite_name = "GoblinIcon";
            }
            break;
        }

        if( sprite_name.Length > 0 )
        {
            // The local scale is saved and restored around MakePixelPerfect, so the new sprite
            // takes its native size while the slot keeps its scale.
            Vector3 size = _icon.transform.localScale;
            _icon.spriteName = sprite_name;
            _icon.MakePixelPerfect();
            _icon.transform.localScale = size;
        }
    }
    //-------------------------------------------------------------------------------------------------------
    private void _ContentsOnOff()
    {
        // Any disabled content switch that matches the mission marks the slot inactive, and
        // nothing here sets it back to true.
        if( _mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone
         && fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.NonePVPZone ) == false )
        {
            _active = false;
        }

        if( _mi._mission_type == fcE_MISSION_TYPE.GuildMatch
         && fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.GuildDungeon ) == false )
        {
            _active = false;
        }

        // 대련장
        if( _mi._mission_type == fcE_MISSION_TYPE.DeathMatch
         && fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.Deathmatch ) == false )
        {
            _active = false;
        }

        // 연습장
        if( _mi._mission_type == fcE_MISSION_TYPE.BattleZone 
         && _mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone
         && fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.NonePVPZone ) == false )
        {
            _active = false;
        }

        // 콘텐츠 차단
        if( _mi._mission_type == fcE_MISSION_TYPE.Treasure
         && fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.Goblin ) == false )
        {
            _active = false;
        }
        
        // 준비중
        if( _active == false )
        {
            // An inactive slot shows the coming-soon text in red in the description, overwriting
            // the level notice, and shows the lock.
            fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "Desc_Label", true );
            fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Desc_Label", "[ff0000]" + fcSingleton<fcGameText>.Instance.GetText( "GT_Coming_soon_contents" ) + "[-]", false );
        
            _go_lock.SetActive( true );
        }
    }
}
