/*
 * Defines the numeric limits shared by the packet code, plus small record types that copy their
 * fields to and from an fcByteStream. Each record inherits from fcSerializedObject and calls its
 * Serialize(ref stream, value) and Deserialize(ref stream, value) helpers field by field. On
 * reading, each helper is given the current field value, and its returned object is cast back to
 * the field's type. Each type's Serialize and Deserialize visit the same fields in the same
 * sequence, and the reader relies on that match. Some array fields take their length from
 * fcE_CONST, which ties those constants to what the records carry.
 */
using System;

/// <summary>
/// Compile-time limits. Several of them set array lengths in the records below:
/// MAX_GUILD_MARK_LAYER_COUNT gives GuildSymbol four Int16 entries, and MAX_GUILD_NOTICE_SIZE + 1
/// gives GuildInfo a notice of 101 chars. Changing these values changes the arrays those records
/// serialize.
/// </summary>
public class fcE_CONST
{
        public const int GAME_ID = 1;
        public const int MAX_ACCOUNT_ID_SIZE = 33;
        /// <summary>
        /// The create limit of 12 is lower than MAX_NICKNAME_SIZE (16), and MIN_NICKNAME_SIZE (2)
        /// gives the lower bound.
        /// </summary>
        public const int MAX_NICKNAME_CREATE_SIZE = 12;
        public const int MAX_NICKNAME_SIZE = 16;
        public const int MIN_NICKNAME_SIZE = 2;
        public const int MAX_PLAYER_LIST = 5;
        public const int MAX_SERVERNAME_SIZE = 10;
        public const int MAX_MESSAGE = 32;
        public const int ENEMY_PER_PACKET = 10;
        public const int MAX_HERO_LIST = 10;
        public const int MAX_ITEM_OPTION = 5;
        public const int ITEM_PER_PACKET = 20;
        public const int ADD_ITEM_MAX = 10;
        public const int MAX_MISSION_COUNT = 10;
        public const int MAX_SECTOR_COUNT = 10;
        public const int MAX_BATTLE_CHARACTER = 5;
        public const int MAX_ABNORMAL_INFO = 5;
        public const int MAX_AI_INFO = 5;
        public const int MAX_BATTLE_SKILL_INFO = 10;
        public const int MAX_BATTLE_ITEM_INFO = 15;
        public const int MAX_BATTLE_ATTACK_INFO = 5;
        public const int MAX_BATTLE_REWARD_COUNT = 15;
        public const int MAX_PATH_POSITION_COUNT = 5;
        public const int MAX_PATH_START_POSITION_COUNT = 4;
        public const int MAX_MULTI_ITEM_COUNT = 10;
        public const int MAX_SKILLSTONE_COUNT = 5;
        public const int FINGER_CONTROL_SKILL_COUNT = 4;
        public const int MAX_GROUP_NAME_SIZE = 24;
        public const int MAX_CHAT_SIZE = 64;
        public const int PLAYER_SKILL_COUNT_PER_PACKET = 20;
        public const int MAX_QUEST = 5;
        public const int QUEST_COUNT_PER_PACKET = 10;
        public const int REWARDED_QUEST_COUNT_PER_PACKET = 30;
        public const int NO_GUILD_NO = 0;
        /// <summary>
        /// Same pattern as the nickname limits: 12 for creation, 16 as the general maximum and 2 as
        /// the minimum.
        /// </summary>
        public const int MAX_GUILD_NAME_CREATE_SIZE = 12;
        public const int MAX_GUILD_NAME_SIZE = 16;
        public const int MIN_GUILD_NAME_SIZE = 2;
        public const int MAX_PLAYER_INFO_STRING = 16;
        public const int MAX_GUILD_MARK_LAYER_COUNT = 4;
        public const int MAX_GUILD_MEMBER_COUNT = 50;
        public const int GUILD_INFO_COUNT_PER_PACKET = 5;
        public const int GUILD_MEMBER_INFO_COUNT_PER_PACKET = 5;
        public const int GUILD_REQUEST_TO_JOIN_COUNT_PER_PACKET = 5;
        public const int GUILD_LOG_COUNT_PER_PACKET = 5;
        public const int GUILD_SKILL_PER_PACKET = 5;
        public const int MAX_GUILD_JOIN_MESSAGE_SIZE = 64;
        public const int MAX_GUILD_INTRODUCTION_SIZE = 100;
        public const int MAX_GUILD_NOTICE_SIZE = 100;
        public const int MAX_GUILD_LOG_SIZE = 50;
        public const int MAX_MESSAGE_STRING_PARAM_SIZE = 32;
        public const int MAX_PRESENT_MESSAGE_SIZE = 64;
        public const int MAX_PRESENT_COUNT = 10;
        public const int MAX_SHOP_POINT_SIZE = 10;

        /// <summary>
        /// Team IDs sit in separate bands: monster teams start at 1, player teams start at 10, and
        /// observers use 100.
        /// </summary>
        public const int START_MONSTER_TEAM_ID = 1;
        public const int START_PLAYER_TEAM_ID = 10;
        public const int PLAYER_OBSERVER_TEAM_ID = 100;
        public const int MAX_PER_BATTLE_RECORD = 60;
        public const int MAX_SECTOR_RECORD = 8;

        public const int MAX_BATTLE_REWARD = 100;
        public const int MAX_BATTLE_PLAY_COUNT_INFO = 5;
        public const int MAX_PER_ACTIVITY = 10;
        public const int MAX_PARTY_PLAYER_COUNT = 3;
        public const int MAX_BUDDY_COUNT = 30;
        public const int BUDDY_PER_PACKET = 5;
        public const int MAX_BUDDY_MESSAGE_SIZE = 32;
        public const int MAX_CUT_SCENE_NAME_SIZE = 24;
        /// <summary>
        /// Unlike most entries here this is a float; its value is exactly 1.
        /// </summary>
        public const float BASE_BATTLE_TIME_SCALE = 1;
    
    /// <summary>
    /// Sizes for store purchase fields. The App Store receipt allows 8000, far more than the 1024
    /// for the Google Play token.
    /// </summary>
    public const int PURCHASE_GOOGLE_PLAY_TOKEN_SIZE = 1024;
        public const int PURCHASE_GOOGLE_PLAY_ORDER_ID_SIZE = 50;
        public const int PURCHASE_APP_STORE_RECEIPT_DATA_SIZE = 8000;
        public const int PURCHASE_FACEBOOK_PAYMENT_ID_SIZE = 20;
        public const int CURRENCY_SIZE = 3;
    
        public const int MAX_WORLD_BOSS_RANK = 51;
        public const int WORLD_BOSS_COUNT_PER_PACKET = 20;
    
        public const int MAX_OBSTACLE_INDEX_LIST = 10;
        public const int MAX_MAPEVENT_ACTIVE_LIST = 10;
    
        public const int MAX_TOTURIAL_COUNT = 100;
    
        public const int MAX_BUFF_COUNT = 10;
        public const int MAX_ANGELSTONE_COUNT = 50;

        public const int MAX_ANNOUNCE_MESSAGE_LENGTH = 128;

        public const int MAX_RECOMMEND_BUDDY = 30;

        public const int MAX_RANDOM_SHOP_ITEM = 10;
        public const int MAX_RANDOM_SHOP_TIME_DATA = 3;
        public const int MAX_RANDOM_SHOP_REFRESH_CNT = 5;
        public const int MAX_EVENT_CONDITION_COUNT = 3;
        public const int MAX_EVENT_REWARD_COUNT = 3;
        public const int MAX_EVENT_REWARD_VALUE_COUNT = 2;
        public const int MAX_EVENT_COMPOSITION_COUNT_PER_PACKET = 5;

        public const int MAX_CARAT_PURCHASE_LIST = 10;

        public const int MAX_NATION_CODE_SIZE = 10;
        
        public const int COUPON_ID_SIZE = 16;
    
        public const int MAX_RECEIVE_INFO_DATA = 3;
    
        public const int MAX_LANGUAGE_SIZE = 20;
        /// <summary>
        /// These two are float distances, not counts or sizes.
        /// </summary>
        public const float CHECK_HERO_POSITION_DISTANCE = 1.0f;
        public const float CHECK_BATTLE_TUTORIAL_POSIONT_Z = 8.0f;

        public const int MAX_EVALUATION_CONTENTS_SIZE = 200;
        public const int MIN_EVALUATION_SKILL_LEVEL = 20;
        public const int MIN_LIKE_COUNT = 20;

        public const int BOARD_BEST_COUNT = 3;
        public const int SHOW_BOARD_LIST_COUNT = 10;

        public const int LINK_CODE_INVALIDATION_TIME_MINUTES = 5;
        
        public const int MAX_PACKAGE_PURCHASE = 20;

        public const int MAX_SCORE_INFO_COUNT = 10;
        public const int BATTLE_TEAM_COUNT = 2;

        public const int MAX_RAIDPARTY_COUNT = 20;

        public const int ALCHEMY_SLOT_COUNT = 5;
        
        public const int MAX_COMBINATION_KEY = 10;

        public const int GUILD_WAR_MEMBER_COUNT_PER_PACKET = 5;
        public const int GUILD_WAR_MEMBER_COUNT_IN_BATTLE = 10;

        public const int PLAYER_AVATAR_OPTION_COUNT = 5;
        public const int PLAYER_EQUIP_ITEM_COUNT = 15;
        
        public const int MAX_HOST_NAME_LENGTH = 256;
        
        public const int ITEM_DECK_LIST_COUNT = 20;

        public const int RANKING_MATCH_CANDIDATE_COUNT_PER_PACKET = 4;
        public const int RANKING_MATCH_HISTORY_COUNT = 10;
        public const int RANKING_MATCH_HISTORY_COUNT_PER_PACKET = 10;
        public const int ITEM_ARTIFACT_LEVEL_UP_MATERIAL_COUNT = 12;

        public const int RANKING_INFO_COUNT_PER_PACKET = 10;
        public const int MAX_SEARCH_PLAYER_COUNT = 10;
        public const int PENSION_COUNT = 5;
        public const int RAID_WAITING_PLAYER_COUNT_PER_PACKET = 10;

        public const int TRADE_ITEM_COUNT_PER_PACKET = 5;
        public const int TRADE_HISTORY_COUNT_PER_PACKET = 5;

        public const int PLAYER_SKILL_RANK_LIST_COUNT = 15;

        public const int MAX_PRODUCT_NAME = 24;
        public const int PRODUCT_COUNT_PER_PACKET = 10;
}

/// <summary>
/// Pairs a skill key with its point value, both Int16, written in that order.
/// </summary>
public class PlayerSkillInfo : fcSerializedObject
{
	public Int16 skill_key;
	public Int16 point;

	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, skill_key );
		Serialize( ref stream, point );
	}

	public void Deserialize( ref fcByteStream stream )
	{
		// Reads skill_key first and point second, matching Serialize. Each returned object is cast
		// back to Int16.
		skill_key = (Int16)Deserialize( ref stream, skill_key );
		point = (Int16)Deserialize( ref stream, point );
	}
}

/// <summary>
/// One attack result. The attacker and target IDs are UInt16, while skill_key is a 32-bit int. The
/// reading side must use the same types and order as the writing side.
/// </summary>
public class AttackInfoData : fcSerializedObject
{
	public UInt16 attacker_uid;		
	public UInt16 target_uid;		
	public int target_hp;
	public int damage;
	public byte damage_type;
	public int skill_key;

	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, attacker_uid );
		Serialize( ref stream, target_uid );
		Serialize( ref stream, target_hp );
		Serialize( ref stream, damage );
		Serialize( ref stream, damage_type );
		Serialize( ref stream, skill_key );
    }

	public void Deserialize( ref fcByteStream stream )
	{
		// Reads attacker_uid, target_uid, target_hp, damage, damage_type and then skill_key,
		// exactly as Serialize writes them. Reordering only one side would shift every later
		// field.
		attacker_uid = (UInt16)Deserialize( ref stream, attacker_uid);
		target_uid = (UInt16)Deserialize( ref stream, target_uid);
		target_hp = (int)Deserialize( ref stream, target_hp);
		damage = (int)Deserialize( ref stream, damage);
		damage_type = (byte)Deserialize( ref stream, damage_type);
		skill_key = (int)Deserialize( ref stream, skill_key);
    }
}

/// <summary>
/// One record type serves both HP and mana updates. The bool is_hp comes directly after target_uid
/// in the stream.
/// </summary>
public class HpAndManaInfoData : fcSerializedObject
{
	public UInt16 target_uid;		
	public bool is_hp;
	public int value;
	public int plus_value;
	public int max_value;

	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, target_uid );
		Serialize( ref stream, is_hp );
		Serialize( ref stream, value );
		Serialize( ref stream, plus_value );
		Serialize( ref stream, max_value );
	}

	public void Deserialize( ref fcByteStream stream )
	{
		// The cast on each line must match its field's declared type, and the sequence must mirror
		// Serialize: target_uid, is_hp, value, plus_value, max_value.
		target_uid = (UInt16)Deserialize( ref stream, target_uid);
		is_hp = (bool)Deserialize( ref stream, is_hp);
		value = (int)Deserialize( ref stream, value);
		plus_value = (int)Deserialize( ref stream, plus_value);
		max_value = (int)Deserialize( ref stream, max_value);
	}
}


public class ItemBase : fcSerializedObject
{
	public UInt64 no;
	public Int32 key;						//아이템 키
	public byte reinforce;					//강화
	public uint exp;						//숙련도
	public uint stack_count;				//스택수
	public byte position;					//위치(포지션)
	public Int64 use_period;				//시간제아이템 사용 종료 시간
	public Byte state;						//아이템 상태( 장착, 미장착 )
	public UInt64 hero_no;					//병사번호
	public byte transcendence;          //초월
}

/// <summary>
/// abnormal_uid is a UInt64 written right after abnormal_key. attacker_uid and target_uid are Int32
/// here, wider than the UInt16 IDs in AttackInfoData.
/// </summary>
public class AbnormalInfoData : fcSerializedObject
{
	public Int32 abnormal_key;
    public UInt64 abnormal_uid;
    public Int32 attacker_uid;
	public Int32 target_uid;
	public float abnormal_time;
	public Int16 stack_count;
	public Int16 skill_level;
	public Int16 skill_grade;

	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, abnormal_key );
        Serialize( ref stream, abnormal_uid );
		Serialize( ref stream, attacker_uid );
		Serialize( ref stream, target_uid );
		// abnormal_time is the only float in this record, and it sits between the IDs and the
		// three Int16 fields.
		Serialize( ref stream, abnormal_time );
		Serialize( ref stream, stack_count );
		Serialize( ref stream, skill_level );
		Serialize( ref stream, skill_grade );
    }

	public void Deserialize( ref fcByteStream stream )
	{
		abnormal_key = (Int32)Deserialize( ref stream, abnormal_key );
        // Reads the fields in the order Serialize writes them, with abnormal_uid second.
        abnormal_uid = (UInt64)Deserialize(ref stream, abnormal_uid);
        attacker_uid = (Int32)Deserialize( ref stream, attacker_uid );
		target_uid = (Int32)Deserialize( ref stream, target_uid );
		abnormal_time = (float)Deserialize( ref stream, abnormal_time );
		stack_count = (Int16)Deserialize( ref stream, stack_count );
		skill_level = (Int16)Deserialize( ref stream, skill_level );
		skill_grade = (Int16)Deserialize( ref stream, skill_grade );
    }
}



/// <summary>
/// AI state for one battle character: current and target positions on x and z, two float
/// parameters, and two coordinate lists with a byte count.
/// </summary>
public class CharacterAIInfoData : fcSerializedObject
{
	public byte state;
	public Int16 battle_uid;
	public Int16 target_uid;
	public Int32 skill_key;
	public float pos_x;
	public float pos_z;
	public float target_pos_x;
	public float target_pos_z;
	public float ai_param1;
	public float ai_param2;
	public byte pos_count;
	/// <summary>
	/// Both lists are created with a literal length of 4, not an fcE_CONST value.
	/// </summary>
	public float[] pos_x_list = new float[4];
	public float[] pos_z_list = new float[4];

	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, state );
		Serialize( ref stream, battle_uid );
		Serialize( ref stream, target_uid );
		Serialize( ref stream, skill_key );
		Serialize( ref stream, pos_x );
		Serialize( ref stream, pos_z );
		Serialize( ref stream, target_pos_x );
		Serialize( ref stream, target_pos_z );
		Serialize( ref stream, ai_param1 );
		Serialize( ref stream, ai_param2 );
		// Both lists are written before pos_count, even though pos_count is declared before them.
		// The stream order follows these calls, not the order of the declarations.
		Serialize( ref stream, pos_x_list );
		Serialize( ref stream, pos_z_list );
		Serialize( ref stream, pos_count );
    }

	public void Deserialize( ref fcByteStream stream )
	{
		state = (byte)Deserialize( ref stream, state );
		battle_uid = (Int16)Deserialize( ref stream, battle_uid );
		target_uid = (Int16)Deserialize( ref stream, target_uid );
		skill_key = (Int32)Deserialize( ref stream, skill_key );
		pos_x = (float)Deserialize( ref stream, pos_x );
		pos_z = (float)Deserialize( ref stream, pos_z );
		target_pos_x = (float)Deserialize( ref stream, target_pos_x );
		target_pos_z = (float)Deserialize( ref stream, target_pos_z );
		ai_param1 = (float)Deserialize( ref stream, ai_param1 );
		ai_param2 = (float)Deserialize( ref stream, ai_param2 );
		// Reads the lists and then pos_count, to match Serialize. Each list field is reassigned
		// from the returned object, so after reading it holds whatever Deserialize returns.
		pos_x_list = (float[])Deserialize( ref stream, pos_x_list );
		pos_z_list = (float[])Deserialize( ref stream, pos_z_list );
		pos_count = (byte)Deserialize( ref stream, pos_count );
    }
}

/// <summary>
/// Key, count and status of one achievement, written as UInt16, uint and byte.
/// </summary>
public class AchievementInfo : fcSerializedObject
{
	public UInt16 key;
	public uint count;
	public byte status;

	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, key );
		Serialize( ref stream, count );
		Serialize( ref stream, status );
    }

	public void Deserialize( ref fcByteStream stream )
	{
		// Same sequence as Serialize: key, count, then status.
		key = (UInt16)Deserialize( ref stream, key);
		count = (uint)Deserialize( ref stream, count);
		status = (byte)Deserialize( ref stream, status );
    }
}

/// <summary>
/// The join type is a byte, followed by an Int16 level value.
/// </summary>
public class GuildJoinInfo : fcSerializedObject
{
    public byte join_type;
    public Int16 acceptable_leader_hero_level;

	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, join_type );
		Serialize( ref stream, acceptable_leader_hero_level );
    }

	public void Deserialize( ref fcByteStream stream )
	{
		// Reads join_type before acceptable_leader_hero_level, mirroring Serialize.
		join_type = (byte)Deserialize( ref stream, join_type );
		acceptable_leader_hero_level = (Int16)Deserialize( ref stream, acceptable_leader_hero_level );
    }
}

/// <summary>
/// A composite record: the nested GuildPublicInfo goes first, followed by the notice char array.
/// </summary>
public class GuildInfo : fcSerializedObject
{
    public GuildPublicInfo		public_info = new GuildPublicInfo();
	/// <summary>
	/// Sized MAX_GUILD_NOTICE_SIZE + 1, which is 101 chars.
	/// </summary>
	public char[]				notice = new char[fcE_CONST.MAX_GUILD_NOTICE_SIZE + 1];

	public void Serialize( ref fcByteStream stream )
	{
		// The nested record writes its own fields into the same stream first, so the notice
		// follows all of them.
		public_info.Serialize( ref stream );
		Serialize( ref stream, notice );
	}

	public void Deserialize( ref fcByteStream stream )
	{
		// The nested record must be read before the notice, because Serialize put it first.
		// public_info is read in place, while notice is reassigned from the returned object.
		public_info.Deserialize( ref stream );
		notice = (char[])Deserialize( ref stream, notice );
	}
}

/// <summary>
/// One Int16 entry per guild mark layer, serialized as a single array.
/// </summary>
public class GuildSymbol : fcSerializedObject
{
    /// <summary>
    /// Four entries, because MAX_GUILD_MARK_LAYER_COUNT is 4.
    /// </summary>
    public Int16[] symbol = new Int16[fcE_CONST.MAX_GUILD_MARK_LAYER_COUNT];

	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, symbol );
    }

	public void Deserialize( ref fcByteStream stream )
	{
		// The array field is replaced by the object Deserialize returns.
		symbol = (Int16[])Deserialize(ref stream, symbol);
    }
}

/// <summary>
/// Ties one symbol key to a guild and a layer: guild_no as Int64, layer as a byte and symbol_key as
/// Int16.
/// </summary>
public class GuildSymbolInfo : fcSerializedObject
{
    public Int64    guild_no;
    public Byte     layer;
    public Int16    symbol_key;

	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, guild_no );
		Serialize( ref stream, layer );
		Serialize( ref stream, symbol_key );
    }

	public void Deserialize( ref fcByteStream stream )
	{
		// Reads guild_no, layer and symbol_key, the same sequence Serialize writes.
		guild_no = (Int64)Deserialize(ref stream, guild_no);
		layer = (Byte)Deserialize(ref stream, layer);
		symbol_key = (Int16)Deserialize(ref stream, symbol_key);
    }
}

/// <summary>
/// member_count is a Byte, which holds values up to 255; MAX_GUILD_MEMBER_COUNT is 50.
/// </summary>
public class GuildMemberCountInfo : fcSerializedObject
{
    public Int64    guild_no;
    public Byte     member_count;

	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, guild_no );
		Serialize( ref stream, member_count );
    }

	public void Deserialize( ref fcByteStream stream )
	{
		// Reads guild_no before member_count, mirroring Serialize.
		guild_no = (Int64)Deserialize(ref stream, guild_no);
        member_count = (Byte)Deserialize(ref stream, member_count);
    }
}
