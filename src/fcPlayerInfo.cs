/*
 * Holds the client's process-wide player session through the fcSingleton base: service base
 * addresses, login and world identity, account and hero data, rewards, timers and social lists.
 * Many properties are plain storage that network handlers fill and UI code reads, while some
 * setters push their value onward, such as the server-address setters and p_server_utc, which
 * recomputes the local offset and the daily reset time. Update must be called every frame. In the
 * main or battle scene it turns elapsed wall-clock time into whole-second ticks for _UpdateData,
 * which counts down stamina, buffs, package and combination timers, world boss time, attendance
 * play time and the helper-raid poll. The rest are lookups over the four item managers and entry
 * checks that CheckStartSingle runs in order before a mission starts, each showing its own message
 * box when it refuses.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Extends fcSingleton, so other code reaches the one shared instance through
/// fcSingleton&lt;fcPlayerInfo&gt;.Instance, as several members of this class do themselves.
/// </summary>
public class fcPlayerInfo : fcSingleton<fcPlayerInfo>
{
	/// <summary>
	/// Starts empty and changes only through p_account_access_token; nothing in this class reads
	/// it.
	/// </summary>
	private string _account_access_token = string.Empty;

	
	
	//인증 서버, 월드리스트 서버는 스테이지에 관계없이 항상 몸에 담고 있어야함.
	private string _auth_base_address = "https://auth.game.example:44300"; //인증 서버 ID, 비밀번호, AccessToken 인증 (ID 정보 수정 가능)
	private string _server_manager_base_address = "https://auth.game.example:8100"; //ServerManager 서버 패킷 통신
	private string _device_base_address = "https://auth.game.example:8300"; //Device으로 등록된 AccessToken 확인 서버
	private string _relay_base_address = "https://auth.game.example:8400"; //Relay 서버 변수
	private string _board_base_address = "https://auth.game.example:8600"; //Board 서버 변수
	private string _event_base_address =  "https://auth.game.example:8800"; //Event 서버


	#region PlayerInfo

	/// <summary>
	/// Plain storage for the access token; nothing here checks the value or clears it.
	/// </summary>
	public string p_account_access_token
	{
		set { _account_access_token = value; }
		get { return _account_access_token; }
	}
	
	//게임서버 접근 주소
	// 인증 서버에서 AccessToken을 확인해준다.
	public string p_auth_base_address
	{
		// Each address setter also writes the value into the matching WebApi class's static
		// BaseUrlAddress. The field initializers above do not run the setter, so those classes get
		// a value only once the property is assigned.
		set 
		{
			_auth_base_address = value;
			WebApiValrelioAuth.BaseUrlAddress = _auth_base_address;
		}
		get { return _auth_base_address; }
	}

	//서버매니저 패킷
	//매니저 서버에서 월드 리스트목록을 받아와 담당함.
	public string p_server_manager_base_address
	{
		set 
		{
			_server_manager_base_address = value;
			WebApiValrelioServerManagerPacket.BaseUrlAddress = _server_manager_base_address;
		}
		get { return _server_manager_base_address; }
	}

	//디바이스 등록 확인 서버
	//AccessToken 확인 서버
	public string p_device_base_address
	{
		set 
		{
			_device_base_address = value;
			WebApiValrelioDevice.BaseUrlAddress = _device_base_address;
		}
		get { return _device_base_address; }
	}

	//Relay 서버 패킷
	public string p_relay_base_address
	{
		set 
		{
			_relay_base_address = value;
			WebApiValrelioRelay.BaseUrlAddress = _relay_base_address;
		}
		get { return _relay_base_address; }
	}

	//Board 서버 패킷
	public string p_board_base_address
	{
		set 
		{
			_board_base_address = value;
			WebApiValrelioBoard.BaseUrlAddress = _board_base_address;
		}
		get { return _board_base_address; }
	}

	//Event 서버 패킷
	public string p_event_base_address
	{
		set 
		{
			_event_base_address = value;
			WebApiValrelioEvent.BaseUrlAddress = _event_base_address;
		}
		get { return _event_base_address; }
	}


	public fcPlayerInfo() { }

	/// <summary>
	/// Public field that this class only stores; other code reads and writes it directly.
	/// </summary>
	public long _create_hero_time;
	
	bool _is_created_player = false;	// 플레이어 생성 여부

	public bool p_is_created_player
	{
		set { _is_created_player = value; }
		get { return (_is_created_player); }
	}

	public bool _check_terms;	// 약관 동의 여부

	private string _community_ip = string.Empty;
	public string p_community_ip
	{
		set { _community_ip = value; }
		get { return (_community_ip); }
	}

	eLOGIN_TYPE _login_type;
	public eLOGIN_TYPE p_login_type
	{
		set { _login_type = value; }
		get { return _login_type; }
	}

	private bool _auth_type_ask = false;
	public bool p_auth_type_ask
	{
		set { _auth_type_ask = value; }
		get { return _auth_type_ask; }
	}

	
	private ushort _community_port = 11211;
	public ushort p_community_port
	{
		set { _community_port = value; }
		get { return (_community_port); }
	}

	int _world_no = 0;
	public int p_world_no
	{
		set { _world_no = value; }
		get { return (_world_no); }
	}

	string _group_name = string.Empty;
	public string p_group_name
	{
		set { _group_name = value; }
		get { return (_group_name); }
	}

	string _world_name = string.Empty;
	public string p_world_name
	{
		set { _world_name = value; }
		get { return (_world_name); }
	}

	/// <summary>
	/// Builds a display name for the connected server. With no group name it falls back to the
	/// world number, and gives an empty string when that number is zero or negative. Example: group
	/// empty and world 5 gives "5"; group "A" with world "B" gives "A B".
	/// </summary>
	public string p_server_name
	{
		get
		{
			// The test is against string.Empty, so a null group name takes the else branch and is
			// joined with the world name.
			if (_group_name == string.Empty)
			{
				// Zero or below means no world has been chosen yet, so there is nothing to show.
				if (_world_no <= 0)
				{
					return string.Empty;
				}

				return _world_no.ToString();
			}
			else
			{
				return _group_name +" "+ _world_name;
			}
		}
	}

	string _loadbalance_ip = string.Empty;
	public string p_loadbalance_ip
	{
		set { _loadbalance_ip = value; }
		get { return (_loadbalance_ip); }
	}

	int _loadbalance_port = 0;
	public int p_loadbalance_port
	{
		set { _loadbalance_port = value; }
		get { return (_loadbalance_port); }
	}

	string _game_server_ip = string.Empty;
	public string p_game_server_ip
	{
		set { _game_server_ip = value; }
		get { return (_game_server_ip); }
	}

	int _game_server_port = 0;
	public int p_game_server_port
	{
		set { _game_server_port = value; }
		get { return (_game_server_port); }
	}

	string _player_id = string.Empty;
	public string p_player_id
	{
		set { _player_id = value;}
		get { return (_player_id); }
	}

	int _auth_credentials = 0;
	public int p_auth_credentials	// 접속에 필요한 인증번호
	{
		set { _auth_credentials = value; }
		get { return (_auth_credentials); }
	}

	string _chat_channel = string.Empty;
	public string p_chat_channel
	{
		set { _chat_channel = value; }
		get { return (_chat_channel); }
	}

	/// <summary>
	/// Init swaps in the account object received at login; until then this default instance is
	/// returned.
	/// </summary>
	fcPlayerBaseInfo _base_info = new fcPlayerBaseInfo();
	public fcPlayerBaseInfo p_base_info
	{
		get { return (_base_info); }
	}

	/// <summary>
	/// Reads straight through to the current base info, so after Init it follows the new account.
	/// </summary>
	public string p_name
	{
		get { return _base_info.m_name; }
	}

	/// <summary>
	/// The player number as text, used as a key for options saved per player; it is "0" until Init
	/// supplies real base info.
	/// </summary>
	public string p_save_option_key
	{
		get { return (_base_info.m_player_no.ToString()); }
	}

	/// <summary>
	/// Getter only: callers change the list's contents but can never replace the list itself.
	/// </summary>
	private List<fcPlayerBaseInfo> _base_info_list = new List<fcPlayerBaseInfo>();
	public List<fcPlayerBaseInfo> p_base_info_list
	{
		get { return (_base_info_list); }
	}

	//플레이어 변경 여부
	bool _is_player_change = false;	//로그인시 hero가 있으면 true로 바꿔줌

	public bool p_is_player_change
	{
		set { _is_player_change = value; }
		get { return (_is_player_change); }
	}
	
	string _chat_prev_channel = string.Empty;
	public string p_chat_prev_channel
	{
		set { _chat_prev_channel = value; }
		get { return (_chat_prev_channel); }
	}


	private fcPlayerGuildInfo _guild_info = new fcPlayerGuildInfo();
	public fcPlayerGuildInfo p_guild_info
	{
		set { _guild_info = value; }
		get { return (_guild_info); }
	}

	private fcPlayerAttendanceInfo _attendance_info = new fcPlayerAttendanceInfo();	// 출석 이벤트 정보
	public fcPlayerAttendanceInfo p_attendance_info
	{
		set { _attendance_info = value; }
		get { return (_attendance_info); }
	}

	private fcPlayerFriendInfo _friend_info = new fcPlayerFriendInfo();
	public fcPlayerFriendInfo p_friend_info
	{
		set { _friend_info = value; }
		get { return _friend_info; }
	}

	private fcPlayerWorldboss _worldboss_info = new fcPlayerWorldboss();
	public fcPlayerWorldboss p_worldboss_info
	{
		set { _worldboss_info = value; }
		get { return (_worldboss_info); }
	}

	//패키지 판매 기간 만료 정보
	Dictionary<int, int> _package_pension_remain_day = new Dictionary<int, int>();
	/// <summary>
	/// Both getter and setter hand out the dictionary itself, so callers share it rather than a
	/// copy.
	/// </summary>
	public Dictionary<int, int> p_package_pension_remain_day
	{
		set { _package_pension_remain_day = value; }
		get { return (_package_pension_remain_day); }
	}


	/// <summary>
	/// Written only by the p_server_utc setter: the device's UTC offset minus the server offset, in
	/// seconds. GetTransLocalTime adds it to turn a server time into a device-local time.
	/// </summary>
	int _local_utc = 0;
	public int p_local_utc
	{
		get { return _local_utc; }
	}

	/// <summary>
	/// Kept separate from the base info's player number; the existing note says a zero here can
	/// make the carat buyer and owner differ.
	/// </summary>
	ulong _purchase_player_no = 0;	// 만약 플레이어 고유번호가 '0'이 떨어진다면 캐럿 구매시 구매자와 캐럿주인이 달라지는 상황이 발생한다!
	public ulong p_purchase_player_no
	{
		set { _purchase_player_no = value; }
		get { return _purchase_player_no; }
	}
	
	// 게임서버 UTC 설정시점과 로컬 시간을 더해서 실시간 서버 시간을 구함
	public System.DateTime p_now_server_time
	{
		// Device UTC now, shifted by the server offset in seconds. Example: with _server_utc =
		// 3600 the result reads one hour ahead of UTC. Before p_server_utc is set, the offset is 0
		// and this is plain UTC.
		get
		{
			return System.DateTime.Now.ToUniversalTime().AddSeconds(_server_utc);
		}
	}

	//서버 UTC를 설정한다... 0이면 49, 57 화면 드롭다운 텍스트에 엉뚱한 시간 표시됨.
	int _server_utc = 0;
	/// <summary>
	/// Setting the server offset has side effects, in a fixed order. It recomputes _local_utc,
	/// stamps _login_time with the new server time, then rebuilds _reload_time and its display
	/// text. ReLoadContents and IsActiveDailyDungeon depend on those values, so this setter must
	/// run before they can give meaningful results.
	/// </summary>
	public int p_server_utc
	{
		set
		{
			_server_utc = value;

			// Example: a device at UTC+9 (32400 s) and a server at UTC+0 gives _local_utc = 32400,
			// so a server time of 05:00 is shown as 14:00 on that device.
			_local_utc = (int)System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now).TotalSeconds - _server_utc;

			// _login_time marks the session start for ReLoadContents, which only fires a reload
			// for a reset time reached after this moment.
			_login_time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
			_RefreshReloadTime();
		}

		get { return (_server_utc); }
	}

	/// <summary>
	/// Computes _reload_time, the server time at which daily contents reset, plus its local-time
	/// text in _str_reload_time. That text is used by GetInitTime and
	/// GetActiveDailyDungeonTimeString.
	/// </summary>
	private void _RefreshReloadTime()
	{
		System.DateTime time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
		
		// A refresh time of zero or less falls back to the next server midnight.
		if (fcSingleton<fcDataManager>.Instance._other_data._contents_reflesh_time <= 0)//만약 0이면 시간별 초기화가 비활성된거.
		{
			// Midnight of the current server date plus one day. Example: at 15:20 on a given day
			// the result is 00:00 of the next day.
			_reload_time = new System.DateTime(time.Year, time.Month, time.Day, 0, 0, 0, System.DateTimeKind.Utc).AddDays(1);
		}
		else
		{
			//로컬을 서버로 변경하는 야메
			System.DateTime now = System.DateTime.Now;
			// Adding the refresh seconds to now and subtracting now again yields a TimeSpan of
			// exactly that many seconds. Its Hours, Minutes and Seconds then give a time of day,
			// and any whole days in it are dropped. Example: 18000 s becomes 05:00:00.
			System.DateTime serverTime = now.AddSeconds(fcSingleton<fcDataManager>.Instance._other_data._contents_reflesh_time);
			System.TimeSpan span = serverTime - now;

			// The reset uses today's server date at that time of day, so it can already lie in the
			// past. ReLoadContents rebuilds it once the server day no longer matches.
			_reload_time = new System.DateTime(time.Year, time.Month, time.Day, span.Hours, span.Minutes, span.Seconds, System.DateTimeKind.Utc);
		}

		// The text is shown in device-local time, so it depends on _local_utc being set first.
		System.DateTime local_time = GetTransLocalTime(_reload_time);
		_str_reload_time = local_time.ToString("HH : mm");
	}

	//인증 서버 UTC 설정
	int _auth_server_utc = 0;
	public int p_auth_server_utc
	{
		set { _auth_server_utc = value; }
		get { return (_auth_server_utc); }
	}

	//Relay 서버 UTC 설정
	int _relay_server_utc = 0;
	public int p_relay_server_utc
	{
		set { _relay_server_utc = value; }
		get { return (_relay_server_utc); }
	}

	//ServerManager 서버 UTC 설정
	int _server_manager_utc = 0;
	public int p_server_manager_utc
	{
		set { _server_manager_utc = value; }
		get { return (_server_manager_utc); }
	}

	/// <summary>
	/// Maps a key to remaining seconds. _UpdateData counts these down and drops entries that have
	/// reached zero.
	/// </summary>
	private Dictionary<int, int> _combination_remain_time = new Dictionary<int, int>();		//합성 남은 시간
	public Dictionary<int, int> p_combination_remain_time
	{
		set { _combination_remain_time = value; }
		get { return _combination_remain_time; }
	}


	private fcOtherData.fcDailyStaminaTime _daily_stamina_data;
	public fcOtherData.fcDailyStaminaTime p_daily_stamina_data
	{
		set { _daily_stamina_data = value; }
		get { return _daily_stamina_data; }
	}

	private int _last_daily_time;
	public int p_last_daily_time
	{
		set { _last_daily_time = value; }
		get { return _last_daily_time; }
	}


	//플레이어 스킬레벨 정보
	Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo> _player_skill = new Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo>();
	public Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo> p_player_skill
	{
		set { _player_skill = value; }
		get { return (_player_skill); }
	}

	//타 플레이어 스킬레벨 정보
	Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo> _other_player_skill = new Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo>();

	/// <summary>
	/// Getter only; DeleteHero and Clear change the contents, while GetHeroInfo searches it by hero
	/// number.
	/// </summary>
	List<fcHeroSimpleInfo> _hero_list = new List<fcHeroSimpleInfo>(); // 계정 영웅 리스트
	public List<fcHeroSimpleInfo> p_hero_list
	{
		get { return _hero_list; }
	}

	/// <summary>
	/// 현재 선택된 캐릭터.
	/// </summary>
	public fcCharacter m_PlayerHero = new fcCharacter();

	
	/// <summary>
	/// The existing note is about refresh across reconnects: this value lives on the singleton, so
	/// it survives a reconnect unless something resets it.
	/// </summary>
	bool _new_maile = false;		//싱글톤으로 메시지 갱신한다면 재접속 할 때 갱신이 안됨;;
	public bool p_new_maile
	{
		set { _new_maile = value; }
		get { return (_new_maile); }
	}

	/// <summary>
	/// _update_time holds the last wall-clock reading taken by Update. The default value means "not
	/// started", and the first tick in a main or battle scene replaces it with now.
	/// </summary>
	System.DateTime _update_time = (default(System.DateTime));
	double _update_time_sum = 0;
	public double p_update_time_sum
	{
		set { _update_time_sum = value; }
		get { return (_update_time_sum); }
	}

	// 일일 보상 정보
	int[] _drop_gold = new int[5];
	/// <summary>
	/// The five gold totals share one array, indexed as: 0 drop, 1 grade, 2 event, 3 guild skill, 4
	/// mission add. ClearRewardData zeroes all five at once.
	/// </summary>
	public int p_mission_add_gold
	{
		set { _drop_gold[4] = value; }
		get { return (_drop_gold[4]); }
	}

	public int p_drop_gold
	{
		set { _drop_gold[0] = value; }
		get { return (_drop_gold[0]); }
	}

	public int p_grade_gold
	{
		set { _drop_gold[1] = value; }
		get { return (_drop_gold[1]); }
	}

	public int p_event_gold
	{
		set { _drop_gold[2] = value; }
		get { return (_drop_gold[2]); }
	}

	/// <summary>
	/// 길드 스킬 효과로 추가된 골드
	/// </summary>
	public int p_guild_skill_gold
	{
		set { _drop_gold[3] = value; }
		get { return (_drop_gold[3]); }
	}

	/// <summary>
	/// The four bonus-exp totals are indexed as: 0 event, 1 guild skill, 2 player skill, 3 mission
	/// add. ClearRewardData zeroes all four at once.
	/// </summary>
	int[] _bonus_exp = new int[4];

	/// <summary>
	/// 보상으로 획득한 추가 경험치
	/// </summary>
	public int p_bonus_exp_mission_add
	{
		set { _bonus_exp[3] = value; }
		get { return (_bonus_exp[3]); }
	}
	
	public int p_bonus_exp_event
	{
		set { _bonus_exp[0] = value; }
		get { return (_bonus_exp[0]); }
	}
	
	public int p_bonus_exp_guild_skill
	{
		set { _bonus_exp[1] = value; }
		get { return (_bonus_exp[1]); }
	}

	// 플레이어 스킬 포인트에서 얻는 추가 경험
	public int p_bonus_exp_player_skill
	{
		set { _bonus_exp[2] = value; }
		get { return (_bonus_exp[2]); }
	}

	/// <summary>
	/// Rewards waiting to drop, filled elsewhere. DropItem either spawns them or assigns their
	/// getter, and ClearRewardData empties the list.
	/// </summary>
	List<fcRewardData> _drop_item_list = new List<fcRewardData>();
	public List<fcRewardData> p_drop_item_list
	{
		get { return (_drop_item_list); }
	}
	
	int _resurrection_count = 0;
	public int p_resurrection_count
	{
		set { _resurrection_count = value; }
		get { return (_resurrection_count); }
	}
	
	fcSkill _ready_skill = null;
	public fcSkill p_ready_skill
	{
		set { _ready_skill = value; }
		get { return (_ready_skill); }
	}


	/// <summary>
	/// -1 means no stage chosen. SetMissionInfo writes either a fixed code for special mission
	/// kinds or the mission's stage level.
	/// </summary>
	int _select_stage = -1;
	public int p_select_stage
	{
		set { _select_stage = value; }
		get { return (_select_stage); }
	}

	fcDataInfoMission _select_mission_data = null;
	public fcDataInfoMission p_select_mission_data
	{
		set { _select_mission_data = value; }
		get { return (_select_mission_data); }
	}

	// Shop Instance 생성 후 만들어진 상품 리스트
	Dictionary<int, RandomShopInfoDetail> _random_item_list = new Dictionary<int, RandomShopInfoDetail>();
	public Dictionary<int, RandomShopInfoDetail> p_random_item_list
	{
		set { _random_item_list = value; }
		get { return _random_item_list; }
	}

	bool _is_continue_battle = false;
	public bool p_is_continue_battle
	{
		set { _is_continue_battle = value; }
		get { return (_is_continue_battle); }
	}
	
	bool _first_play = true;
	public bool p_first_play
	{
		set { _first_play = value; }
		get { return (_first_play); }
	}
	
	// 전투중 아무런 조작을 안하면 조작 가이드 UI 를 출력
	float _not_battle_time = 0f;
	public float p_not_battle_time
	{
		set { _not_battle_time = value; }
		get { return (_not_battle_time); }
	}

	/// <summary>
	/// The guide Update runs in battle. It is shown once no input has arrived for more than three
	/// seconds, counted in p_not_battle_time.
	/// </summary>
	fcMoveGuide _move_guide = new fcMoveGuide();
	public fcMoveGuide p_move_guide
	{
		get { return _move_guide; }
	}


	// 플레이어 아이템 매니저
	fcItemManager _warehouse_item_manamger = new fcItemManager(fcItemManager.eListType.warehouse);	// 계정 창고 아이템 매니저
	/// <summary>
	/// These two managers belong to the current hero, so they change whenever m_PlayerHero is
	/// replaced. The warehouse and other managers below are owned by this class.
	/// </summary>
	public fcItemManager p_inven_item_manamger{get { return m_PlayerHero.p_inven_item_manamger; }}// 계정 가방 아이템 매니저  
	public fcItemManager p_hero_equip_manamger	// 장착 영웅 아이템 매니저  
	{
		get { return m_PlayerHero.p_equip_manager; }
	}

	public int p_info_max_warehouse
	{
		get { return p_base_info._warehouse_slot_size; }
	}

	/// <summary>
	/// Full as soon as the item count reaches the slot size. Example: 50 slots and 50 items counts
	/// as full.
	/// </summary>
	public bool IsWarehouseFull()
	{
		return p_info_max_warehouse <= p_warehouse_item_manamger.p_item_count ? true : false;
	}
	
	public string GetWarehouseSlotText()
	{
		// When full, the text starts with a colour tag; otherwise it is just "count / max".
		return string.Format("{0}{1} / {2}", IsWarehouseFull() ? "[FF0000]" : string.Empty, _warehouse_item_manamger.p_item_count, p_info_max_warehouse);
	}

	public fcItemManager p_warehouse_item_manamger
	{
		get { return _warehouse_item_manamger; }
	}

	private fcItemManager _other_item_manamger = new fcItemManager(fcItemManager.eListType.other);
	public fcItemManager p_other_item_manamger
	{
		get { return _other_item_manamger; }
	}

	/// <summary>
	/// 가방과 영웅 장비 중 합성 가능한 아이템이 있는지 확인한다.
	/// </summary>
	public bool CheckCanCombinationItem()
	{
		// Checks the bag first, then the hero's equipment; the first manager that reports a
		// combinable item ends the check.
		if (m_PlayerHero.p_inven_item_manamger.checkCanCombinationItem())
		{
			return true;
		}

		if (m_PlayerHero.p_equip_manager.checkCanCombinationItem())
		{
			return true;
		}

		return false;
	}


	// 패키지 상품 구매 정보
	Dictionary<int, int> _shop_package_purchase_list = new Dictionary<int, int>();
	public Dictionary<int, int> p_shop_package_purchase_list
	{
		set { _shop_package_purchase_list = value; }
		get { return (_shop_package_purchase_list); }
	}

	// key = 상품 구매 타입, value = cost 타입 List<0 = shop_item_key, 1 = package_key, 2 = remain_count
	// 한곳에서 처리 하기 위해 shop 과 package Ui 상품 구매 정보를 가져와서 셋팅해준다 
	Dictionary<fcE_UI_PART, List<int>> _shop_package_remain_list = new Dictionary<fcE_UI_PART, List<int>>();
	/// <summary>
	/// Keyed by UI part, with a list whose positions hold shop item key, package key and remaining
	/// count. Shop and package screens put their purchase data here so it can be handled in one
	/// place.
	/// </summary>
	public Dictionary<fcE_UI_PART, List<int>> p_shop_package_remain_list
	{
		set { _shop_package_remain_list = value; }
		get { return (_shop_package_remain_list); }
	}

	List<int> _shop_continue_item_key_list = new List<int>();
	public List<int> p_shop_continue_item_key_list
	{
		set { _shop_continue_item_key_list = value; }
		get { return _shop_continue_item_key_list; }
	}

	// 현재 캐릭터 x, y, z 위치 값을 리턴
	public Vector3 p_hero_position { get { return (m_PlayerHero.m_GameObject != null ? m_PlayerHero.p_Position : Vector3.zero); } } 


	Dictionary<int, BuffInfo> _buff_list = new Dictionary<int, BuffInfo>();
	public Dictionary<int, BuffInfo> p_buff_list
	{
		set { _buff_list = value; }
		get { return _buff_list; }
	}


	// SystemLanguage 출력용 시스템 언어 정의
	public SystemLanguage _user_language = SystemLanguage.English;

	int _country = 0;
	/// <summary>
	/// Lazily replaces any value of zero or below with the "ALL" flag key from the UI manager.
	/// After the first read the field is positive, so later reads skip the lookup.
	/// </summary>
	public int _user_country
	{
		get
		{
			if (_country <= 0)
			{
				// 국가설정 없으면 전체로 초기화
				_country = fcSingleton<fcUIManager>.Instance.GetFlagTypeKey("ALL");
			}

			return _country;
		}
		set { _country = value; }
	}

	public ulong _battle_chat_group_no;
	public long _valrelio_id;

	//플레이어 타 플레이어 정보 Dic<플레이어 no, 정보>
	//타 유저 정보
	private Dictionary<ulong, fcOtherPlayerInfo> _other_hero_info = new Dictionary<ulong, fcOtherPlayerInfo>();
	public Dictionary<ulong, fcOtherPlayerInfo> p_other_hero_info
	{
		set { _other_hero_info = value; }
		get { return (_other_hero_info); }
	}

	//타 유저 장착 아이템 정보
	private Dictionary<ulong,List<ItemProperty>> _other_hero_equip_info = new Dictionary<ulong, List<ItemProperty>>();
	public Dictionary<ulong, List<ItemProperty>> p_other_hero_equip_info
	{
		set { _other_hero_equip_info = value; }
		get { return (_other_hero_equip_info); }
	}

	// 채팅방 접속여부
	private bool _connet_chat = false;
	public bool p_connect_chat
	{
		set { _connet_chat = value; }
		get { return _connet_chat; }
	}

	// 친구 관련 변수

	// 나에게 친구 요청을 보낸 목록 - Id를 Key로 가지도록 해서 한명당 한개 보유 가능 - 이유 : 서버에 message_id로 확인 불가능
	private Dictionary<string, BuddyInfo> _request_friend_list = new Dictionary<string, BuddyInfo>();
	public Dictionary<string, BuddyInfo> p_request_friend_list
	{
		set { _request_friend_list = value; }
		get { return (_request_friend_list); }
	}

	// 내 친구 목록
	private Dictionary<string, BuddyInfo> _game_friend_list = new Dictionary<string, BuddyInfo>();
	public Dictionary<string, BuddyInfo> p_game_friend_list
	{
		set { _game_friend_list = value; }
		get { return (_game_friend_list); }
	}

	// 추천 친구 목록
	private Dictionary<string, RecommendBuddyInfo> _recommend_friend_list = new Dictionary<string, RecommendBuddyInfo>();
	public Dictionary<string, RecommendBuddyInfo> p_recommend_friend_list
	{
		set { _recommend_friend_list = value; }
		get { return (_recommend_friend_list); }

	}

	// 데스매치 보상 타입 0 - 못받은 상태 1 - 받은 상태
	private int _death_match_reward_type = 0;
	public int p_death_match_reward_type
	{
		set { _death_match_reward_type = value; }
		get { return (_death_match_reward_type); }
	}

	int _daily_deathmatch_point = 0;
	public int p_daily_deathmatch_point
	{
		set { _daily_deathmatch_point = value; }
		get { return (_daily_deathmatch_point); }
	}

	public bool p_notify_death_match
	{
		get
		{
			// Worth showing when the deathmatch reward has not been taken (type 0), or while the
			// data manager reports deathmatch open time for the current server offset.
			return 0 == _death_match_reward_type || fcSingleton<fcDataManager>.Instance._other_data.IsDeathmactOpenTime(fcSingleton<fcPlayerInfo>.Instance.p_server_utc);
		}
	}


	short _endless_dungeon_step = 0;
	public short p_endless_dungeon_step
	{
		set { _endless_dungeon_step = value; }
		get { return _endless_dungeon_step; }
	}

	uint _endless_dungeon_clear_time = 0;
	public uint p_endless_dungeon_clear_time
	{
		set { _endless_dungeon_clear_time = value; }
		get { return _endless_dungeon_clear_time; }
	}

	int _endless_dungeon_reward_item_key = 0;
	public int p_endless_dungeon_reward_item_key
	{
		set { _endless_dungeon_reward_item_key = value; }
		get { return _endless_dungeon_reward_item_key; }
	}

	bool _helper_possible = false;
	public bool p_helper_possible
	{
		set { _helper_possible = value; }
		get { return _helper_possible; }
	}
	/// <summary>
	/// Internal state for HelperRequest. _helper_data becomes true after the request interval is
	/// first loaded. _compute_battle_point caches the raid-deck battle point, and
	/// _compute_battle_point_time counts seconds since it was last computed.
	/// </summary>
	bool _helper_data = false;
	int _compute_battle_point = 0;
	float _compute_battle_point_time = 0f;

	int _raid_index = 0;
	public int p_raid_index
	{
		set { _raid_index = value; }
		get { return _raid_index; }
	}

	System.DateTime _rankingmatch_remove_cooltime;
	public System.DateTime p_rankingmatch_remove_cooltime
	{
		set { _rankingmatch_remove_cooltime = value; }
		get { return _rankingmatch_remove_cooltime; }
	}

	bool _rankingmatch_cooltime = false;
	/// <summary>
	/// Set when a ranking-match cooldown is running. _UpdateData clears it and shows a push message
	/// once the local clock passes p_rankingmatch_remove_cooltime.
	/// </summary>
	public bool p_rankingmatch_cooltime
	{
		set { _rankingmatch_cooltime = value; }
		get { return _rankingmatch_cooltime; }
	}
	bool _rankingmatch_reward = true;	// 시작할 때 로딩때문에 최초에만 결과창 강제 호출 방지용. 꺼줌.
	/// <summary>
	/// Starts true, which by its comment keeps the result window from being forced open during the
	/// first load.
	/// </summary>
	public bool p_rankingmatch_reward
	{
		set { _rankingmatch_reward = value; }
		get { return _rankingmatch_reward; }
	}

	int _shopitem_init_count = 0;
	public int p_shopitem_init_count
	{
		set { _shopitem_init_count = value; }
		get { return _shopitem_init_count; }
	}

	bool _init_main = false;
	public bool p_init_main	// 메인 화면에 들어와있는지 여부.
	{
		set { _init_main = value; }
		get { return _init_main; }
	}
	#endregion // PlayerInfo

	/// <summary>
	/// Local wall-clock time of the last activity request. _UpdateData sends a new one when more
	/// than 600 seconds have passed while connected.
	/// </summary>
	System.DateTime _stamina_request_time = System.DateTime.Now;	// 스태미나 갱신용( 보상정보 갱신용 )

	/// <summary>
	/// Reset-time text in "HH : mm" local time. It stays empty until p_server_utc has been set
	/// once.
	/// </summary>
	string _str_reload_time = string.Empty;
	private System.DateTime _login_time;
	private System.DateTime _reload_time;

	/// <summary>
	/// Fills the {Time} placeholder of the GT_Init_Time text with the daily reset time.
	/// </summary>
	public string GetInitTime()
	{
		string text = fcSingleton<fcGameText>.Instance.GetText("GT_Init_Time");
		text = text.Replace("{Time}", _str_reload_time);
		
		return text;
	}

	/// <summary>
	/// All clears exp, gold and items; Exp, Gold or Item clears only that group. Any other value
	/// leaves everything as it is.
	/// </summary>
	public void ClearRewardData(fcE_CLEAR_REWARD_TYPE type)
	{
		if (type == fcE_CLEAR_REWARD_TYPE.All || type == fcE_CLEAR_REWARD_TYPE.Exp)
		{
			for (int i = 0; i < 4; ++i)
			{
				_bonus_exp[i] = 0;
			}
		}

		if (type == fcE_CLEAR_REWARD_TYPE.All || type == fcE_CLEAR_REWARD_TYPE.Gold)
		{
			for (int i = 0; i < 5; ++i)
			{
				_drop_gold[i] = 0;
			}
		}

		if (type == fcE_CLEAR_REWARD_TYPE.All || type == fcE_CLEAR_REWARD_TYPE.Item)
		{
			_drop_item_list.Clear();
		}
	}

	/// <summary>
	/// Looks up a unique item id in the bag, the hero's equipment, the warehouse and the
	/// other-items manager, in that order, and returns the first match. It returns null when no
	/// manager holds the id.
	/// </summary>
	public fcItemInfo FindItem(ulong uid)
	{
		fcItemInfo itemInfo = null;
		
		itemInfo = p_inven_item_manamger.FindItem(uid);
		
		if (itemInfo == null){
			itemInfo = p_hero_equip_manamger.FindItem(uid);
		}
		
		if (itemInfo == null) {
			itemInfo = p_warehouse_item_manamger.FindItem(uid);
		}
		
		if (itemInfo == null) {
			itemInfo = p_other_item_manamger.FindItem(uid);
		}
		
		return itemInfo;
	}

	/// <summary>
	/// Searches by item table key. The item data decides where to look: other items only in the
	/// other manager, then warehouse items in the warehouse. Non-stackable items are searched in
	/// equipment before the bag, and the bag is the last place tried. It returns null when the key
	/// is not in the item table.
	/// </summary>
	public fcItemInfo FindItemByKey(int key)
	{
		fcDataInfoItem data_item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item);
		if (data_item == null)
		{
			return null;
		}
		
		// Other items are never searched in the bag, equipment or warehouse, so a null result here
		// is final.
		if (data_item.p_is_other_item)
		{
			return p_other_item_manamger.FindItem(key);
		}
		
		fcItemInfo info = null;
		
		// 창고 전용 아이템은 무조건 창고에서 탐색
		if (data_item.p_is_warehouse_item)
		{
			// A warehouse item not found in the warehouse still falls through to the equipment and
			// bag searches below.
			info = p_warehouse_item_manamger.FindItem(key);
		}
		
		// 스택불가 아이템은 장비를 우선검색
		if (info == null && data_item.p_is_stackable == false)
		{
			// Equipment is checked only for non-stackable items, because stackable ones do not
			// appear there in this search order.
			info = p_hero_equip_manamger.FindItem(key);
		}
		
		// 인벤에서 탐색
		if (info == null)
		{
			info = p_inven_item_manamger.FindItem(key);
		}
		
		return info;
	}

	/// <summary>
	/// Stack count of the first item found by FindItemByKey, or 0 when none is found. Counts held
	/// in other places are not added together.
	/// </summary>
	public int FindItemCountByKey(int key)
	{
		fcItemInfo item = FindItemByKey(key);
		if (item == null)
		{
			return 0;
		}
		
		return (int)item._stack_count;
	}

	/// <summary>
	/// Maps a game-point type to its item data, then looks only in the other-items manager or in
	/// the warehouse; the bag is never searched. It returns null when the type has no item data.
	/// </summary>
	public fcItemInfo FindItem(fcE_ITEM_GAMEPOINT_TYPE type)
	{
		fcItemInfo info = null;
		fcDataInfoItem data = fcSingleton<fcDataManager>.Instance._other_data.GetGamePointType(type);

		if (data != null)
		{
			if (data.p_is_other_item)
			{
				info = p_other_item_manamger.FindItem(data._key);
			}
			else
			{
				info = p_warehouse_item_manamger.FindItem(data._key);
			}
		}
		
		return info;
	}

	/// <summary>
	/// Stack count of that game-point item, or 0 when it is not held; GetPurchaseIsPossible uses it
	/// for point costs.
	/// </summary>
	public int FindItemCount(fcE_ITEM_GAMEPOINT_TYPE type)
	{
		fcItemInfo info = FindItem(type);
		if ( info != null )
		{
			return (int)info._stack_count;
		}

		return 0;
	}

	//------------------------------------
	#region Update
	//------------------------------------

	public void Update()
	{

		// Timers advance only in the main or battle scene. In other scenes _update_time keeps its
		// old reading, so the first tick after coming back counts the whole time spent away.
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene
			|| fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
		{
			// On the very first tick the span below is zero, so nothing is counted until the next
			// frame.
			if (_update_time == (default(System.DateTime)))
			{
				_update_time = System.DateTime.Now;
			}

			// Uses DateTime.Now rather than Unity's frame time, so time keeps adding up even when
			// frames stall.
			System.TimeSpan span = System.DateTime.Now - _update_time;
			_update_time = System.DateTime.Now;
			_update_time_sum += span.TotalSeconds;
			// Fires once at least a full second has built up. The whole seconds are passed on and
			// any fraction is thrown away. Example: 1.7 s gives _UpdateData(1) and the 0.7 s is
			// lost.
			if (_update_time_sum >= 1)	// 1초 단위
			{
				_UpdateData((int)_update_time_sum);
				UpdateLabel();
				_update_time_sum = 0;

				if (p_connect_chat == true)	//채팅방 접속중에만 시행
				{
					// The reconnect counter moves only past that UI type, while the game
					// connection is up and the chat connection is down.
					if ((fcSingleton<fcUIManager>.Instance.m_iCurUIType > 42) &&
						(fcSingleton<fcNetManager>.Instance.IsConnected() == true) &&
						(fcSingleton<fcNetManager>.Instance.IsConnected_chat() == false))
					{
						// Counts ticks rather than seconds. _try_connect_time starts at 60, so the
						// first qualifying tick reconnects at once and later attempts come about
						// every 60 ticks.
						_try_connect_time += 1;
						if (_try_connect_time >= 60)
						{
							fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.ConnectChat();
							_try_connect_time = 0;
						}
					}
				}
			}
		}

		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
		{
			// Not on the battle's loading screen: its preload holds the guide's prefab (a synchronous
			// load of it gives null), and the loading shows the guide when it ends.
			if (_move_guide.CheckShow() == true && fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.B_Loading)
			{
				// Uses Unity's frame delta, unlike the wall-clock timers above. After more than 3
				// s without being reset, the guide is shown and the count starts over.
				p_not_battle_time += Time.deltaTime;
				if (p_not_battle_time > 3.0f)
				{
					_move_guide.Show(true);
					p_not_battle_time = 0.0f;
				}

				_move_guide.Update();
			}
		}
		else if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
		{
			// While the guild-match part of the stage UI is open, one of its progress bars is
			// advanced every frame, chosen by the match state.
			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage && fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.GuildMatch
				&& fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match != null)
			{
				if (fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_state == fcE_GuildMatch_UI_Type.wait)
				{
					fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_wait_game.UpDateProgressBar();
				}
				else if (fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_state == fcE_GuildMatch_UI_Type.enter)
				{
					fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_enter_game.UpDateProgressBar();
				}
			}
		}
	}

	//------------------------------------
	private void _UpdateData(int time)
	{
		// Starts at index 1, so the stamina type with value 0 is never recovered here; each type
		// up to Count is updated in turn.
		for (int i = 1; i < (int)fcE_STAMINA_TYPE.Count; ++i)
		{
			_UpdateStaminaDateTime((fcE_STAMINA_TYPE)i);
		}

		// Buffs are counted down by the same whole seconds that the other timers use.
		_UpdateBuffTime(time);

		// 패키지 만료 시간 갱신
		Dictionary<int, int> tempPackageTime = new Dictionary<int, int>();
		// Builds a new dictionary so entries can be dropped while looping. Entries already at zero
		// or below are left out, and the rest lose time. An entry can go negative for one tick: 2
		// s left with time 3 gives -1, which is dropped on the next tick.
		foreach (int key in _shop_package_purchase_list.Keys)
		{
			int remainSeconds = _shop_package_purchase_list[key];
			if (remainSeconds <= 0)
			{
				continue;
			}

			remainSeconds -= time;
			tempPackageTime.Add(key, remainSeconds);
		}
		// Swaps in a new dictionary instance, so a reference taken earlier from
		// p_shop_package_purchase_list keeps the old values.
		_shop_package_purchase_list = tempPackageTime;

		// 합성 판매 갱신 (-_-)
		Dictionary<int, int> tempCombinationGroupTime = new Dictionary<int, int>();
		foreach (int key in _combination_remain_time.Keys)
		{
			int remainSeconds = _combination_remain_time[key];
			if (remainSeconds <= 0)
			{
				continue;
			}

			remainSeconds -= time;
			tempCombinationGroupTime.Add(key, remainSeconds);
		}
		// Same swap as for packages: any earlier reference to p_combination_remain_time is left
		// behind.
		_combination_remain_time = tempCombinationGroupTime;

		// 월드보스 남은시간 갱신
		if (_worldboss_info._remain_time_second > 0)
		{
			// The remaining time is unsigned, so it is clamped to 0 instead of subtracted when
			// time is larger. Example: 2 left with time 3 gives 0, not a wrapped value.
			_worldboss_info._remain_time_second = _worldboss_info._remain_time_second > (ulong)time ? _worldboss_info._remain_time_second - (ulong)time : 0;
		}

		// 전투지역 남은시간 갱신
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage && fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.BattleZone
			&& fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match != null)
		{
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match.RefleshTime(time);
		}

		HelperRequest(time);

		// 10분에 한번 갱신
		if (fcSingleton<fcNetManager>.Instance.IsConnected() == true)
		{
			// Asks the server for its latest activity data at most once every ten minutes of local
			// time, and only while connected.
			if (System.DateTime.Now.Subtract(_stamina_request_time).TotalSeconds > 600)
			{
				_stamina_request_time = System.DateTime.Now;
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetLatestActivityReq();
			}
		}
		
		// Only counts down while positive; a step can take it below zero, which then stops further
		// counting.
		if (_attendance_info._playtime_stack_time > 0)
		{
			_attendance_info._playtime_stack_time -= time;

			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Reward && fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.AttendancePlayTime)
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.part_attendance_playtime.UpdateTime();
			}
		}

		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
		{
			fcSingleton<fcUIManager>.Instance.p_main_ui.UpdatePlayTimeUI();
		}
		
		// 2014-12-11 랭킹매치 패배 후 10분 쿨타임
		if (_rankingmatch_cooltime == true)
		{
			// Local clock against the stored cooldown end. The message is shown once, because the
			// flag is cleared in the same step.
			System.TimeSpan span = _rankingmatch_remove_cooltime - System.DateTime.Now;
			if( span.TotalSeconds <= 0 ){
				fcSingleton<fcUIManager>.Instance.p_top_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_PushMessage_RankingMatchCoolTime"), fcE_MESSAGE_BOX_TYPE.NONE);
				_rankingmatch_cooltime = false;
			}
		}
	}

	//------------------------------------
	public void UpdateLabel()
	{
		// Only the main scene has these labels; battle and other scenes return at once.
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene)
		{
			return;
		}

		// UI type 0 is the title screen, which has no title bar.
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != 0)	// 타이틀 씬은 Titlebar UI 가 없다.
		{
			fcSingleton<fcUIManager>.Instance.p_titlebar.UpdateUI();
		}



		// The shop timer is refreshed only while the shop UI and its scroll object exist.
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Shop &&
			fcSingleton<fcUIManager>.Instance.p_shop_ui.p_scr != null)
		{
			fcSingleton<fcUIManager>.Instance.p_shop_ui.p_scr.UpDateTimer();
		}

		// 월드보스
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage &&
			fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.WorldBoss &&
			_worldboss_info._remain_time_second > 0)
		{
			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_world_boss.SetRemainTime(_worldboss_info._remain_time_second);
		}
	}

	//------------------------------------
	private void _UpdateStaminaDateTime(fcE_STAMINA_TYPE type)
	{
		// Recovers one stamina type. The remaining seconds are refreshed for the UI, and while the
		// next recovery time has passed, one point is added per interval. Types with no recovery
		// time, or already at the maximum, are left untouched.
		if (fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaRecoveryTime(type) <= 0)
		{
			return;
		}

		// Stamina at or above the table maximum stops recovery. Example: with max 60, a stamina of
		// 60, or 70 from purchases, gets no points added.
		int stamina = _base_info._stamina[(int)type];
		int max_recovery_stamina = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaMaximum(type);
		if (stamina >= max_recovery_stamina)
		{
			return;
		}

		// The recovery time is read again into recovery_second below, and its second test repeats
		// the first.
		System.DateTime next_datetime = _base_info._next_stamina_datetime[(int)type];
		int recovery_second = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaRecoveryTime(type);
		if (recovery_second <= 0)
		{
			return;
		}

		// 갱신 현재시간과 서버에 설정된 다음 스태미나 갱신시간을 비교해 잔여시간 값을 초기화한다
		System.TimeSpan span = next_datetime - System.DateTime.Now;
		// Can be negative when the recovery moment has already passed; it is overwritten on the
		// next tick.
		_base_info._next_stamina_second[(int)type] = (int)span.TotalSeconds;

		// 현재시간이 다음 스태미나 증가 시간 보다 작은경우 스태미나 갱신 하지않는다
		if (next_datetime > System.DateTime.Now)
		{
			return;
		}

		// 다음 스태미나 증가 시간을 갱신한다
		_base_info._next_stamina_datetime[(int)type] = next_datetime.AddSeconds(recovery_second);

		// Each pass moves the next time by exactly one interval, not to now plus an interval.
		// Missed intervals are caught up by recursion.
		next_datetime = _base_info._next_stamina_datetime[(int)type];
		// 스태미나 증가
		_base_info._stamina[(int)type]++;

		// Catch-up example: interval 300 s, next time 700 s in the past. The first pass adds 1 and
		// the next time becomes 400 s ago. The second pass adds 1 and it becomes 100 s ahead, so
		// recursion stops. Recursion also stops at the maximum check once stamina is full.
		if (next_datetime < System.DateTime.Now)
		{
			_UpdateStaminaDateTime(type);
		}
	}

	//------------------------------------
	public void SetStaminaDateTime(fcE_STAMINA_TYPE type, int count, int second, int purchase_count)
	{
		// Takes server values: current stamina, seconds until the next recovery, and purchases so
		// far. The seconds become an absolute local DateTime that _UpdateStaminaDateTime then
		// compares against.
		_base_info._stamina[(int)type] = count;	// 스태미나 값
		_base_info._next_stamina_second[(int)type] = second;	// 다음 스태미나 회복 시간
		_base_info._stamina_purchase_count[(int)type] = purchase_count;	// 스태미나 구매 횟수

		int next_increased_time = _base_info._next_stamina_second[(int)type];
		// Anchored to the local clock at the moment this runs, so later changes to the device
		// clock move the recovery time too.
		_base_info._next_stamina_datetime[(int)type] = System.DateTime.Now.AddSeconds(next_increased_time);
	}

	private void _UpdateBuffTime(int time)
	{
		// A zero or negative step changes nothing.
		if (time <= 0)
		{
			return;
		}

		foreach(BuffInfo info in _buff_list.Values)
		{
			if (info.buff_time <= 0)
			{
				continue;
			}

			// Subtracts the step and clamps at 0. Buffs already at 0 are skipped, so they stay
			// there.
			int remain_time = (int)info.buff_time - time;
			if (remain_time > 0)
			{
				info.buff_time = remain_time;
			}
			else
			{
				info.buff_time = 0;
			}
		}
	}

	#endregion // Update
	
	private bool _is_deviceAccount = false;
	
	public bool p_is_deviceAccount
	{
		set { _is_deviceAccount = value; }
		get { return (_is_deviceAccount); }
	}
	
	// 약관 동의 저장 여부 확인
	private bool _is_agreeAccess = false;
	
	public bool p_is_agreeAccess
	{
		set { _is_agreeAccess = value; }
		get { return (_is_agreeAccess); }
	}


	/// <summary>
	/// Swaps in the account data received at login. Zeroing the battle-point cache makes
	/// HelperRequest recompute it on its next call.
	/// </summary>
	public void Init(fcPlayerBaseInfo account_info)
	{
		_base_info = account_info;
		_compute_battle_point = 0;
		_compute_battle_point_time = 0f;
	}

	/// <summary>
	/// Empties the hero list, package purchases, player skills, guild and attendance data and every
	/// chat channel. The other session fields keep their values.
	/// </summary>
	public void Clear()
	{
		p_hero_list.Clear();

		p_shop_package_purchase_list.Clear();
		p_player_skill.Clear();			//클리어해준다...

		p_guild_info.GuildMatchClear();
		p_guild_info.Clear();
		p_attendance_info.Clear();

		// 전체 채팅내용 지우기
		if (fcSingleton<fcUIManager>.Instance.p_chat != null)
		{
			// Steps through every chat type from 0 up to MaxCount, and only when the chat UI
			// exists.
			for (fcE_CHAT_TYPE type = (fcE_CHAT_TYPE)0; type < fcE_CHAT_TYPE.MaxCount; ++type)
			{
				fcSingleton<fcUIManager>.Instance.p_chat.Clear_Chat(type);
			}
		}

		_guild_info._get_log = false;
		// Zeroing the battle-point cache makes HelperRequest recompute it right away.
		_compute_battle_point = 0;
		_compute_battle_point_time = 0f;
	}

	/// <summary>
	/// 영웅 리스트에서 삭제한다
	/// </summary>
	public void DeleteHero(ulong hero_no)
	{
		// When no hero matches, index ends equal to the count and nothing is removed. Only the
		// first matching hero is removed.
		int index = 0;
		for (int i = 0; i < p_hero_list.Count; ++i)
		{
			if (p_hero_list[i]._no == hero_no)
			{
				break;
			}

			++index;
		}

		if (index < p_hero_list.Count)
		{
			p_hero_list.RemoveAt(index);
		}
	}

	/// <summary>
	/// 플레이어 스킬 정보를 설정한다
	/// </summary>
	public void EnterPlayerSkill(Dictionary<int, int> skill_list, ulong player_no, bool start, bool end)
	{
		// Any player number other than this account's goes into the one shared table for other
		// players, so loading another player overwrites the last one loaded.
		bool is_other_player = (player_no != _base_info.m_player_no);

		Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo> dic =
			is_other_player == true ? _other_player_skill : _player_skill;

		// The table is reset when start is set or when it is empty. This lets one skill list
		// arrive over several calls, with start on the first and end on the last.
		if ((dic.Count <= 0) || (start == true))
		{
			ClearPlayerSkillsInfo(is_other_player);
		}

		foreach (int key in skill_list.Keys)
		{
			fcDataInfoPlayerSkill data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerSkill>(key, fcE_DATAINFO_TYPE.PlayerSkill);
			if (data == null)
			{
				continue;
			}

			// Only skill types that ClearPlayerSkillsInfo put in the table take points. Keys
			// missing from the skill data, or whose type has no entry, are skipped.
			if (dic.ContainsKey(data._player_skill_type) == false)
			{
				continue;
			}

			dic[data._player_skill_type]._point = skill_list[key];
		}

		// 영웅 시뮬 재세팅
		if (end == true)
		{
			// On the last part, the own hero is rebuilt so the new points apply; for another
			// player, that player's party or popup view is refreshed.
			if (is_other_player == false)
			{
				m_PlayerHero.Init(null);
			}
			else
			{
				LoadOtherHeroInfo(player_no);
			}
		}
	}

	/// <summary>
	/// 특정 플레이어스킬 레벨 셋팅
	/// </summary>
	public void SetPlayerSkill(int skill_key, int point)
	{
		// Sets one skill's points for this account only. It refreshes that skill's label if the
		// skill screen is open in the main scene, then rebuilds the hero so the points take
		// effect.
		fcDataInfoPlayerSkill playerSkillData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerSkill>(skill_key, fcE_DATAINFO_TYPE.PlayerSkill);
		if( playerSkillData == null )
		{
			return;
		}

		if ( _player_skill.ContainsKey( playerSkillData._player_skill_type ) )
		{
			_player_skill[playerSkillData._player_skill_type]._point = point;
		}

		// 스킬 포인트 강화 UI로 갱신
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_PlayerSkill &&
			fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
		{
			fcSingleton<fcUIManager>.Instance.p_playerskill_ui.ChangeItemLabel(skill_key);
		}

		// Runs even when the key is unknown to the table, as long as the skill data exists.
		m_PlayerHero.Init(null);
	}

	/// <summary>
	/// Two modes. An empty table is filled with one zero-point entry per skill type found in the
	/// skill data. A table that already has entries only has its points set to zero.
	/// </summary>
	public void ClearPlayerSkillsInfo(bool is_other_player = false)
	{
		Dictionary<fcE_PLAYERSKILL_TYPE, fcPlayerSkillInfo> dic = is_other_player == true ? _other_player_skill : _player_skill;

		// Entries are created once and then reused. EnterPlayerSkill relies on this, because it
		// only sets points for types that already have entries.
		if (dic.Count <= 0)
		{
			List<fcDataInfoPlayerSkill> data_list = new List<fcDataInfoPlayerSkill>();
			
			foreach (fcDataInfoBase data in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.PlayerSkill].Values)
			{
				data_list.Add((fcDataInfoPlayerSkill)data);
			}

			for (int i = 0; i < data_list.Count; ++i)
			{
				// When several data rows share a skill type, the first row in the data list's
				// enumeration order is kept.
				if (dic.ContainsKey(data_list[i]._player_skill_type) == true)
				{
					continue;
				}

				fcPlayerSkillInfo skill_info = new fcPlayerSkillInfo();
				skill_info._point = 0;
				skill_info._data = data_list[i];

				dic.Add(data_list[i]._player_skill_type, skill_info);
			}

		}
		else
		{
			foreach (fcPlayerSkillInfo info in dic.Values)
			{
				info._point = 0;
			}
		}

		// Only the own player's reset affects the skill UI and the hero; resetting another
		// player's table changes nothing else.
		if (is_other_player == false)
		{
			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_PlayerSkill)
			{
				fcSingleton<fcUIManager>.Instance.p_playerskill_ui.ResetUI();
			}

			m_PlayerHero.Init(null);
		}
	}
	/// <summary>
	/// Same as the overload below, for callers that do not need to know whether the value is a
	/// percentage.
	/// </summary>
	public float GetPlayerSkillValue(fcE_PLAYERSKILL_TYPE skill_type, fcCharacter hero)
	{
		bool is_percent = false;
		return GetPlayerSkillValue(skill_type, hero, ref is_percent);
	}
	
	/// <summary>
	/// Skill bonus is points times the per-point value from data. Example: 3 points at 1.5 gives
	/// 4.5. is_percent reports the data's percent flag and is false whenever 0 is returned.
	/// </summary>
	public float GetPlayerSkillValue(fcE_PLAYERSKILL_TYPE skill_type, fcCharacter hero, ref bool is_percent)
	{
		is_percent = false;

		fcPlayerSkillInfo info = null;

		// The own hero is recognised by its battle uid. Any other hero flagged as another player
		// reads the one shared other-player table, and every other hero gets 0.
		if (hero.p_battle_uid == m_PlayerHero.p_battle_uid)
		{
			if (_player_skill.TryGetValue(skill_type, out info))
			{
				is_percent = info._data._percent;
				return info._point * info._data._value;
			}
		}
		else if (hero.p_is_other_player == true)
		{
			if (_other_player_skill.TryGetValue(skill_type, out info))
			{
				is_percent = info._data._percent;
				return info._point * info._data._value;
			}
		}


		return 0f;
	}

	/// <summary>
	/// Guild skill bonus is points times the per-point value, or 0 when the guild has no entry for
	/// that skill.
	/// </summary>
	public float GetPlayerGuildSkillValue(fcE_GUILD_SKILL skill_type)
	{
		fcPlayerGuildSkillInfo info = null;
		if (_guild_info._guild_skill_list.TryGetValue(skill_type, out info))
		{
			return info._point * info._data._value;
		}

		return 0f;
	}

	public fcHeroSimpleInfo GetHeroInfo(ulong no)
	{
		fcHeroSimpleInfo hero_info = p_hero_list.Find (item => item._no == no);

		return hero_info;
	}

	/// <summary>
	/// Only normal missions and raids hand out these drops. Returns whether any pending drops
	/// exist, and false when no mission data is set.
	/// </summary>
	public bool DropItem(bool dead)
	{
		if (fcSingleton<fcBattleManager>.Instance._mission_data == null)
		{
			return false;
		}

		// 던전, 레이드 에서만 획득 가능
		if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Normal
			|| fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Raid)
		{
			// On death, pending drops are cleared from the drop manager and then spawned at the
			// hero's position. Otherwise each reward is just given to the hero as getter.
			if (dead && _drop_item_list.Count > 0)
			{
				fcSingleton<fcDropitemManager>.Instance.Clear();
			}

			foreach (fcRewardData rewardData in _drop_item_list)
			{
				if (dead)
				{
					fcSingleton<fcDropitemManager>.Instance.DropItem(null, rewardData, m_PlayerHero.p_Position);
				}
				else
				{
					fcSingleton<fcDropitemManager>.Instance.SetGetter(rewardData.value, m_PlayerHero);
				}
			}

			return (_drop_item_list.Count > 0);
		}

		return false;
	}

	/// <summary>
	/// Resurrection is refused in daily and endless dungeons and allowed in every other mission
	/// type. It reads the battle manager's mission data with no null check.
	/// </summary>
	public bool IsResurrection()
	{
		if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon
			|| fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.EndlessDungeon)
		{
			return (false);
		}

		return (true);
	}

	/// <summary>
	/// Shows the slot-full message and returns false when the hero's bag is full.
	/// </summary>
	public bool CheckItemSlot()
	{
		if (m_PlayerHero.IsInvneFull() == true)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Slot_Full", fcE_MESSAGE_BOX_TYPE.OK);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns the next shop reset hour after the current server hour. Example: reset hours [0, 12,
	/// 18] at 13:xx give 18; at 19:xx none is later, so the first entry, 0, is returned for the
	/// next day. An empty list gives 0.
	/// </summary>
	public int GetUTCTimeShopReset()
	{
		System.DateTime time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
		int hour = time.Hour;

		// The first entry greater than the hour wins, so the result is the next hour only if the
		// list is in ascending order.
		foreach (int reflesh_time in fcSingleton<fcDataManager>.Instance._other_data.p_random_shop_reset_time)
		{
			if (hour >= reflesh_time)
			{
				continue;
			}

			// 현재 시각 보다 큰 초기화 시각이 나오면 체크한다 (UTC +0 준거시)
			return reflesh_time;
		}

		// 배열이 존재하면 첫 초기화 시각에 +24시간 해서 보여줌.
		if (fcSingleton<fcDataManager>.Instance._other_data.p_random_shop_reset_time.Count > 0)
		{
			return fcSingleton<fcDataManager>.Instance._other_data.p_random_shop_reset_time[0];
		}

		return 0;
	}

	//길드 나감 처리 패킷결과
	public void RemoveGuild()
	{
		_guild_info.Clear();

		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
		{
			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Guild_GuildList)
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main);
			}
			else if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
			{
				fcSingleton<fcUIManager>.Instance.p_main_ui.SetIconInfo();
			}
		}
	}

	/// <summary>
	/// info_type 0 handles party members and InfoPopup shows the title-bar profile popup; any other
	/// type does nothing. Both paths need the player's entries in _other_hero_info, and the popup
	/// also needs _other_hero_equip_info.
	/// </summary>
	public void LoadOtherHeroInfo(ulong player_no , fcE_PLAYER_INFO_TYPE info_type = 0)
	{
		if (info_type == 0)//0은 파티원 정보
		{
			// Acts only while the party has a mission set.
			if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission != null && info_type == 0)	// 파티 중일 때
			{
				// 파티 상태가 아닐 때는 파티 UI을 중복 생성하므로 조건에 걸림
				if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Raid)
				{
					// On the raid screen the party list is updated in place instead of adding a
					// member, which by the comment above would build the party UI twice.
					if (_other_hero_info.ContainsKey(player_no) == true && _other_hero_equip_info.ContainsKey(player_no) == true)
					{
						fcSingleton<fcPartyManager>.Instance.p_party_list.SetCharacterData(_other_hero_info[player_no], _other_hero_equip_info[player_no]);
					}
				}
				else
				{
					// Removing and then adding the number moves it to the end, so each player
					// appears in the stack once.
					if (fcSingleton<fcPartyManager>.Instance.p_stack_member_info.Contains(player_no) == true)
					{
						fcSingleton<fcPartyManager>.Instance.p_stack_member_info.Remove(player_no);
					}

					fcSingleton<fcPartyManager>.Instance.p_stack_member_info.Add(player_no);

					// The member is added with only its number. A character is built only when the
					// member entry exists and this player's info has arrived.
					PartyPlayerInfo info = new PartyPlayerInfo();
					info.player_no = player_no;
					fcSingleton<fcPartyManager>.Instance.p_party_info.AddMember(info);

					if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.ContainsKey(player_no) == true &&
						_other_hero_info.ContainsKey(player_no) == true)
					{
						fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info[player_no].character = fcSingleton<fcPartyManager>.Instance.AddPartyMemberCharacter(_other_hero_info[player_no]);
					}
				}
			}
		}
		else if (info_type == fcE_PLAYER_INFO_TYPE.InfoPopup)
		{
			// The popup opens only when both profile and equipment are known for that player.
			if (_other_hero_info.ContainsKey(player_no) == true && _other_hero_equip_info.ContainsKey(player_no) == true)
			{
				fcSingleton<fcUIManager>.Instance.p_titlebar.SetOtherHeroInfo(_other_hero_info[player_no], _other_hero_equip_info[player_no]);
			}
		}
	}

	/// <summary>
	/// Stores the mission and picks p_select_stage. Special mission kinds get fixed codes and every
	/// other mission uses its stage level.
	/// </summary>
	public void SetMissionInfo(fcDataInfoMission mi)
	{
		_select_mission_data = mi;

		// The branches are tested in order, so the sub-type NonePVPZone wins over any mission
		// type. A BattleZone mission with the GuildBattleZone sub-type skips the 400 branch and
		// falls through to the later tests.
		if (mi._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone)
		{
			p_select_stage = 700;
		}
		else if (mi._mission_type == fcE_MISSION_TYPE.Raid)
		{
			p_select_stage = 100;
		}
		else if ((mi._mission_type == fcE_MISSION_TYPE.BattleZone && mi._sub_mission_type != fcE_SUB_MISSION_TYPE.GuildBattleZone) || mi._mission_type == fcE_MISSION_TYPE.DeathMatch
			|| mi._mission_type == fcE_MISSION_TYPE.TrainingZone || mi._mission_type == fcE_MISSION_TYPE.RankingMatch)
		{
			p_select_stage = 400;
		}
		else if (mi._mission_type == fcE_MISSION_TYPE.WorldBoss)
		{
			p_select_stage = 200;
		}
		else if (mi._mission_type == fcE_MISSION_TYPE.DailyDungeon)
		{
			p_select_stage = 300;
		}
		else if (mi._mission_type == fcE_MISSION_TYPE.GuildMatch)
		{
			p_select_stage = 600;
		}
		else if (mi._sub_mission_type == fcE_SUB_MISSION_TYPE.MaxLevelMission)
		{
			p_select_stage = 800;
		}
		else if (mi._sub_mission_type == fcE_SUB_MISSION_TYPE.Treasure)
		{
			p_select_stage = 900;
		}
		else
		{
			p_select_stage = mi._stage_level;
		}
	}

	/// <summary>
	/// Sends a reload-contents request once the server time passes the daily reset time reached
	/// during this session, and returns true when it did. Only the main scene checks this.
	/// </summary>
	public bool ReLoadContents()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
		{
			System.DateTime time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
			// _reload_time can point at today's reset; when the server day moves on, it is rebuilt
			// for the new date before the comparison.
			if( time.Day != _reload_time.Day )
			{
				_RefreshReloadTime();
			}
			
			// The second condition stops repeat sends: after sending, _login_time becomes now,
			// which is past _reload_time, so nothing is sent again until a later reset time is
			// computed.
			if (time > _reload_time && _login_time < _reload_time)
			{
				_login_time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_ReLoadContentsReq();
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// Picks which daily stamina window to offer next, or null when none applies. It compares an
	/// hour-stamped integer for now with _last_daily_time, which records the last window received.
	/// </summary>
	public void SetDailyStaminaInfo()
	{
		_daily_stamina_data = null;
		// 시간 설정
		System.DateTime time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
		int hour = time.Hour;
		// The time is built as a yyyyMMddHH string and read as an integer; hours below 10 get a
		// leading zero.
		string date = time.ToString("yyyyMMdd");
		string date_time = string.Empty;
		// string plus 0 plus hour joins the text "0", so hour 7 gives the date digits followed by
		// "07".
		if (hour <= 9)
		{
			date_time = date + 0 + hour.ToString();
		}
		else
		{
			date_time = date + hour.ToString();
		}
		int cur_time = System.Convert.ToInt32(date_time);


		for (int i = 0; i < fcSingleton<fcDataManager>.Instance._other_data.p_daily_stamina_time.Count; i++)
		{
			fcOtherData.fcDailyStaminaTime data = fcSingleton<fcDataManager>.Instance._other_data.p_daily_stamina_time[i];
			if (null == data)
			{
				continue;
			}

			// A window ends at its receive hour plus its restrict length; the loop stops at the
			// first window not yet ended. Example: receive 12 and restrict 2 stay current until
			// 13:59.
			int next_time = data._restrict_time + data._receive_time;
			if (hour < next_time)
			{
				string last_time = date + data._receive_time.ToString();
				int today_time = System.Convert.ToInt32(last_time);

				// The current window is offered only when the stamped time is later than the last
				// receipt and that receipt was not already this window.
				if (cur_time > _last_daily_time && today_time != _last_daily_time)          // 사전 조건을 만축하면.
				{
					_daily_stamina_data = data;
				}
				else
				{
					// If the current window was already taken, the next window in the list is
					// offered instead, or null when this was the last one.
					if (i + 1 < fcSingleton<fcDataManager>.Instance._other_data.p_daily_stamina_time.Count)
					{
						_daily_stamina_data = fcSingleton<fcDataManager>.Instance._other_data.p_daily_stamina_time[i + 1];
					}
					else
					{
						_daily_stamina_data = null;
					}
				}

				// Only the first window not yet ended is checked. If every window has ended, the
				// field keeps the null set at the start.
				break;
			}
		}
	}

	/// <summary>
	/// 자동 스킬 사용 가능 상태인지 확인
	/// </summary>
	public bool IsUseAutoSkill()
	{
		// Auto skill needs the AutoSkill content switch on and a mission with an auto battle point
		// above 0. It reads the battle manager's mission data without a null check.
		if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.AutoSkill) == false)
		{
			return false;
		}

		if (fcSingleton<fcBattleManager>.Instance._mission_data._auto_battle_point <= 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 호출지점 :
	/// 1. 미션 입장 체크
	/// 2. 던전 리스트가 다시 오픈 될때
	/// </summary>
	public bool CheckAutoSkill()
	{
		if (IsUseAutoSkill() == false)
		{
			return false;
		}

		// The VIP requirement applies only when the data sets a level above 0.
		if (fcSingleton<fcDataManager>.Instance.GetTrueVIPLevel(fcE_VIP_CONTENTS_TYPE.AutoSkill) > 0 &&
			_base_info._vip < fcSingleton<fcDataManager>.Instance.GetTrueVIPLevel(fcE_VIP_CONTENTS_TYPE.AutoSkill))
		{
			return false;
		}

		// 영웅을 10레벨에 소환하지 못할때의 튜토리얼 방식때문에 레벨 체크부분을 추가해준다.
		if (m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data._use_auto_skill_level)
		{
			return false;
		}

		// An auto battle point of 1 enables auto skill with no battle-point threshold. Larger
		// values are a minimum battle point for the mission's deck.
		if (fcSingleton<fcBattleManager>.Instance._mission_data._auto_battle_point > 1)
		{
			if (GetBattlePoint(fcSingleton<fcBattleManager>.Instance._mission_data._deck_type) < fcSingleton<fcBattleManager>.Instance._mission_data._auto_battle_point)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Returns false for null data. When the mission's entry point is above the player's battle
	/// point for its deck, it shows a message with both numbers comma-formatted and returns false.
	/// An entry point of 0 or less always passes.
	/// </summary>
	public bool CheckBattlePoint(fcDataInfoMission data_mission)
	{
		if (data_mission == null)
		{
			return false;
		}

		int enter_point = data_mission._enter_battle_point;
		if (enter_point > 0)
		{
			int my_point = GetBattlePoint(data_mission._deck_type);
			if (enter_point > my_point)
			{
				string strEnterPoint = fcSingleton<fcGameText>.Instance.GetNumberComma(enter_point);
				string strMyPoint = fcSingleton<fcGameText>.Instance.GetNumberComma(my_point);

				fcGameText.SetText("GT_Enter_Mission_Erorr_Message");
				fcGameText.Append("\n");
				fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_MyBattlePoint"));
				fcGameText.Replace("{Point}", strEnterPoint);
				fcGameText.Replace("{MyPoint}", strMyPoint);

				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text);

				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// 채팅 서버 재접속하기
	/// </summary>
	public void ReconnetChatServer()
	{
		// Closes the chat connection before connecting again, so a half-open session is replaced
		// rather than reused.
		fcSingleton<fcNetManager>.Instance.NetClose_chat();
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.ConnectChat();
	}

	/// <summary>
	/// Starts at 60 so the first qualifying tick in Update reconnects chat straight away.
	/// </summary>
	private float _try_connect_time = 60f;
	
	/// <summary>
	/// Polls the server for raids that need help, at the interval set in data. Each early return
	/// clears _helper_possible. With refresh set, the raid-screen, party and party-loading checks
	/// are skipped.
	/// </summary>
	public void HelperRequest(int time, bool refresh = false)
	{
		// Only a hero at the data's max level with stamina slot 3 at 4 or more can help.
		if (m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data._max_hero_level || _base_info._stamina[3] < 4)
		{
			_helper_possible = false;
			return;
		}

		// The battle point is cached and recomputed when it is zero or after 5 or more accumulated
		// seconds. Example: with one-second ticks it is recomputed about every fifth tick.
		_compute_battle_point_time += time;
		if (_compute_battle_point == 0 || _compute_battle_point_time >= 5f)
		{
			_compute_battle_point = GetBattlePoint(fcE_DECK_TYPE.Raid);
			_compute_battle_point_time = 0;
		}
		
		// Below the data's helper threshold, helping is turned off right away and no request is
		// sent.
		if (_compute_battle_point < fcSingleton<fcDataManager>.Instance._other_data._helper_battle_point)
		{
			_helper_possible = false;
			return;
		}
		
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene
			&& fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.HelpParty))
		{
			// The first pass in the main scene with help content on only loads the interval; the
			// countdown starts on the next call.
			if (_helper_data == false)
			{
				_helper_request_time = fcSingleton<fcDataManager>.Instance._other_data._helper_request_time;
				_helper_data = true;
				return;
			}

			// Helping is blocked on the raid screen, while in a party (party number not 0) and
			// while the party loading screen is active.
			if (refresh == false)
			{
				if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Raid)
				{
					_helper_possible = false;
					return;
				}

				if (fcSingleton<fcPartyManager>.Instance.p_party_info._no != 0)
				{
					_helper_possible = false;
					return;
				}

				if (fcSingleton<fcUIManager>.Instance.p_party_loading.p_is_active == true)
				{
					_helper_possible = false;
					return;
				}
			}		
			
			// Counts down by the tick's seconds; on reaching 0 or below it resets to the full
			// interval and sends the request.
			_helper_request_time -= time;
			if (_helper_request_time <= 0)
			{
				_helper_request_time = fcSingleton<fcDataManager>.Instance._other_data._helper_request_time;
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.GetNeedsOfHelpRaidReq();
			}
		}
	}

	/// <summary>
	/// Read from the data manager when this singleton is built, so that data must exist by then.
	/// HelperRequest loads the interval again on its first pass.
	/// </summary>
	int _helper_request_time = fcSingleton<fcDataManager>.Instance._other_data._helper_request_time;
	public void SetHelperUI(bool helper_possible)
	{
		// The top message appears only when helping turns from not possible to possible, and not
		// while the party loading screen is up.
		if (helper_possible == true && _helper_possible == false && fcSingleton<fcUIManager>.Instance.p_party_loading.p_is_active == false)
		{
			fcSingleton<fcUIManager>.Instance.p_top_message_box.ShowMessageFromGameText("GT_Helper_Request_Contents", fcE_MESSAGE_BOX_TYPE.NONE);
		}
		_helper_possible = helper_possible;

		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.p_main_ui != null)
		{
			fcSingleton<fcUIManager>.Instance.p_main_ui.SetHelperUI();
		}
	}

	// 합성 가능한 다수 아이템 모아둠(메모리 절약)
	Dictionary<int, fcDataInfoCombineGroup> _alchemy_item_list = new Dictionary<int, fcDataInfoCombineGroup>();
	/// <summary>
	/// 합성가능한 아이템이 있는지 확인
	/// 조건 : 가격이 0이여야 하고, 알람이 체크 되여 있어야 한다.
	/// </summary>
	public bool GetAlchemyItem()
	{
		// The list is built only while it is empty. It keeps combine groups with both the alchemy
		// and alarm flags set, keyed by group key; if none qualify, the scan repeats on every
		// call.
		if (_alchemy_item_list.Count <= 0)
		{
			foreach (fcDataInfoBase dataInfo in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.CombineGroup].Values)
			{
				fcDataInfoCombineGroup data = (fcDataInfoCombineGroup)(dataInfo);
				if (data._is_alchemy == false)
				{
					continue;
				}

				if (data._is_alchemy_alarm == false)
				{
					continue;
				}

				if (_alchemy_item_list.ContainsKey(data._key))
				{
					_alchemy_item_list.Remove(data._key);
				}

				_alchemy_item_list.Add(data._key, data);
			}
		}

		// Returns true at the first cached group whose materials are all on hand.
		foreach (fcDataInfoCombineGroup data in _alchemy_item_list.Values)
		{
			if (_CheckAlchemyItem(data))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 합성템 1개 체크 가능한지 체크
	/// </summary>
	private bool _CheckAlchemyItem(fcDataInfoCombineGroup data)
	{
		// For each material, the warehouse is checked before the bag, and a failing material
		// returns false at once. cost_checker counts only materials that have item data, so the
		// final test passes only when every material has item data and enough stock.
		int cost_checker = 0;
		foreach (fcDataInfoCombine material in data.p_material_list)
		{
			// 인벤에 있는 아이템 인지 검색
			fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.FindItem(material._value_key);
			
			if (item == null)
			{
				item = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_inven_item_manamger.FindItem(material._value_key);
			}

			// 요구되는 아이템의 재료 갯수를 확인해 본다.
			int needed_mat_count = material._count;

			// 세팅된 데이터 값이 0 이라면
			// 아이템이라는 정보가 없으니 체크를 진행하지 않는다.
			fcDataInfoItem data_item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(material._value_key, fcE_DATAINFO_TYPE.Item);
			// A material with no item data is neither checked nor counted.
			if (data_item != null)
			{
				// 클라이언트에 item 데이터에 스택명시값이 정확하지 않은 경우가 있다.
				if (item == null)
				{
				    return false;
				}

				//찾으려는 재료가 부족한 경우
				if((long)item._stack_count < needed_mat_count)
				{
					return false;
				}

				//재료가 있는 경우
				++cost_checker;
			}
		}

		// 합성에 필요한 재료가 전부 존재하면
		if (cost_checker >= data.p_material_list.Count)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 주어진 조건으로부터 총 전투력을 계산합니다.
	/// </summary>
	/// <returns>총 전투력을 반환합니다.</returns>
	public int GetBattlePoint(fcE_DECK_TYPE dec_type = fcE_DECK_TYPE.None)
	{
		// Battle point of the current hero at the account's level for the given deck; None is
		// passed through when no deck is named.
		if (m_PlayerHero == null)
		{
			return 0;
		}

		return m_PlayerHero.GetBattlePoint(p_base_info.p_level, dec_type);
	}

	/// <summary>
	/// Returns the deck type that the hero reports as having its best skill-deck battle point; None
	/// stays when the hero sets nothing.
	/// </summary>
	public fcE_DECK_TYPE GetBestBattlePointDeckType(fcCharacter hero)
	{
		fcE_DECK_TYPE best_type = fcE_DECK_TYPE.None;
		hero.GetBestSkillDeckBattlePoint(ref best_type);
		return best_type;
	}

	/// <summary>
	/// 주어진 조건으로부터 총 전투력을 계산합니다.
	/// </summary>
	/// <returns>총 전투력을 반환합니다.</returns>
	public int GetBattlePoint(ref List<fcSkillSlotInfo> skill_list)
	{
		if (m_PlayerHero == null)
		{
			return 0;
		}

		// Same calculation, but for an explicit skill slot list, which the hero's method receives
		// by reference.
		return m_PlayerHero.GetBattlePoint(p_base_info.p_level, ref skill_list);
	}

	/// <summary>
	/// Checks whether a reward can be taken and shows the matching message when it cannot. It
	/// checks the hero's class for items and skill books, stack limits for stackable items, one
	/// free bag slot for other items, and the stamina maximum for stamina rewards. Other reward
	/// types always pass.
	/// </summary>
	public bool GetRewardItem( fcRewardData data )
	{
		if (data.type == fcE_REWARD_TYPE.Item)
		{
			fcDataInfoItem item_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(data.value, fcE_DATAINFO_TYPE.Item);
			
			//지정직업아이템이고 영웅 직업 타입과 다른 경우
			if( item_data.p_character_type != fcE_CHARACTER_TYPE.None && item_data != null &&
				item_data.p_character_type != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type )
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_MailBox_Error_Message_1", fcE_MESSAGE_BOX_TYPE.OK);
				return false;
			}
			
			//중첩 가능한거?
			if (item_data.p_is_stackable)
			{
				// The current stack is found by FindItemByKey, so only the first place that holds
				// the item is counted.
				fcItemInfo stack_item_info = fcSingleton<fcPlayerInfo>.Instance.FindItemByKey(item_data._key);
				//만약 아이템 중첩 수치랑 줍는 수치랑 합친게 아이템 최대 중첩수 보다 크다면 아이템 슬롯
				if (item_data._stack_count_max > 0 &&
					stack_item_info != null && (long)stack_item_info._stack_count + data.count > stack_item_info.p_data._stack_count_max)
				{
					// Example: a stack of 95 with a maximum of 99 cannot take a reward of 5,
					// because 95 + 5 is 100, which is more than 99.
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(
						fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_STACK_COUNT_OVER_MESSAGE"), fcE_MESSAGE_BOX_TYPE.OK);
					return false;
				}
			}
			else if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.CheckInvneSlotSize(1) == false )
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(
					fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_INVEN_SLOT_FULL_MESSAGE"), fcE_MESSAGE_BOX_TYPE.OK);
				return false;
			}
		}
		//각성의 서
		else if (data.type == fcE_REWARD_TYPE.AngelStone)
		{
			fcDataInfoSkill skill_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(data.value, fcE_DATAINFO_TYPE.Skill);
			
			//대상 캐릭터와 영웅이 다르면?
			if( skill_data != null &&
				skill_data._character_type != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type )
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_MailBox_Error_Message_1", fcE_MESSAGE_BOX_TYPE.OK);
				return false;
			}
		}
		else if (data.type == fcE_REWARD_TYPE.Stamina)
		{
			// For stamina rewards, the reward value is the stamina type, and the counting box
			// checks whether that amount fits under the maximum.
			fcE_STAMINA_TYPE stamina_type = (fcE_STAMINA_TYPE)data.value;
			if (fcSingleton<fcUIManager>.Instance.p_counting_box.MaxStaminaCheck(stamina_type, data.count) == false)
			{
				return false;
			}
		}

		return true;
	}
	
	/// <summary>
	/// 이 시간에는 입장이 불가능 하다.
	/// </summary>
	public bool IsMissionCalculationTime(fcE_RANKING_TYPE type, bool message = true)
	{
		// Reports whether now falls inside the content's calculation window, during which entry is
		// refused. With message set, a message gives the window's local end time. It returns false
		// when the content has no time info.
		System.DateTime now = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
		
		//컨텐츠 정보를 확인합니다.
		int start_time = 0;
		int end_time = 0;
		int end_time_sec = 0;
		fcE_TIME_TYPE time_type = fcE_TIME_TYPE.None;
		if (fcSingleton<fcDataManager>.Instance._other_data.GetTimeContentInfo(type, ref time_type, ref start_time, ref end_time, ref end_time_sec) == false)
		{
			return false;
		}
		
		// Weekly content only has a window on Mondays, monthly content only on day 1, and every
		// other time type checks the window each day.
		if (time_type == fcE_TIME_TYPE.Week)
		{
			if (now.DayOfWeek != System.DayOfWeek.Monday)
			{
				return false;
			}
		}
		else if (time_type == fcE_TIME_TYPE.Month)
		{
			if (now.Day != 1)
			{
				return false;
			}
		}

		// 시작시간
		System.DateTime now_time = System.DateTime.Now;
		// The same seconds-to-TimeSpan step as _RefreshReloadTime: start_time seconds become a
		// time of day on today's server date, and whole days are dropped.
		System.DateTime serverTime = now_time.AddSeconds(start_time);

		System.TimeSpan span = serverTime - now_time;
		System.DateTime start = new System.DateTime(now.Year, now.Month, now.Day, span.Hours, span.Minutes, span.Seconds);

		// 종료시간
		now_time = System.DateTime.Now;
		// The end is built the same way from start plus duration, so it also wraps into the same
		// day. Example: start 3600 and duration 1800 give 01:00 to 01:30.
		serverTime = now_time.AddSeconds( start_time + end_time_sec );

		span = serverTime - now_time;
		System.DateTime end = new System.DateTime(now.Year, now.Month, now.Day, span.Hours, span.Minutes, span.Seconds);

		// Both ends are inclusive.
		if (now >= start && now <= end)
		{
			if (message == true)
			{
				fcGameText.SetText("GT_Calculation_Error");
				fcGameText.Replace("{Time}", GetTransLocalTime(end).ToString("HH : mm"));

				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text);
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// 주어진 서버 시간을 로컬 시간으로 변환합니다.
	/// </summary>
	public System.DateTime GetTransLocalTime(System.DateTime time)
	{
		// Adds _local_utc, so the result is only correct after p_server_utc has been set.
		return (time.AddSeconds(_local_utc));
	}
	
	/// <summary>
	/// 주어진 일일 던전이 현재 활성화되있는지 체크하기.
	/// </summary>
	/// <param name="data_misssion">던전 데이터</param>
	public bool IsActiveDailyDungeon(fcDataInfoMission data_misssion)
	{
		EventComposition eventComp = null;
		// A running DailyDungeonOpenAll event opens every daily dungeon, whatever the day.
		if (fcSingleton<fcEventManager>.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.DailyDungeonOpenAll, ref eventComp))
		{
			return true;
		}

		//'현재' 날짜 얻기(단 현재 날짜가 초기화 시간 이전이면 하루전 날짜 반환)
		System.DateTime time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;
		// Uses DayOfWeek numbering, with Sunday as 0.
		int day_of_week = (int)time.DayOfWeek;

		// When a reset time is set and its time has not yet come today, the dungeon day is still
		// the previous one.
		if (fcSingleton<fcDataManager>.Instance._other_data._contents_reflesh_time > 0 && time < _reload_time)
		{
			// Wraps Sunday (0) back to Saturday (6).
			day_of_week -= 1;
			if (day_of_week < 0)
			{
				day_of_week = 6;
			}
		}

		List<int> dayOfWeekList = new List<int>();
		// The data fills in the weekday numbers on which the mission's group is open.
		fcSingleton<fcDataManager>.Instance._other_data.GetDailyDungeonWeek(data_misssion._clear_count_group_key, ref dayOfWeekList);

		foreach (int day in dayOfWeekList)
		{
			if (day == day_of_week)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 던전이 열려 있는 주간을 반환합니다.
	/// </summary>
	/// <param name="data_misssion"> 입장하고 싶은 던전 </param>
	public string GetActiveDailyDungeonTimeString(fcDataInfoMission data_misssion)
	{
		//열려있는 요일 정보가 있는 리스트
		List<int> dayOfWeekList = new List<int>();
		// Joins the open weekdays into a comma-separated list after the heading text, looking each
		// one up as a text key "GT_" plus the DayOfWeek name.
		fcSingleton<fcDataManager>.Instance._other_data.GetDailyDungeonWeek(data_misssion._clear_count_group_key, ref dayOfWeekList);

		//요일정보들을 요일 이름 string으로 변경
		string cur_time = fcSingleton<fcGameText>.Instance.GetText("GT_Daily_Dungeon_Enter_Day");
		for (int i = 0; i < dayOfWeekList.Count; ++i)
		{
			if (i != 0)
			{
				cur_time += ", ";
			}
			cur_time += fcSingleton<fcGameText>.Instance.GetText("GT_" + ((System.DayOfWeek)dayOfWeekList[i]).ToString());
		}

		//시간 초기화 설정이 있으면 time_string을 대입한다.
		if (fcSingleton<fcDataManager>.Instance._other_data._contents_reflesh_time > 0)
		{
			// The reset-time phrase is added only when a reset time is set, and it uses the local
			// text from _RefreshReloadTime.
			string time_string = fcSingleton<fcGameText>.Instance.GetText("GT_Daily_Dungeon_Enter_Time");
			time_string = time_string.Replace("{Time}", _str_reload_time);
			cur_time += time_string;
		}

		return cur_time;
	}

	/// <summary>
	/// Returns the content's start time as local "HH : mm", or an empty string with no time info.
	/// is_end_time is set to whether server now is inside the window; it is left unchanged when the
	/// info is missing.
	/// </summary>
	public string GetContentsTimeString(fcE_RANKING_TYPE type, ref bool is_end_time)
	{
		//컨텐츠 정보를 확인합니다.
		int start_time = 0;
		int end_time = 0;
		int end_time_sec = 0;
		fcE_TIME_TYPE time_type = fcE_TIME_TYPE.None;
		if (fcSingleton<fcDataManager>.Instance._other_data.GetTimeContentInfo(type, ref time_type, ref start_time, ref end_time, ref end_time_sec) == false)
		{
			return string.Empty;
		}

		// The end here is start plus duration via AddSeconds, so unlike IsMissionCalculationTime
		// it can run into the next day.
		System.DateTime now = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;

		// 시작시간
		System.DateTime start = GetServerTime(start_time);

		// 종료시간
		System.DateTime end = start.AddSeconds(end_time_sec);

		is_end_time = (now >= start) && (now <= end) ? true : false;

		// 시작시간에 로컬시간 적용
		start = GetTransLocalTime(start);

		// The start is built in server time, then moved to local time for display.
		return start.ToString("HH : mm");
	}

	// Local Time -> Server real time 변환
	public System.DateTime GetServerTime(int time)
	{
		// Turns seconds into a time of day on today's server date. Example: 45000 s gives
		// 12:30:00. Whole days in the input are dropped.
		System.DateTime now = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;

		System.DateTime now_time = System.DateTime.Now;
		System.DateTime serverTime = now_time.AddSeconds(time);

		System.TimeSpan span = serverTime - now_time;
		return new System.DateTime(now.Year, now.Month, now.Day, span.Hours, span.Minutes, span.Seconds);
	}

	/// <summary>
	/// 주어진 조건과 가격으로 물품을 구매할 수 있는지 확인한다.
	/// </summary>
	public bool GetPurchaseIsPossible(fcE_SHOP_BUY_TYPE type, int cost, fcE_ITEM_GAMEPOINT_TYPE point = fcE_ITEM_GAMEPOINT_TYPE.Count)
	{
		// Each currency type is checked against its own balance; a type that matches none of these
		// costs nothing here.
		if (type == fcE_SHOP_BUY_TYPE.Gold && _base_info.m_gold < cost)
		{
			return false;
		}

		if (type == fcE_SHOP_BUY_TYPE.Carat && _base_info.m_carat < cost)
		{
			return false;
		}

		if (type == fcE_SHOP_BUY_TYPE.Carat_Purchase && _base_info.m_purchase_carat < cost)
		{
			return false;
		}

		if (type == fcE_SHOP_BUY_TYPE.PublicGuildPoint && _guild_info._guild_info.public_info.point < cost)
		{
			return false;
		}

		// The default point value Count means there is no item cost. Any other value also needs
		// that many game-point items, on top of the currency check.
		if (point != fcE_ITEM_GAMEPOINT_TYPE.Count && FindItemCount(point) < cost)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 스태미나가 부족하면 구매 창을 띄운다.
	/// </summary>
	public bool CheckStaminaAndPurchase(fcDataInfoMission data_mission)
	{
		// Only missions with a stamina type and a positive cost are checked. When stamina is
		// short, the counting box opens to buy more and false is returned.
		if (data_mission._stamina_type != fcE_STAMINA_TYPE.None && data_mission._stamina_value > 0)
		{
			if (_base_info._stamina[(int)data_mission._stamina_type] < data_mission._stamina_value)
			{
				fcSingleton<fcUIManager>.Instance.p_counting_box.Show(data_mission._stamina_type, false);
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Runs the pre-start checks for a single-player mission in a fixed order and returns false at
	/// the first one that fails. Each failing check shows its own message box, or opens the
	/// counting box or the count-reset UI.
	/// </summary>
	public static bool CheckStartSingle(fcDataInfoMission data)
	{	
		if (data == null)
		{
			return false;
		}
		
		//인벤 슬롯 초과 체크.
		if (data._is_check_inventory)
		{
			if (fcSingleton<fcPlayerInfo>.Instance.CheckItemSlot() == false)
			{
				return false;
			}
		}
		
		// is_daily marks daily dungeons and treasure missions, which flips the flag passed to the
		// mission-condition check and adds its own failure message.
		bool is_daily = false;
		if (data._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone)
		{
			// This call turns off the calculation-time message and shows the no-entry message
			// instead; the world boss branch below keeps the calculation-time message.
			if (fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.BattlePointTotal, false) == true)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Time_NoEnter", fcE_MESSAGE_BOX_TYPE.OK);
				return false;
			}
		}
		else if (data._sub_mission_type == fcE_SUB_MISSION_TYPE.WorldBoss)
		{
			if (fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.WorldBossTotal) == true)
			{
				return false;
			}
		}
		else if (data._mission_type == fcE_MISSION_TYPE.DailyDungeon)
		{
			// An unavailable daily dungeon gets a message naming the days it opens.
			if (fcSingleton<fcPlayerInfo>.Instance.IsActiveDailyDungeon(data) == false)
			{
				string text = fcSingleton<fcGameText>.Instance.GetText("GT_Daily_Dungeon_Cannot_Enter");
				text += "\n";
				text += fcSingleton<fcPlayerInfo>.Instance.GetActiveDailyDungeonTimeString(data);

				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(text);
				return false;
			}

			is_daily = true;
		}
		else if (data._sub_mission_type == fcE_SUB_MISSION_TYPE.Treasure)
		{
			is_daily = true;
		}

		if (fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey(data, !is_daily) == false)
		{
			if (is_daily)
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Enable_Mission_Other");
			}
			return false;
		}
		
		//전투력 부족 체크
		if( fcSingleton<fcPlayerInfo>.Instance.CheckBattlePoint(data) == false )
		{
			return false;
		}
		
		//스태미나 부족 체크
		if( fcSingleton<fcPlayerInfo>.Instance.CheckStaminaAndPurchase(data) == false )
		{
			return false;
		}
		
		// 그룹이 있다면 검색
		if (data._clear_count_group_key > 0)
		{
			// Only grouped missions have a play count; a count of 0 or less blocks entry.
			int cur_count = fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount(data._key);
			
			// 플레이 카운트가 0이라면
			if (cur_count <= 0) 
			{
				// 초기화 비용이 없으면 초기화 체크를 하지 않는다.
				if( fcSingleton<fcDataManager>.Instance._other_data.GetMissionInitCost(data._sub_mission_type, data._clear_count_group_key, 1) <= 0)
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Max_Over_Play_Count");
					return false;
				}

				// With a reset cost, the number of resets is capped by VIP. Below the cap, the
				// stage UI opens the count reset, and the start is still refused.
				int cur_init_count = fcSingleton<fcBattleRecordManager>.Instance.GetMissionInitCount(data._key);	
				int max_init_count = fcSingleton<fcDataManager>.Instance.GetVipContentsValue(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.NormalMissionInitRight);
				if (cur_init_count >= max_init_count)
				{
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Max_Over_Play_Count");
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.p_stage_ui.InitMissionCount();
				}

				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Splits a carat cost into a reward part and a purchase part, spending reward carats first. It
	/// returns false only when use_carat exceeds the carat balance.
	/// </summary>
	public bool UseCaratCost(int use_carat, ref int carat_purchase, ref int carat_reward)
	{
		if (use_carat > _base_info.m_carat)
		{
			return false;
		}

		// Works on the absolute amount so that positive or negative costs split the same way.
		// Example: 30 reward carats and a cost of 50 give 30 reward and 20 purchase.
		int cost_carat = Mathf.Abs(use_carat);

		// 보상형 카럿이 1 이라도 이상이면 보상부터 예약한다.
		if (0 < _base_info.m_reward_carat)
		{
			// When the cost fits within the reward carats, the reward part pays all of it and the
			// purchase part is 0.
			if (cost_carat <= _base_info.m_reward_carat)
			{
				// 현재 구매형 수치를 보상에 가져온다.
				// ...(일단 구매형을 수정은 하지 않기에)
				carat_purchase = 0;

				// 사용할 비용은 보상 체크 하는 금액과 같다.
				carat_reward = cost_carat;
			}
			else
			{
				// 하나라도 0이 아니면 비용을 처리해준다.
				carat_reward = _base_info.m_reward_carat;

				// 차감 비용 = 잔여 차감 보상과, 차감될 전체 비용 캐럿의 차이값이다.
				carat_purchase = cost_carat - carat_reward;
			}
		}
		else
		{
			// With no reward carats, everything is charged as purchase carats.
			carat_reward = 0;
			carat_purchase = cost_carat;
		}

		// 코스터로 사용할 비용이 결정되었으면 이제 알맞은 수치를 차감합니다.
		// (주의 : 차감할 카럿 차감 비용이 마이너스라고 가정한다.)
		if(use_carat < 0)
		{
			// A negative use_carat gives negative parts. Example: -50 with 30 reward carats gives
			// reward -30 and purchase -20.
			carat_reward = -carat_reward;
			carat_purchase = -carat_purchase;
		}

		return true;
	}
}
