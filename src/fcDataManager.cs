/*
 * Holds the game's static data tables in memory and answers lookups on them. LoadData reads one
 * packaged binary and builds a record for each sheet row through _CreateDataInfo and
 * _LoadDataInfo. It keeps PVP variants of skills and abnormal states in separate dictionaries,
 * then runs each record's post-load passes in a fixed order. Lookups are only meaningful after
 * LoadData returns true. The level tables and the VIP map are filled through SetCharacterLevel,
 * SetPlayerLevel and AddVipData, which LoadData does not call directly. The rest turns loaded data
 * into query results and display strings, chiefly reward lists with drop-rate text whose
 * thresholds come from _other_data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;


public class fcDataManager : fcSingleton< fcDataManager >
{
    /// <summary>
    /// Initialized to CHN and never assigned anywhere else in this class, so p_service_type reports
    /// CHN.
    /// </summary>
    private fcE_SERVICE_TYPE _service_type = fcE_SERVICE_TYPE.CHN;

    public fcE_SERVICE_TYPE p_service_type { get { return _service_type; } }

    /// <summary>
    /// Zero means no successful load yet. LoadData returns early on any other value, and it sets
    /// this field only after every pass has succeeded.
    /// </summary>
    public int _data_version = 0;

    // 데이터를 읽어들임
    public Dictionary< int, fcDataInfoBase >[] _data_list = new Dictionary<int, fcDataInfoBase>[ (int)fcE_DATAINFO_TYPE.Count ];

    /// <summary>
    /// Each copy uses the key of the base Skill record it was built from. Entries exist only for
    /// skills that also have a PVPSkill record with the same key.
    /// </summary>
    public Dictionary< int, fcDataInfoSkill > _pvp_skill_data_list = new Dictionary<int, fcDataInfoSkill>(); // pvp 확장본은 별도 관리
    /// <summary>
    /// Same keying rule as the skill copies, applied to Abnormal records that have a PVPAbnormal
    /// counterpart.
    /// </summary>
    public Dictionary< int, fcDataInfoAbnormal > _pvp_abnormal_data_list = new Dictionary<int, fcDataInfoAbnormal>(); // pvp 확장본은 별도 관리

    /// <summary>
    /// Index level-1 holds the record for that level. SetCharacterLevel grows the list, and its
    /// count is the highest level known.
    /// </summary>
    private List< fcDataInfoCharacterLevel > _CharacterMaxExpTable = new List<fcDataInfoCharacterLevel>();
    public int p_character_max_info_count { get { return _CharacterMaxExpTable.Count; } }
    /// <summary>
    /// Same layout as the character table: index level-1, grown by SetPlayerLevel.
    /// </summary>
    private List< fcDataInfoPlayerLevel > _PlayerLevelInfo = new List<fcDataInfoPlayerLevel>();
    public int p_player_max_info_count { get { return _PlayerLevelInfo.Count; } }

    /// <summary>
    /// Supplies mission lists, VIP point thresholds, rate thresholds and content switches to the
    /// query methods below. LoadData runs its DoAfterLoad between the two record passes.
    /// </summary>
    public fcOtherData _other_data = new fcOtherData();

    /// <summary>
    /// Fills every slot of _data_list, so lookups and _Clear never meet a null dictionary.
    /// fcSingleton reaches this constructor through Activator.
    /// </summary>
    public fcDataManager()
    {
        for ( int i = 0; i < (int)fcE_DATAINFO_TYPE.Count; i++ )
        {
            _data_list[ i ] = new Dictionary<int, fcDataInfoBase>();
        }
    }
    
    /// <summary>
    /// Direct cast: a missing key yields null, but a stored record of a type other than T throws
    /// InvalidCastException.
    /// </summary>
    public T GetDataInfo< T >( int iKey, fcE_DATAINFO_TYPE dataType ) where T : fcDataInfoBase
    {
        return (T)_GetDataInfo( iKey, dataType );
    }

    /// <summary>
    /// Linear scan of the singleton's table rather than this instance's. It returns the first
    /// exact, case-sensitive name match in dictionary enumeration order, so with duplicate names
    /// the one returned is unspecified.
    /// </summary>
    public T GetDataInfoByName< T >( string name, fcE_DATAINFO_TYPE dataType ) where T : fcDataInfoBase
    {
        foreach ( fcDataInfoBase data in fcSingleton< fcDataManager >.Instance._data_list[ (int)dataType ].Values )
        {
            if ( data.p_name == name )
            {
                return (T)data;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns null for a missing key instead of throwing. _LoadDataInfo relies on this for its
    /// duplicate-key check.
    /// </summary>
    private fcDataInfoBase _GetDataInfo( int iKey, fcE_DATAINFO_TYPE eDataInfoType, bool bError = true )
    {
        fcDataInfoBase dataInfo = null;
        if ( _data_list[ (int)eDataInfoType ].TryGetValue( iKey, out dataInfo ) )
        {
            return (dataInfo);
        }
        else
        {
            return (null);
        }
    }

    /// <summary>
    /// Looks only in the PVP copies and returns null for skills without a PVP variant; it does not
    /// fall back to the base Skill table.
    /// </summary>
    public fcDataInfoSkill GetDataInfoPVPSkill( int iKey )
    {
        fcDataInfoSkill skill = null;
        if ( _pvp_skill_data_list.TryGetValue( iKey, out skill ) )
        {
            return (skill);
        }
        return (null);
    }

    public fcDataInfoAbnormal GetDataInfoPVPAbnormal( int iKey )
    {
        fcDataInfoAbnormal abnormal = null;
        if ( _pvp_abnormal_data_list.TryGetValue( iKey, out abnormal ) )
        {
            return (abnormal);
        }
        return (null);
    }

    /// <summary>
    /// Adds every skill whose name contains name as an ordinal, case-sensitive substring and whose
    /// character type matches. Entries already in skill_list are kept, and they count toward the
    /// true result, so a non-empty list passed in gives true even with no new match.
    /// </summary>
    public bool GetDataInfoSkillByName( string name, fcE_CHARACTER_TYPE character_type, ref List<fcDataInfoSkill> skill_list )
    {
        foreach( fcDataInfoBase data in fcSingleton<fcDataManager>.Instance._data_list[ (int)fcE_DATAINFO_TYPE.Skill ].Values )
        {
            // The direct cast works because _CreateDataInfo builds only fcDataInfoSkill for the
            // Skill table.
            fcDataInfoSkill skill = (fcDataInfoSkill)data;
            if ( skill.p_name.Contains( name ) && skill._character_type == character_type )
            {
                skill_list.Add( skill );
            }
        }

        return ( skill_list.Count > 0 ) ? true : false;
    }

    /// <summary>
    /// Empties only the first 30 table dictionaries. The level tables, the VIP map and the PVP
    /// dictionaries are left alone; LoadData clears the PVP dictionaries itself.
    /// </summary>
    void _Clear()
    {
        for ( int i = 0; i < 30; i++ )
        {
            _data_list[ i ].Clear();
        }
    }

    /// <summary>
    /// Loads the packaged data once. Progress runs 0-0.3 for the binary read, 0.3-0.9 for the
    /// sheets, then steps to 1. Any failure returns false and leaves the tables partly filled, with
    /// _data_version still 0, so a later call loads again.
    /// </summary>
    public bool LoadData( ref float load_progress, bool load_text = true )
    {
        if ( _data_version != 0 )
        {
            // 이미 불러옴.
            return true;
        }

        load_progress = 0f;

        // Clears _data_list and the PVP dictionaries so a repeated load starts from empty tables.
        _Clear();
        _pvp_skill_data_list.Clear();
        _pvp_abnormal_data_list.Clear();

        fcDataLoader dataLoader = new fcDataLoader();
        // The binary read advances load_progress up to 0.3. A read failure aborts before any table
        // is filled.
        if ( !dataLoader.LoadBinary( fcDataName.GAMEDATA, ref load_progress, 0.3f ) )
        {
            return false;
        }

        // Snaps progress to 0.3 wherever the binary read left it.
        load_progress = 0.3f;

        // Sheets are read in enum-index order, and the order matters: a Skill or Abnormal row
        // finds its PVP counterpart only if that PVP sheet was read earlier in this loop.
        for ( int i = 0; i < 30; i++ )
        {
            // Passed as 0, so _LoadDataInfo adds nothing per row, and progress moves by the fixed
            // step below once per sheet.
            float rate_value = 0f;

            if ( !_LoadDataInfo( dataLoader, (fcE_DATAINFO_TYPE)i, ref load_progress, rate_value ) )
            {
                return false;
            }

            if ( rate_value == 0 )
            {
                load_progress += 0.6f / 29;
            }
        }

        // Sets progress to 0.9 whatever the per-sheet steps added up to.
        load_progress = 0.9f;

        {
            // Guild is emptied after loading, so the post-load passes never see its records and
            // lookups on it return null. (Quests stay: the quest manager looks them up by key.)
            _data_list[ (int)fcE_DATAINFO_TYPE.Guild ].Clear();
        }

        // First pass: every record's DoAfterLoad runs before _other_data.DoAfterLoad and before
        // any DoSubAfterLoad. Work in DoSubAfterLoad can therefore depend on every first-pass
        // result and on _other_data.
        for ( int i = 0; i < 30; i++ )
        {
            foreach ( fcDataInfoBase dataInfo in _data_list[ i ].Values )
            {
                // A single failure aborts the load. Records already processed keep their
                // first-pass state, and _data_version stays 0.
                if ( !dataInfo.DoAfterLoad() )
                {
                    return false;
                }
            }

            // Thirty tables at 0.05/30 each move progress from 0.9 to 0.95.
            load_progress += 0.05f / 30;
        }

        load_progress = 0.95f;
        // Runs once, after the first record pass and before the second. A failure here also leaves
        // _data_version at 0.
        if ( !_other_data.DoAfterLoad() )
        {
            return false;
        }

        load_progress = 0.96f;
        // Second pass over all tables, run only after _other_data has finished.
        for ( int i = 0; i < 30; i++ )
        {
            foreach ( fcDataInfoBase dataInfo in _data_list[ i ].Values )
            {
                if ( !dataInfo.DoSubAfterLoad() )
                {
                    return false;
                }
            }
        }

        load_progress = 0.98f;
        // The PVP copies get their own two passes after all base tables. Each PVP list finishes
        // DoAfterLoad before any DoSubAfterLoad starts.
        foreach ( fcDataInfoSkill skill in _pvp_skill_data_list.Values )
        {
            if ( !skill.DoAfterLoad() )
            {
                return false;
            }
        }

        foreach ( fcDataInfoAbnormal abnormal in _pvp_abnormal_data_list.Values )
        {
            if ( !abnormal.DoAfterLoad() )
            {
                return false;
            }
        }


        foreach ( fcDataInfoSkill skill in _pvp_skill_data_list.Values )
        {
            if ( !skill.DoSubAfterLoad() )
            {
                return false;
            }
        }

        foreach ( fcDataInfoAbnormal abnormal in _pvp_abnormal_data_list.Values )
        {
            if ( !abnormal.DoSubAfterLoad() )
            {
                return false;
            }
        }

        // Marks the load as done. If the loader reports version 0, the next call loads everything
        // again.
        _data_version = dataLoader.p_iDataVersion;

        load_progress = 1f;

        return true;
    }

    /// <summary>
    /// Set only after the loop finishes, so an exception inside the loop leaves the next call free
    /// to run it again from the start.
    /// </summary>
    private bool _load_reward_info = false;
    /// <summary>
    /// Loads reward info for missions flagged for preload, once per manager. It reads the Mission
    /// table, so missions are found only after LoadData has filled it.
    /// </summary>
    public void LoadRewardInfo()
    {
        if ( _load_reward_info )
        {
            return;
        }

        foreach ( fcDataInfoBase dataInfo in _data_list[ (int)fcE_DATAINFO_TYPE.Mission ].Values )
        {
            // The as-cast works because _CreateDataInfo builds only fcDataInfoMission for the
            // Mission table.
            fcDataInfoMission mission = dataInfo as fcDataInfoMission;

            if ( mission._load_preload_angelstone_reward )
            {
                mission.LoadRewardInfo();
            }
        }

        _load_reward_info = true;
    }

    /// <summary>
    /// Maps a table type to a new empty record. PVPSkill and PVPAbnormal get their own classes
    /// here, while the copies stored in the PVP dictionaries are built from the base Skill and
    /// Abnormal types. An unmapped type returns null, which makes _LoadDataInfo fail as soon as
    /// that sheet has a row.
    /// </summary>
    private fcDataInfoBase _CreateDataInfo( fcE_DATAINFO_TYPE eDataInfoType )
    {
        switch ( eDataInfoType )
        {
        case fcE_DATAINFO_TYPE.OtherDataOne: return ( new fcDataInfoOtherDataOne() );
        case fcE_DATAINFO_TYPE.Mission: return ( new fcDataInfoMission() );
        case fcE_DATAINFO_TYPE.CharacterLevelStat: return ( new fcDataInfoCharacterLevelStat() );
        case fcE_DATAINFO_TYPE.Character: return ( new fcDataInfoCharacter() );
        case fcE_DATAINFO_TYPE.MonsterDrop: return ( new fcDataInfoMonsterDrop() );
        case fcE_DATAINFO_TYPE.PlayerLevel: return ( new fcDataInfoPlayerLevel() );

        case fcE_DATAINFO_TYPE.CharacterLevel: return (new fcDataInfoCharacterLevel() );
        case fcE_DATAINFO_TYPE.Item: return ( new fcDataInfoItem() );
        case fcE_DATAINFO_TYPE.ItemOption: return ( new fcDataInfoItemOption() );
        case fcE_DATAINFO_TYPE.Skill: return ( new fcDataInfoSkill() );
        case fcE_DATAINFO_TYPE.Abnormal: return ( new fcDataInfoAbnormal() );
        case fcE_DATAINFO_TYPE.PVPSkill: return ( new fcDataInfoPVPSkill() );
        case fcE_DATAINFO_TYPE.PVPAbnormal: return ( new fcDataInfoPVPAbnormal() );
        case fcE_DATAINFO_TYPE.RandomGroup: return ( new fcDataInfoRandomGroup() );
        case fcE_DATAINFO_TYPE.Combine: return ( new fcDataInfoCombine() );
        case fcE_DATAINFO_TYPE.CombineGroup: return ( new fcDataInfoCombineGroup() );
        case fcE_DATAINFO_TYPE.PlayerSkill: return ( new fcDataInfoPlayerSkill() );
        case fcE_DATAINFO_TYPE.Shop: return ( new fcDataInfoShop() );
        case fcE_DATAINFO_TYPE.VIP: return ( new fcDataInfoVIP() );
        case fcE_DATAINFO_TYPE.OtherDataList: return ( new fcDataInfoOtherDataList() );
        case fcE_DATAINFO_TYPE.GuildIcon: return ( new fcDataInfoGuildIcon() );
        case fcE_DATAINFO_TYPE.Attendance: return ( new fcDataInfoAttendance() );

        case fcE_DATAINFO_TYPE.TutorialCondition: return ( new fcDataInfoTutorialCondition() );
        case fcE_DATAINFO_TYPE.Tutorial: return ( new fcDataInfoTutorial() );
        case fcE_DATAINFO_TYPE.MainQuest: return ( new fcDataInfoMainQuest() );
        case fcE_DATAINFO_TYPE.GuildSkill: return ( new fcDataInfoGuildSkill() );
        case fcE_DATAINFO_TYPE.GuildLevel: return ( new fcDataInfoGuildLevel() );
        case fcE_DATAINFO_TYPE.Flag: return ( new fcDataInfoFlag() );
        case fcE_DATAINFO_TYPE.ShopPart: return ( new fcDataInfoShopPart() );

        case fcE_DATAINFO_TYPE.Quest: return ( new fcDataInfoQuest() );
        default:
            return (null);
        }
    }

    /// <summary>
    /// Reads the sheet whose name equals the enum value's name into _data_list, and a missing sheet
    /// fails the load. Each row adds rate_value divided by the row count to progress; for example,
    /// 1.0 over 4 rows adds 0.25 per row. The division sits inside the loop, so an empty sheet
    /// succeeds with no records and never divides by zero.
    /// </summary>
    private bool _LoadDataInfo( fcDataLoader dataLoader, fcE_DATAINFO_TYPE eDataInfoType, ref float load_progress, float rate_value = 1.0f )
    {
        fcDataSheet dataSheet = dataLoader.FindSheet( eDataInfoType.ToString() );
        if ( dataSheet == null )
        {
            return ( false );
        }

        dataSheet.Begin();

        while ( dataSheet.Next() )
        {
            load_progress += rate_value / dataSheet.p_data_count;

            fcDataInfoBase dataInfo = _CreateDataInfo( eDataInfoType );
            if ( dataInfo == null )
            {
                return ( false );
            }

            // bin data
            if ( !dataInfo.Load( dataSheet ) )
            {
                return ( false );
            }

            // OtherDataOne and OtherDataList rows stop after Load: they get no Load_Trans, no key
            // check and no entry in _data_list.
            if ( eDataInfoType == fcE_DATAINFO_TYPE.OtherDataOne || eDataInfoType == fcE_DATAINFO_TYPE.OtherDataList )
            {
                // 하나짜리는 Other Data이므로 별도로 관리한다.
            }
            else
            {
                if ( !dataInfo.Load_Trans( dataSheet ) )
                {
                    return ( false );
                }
                
                // Keys above 30000 are rejected, except for Character and Item. A key of exactly
                // 30000 passes.
                if ( eDataInfoType != fcE_DATAINFO_TYPE.Character && eDataInfoType != fcE_DATAINFO_TYPE.Item )
                {
                    if ( dataInfo._key > 30000 )
                    {
                        dataInfo.PrintError ( "Key value is more than 30000" );
                        return ( false );
                    }
                }

                // A repeated key within one sheet fails the whole load rather than replacing the
                // first record.
                if ( _GetDataInfo( dataInfo._key, eDataInfoType, false ) != null )
                {
                    // Error key가 같음.
                    return ( false );
                }

                _data_list[ (int)eDataInfoType ].Add( dataInfo._key, dataInfo );

                // The base record is already stored, and dataInfo is reused for the PVP copy. The
                // copy is null when no PVP record shares the key or when building it failed; in
                // both cases loading simply continues.
                if ( eDataInfoType == fcE_DATAINFO_TYPE.Skill )
                {
                    // PVP 스킬에 넣자.
                    dataInfo = _SetConvertData( dataSheet, dataInfo, eDataInfoType, fcE_DATAINFO_TYPE.PVPSkill );
                    if ( dataInfo != null )
                    {
                        fcDataInfoSkill skilldata = (fcDataInfoSkill)dataInfo;
                        skilldata._is_pvp = true;
                        // Add would throw on a duplicate key. Keys are unique here because the PVP
                        // lists were cleared at the start and the check above rejected repeats.
                        _pvp_skill_data_list.Add( dataInfo._key, skilldata );
                    }
                }
                else if ( eDataInfoType == fcE_DATAINFO_TYPE.Abnormal )
                {
                    dataInfo = _SetConvertData( dataSheet, dataInfo, eDataInfoType, fcE_DATAINFO_TYPE.PVPAbnormal );
                    if ( dataInfo != null )
                    {
                        fcDataInfoAbnormal aabnormaldata = (fcDataInfoAbnormal)dataInfo;
                        aabnormaldata._is_pvp = true;
                        _pvp_abnormal_data_list.Add( dataInfo._key, aabnormaldata );
                    }
                }
            }
        }

        return ( true );
    }

    /// <summary>
    /// Builds a PVP variant for the current row. It loads a new record of the base type from the
    /// same sheet, with Load and Load_Trans, then hands it to the PVP record of the same key
    /// through SetConvertData. Returns null when no PVP record is stored yet or when creating or
    /// loading the copy fails.
    /// </summary>
    private fcDataInfoBase _SetConvertData( fcDataSheet dataSheet, fcDataInfoBase dataInfo, fcE_DATAINFO_TYPE base_type, fcE_DATAINFO_TYPE convert_type )
    {
        fcDataInfoBase convertDataInfo = _GetDataInfo( dataInfo._key, convert_type, false );
        fcDataInfoBase newDataInfo = null;
        if ( convertDataInfo != null )
        {
            newDataInfo = _CreateDataInfo( base_type );
            if ( newDataInfo == null )
            {
                return null;
            }

            // bin data
            if ( !newDataInfo.Load( dataSheet ) )
            {
                return null;
            }

            if ( !newDataInfo.Load_Trans( dataSheet ) )
            {
                return null;
            }

            convertDataInfo.SetConvertData( newDataInfo );
        }

        return newDataInfo;
    }

    /// <summary>
    /// Reapplies Load_Trans, with no sheet and the second argument set, to every record in the
    /// first 30 tables and then to every PVP copy. It stops at the first failure, and records
    /// before it stay updated.
    /// </summary>
    public bool LoadGameDataText()
    {
        for ( int i = 0; i < 30; i++ )
        {
            foreach ( fcDataInfoBase dataInfo in _data_list[ i ].Values )
            {
                if ( !dataInfo.Load_Trans( null, true ) )
                {
                    return false;
                }
            }
        }

        // PVP
        foreach ( fcDataInfoSkill dataInfo in _pvp_skill_data_list.Values )
        {
            if ( !dataInfo.Load_Trans( (fcDataSheet)null, true ) )
            {
                return false;
            }
        }

        foreach ( fcDataInfoAbnormal dataInfo in _pvp_abnormal_data_list.Values )
        {
            if ( !dataInfo.Load_Trans( null, true ) )
            {
                return false;
            }
        }

        return true;
    }

    /// 캐릭터 상세정보로 설정함.
    public void SetCharacterLevel( fcDataInfoCharacterLevel characterLevel )
    {
        // Key k goes to index k-1. A list that is too short is padded with this same record up to
        // k entries, so lower levels without a record of their own point at it until their own
        // call arrives. Example: on an empty list, key 3 adds three references and then sets index
        // 2. Keys below 1 make the index negative and throw.
        if (characterLevel._key - 1 >= _CharacterMaxExpTable.Count)
        {
            for (int i = _CharacterMaxExpTable.Count; i < characterLevel._key; i++)
            {
                _CharacterMaxExpTable.Add(characterLevel);
            }
        }

        _CharacterMaxExpTable[characterLevel._key - 1] = characterLevel;
    }

    /// <summary>
    /// Valid levels run from 1 to the table size, and anything outside returns 0. Example: level 5
    /// reads _hero_max_exp at index 4.
    /// </summary>
    public uint GetCharacterMaxExp( int level )
    {
        if( level > p_character_max_info_count )
        {
            return 0;
        }

        if( level <= 0 )
        {
            return 0;
        }

        return (uint)_CharacterMaxExpTable[ level - 1 ]._hero_max_exp;
    }

    /// <summary>
    /// Same range as GetCharacterMaxExp, but returns null where that returns 0.
    /// </summary>
    public fcDataInfoCharacterLevel GetCharacterLevelData( int level )
    {
        if ( level < 1 || level > _CharacterMaxExpTable.Count )
        {
            return null;
        }

        return _CharacterMaxExpTable[ level -1 ];
    }

    /// <summary>
    /// Same padding rule as SetCharacterLevel, applied to the player level table.
    /// </summary>
    public void SetPlayerLevel( fcDataInfoPlayerLevel playerLevel )
    {
        if (playerLevel._key - 1 >= _PlayerLevelInfo.Count)
        {
            for (int i = _PlayerLevelInfo.Count; i < playerLevel._key; i++)
            {
                _PlayerLevelInfo.Add(playerLevel);
            }
        }

        _PlayerLevelInfo[playerLevel._key - 1] = playerLevel;
    }

    /// <summary>
    /// A level above the table size returns 0, but level 0 or below reads the first entry's _exp,
    /// so that case needs at least one level record.
    /// </summary>
    public uint GetPlayerMaxExp( int iLevel )
    {
        if ( iLevel > p_player_max_info_count )
        {
            return 0;
        }

        if ( iLevel <= 0 )
        {
            return ( (uint)_PlayerLevelInfo[ 0 ]._exp );
        }

        return ( (uint)_PlayerLevelInfo[ iLevel - 1 ]._exp );
    }

    /// <summary>
    /// Takes the Normal mission list from _other_data (third argument 0) and keeps the missions on
    /// stage_level. They are ordered by difficulty enum value, then by mission index. If the lookup
    /// reports false, the result is an empty array, not null.
    /// </summary>
    public fcDataInfoMission[] GetNormalMissionStageList( int stage_level )
    {
        List<fcDataInfoMission> result_mission = new List<fcDataInfoMission>();

        List<fcDataInfoMission> mission_list = new List<fcDataInfoMission>();
        if ( _other_data.GetMapKeyByHeroLevelList( fcE_SUB_MISSION_TYPE.Normal, ref mission_list, 0 ) )
        {
            foreach ( fcDataInfoMission mission in mission_list )
            {
                if ( mission._stage_level == stage_level )
                {
                    result_mission.Add( mission );
                }
            }

            // The comparer orders by (difficulty, index), so List.Sort's instability only matters
            // for missions that share both.
            result_mission.Sort( ( fcDataInfoMission m1, fcDataInfoMission m2 ) =>
            {
                if ( m1._difficulty_type == m2._difficulty_type )
                {
                    return m1._mission_index.CompareTo( m2._mission_index );
                }
                else
                {
                    return m1._difficulty_type.CompareTo( m2._difficulty_type );
                }
            } );
        }
        
        return result_mission.ToArray();
    }

    /// <summary>
    /// Returns the first mission in list order with that index. When several difficulties share the
    /// index, which one comes first depends on the order of _other_data's list.
    /// </summary>
    public fcDataInfoMission GetMissionByIndex( fcE_SUB_MISSION_TYPE sub_mission_type, int mission_index ) 
    {
        List<fcDataInfoMission> mission_list = new List<fcDataInfoMission>();
        if( _other_data.GetMapKeyByHeroLevelList( sub_mission_type, ref mission_list, 0 ) )
        {
            foreach( fcDataInfoMission mission in mission_list )
            {
                if ( mission._mission_index == mission_index )
                {
                    return mission;
                }
            }
        }

        return null;
    }
    
    // 캐릭터 스탯이 "퍼센트" 수치인 스탯타입 체크
    public static bool IsPercentValue( fcE_CHARACTER_STAT_TYPE stat_type )
    {
        // The default is true: HP, Mana, RecoveryMana, Attack and Defense are flat, and every
        // other enum value counts as a percentage.
        switch ( stat_type )
        {
        case fcE_CHARACTER_STAT_TYPE.HP:
        case fcE_CHARACTER_STAT_TYPE.Mana:
        case fcE_CHARACTER_STAT_TYPE.RecoveryMana:
        case fcE_CHARACTER_STAT_TYPE.Attack:
        case fcE_CHARACTER_STAT_TYPE.Defense:
            return false;
        }

        return true;
    }

    public static bool IsAttributeStatValue( fcE_CHARACTER_STAT_TYPE stat_type )
    {
        // Only the four resistance stats count; every other value returns false.
        switch ( stat_type )
        {
        case fcE_CHARACTER_STAT_TYPE.PoisonResistance:
        case fcE_CHARACTER_STAT_TYPE.BleedingResistance:
        case fcE_CHARACTER_STAT_TYPE.BurnResistance:
        case fcE_CHARACTER_STAT_TYPE.CurseResistance:
            return true;
        }

        return false;
    }

    public static bool EnableDeckList( fcE_DECK_TYPE type )
    {
        // The deck types listed here are usable, and any value not listed returns false.
        switch ( type )
        {
        case fcE_DECK_TYPE.Spare_01:
        case fcE_DECK_TYPE.Spare_02:
        case fcE_DECK_TYPE.Spare_03:
        case fcE_DECK_TYPE.Spare_04:
        case fcE_DECK_TYPE.Spare_05:
        case fcE_DECK_TYPE.Spare_06:
        case fcE_DECK_TYPE.Spare_07:
        case fcE_DECK_TYPE.Spare_08:
        case fcE_DECK_TYPE.Spare_09:
        case fcE_DECK_TYPE.Spare_10:

        case fcE_DECK_TYPE.Normal:
        case fcE_DECK_TYPE.BattleZone:
        case fcE_DECK_TYPE.DeathMatch:
        case fcE_DECK_TYPE.TrainingZone:
        case fcE_DECK_TYPE.EndlessDungeon:
        case fcE_DECK_TYPE.GuildMatch:     
        case fcE_DECK_TYPE.NonePVPZone:
        case fcE_DECK_TYPE.RankingMatch:
        case fcE_DECK_TYPE.WorldBoss1:
        case fcE_DECK_TYPE.WorldBoss2:
        case fcE_DECK_TYPE.WorldBoss3:
        case fcE_DECK_TYPE.WorldBoss4:
        case fcE_DECK_TYPE.Treasure:
        case fcE_DECK_TYPE.DailyDungeon:
        case fcE_DECK_TYPE.Raid:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the icon name as "UI_" followed by the name of the hero's character type. An unknown
    /// key gives an empty string rather than null.
    /// </summary>
    public static string GetHeroIconName( int key )
    {
        fcDataInfoCharacter hero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(key, fcE_DATAINFO_TYPE.Character);
        if( hero == null )
        {
            return string.Empty;
        }

        fcE_CHARACTER_TYPE character_type = hero._character_type;
        return "UI_" + character_type.ToString();
    }

    /// <summary>
    /// Returns alchemy group keys in dictionary enumeration order. The cast in the foreach relies
    /// on the CombineGroup table holding only fcDataInfoCombineGroup.
    /// </summary>
    public int[] GetCombineAlchemyKeyList()
    {
        List<int> list = new List<int>();

        foreach ( fcDataInfoCombineGroup dataInfo in _data_list[ (int)fcE_DATAINFO_TYPE.CombineGroup ].Values )
        {
            if ( dataInfo._is_alchemy )
            {
                list.Add( dataInfo._key );
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// Returns the alchemy groups whose result item has result_key. GetResultItem_Alchemy is called
    /// twice per group, once for the null check and once to read the key.
    /// </summary>
    public List< fcDataInfoCombineGroup > GetCombineAlchemyListByResultItemKey( int result_key )
    {
        List<fcDataInfoCombineGroup> list = new List<fcDataInfoCombineGroup>();

        foreach ( fcDataInfoCombineGroup dataInfo in _data_list[ (int)fcE_DATAINFO_TYPE.CombineGroup ].Values )
        {
            if ( dataInfo._is_alchemy &&
                dataInfo.GetResultItem_Alchemy() != null &&
                dataInfo.GetResultItem_Alchemy()._value_item._key == result_key )
            {
                list.Add( dataInfo );
            }
        }

        return list;
    }

    /// <summary>
    /// Rebuilds and sorts the whole stage list on each call. It returns the first entry matching
    /// both index and difficulty, or null.
    /// </summary>
    public fcDataInfoMission GetNormalMissionData( int stage, int index, fcE_MISSION_DIFFICULTY_TYPE type )
    {
        var stage_list = GetNormalMissionStageList( stage );
        foreach ( var stage_info in stage_list )
        {
            if ( index != stage_info._mission_index )
            {
                continue;
            }

            if ( stage_info._difficulty_type != type )
            {
                continue;
            }

            return stage_info;
        }

        return null;
    }

    /// <summary>
    /// Formats a reward list with one line per shown reward, each optionally prefixed by a lozenge
    /// emoticon. Rates appear only when is_gamble and show_rate are both set. An entry's share is
    /// its _rate over the summed _rate of the whole list; rates 30 and 70 give 30% and 70%.
    /// reward_count counts Gold, Carat, each resolved item or skill, and each grade entry, but not
    /// Stamina, and it decides whether the rate legend is appended.
    /// </summary>
    public string GetRandomGroupString( bool is_gamble, ref List< fcDataInfoRandomGroup > reward_list, fcE_CHARACTER_TYPE character_type, bool show_rate, bool show_lozenge = true, bool show_shop_info = false )
    {
        StringBuilder sb = new StringBuilder();

        int reward_count = 0;

        int rate_total = 0;

        // Summed only for gamble lists. Non-gamble lists never print a rate, so the total is not
        // needed there.
        if ( is_gamble )
        {
            foreach ( fcDataInfoRandomGroup info in reward_list )
            {
                rate_total += info._rate;
            }
        }

        // Grades already listed in gamble mode. Artifacts are keyed by grade and special type
        // together; equipment and avatars are keyed by grade alone, in one shared list.
        List<KeyValuePair<fcE_ITEM_GRADE, fcE_SPECIAL_ITEM_TYPE>> exist_artifact = new List<KeyValuePair<fcE_ITEM_GRADE, fcE_SPECIAL_ITEM_TYPE>>();
        List<fcE_ITEM_GRADE> exist_equip = new List<fcE_ITEM_GRADE>();

        foreach ( fcDataInfoRandomGroup dataInfo in reward_list )
        {
            if ( dataInfo._type == fcE_RANDOM_GROUP_TYPE.Gold )
            {
                reward_count++;

                if ( show_lozenge )
                {
                    sb.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) + " ");
                }
                sb.AppendFormat( "{0} x{1}", fcSingleton<fcGameText>.Instance.GetText( "GT_Gold" ), fcSingleton<fcGameText>.Instance.GetNumberComma( dataInfo._count ) );
                // A one-entry list shows no rate, since its share would be 100% whenever its rate
                // is nonzero.
                if ( is_gamble && show_rate && reward_list.Count > 1 )
                {
                    sb.Append( " (" + GetItemRateString( ( (float)dataInfo._rate / (float)rate_total ) * 100, show_shop_info ) + ")" );
                }
                sb.Append( "\n" );
            }
            else if ( dataInfo._type == fcE_RANDOM_GROUP_TYPE.Stamina )
            {
                // For Stamina rewards, _value_key holds the stamina type. None entries are skipped
                // entirely, and Stamina lines never add to reward_count.
                fcE_STAMINA_TYPE stamina_type = (fcE_STAMINA_TYPE)dataInfo._value_key;

                if ( stamina_type == fcE_STAMINA_TYPE.None )
                {
                    continue;
                }

                if ( show_lozenge )
                {
                    sb.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) + " ");
                }
                sb.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_" + stamina_type.ToString() ) + " " + fcSingleton<fcGameText>.Instance.GetText( "GT_Stamina" ) );
                sb.AppendFormat( " {0}", fcSingleton<fcGameText>.Instance.GetNumberComma( dataInfo._count ) );
                sb.Append( "\n" );
            }
            else if ( dataInfo._type == fcE_RANDOM_GROUP_TYPE.Carat )
            {
                reward_count++;

                if ( show_lozenge )
                {
                    sb.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) + " ");
                }
                sb.AppendFormat( "{0} x{1}", fcSingleton<fcGameText>.Instance.GetText( "GT_CaratReward" ), fcSingleton<fcGameText>.Instance.GetNumberComma( dataInfo._count ) );
                if ( is_gamble && show_rate && reward_list.Count > 1 )
                {
                    sb.Append( " (" + GetItemRateString( ( (float)dataInfo._rate / (float)rate_total ) * 100, show_shop_info ) + ")" );
                }
                sb.Append( "\n" );
            }
            else if ( dataInfo._type == fcE_RANDOM_GROUP_TYPE.Item )
            {
                List< fcDataInfoItem > info_list = new List<fcDataInfoItem>();
                // One group entry can resolve to several items for this character type. Each
                // becomes its own line and adds to the count, and all of them share the entry's
                // _rate.
                dataInfo.GetItemInfoList( character_type, ref info_list );
                foreach ( fcDataInfoItem reward_info in info_list )
                {
                    reward_count++;
                    if ( show_lozenge )
                    {
                        sb.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) + " ");
                    }
                    // Equipment, artifacts and avatars show their grade in brackets before the
                    // name.
                    if ( reward_info.p_is_equip_item || reward_info.p_is_artifact || reward_info.p_is_avatar )
                    {
                        sb.AppendFormat( "[{0}]{1}", reward_info.GetString_GradeType(), reward_info.p_name );
                    }
                    else
                    {
                        sb.Append( reward_info.p_name );
                    }

                    if ( dataInfo._count > 1 )
                    {
                        sb.AppendFormat( " x{0}", fcSingleton<fcGameText>.Instance.GetNumberComma( dataInfo._count ) );
                    }

                    if ( is_gamble && show_rate )
                    {
                        // Here the rate is also shown for a one-entry list when that entry
                        // resolved to several items.
                        if ( reward_list.Count > 1 || info_list.Count > 1 )
                        {
                            sb.Append( " (" + GetItemRateString( ( (float)dataInfo._rate / (float)rate_total ) * 100, show_shop_info ) + ")" );
                        }
                    }
                    sb.Append( "\n" );
                }
            }
            else if ( dataInfo._type == fcE_RANDOM_GROUP_TYPE.AngelStone ||
                      dataInfo._type == fcE_RANDOM_GROUP_TYPE.AngelStoneGroup )
            {
                List< fcDataInfoSkill > info_list = new List<fcDataInfoSkill>();
                // Same layout as the Item branch, but the entry resolves to skills and gets no
                // grade prefix.
                dataInfo.GetSkillInfoList( character_type, ref info_list );
                foreach ( fcDataInfoSkill reward_info in info_list )
                {
                    reward_count++;
                    if ( show_lozenge )
                    {
                        sb.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) + " ");
                    }
                    sb.Append( reward_info.p_name );

                    if ( dataInfo._count > 1 )
                    {
                        sb.AppendFormat( " x{0}", fcSingleton<fcGameText>.Instance.GetNumberComma( dataInfo._count ) );
                    }

                    if ( is_gamble && show_rate )
                    {
                        if ( reward_list.Count > 1 || info_list.Count > 1 )
                        {
                            sb.Append( " (" + GetItemRateString( ( (float)dataInfo._rate / (float)rate_total ) * 100, show_shop_info ) + ")" );
                        }
                    }
                    sb.Append( "\n" );
                }
            }
            else if ( dataInfo._type == fcE_RANDOM_GROUP_TYPE.EquipItemGrade )
            {
                // Counted even when no item resolves and nothing is printed.
                reward_count++;
                List<fcDataInfoItem> info_list = new List<fcDataInfoItem>();
                bool is_exist = dataInfo.GetItemInfoList(character_type, ref info_list);

                if ( is_exist && info_list.Count > 0 )
                {
                    // Opens grade color markup that the [-] after this branch closes, so both
                    // sides of the inner if fall inside it.
                    sb.Append(fcItemManager.GetItemGradeColorString(info_list[0].p_item_grade, false));

                    // 등급 명보다 신화의 영혼석이 우선시 되게
                    if (info_list[0]._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
                    {
                        if (show_lozenge)
                        {
                            sb.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) + " ");
                        }
                        sb.Append(info_list[0].p_name);
                        sb.Append("\n");
                    }
                    else
                    {
                        if ( !is_gamble || !exist_equip.Contains(info_list[0].p_item_grade)) // 뽑기이면서 이미 꽂힌 등급인 경우 표시하지 않음.
                        {
                            if (show_lozenge)
                            {
                                sb.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) + " ");
                            }
                            // The localized template's {Grade} placeholder is replaced with the
                            // grade's own text, looked up as GT_ITEM_GRADE_ plus the enum name.
                            string text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_EQUIP_GRADE");

                            text = text.Replace("{Grade}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_GRADE_" + info_list[0].p_item_grade.ToString()));
                            sb.Append(text);
                            if ( is_gamble && show_rate && reward_list.Count > 1 )
                            {
                                sb.Append( " (" + GetItemRateString( ( (float)dataInfo._rate / (float)rate_total ) * 100, show_shop_info ) + ")" );
                            }
                            sb.Append( "\n" );
                        }

                        exist_equip.Add(info_list[0].p_item_grade); // 뽑기할 경우 이미 꽂힌 아이템이 존재하는지?
                    }
                    // Closes the color opened above, whether or not a line was written in between.
                    sb.Append("[-]");
                }
            }
            else if ( dataInfo._type == fcE_RANDOM_GROUP_TYPE.ArtifactGrade )
            {
                // Counted even when nothing resolves. Unlike the equipment branch, the color
                // markup and the grade record are added only when the line is actually shown.
                reward_count++;
                List<fcDataInfoItem> info_list = new List<fcDataInfoItem>();
                bool is_exist = dataInfo.GetItemInfoList(character_type, ref info_list);
                if ( is_exist )
                {
                    // Grade plus special type, so an Ancient artifact and a normal artifact of the
                    // same grade are listed separately.
                    var key = new KeyValuePair<fcE_ITEM_GRADE, fcE_SPECIAL_ITEM_TYPE>(info_list[0].p_item_grade, info_list[0]._special_item_type);

                    if (!is_gamble || !exist_artifact.Contains(key)) // 뽑기이면서 이미 꽂힌 등급인 경우 표시하지 않음.
                    {
                        sb.Append(fcItemManager.GetItemGradeColorString(info_list[0].p_item_grade, false));
                        if (show_lozenge)
                        {
                            sb.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) + " ");
                        }
                        string text = string.Empty;

                        if (info_list[0]._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
                        {
                            // Ancient artifacts use a separate text template, with the same
                            // {Grade} substitution.
                            text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_Ancient_ARTIFACT_GRADE");
                        }
                        else
                        {
                            text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_ARTIFACT_GRADE");
                        }
                        text = text.Replace("{Grade}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_GRADE_" + info_list[0].p_item_grade.ToString()));
                        sb.Append(text);
                        if (is_gamble && show_rate && reward_list.Count > 1)
                        {
                            sb.Append(" (" + GetItemRateString((float)dataInfo._rate / rate_total * 100, show_shop_info) + ")");
                        }
                        sb.Append("\n");
                        sb.Append("[-]");

                        exist_artifact.Add(key);
                    }
                }
            }
            else if ( dataInfo._type == fcE_RANDOM_GROUP_TYPE.AvatarGrade )
            {
                // Mirrors the equipment branch, including the Ancient name override, and records
                // grades in the same exist_equip list. In gamble mode, an avatar grade already
                // listed for equipment is therefore not repeated, and the same holds the other way
                // round.
                reward_count++;
                List<fcDataInfoItem> info_list = new List<fcDataInfoItem>();
                bool is_exist = dataInfo.GetItemInfoList(character_type, ref info_list);

                if ( is_exist && info_list.Count > 0 )
                {
                    sb.Append(fcItemManager.GetItemGradeColorString(info_list[0].p_item_grade, false));

                    // 등급 명보다 신화의 코스튬이 우선시 되게
                    if (info_list[0]._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
                    {
                        if (show_lozenge)
                        {
                            sb.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) + " ");
                        }
                        sb.Append(info_list[0].p_name);
                        sb.Append("\n");
                    }
                    else
                    {
                        if (!is_gamble || !exist_equip.Contains(info_list[0].p_item_grade)) // 뽑기이면서 이미 꽂힌 등급인 경우 표시하지 않음.
                        {
                            if (show_lozenge)
                            {
                                sb.Append(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Lozenge) + " ");
                            }
                            string text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_AVATAR_GRADE");

                            text = text.Replace("{Grade}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_GRADE_" + info_list[0].p_item_grade.ToString()));
                            sb.Append(text);
                            
                            if (is_gamble && show_rate && reward_list.Count > 1)
                            {
                                sb.Append(" (" + GetItemRateString((float)dataInfo._rate / rate_total * 100, show_shop_info) + ")");
                            }
                            sb.Append("\n");
                        }

                        exist_equip.Add(info_list[0].p_item_grade); // 뽑기할 경우 이미 꽂힌 아이템이 존재하는지?
                    }
                    sb.Append("[-]");
                }
            }
        }

        // The legend of rate words is added only when rates were shown as words. It is skipped
        // when show_shop_info is set and ShowDrawRate is on, the same case in which
        // GetItemRateString prints exact percentages.
        if ( is_gamble && show_rate && reward_count > 1 )
        {
            if ( !show_shop_info || !fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.ShowDrawRate ) )
            {
                sb.Append("\n" + GetItemRateContentsString());
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// The show_rate parameter receives show_shop_info from the formatter. An exact percentage
    /// needs both that flag and the ShowDrawRate switch; for example, 12.34567 prints as 12.346%
    /// and 5 as 5%. Otherwise the rate is compared with the thresholds from the highest down, and a
    /// value equal to a threshold lands in the higher band, so the thresholds need to descend.
    /// </summary>
    public string GetItemRateString( float rate, bool show_rate )
    {
        if ( fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.ShowDrawRate )
            && show_rate )
        {
            return rate.ToString( "##0.###" ) + "%";
        }

        string text = string.Empty;
        
        if ( rate >= fcSingleton<fcDataManager>.Instance._other_data._rate_very_high )
        {
            text = fcSingleton<fcGameText>.Instance.GetText("GT_Rate_VeryHigh");
        }
        else if ( rate >= fcSingleton<fcDataManager>.Instance._other_data._rate_high )
        {
            text = fcSingleton<fcGameText>.Instance.GetText("GT_Rate_High");
        }
        else if ( rate >= fcSingleton<fcDataManager>.Instance._other_data._rate_normal )
        {
            text = fcSingleton<fcGameText>.Instance.GetText("GT_Rate_Normal");
        }
        else if ( rate >= fcSingleton<fcDataManager>.Instance._other_data._rate_low )
        {
            text = fcSingleton<fcGameText>.Instance.GetText("GT_Rate_Low");
        }
        else
        {
            text = fcSingleton<fcGameText>.Instance.GetText("GT_Rate_VeryLow");
        }

        return text;
    }

    /// <summary>
    /// Builds a legend listing each band's range from the same thresholds GetItemRateString uses.
    /// It is wrapped in a color tag closed by [-], and the lines are joined by newlines, with none
    /// after the last.
    /// </summary>
    public string GetItemRateContentsString()
    {
        string result = string.Empty;

        result += "[a4a4a4]";
        result += fcSingleton<fcDataManager>.Instance._other_data._rate_very_high + "%" + fcSingleton<fcGameText>.Instance.GetText( "GT_Exceeding" ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Rate_VeryHigh" ) + "\n";
        result += fcSingleton<fcDataManager>.Instance._other_data._rate_very_high + "%" + fcSingleton<fcGameText>.Instance.GetText( "GT_Not_Exceeding" ) + " ~ " + fcSingleton<fcDataManager>.Instance._other_data._rate_high + "%" + fcSingleton<fcGameText>.Instance.GetText( "GT_Exceeding" ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Rate_High" ) + "\n";
        result += fcSingleton<fcDataManager>.Instance._other_data._rate_high + "%" + fcSingleton<fcGameText>.Instance.GetText( "GT_Not_Exceeding" ) + " ~ " + fcSingleton<fcDataManager>.Instance._other_data._rate_normal + "%" + fcSingleton<fcGameText>.Instance.GetText( "GT_Exceeding" ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Rate_Normal" ) + "\n";
        result += fcSingleton<fcDataManager>.Instance._other_data._rate_normal + "%" + fcSingleton<fcGameText>.Instance.GetText( "GT_Not_Exceeding" ) + " ~ " + fcSingleton<fcDataManager>.Instance._other_data._rate_low + "%" + fcSingleton<fcGameText>.Instance.GetText( "GT_Exceeding" ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Rate_Low" ) + "\n";
        result += fcSingleton<fcDataManager>.Instance._other_data._rate_low + "%" + fcSingleton<fcGameText>.Instance.GetText( "GT_Not_Exceeding" ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Rate_VeryLow" );
        result += "[-]";

        return result;
    }

    /// <summary>
    /// Maps a VIP level to that level's content records. AddVipData fills it, and LoadData never
    /// clears it.
    /// </summary>
    private Dictionary<int, List<fcDataInfoVIP>> _vip_list = new Dictionary<int, List<fcDataInfoVIP>>();

    /// <summary>
    /// Adds the record to its level's list, creating the list on first use. A record the list
    /// already contains, by Contains, is not added again.
    /// </summary>
    public void AddVipData(fcDataInfoVIP vip_data)
    {
        if (!_vip_list.ContainsKey(vip_data._level))
        {
            List<fcDataInfoVIP> list = new List<fcDataInfoVIP>();
            list.Add(vip_data);
            _vip_list.Add(vip_data._level, list);
        }
        else if (!_vip_list[vip_data._level].Contains(vip_data))
        {
            _vip_list[vip_data._level].Add(vip_data);
        }
    }
    /// <summary>
    /// Takes at most one record of the type per level, the first in that level's list. The results
    /// are then sorted by _level, because dictionary key order is not a sorted order. The result is
    /// ascending by level and may be empty.
    /// </summary>
    public List<fcDataInfoVIP> GetVipContentsList(fcE_VIP_CONTENTS_TYPE type)
    {
        List<fcDataInfoVIP> result_list = new List<fcDataInfoVIP>();
        foreach (int lv in _vip_list.Keys)
        {
            foreach (fcDataInfoVIP vip_info in _vip_list[lv])
            {
                if (vip_info._vip_type != type)
                {
                    continue;
                }
                if (!result_list.Contains(vip_info))
                {
                    result_list.Add(vip_info);
                }
                // Stops at the first match, so later records of the same type on this level are
                // ignored.
                break;
            }
        }
        result_list.Sort((fcDataInfoVIP x, fcDataInfoVIP y) =>
        {
            if (x._level < y._level)
                return -1;
            else if (x._level > y._level)
                return 1;
            else return 0;
        });
        return result_list;
    }


    /// <summary>
    /// Returns 0 when the level or type has no record, which callers cannot tell apart from a
    /// stored 0.
    /// </summary>
    public int GetVipContentsValue(int level, fcE_VIP_CONTENTS_TYPE type)
    {
        fcDataInfoVIP data = GetVipContentsData(level, type);
        if (data == null)
        {
            return 0;
        }

        return data._int;
    }
    /// <summary>
    /// Negative and unknown levels return null. Otherwise it returns the first record of the type
    /// in that level's list.
    /// </summary>
    public fcDataInfoVIP GetVipContentsData(int level, fcE_VIP_CONTENTS_TYPE type)
    {
        if (level < 0)
            return null;

        if (!_vip_list.ContainsKey(level))
            return null;

        foreach (fcDataInfoVIP vip_info in _vip_list[level])
        {
            if (vip_info._vip_type != type)
                continue;
            return vip_info;
        }

        return null;
    }

    /// <summary>
    /// Walks the point thresholds in enumeration order, taken as ascending, and returns one below
    /// the first level whose threshold exceeds point, floored at 0. Example: with thresholds 0→0,
    /// 1→100, 2→500, point 250 returns 1, and point 600 passes them all and returns 2. lv - 1
    /// equals the previous key only when keys are consecutive. An empty map returns 0.
    /// </summary>
    public int GetVipLevel(int point)
    {
        int final_lv = 0;

        int vip_point = 0;
        foreach (int lv in _other_data.p_vip_point_list.Keys)
        {
            vip_point = _other_data.p_vip_point_list[lv];

            final_lv = lv;
            if (point < vip_point)
            {
                return Mathf.Max(lv - 1, 0);
            }
        }
        if (point >= vip_point)
        {
            return final_lv;
        }

        return 0;
    }
    /// <summary>
    /// Returns the largest level key in the VIP map, or 0 when the map is empty or holds only
    /// negative keys.
    /// </summary>
    public int GetMaxVipLevel()
    {
        int max_level = 0;
        foreach (int level in _vip_list.Keys)
        {
            if (level >= max_level)
            {
                max_level = level;
            }
        }

        return max_level;
    }

    /// <summary>
    /// Records arrive in ascending level order, so this returns the lowest level whose record of
    /// the type has _bool set, or null.
    /// </summary>
    public fcDataInfoVIP GetTopTrueVIPData(fcE_VIP_CONTENTS_TYPE type)
    {
        foreach (fcDataInfoVIP info in GetVipContentsList(type))
        {
            if (info._bool == true)
            {
                return info;
            }
        }

        return null;
    }
    /// <summary>
    /// Returns that level, or 0 when no level enables it, so 0 covers both level 0 and none.
    /// </summary>
    public int GetTrueVIPLevel(fcE_VIP_CONTENTS_TYPE type)
    {
        fcDataInfoVIP data = GetTopTrueVIPData(type);
        return (data == null) ? 0 : data._level;
    }
}
