/*
 * Holds one AI's settings read from a binary ".bytes" resource: a search distance, attribute
 * flags, create and die messages, extra skills with PvP variants, and enable conditions keyed by
 * skill key. Load reads the fields in a fixed order, so the file layout must match it exactly. It
 * returns false on missing data, an unknown skill key, a repeated enable key, an unknown condition
 * name, or any exception while reading. Nothing is rolled back, so a failed Load can leave fields
 * partly filled. FindSkillEnableInfo and CheckDieEventCharacter only read the enable table that
 * Load builds.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

public class fcAIFileInfo
{
    float _search_distance              = 0.0f;
    public float p_search_distance      { get { return _search_distance; } }
    
    bool _is_no_target                  = false;
    public bool p_is_no_target          { get { return _is_no_target; } }

    bool _is_no_rotation                = false;
    public bool p_is_no_rotation        { get { return _is_no_rotation; } }

    bool _is_not_pass                   = false;
    public bool p_is_not_pass           { get { return _is_not_pass; } }

    bool _is_no_reward                  = false;
    public bool p_is_no_reward          { get { return _is_no_reward; } }
    
    bool _is_patrol                     = false;
    public bool p_is_patrol             { get { return _is_patrol; } }

    bool _respawn_target                = false;
    public bool p_respawn_target        { get { return _respawn_target; } }

    bool _not_create_effect             = false;
    public bool p_not_create_effect     { get { return _not_create_effect; } }

    /// <summary>
    /// Grows in step with the PvP list below, one entry per skill key, so index i in both lists
    /// comes from the same key.
    /// </summary>
    List<fcDataInfoSkill> _add_skill_list = new List<fcDataInfoSkill> ();
    public List<fcDataInfoSkill> p_add_skill_list   { get { return _add_skill_list; } }

    List<fcDataInfoSkill> _add_pvp_skill_list = new List<fcDataInfoSkill> ();
    public List<fcDataInfoSkill> p_add_pvp_skill_list   { get { return _add_pvp_skill_list; } }

    /// <summary>
    /// Keyed by skill key; Load rejects a file that lists the same key twice.
    /// </summary>
    Dictionary<int, fcSkillEnableInfo> _skill_enable_list   = new Dictionary<int, fcSkillEnableInfo> ();

    string _create_message = string.Empty;
    public string p_create_message      { get { return _create_message; } }

    string _die_message = string.Empty;
    public string p_die_message         { get { return _die_message; } }


    public bool Load( string strFileName )
    {
        // Callers pass the name without its extension.
        strFileName += ".bytes";
        
        byte [] aTxtRead	= fcSingleton<fcResourceManager>.Instance.LoadBytes( strFileName );
          
        // A missing or empty resource fails before any field is changed.
        if( aTxtRead == null || aTxtRead.Length == 0 )
            return false;

        MemoryStream	h_mstream	= new MemoryStream(aTxtRead);
        BinaryReader	h_reader	= new BinaryReader(h_mstream);
        try
        {
            // The layout starts with a 4-byte float search distance, followed by a comma-separated
            // attribute string.
            _search_distance = h_reader.ReadSingle();

            string attrib = fcUtil.ReadString( h_reader , true );
            if( attrib.Length > 0 )
            {
                // Example: "NoTarget,Patrol" sets the no-target, no-reward and patrol flags. Names
                // are compared exactly, and unrecognised names are ignored.
                string[] attrib_list = attrib.Split(',');
                foreach( string item in attrib_list )
                {
                   if( item == "NoTarget" )
                   {
                        // NoTarget also implies NoReward.
                        _is_no_target   = true;
                        _is_no_reward   = true;
                   }
                   else if( item == "NoRotation" )
                   {
                        _is_no_rotation = true;
                   }
                   else if( item == "NotPass" )
                   {
                        _is_not_pass    = true;
                   }
                   else if( item == "NoReward" )
                   {
                        _is_no_reward   = true;
                   }
                   else if( item == "Patrol" )
                   {
                        _is_patrol      = true;
                   }
                   else if( item == "RespawnTarget" )
                   {
                        _respawn_target  = true;
                   }
                   else if( item == "NotCreateEffect" )
                   {
                        _not_create_effect  = true;
                   }
                }                
            }

            _create_message = fcUtil.ReadString( h_reader, true );
            _die_message    = fcUtil.ReadString( h_reader, true );

            // An Int32 count, then one Int32 skill key per extra skill; a key with no skill data
            // aborts the whole load.
            int add_skill_count = h_reader.ReadInt32();
            int skill_key = 0;
            for( int i=0;i<add_skill_count;i++ )
            {
                skill_key = h_reader.ReadInt32();
                var data_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( skill_key, fcE_DATAINFO_TYPE.Skill );
                if( data_info == null )
                    return false;

                _add_skill_list.Add( data_info );

                // When a key has no PvP version, the normal skill data is added to the PvP list in
                // its place.
                fcDataInfoSkill pvp_data_info = fcSingleton<fcDataManager>.Instance.GetDataInfoPVPSkill( skill_key );
                if( pvp_data_info != null )
                {
                    _add_pvp_skill_list.Add( pvp_data_info );
                }
                else
                {
                    _add_pvp_skill_list.Add( data_info );
                }
            }

            int skill_enable_count = h_reader.ReadInt32();
            int info_count = 0;
            string info_name = string.Empty;
            for( int i=0;i<skill_enable_count;i++ )
            {
                skill_key = h_reader.ReadInt32();
                // A repeated key fails here explicitly; Dictionary.Add would also throw on it and
                // end in the catch below.
                if( FindSkillEnableInfo( skill_key ) != null )
                    return false;

                fcSkillEnableInfo skill_enable_info = new fcSkillEnableInfo();

                skill_enable_info.use_message   = fcUtil.ReadString( h_reader, true );    
                skill_enable_info.use_position  = fcUtil.ReadString( h_reader, true );    

                // Each condition record is a name string, an Int32 value, a value-name string and
                // a type string. All four are always read so the stream stays aligned, even though
                // only CheckValue uses the last two.
                info_count = h_reader.ReadInt32();

                for( int j=0;j<info_count;j++ )
                {
                    info_name = fcUtil.ReadString( h_reader, true );
                    int value = h_reader.ReadInt32();
                    string value_name = fcUtil.ReadString( h_reader, true );
                    string value_type = fcUtil.ReadString( h_reader, true );

                    // Conditions missing from the file keep the defaults from fcSkillEnableInfo,
                    // for example hp 100.
                    if( info_name == "StartTime" )
                    {
                        skill_enable_info.start_time = value;
                    }
                    else if( info_name == "HP" )
                    {
                        skill_enable_info.hp = value;
                    }
                    else if( info_name == "CharacterDie" )
                    {
                        skill_enable_info.die_character_key = value;
                    }
                    else if( info_name == "ApplyEndMySlef" )
                    {
                        // Only the exact value 1 sets true; 0 or 2 both give false.
                        skill_enable_info.apply_end_myself = ( value == 1 ? true : false );
                    }
                    else if( info_name == "NotUse" )
                    {
                        // NotUse ignores its value.
                        skill_enable_info.is_not_use = true;
                    }
                    else if( info_name == "CheckValue" )
                    {
                        skill_enable_info.check_value = value;
                        skill_enable_info.check_value_name = value_name;
                        // The type name is parsed ignoring case; an unknown name throws and the
                        // catch turns that into false.
                        skill_enable_info.check_value_type = (fcE_AI_COMPARE_TYPE)Enum.Parse( typeof(fcE_AI_COMPARE_TYPE), value_type, true );
                    }
                    else
                    {
                        // Any unrecognised condition name rejects the whole file.
                        return false;
                    }
                }

                // The entry is added only after all of its conditions have parsed.
                _skill_enable_list.Add( skill_key, skill_enable_info );
            }
        }
        catch( Exception )
        {
            // Reading past the end of the data or a failed parse lands here.
            return false;
        }

        return true;
    }

    public fcSkillEnableInfo FindSkillEnableInfo( int key )
    {
        fcSkillEnableInfo info = null;
        if( _skill_enable_list.TryGetValue( key, out info ) == true )
        {
            return info;   
        }

        return null;
    }

    /// <summary>
    /// True when any enable condition names a character key above zero; an empty table gives false.
    /// </summary>
    public bool CheckDieEventCharacter()
    {
        foreach( fcSkillEnableInfo item in _skill_enable_list.Values )
        {
            if( item.die_character_key > 0 )
                return true;    
        }

        return false;
    }
}
