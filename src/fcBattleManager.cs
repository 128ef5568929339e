/*
 * Keeps the state of one battle: the mission data, sector indices, a dictionary of characters
 * keyed by battle id, live bullets drawn from a pool, battle-zone scores and a reward countdown.
 * StartBattle first tears down any earlier battle through EndBattle, then loads the mission and
 * resets per-mission counters. Characters are then registered through CreateChacter or
 * CreatePlayerHero and given game objects and UI by CreateCharacterObject. Update, called each
 * frame, advances characters and bullets and removes finished ones only after each loop, so no
 * collection changes while it is being enumerated. Mouse picking turns screen clicks into
 * target-change, move or skill requests sent to the network layer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 전투 상태를 관리한는 매니저
/// </summary>
public class fcBattleManager : fcSingleton<fcBattleManager>
{
	public fcDataInfoMission			_mission_data;				//미션 데이터 정보

	private int							_current_sector_index		= 0;			//현재 섹터 인덱스
	private int							_prev_sector_index          = 0;			//이전 섹터 인덱스
	private bool						_next_stage					= false;		//다음 스테이지 넘어가기 가능 상태인지
	private bool						_mission_load_start			= false;		//미션 인덱스 정보를 수신하고 로드가 시작되었는지 판단
	/// <summary>
	/// EndBattle sets this to Wait, and both picking entry points act only while it is Run.
	/// </summary>
	private fcE_BATTLEROOM_STATE		_battle_room_state			= new fcE_BATTLEROOM_STATE();		//배틀방 실행 상태	
	private fcE_MISSION_CLEAR_GRADE		_clear_grade				= fcE_MISSION_CLEAR_GRADE.None;     //미션 클리어 등급
	private int							_potion_count				= 0;		//소모 물약 갯수
	private bool                        _is_mission_dead            = false;    //미션 진행중 사망 상태
	private int							_worldboss_step				= 0;					//월드보스 스탭
	private int							_worldboss_old_point		= 0;					//월드보스 정산 결과
	/// <summary>
	/// Keyed by battle id. CreateChacter and CreatePlayerHero add to it, Update drops characters
	/// whose destroy flag is set, and EndBattle destroys and empties it.
	/// </summary>
	private Dictionary<int, fcCharacter> _character_list			= new Dictionary<int, fcCharacter>();		//배틀방 캐릭터 목록
	private fcBulletPool				_bullet_pool				= new fcBulletPool();		//총알 데이터 Pool
	private List<fcBullet>				_bullet_list				= new List<fcBullet>();		//총알 리스트
	/// <summary>
	/// Bullets that report themselves finished in Update are gathered here and released after the
	/// loop, because removing from _bullet_list while enumerating it would throw.
	/// </summary>
	private List<fcBullet>				_bullet_remove_list			= new List<fcBullet>();		//총알 삭제 리스트
	/// <summary>
	/// Plays the same role for characters, since a dictionary cannot be changed while its values
	/// are enumerated.
	/// </summary>
	private List<fcCharacter>			_characer_remove_list		= new List<fcCharacter>();		//캐릭터 삭제 리스트

	private bool						_enable_picking				= true;		//picking 사용 가능한 지

	/// <summary>
	/// Holds characters that AddLoadCharacterList queued while the loading screen could not show
	/// them yet; LoadCharacterList later creates their game objects.
	/// </summary>
	private List<fcCharacter>			_load_character_list		= new List<fcCharacter>();		//로딩시 캐릭터 생성 큐
	/// <summary>
	/// Set by SetRemainTime and counted down by Update only while _is_able_reward_battle_zone is
	/// true.
	/// </summary>
	private float						_remain_time_battle_zone	= 0f;
	/// <summary>
	/// True only while the countdown is positive; Update clears it and disables the reward box once
	/// the time runs out.
	/// </summary>
	private bool						_is_able_reward_battle_zone	= false;
	/// <summary>
	/// Remembers whose circle and outline are drawn, so SetTargetCircleOutLine can turn them off
	/// when the target changes.
	/// </summary>
	private fcCharacter					_circle_target				= null;
	private List<fcBattleZoneScoreInfo> 	_battle_score_info_list		= new List<fcBattleZoneScoreInfo>();	//전장 점수 정보 리스트
	/// <summary>
	/// Keyed by battle id and filled by AddPlayerHeroGuildInfo, which keeps the first entry for a
	/// repeated id.
	/// </summary>
	private Dictionary<int, fcSimplePartyUserInfo> _party_user_info_list	= new Dictionary<int, fcSimplePartyUserInfo>();		//길드 및 국적 등 정보

	private fcRewardData				_mission_first_clear_reward	= null;		//신규 미션 최초 클리어 보상

	public int				p_current_sector_index		{ get { return _current_sector_index; } }
	public int				p_prev_sector_index			{ get { return _prev_sector_index; } }
	public bool				p_next_stage				{ get { return _next_stage; }		set { _next_stage = value; } }
	public bool				p_mission_load_start		{ get { return _mission_load_start; }		set { _mission_load_start = value; } }
	public Dictionary<int, fcCharacter>		p_character_list	{ get { return _character_list; } }
	public fcE_MISSION_CLEAR_GRADE			p_clear_grade		{ get { return _clear_grade; }		set { _clear_grade = value; } }
	public fcE_BATTLEROOM_STATE				p_battle_room_state { get { return _battle_room_state; }	set { _battle_room_state = value; } }
	public bool				p_enable_picking			{ get { return _enable_picking; }			set{ _enable_picking = value; } }
	public int				p_potion_count				{ get{ return _potion_count;}				set{ _potion_count = value; } }
	public bool				p_is_mission_dead			{ get { return _is_mission_dead; }			set { _is_mission_dead = value; } }
	public int				p_worldboss_step			{ get { return _worldboss_step; }			set { _worldboss_step = value; } }
	public int				p_worldboss_old_point		{ get { return _worldboss_old_point; }	set { _worldboss_old_point = value; } }
	public List<fcCharacter>				p_load_character_list		{ get { return _load_character_list; } }
	public List<fcBattleZoneScoreInfo>		p_battle_score_info_list	{ get { return _battle_score_info_list; } }
	public float							p_remain_time_battle_zone	{ get { return _remain_time_battle_zone; } }
	public bool								p_is_able_reward_battle_zone { get { return _is_able_reward_battle_zone; } }

	public fcRewardData						p_mission_first_clear_reward { get{ return _mission_first_clear_reward; } set{ _mission_first_clear_reward = value; } }

	/// <summary>
	/// 전투 시작.
	/// </summary>
	/// <param name="mission_key">Mission_keY.</param>
	public bool StartBattle( int mission_key, int sector_index, int prev_sector_index )
	{
		// Clears the previous battle first, so characters, bullets and scores from the last
		// mission never carry over; this happens even when the mission lookup below fails.
		EndBattle();

		_mission_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>( mission_key, fcE_DATAINFO_TYPE.Mission );
		if( _mission_data == null )
		{
			// On an unknown mission key the manager stays cleared with _mission_data null, and
			// SetSectorIndex then ignores sector changes.
			return false;
		}

		_prev_sector_index = prev_sector_index;
		_current_sector_index = sector_index;							//초기 섹터 인덱스 설정
		_potion_count = 0;												//포션 누적 소모량 초기화
		_clear_grade = fcE_MISSION_CLEAR_GRADE.None;					//미션 클리어 등급 초기화
		fcSingleton<fcPlayerInfo>.Instance.ClearRewardData( fcE_CLEAR_REWARD_TYPE.All );	//보상품 정보 초기화
		p_is_mission_dead = false;										//사망 상태 초기화
		fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo( _mission_data );		//미션 클리어 요구 조건 및 정보 입력

		return true;
	}

	/// <summary>
	/// Sets the index of the sector.
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetSectorIndex( int index, int prev_sector_index )
	{
		// Sector changes are ignored until StartBattle has loaded a mission.
		if( _mission_data != null )
		{
			_current_sector_index = index;
			_prev_sector_index = prev_sector_index;
		}
	}

	/// <summary>
	/// End battle.
	/// </summary>
	public void EndBattle()
	{
		// StartBattle also calls this, so it has to work on a manager that is already empty.
		fcSingleton<fcSoundManager>.Instance.RemoveAll();

		// Game objects are destroyed before the dictionary is cleared, because afterwards no
		// reference to them would remain here.
		foreach(fcCharacter character in _character_list.Values )
		{
			character.DestroyGameObject();
		}
		_character_list.Clear();
		_characer_remove_list.Clear();

		_bullet_list.Clear();
		_bullet_pool.Clear();
		_battle_score_info_list.Clear();
		_remain_time_battle_zone	= 0;
		_is_able_reward_battle_zone	= false;
		_circle_target = null;

		// Back in Wait, ProcessPickingLeft and ProcessPickingRight ignore input until the state is
		// set to Run again.
		_battle_room_state = fcE_BATTLEROOM_STATE.Wait;

		fcSingleton<fcStageManager>.Instance.Destroy();
		// The player hero is kept and reset through Init(null) rather than removed, because
		// CreatePlayerHero reuses the same object in the next battle.
		fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init( null );
		fcSingleton<fcKillNotifyManager>.Instance.Clear();

		//훈련장 훈련 정보 삭제
		fcSingleton<fcTrainingzoneManager>.Instance.EndBattle();
		_party_user_info_list.Clear();
	}

	/// <summary>
	/// 캐릭터 생성
	/// </summary>
	public fcCharacter CreateChacter( CharacterBattleInfo info )
	{
		//캐릭터 생성. 케릭터를 생성시에는 객체 생성 및 UI 연출은 진행하지 않도록 한다.(로딩 중 화면 처리)
		fcCharacter character = GetCharacter( info.battle_id );

		// A character already registered under this battle id is reused and reinitialised below,
		// so a repeated create never adds a second entry.
		if (character == null)
		{
			fcDataInfoCharacter data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(info.character_key, fcE_DATAINFO_TYPE.Character);
			if (data == null)
			{
				// An unknown character key returns null and adds nothing to the list.
				return null;
			}
			
			character = new fcCharacter(data);
			
			_character_list.Add(info.battle_id, character);
		}

		character.InitBattle(info);
		character.p_summoner_id = info.summoner_id;

		character.SetPosition(info.pos_x, info.pos_z, false);
		character.SetRotation(info.dir_x, info.dir_z);
		character.SetMaxState( info.max_hp, info.max_mana );
		character.SetMoveAndAttackSpeed( info.move_speed, info.attack_speed );
		character.p_battle_point = info.battle_point;

		// Only the player hero type gets the GameStart AI state at creation.
		if( character.p_IsPlayerHero )
		{
			character.SetAIState(fcE_AI_STATE.GameStart, new fcAIStateParam(), true, 0.0f );
		}

		return character;
	}

	/// <summary>
	/// 캐릭터 생성
	/// </summary>
	public fcCharacter CreatePlayerHero( CharacterBattleInfo info )
	{
		// No new character is built here: the shared hero owned by fcPlayerInfo is registered
		// under the battle id, so the same object lives in both places.
		fcCharacter character = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;

		// Adds only when the id is free. Unlike CreateChacter, summoner id, battle point and the
		// GameStart state are not set here.
		if( GetCharacter( info.battle_id ) == null )
		{
			_character_list.Add( info.battle_id, character );
		}

		character.InitBattle( info );

		character.SetPosition( info.pos_x, info.pos_z, false );
		character.SetRotation( info.dir_x, info.dir_z );
		character.SetMaxState( info.max_hp, info.max_mana );
		character.SetMoveAndAttackSpeed( info.move_speed, info.attack_speed );

		return character;
	}

	/// <summary>
	/// 배틀방 번호로 캐릭터 조회.
	/// </summary>
	/// <returns>The character.</returns>
	/// <param name="battle_id">Battle_id.</param>
	public fcCharacter GetCharacter(int battle_id)
	{
		fcCharacter ret = null;
		// Returns null for an unknown id instead of throwing, as the dictionary indexer would.
		if (!_character_list.TryGetValue(battle_id, out ret))
		{
			return null;
		}
		
		return ret;
	}

	/// <summary>
	/// 캐릭터의 이름으로 조회
	/// </summary>
	public fcCharacter GetCharacter( string name )
	{
		// Linear search in dictionary order; with duplicate names the first one met is returned.
		foreach( fcCharacter character in _character_list.Values )
		{
			if( character.p_name == name)
			{
				return character;
			}
		}

		return null;
	}

	/// <summary>
	/// Gets the far taget character.
	/// 나에게서 가장 먼 타겟팅을 잡을 수 있는 상대
	/// </summary>
	/// <returns>The far taget character.</returns>
	public fcCharacter GetFarTagetCharacter()
	{
		float max_length = 0;
		fcCharacter taget = null;
		fcCharacter player_hero = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;
		//현재 타겟으로 잡고 있는 상대가 있는지 체크
		if( player_hero.p_Target != null && player_hero.p_Target.p_hp > 0 )
		{
			taget = player_hero.p_Target;
			max_length = Vector3.Distance(taget.p_Position, player_hero.p_Position);
		}

		foreach( fcCharacter character in _character_list.Values )
		{
			// Counts only enemies that are targeting the hero and are still targetable. Example:
			// current target at 4, attackers at 3 and 7 give the one at 7; an attacker only at 3
			// keeps the current target.
			if( character.p_Target == player_hero && character.p_team_id != player_hero.p_team_id 
			   && character.IsTarget(true, true))
			{
				float distance = Vector3.Distance(character.p_Position, player_hero.p_Position);
				if( distance > max_length )
				{
					taget = character;
					max_length = distance;
				}
			}
		}

		return taget;
	}

	/// <summary>
	/// Gets the near target character.
	/// 타겟팅을 잡은 상대 중 제일 가까운 상대
	/// </summary>
	/// <returns>The near target character.</returns>
	public fcCharacter GetNearTargetCharacter()
	{
		float min_length = 0;
		fcCharacter taget = null;
		fcCharacter player_hero = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;
		
		foreach( fcCharacter character in _character_list.Values )
		{
			if( character.p_team_id != player_hero.p_team_id && character.IsTarget(true, true) )
			{
				float distance = Vector3.Distance(character.p_Position, player_hero.p_Position);
				// A min_length of 0 means no candidate yet, so the first enemy found is taken.
				// Example: enemies at 5, 2 and 3 yield the one at 2.
				if( min_length == 0 || distance < min_length )
				{
					taget = character;
					min_length = distance;
				}
			}
		}
		
		return taget;
	}

	/// <summary>
	/// 미션은 컨트롤중인지 확인함.
	/// </summary>
	/// <returns></returns>
	public bool IsControlMission()
	{
		// Always returns true.
		return true;
	}

	public void Update()
	{
		// Nothing advances during a cut scene, including the reward countdown below.
		if ( fcSingleton<fcCutSceneManager>.Instance.p_is_cut_scene )
			return;

		//캐릭터의 업데이트
		foreach( fcCharacter character in _character_list.Values )
		{
			// Characters without a game object skip their update but can still be collected for
			// removal.
			if( character.m_GameObject != null )
			{
				character.Update();
			}

			if( character.p_destroy_object )
			{
				_characer_remove_list.Add( character );
			}
		}

		foreach( fcCharacter character in _characer_remove_list )
		{
			character.DestroyGameObject();
			// The entry is removed by the character's p_battle_uid.
			_character_list.Remove( character.p_battle_uid );
		}
		_characer_remove_list.Clear();

		//총알의 업데이트
		foreach( fcBullet bullet in _bullet_list )
		{
			// A bullet whose Update returns false is finished; after the loop DestroyBullet drops
			// it from the live list and returns it to the pool.
			if( !bullet.Update() )
			{
				_bullet_remove_list.Add( bullet );
			}
		}
		foreach( fcBullet bullet in _bullet_remove_list )
		{
			DestroyBullet( bullet );
		}
		_bullet_remove_list.Clear();

		//스킬 라인 그리기
		fcSingleton<fcSkillGuideLine>.Instance.OnUpdate();

		if( _is_able_reward_battle_zone )
		{
			// Example: with 2.0 s left and frames of 0.5 s, the time goes 1.5, 1.0, 0.5, 0.0,
			// -0.5, so the box is disabled on the fifth frame, since exactly zero is not below
			// zero.
			_remain_time_battle_zone -= Time.deltaTime;
			if( _remain_time_battle_zone < 0 )
			{
				_is_able_reward_battle_zone = false;
				if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null )
				{
					fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_zone.DisableRewardBox();
				}
			}
		}
	}

	/// <summary>
	/// 총알 생성
	/// </summary>
	public fcBullet CreateBullet( fcAttackInfo attack_info, fcBulletInfo bullet_info, float attacker_scale )
	{
		// The pool may return null, in which case nothing is tracked and null is passed back.
		fcBullet bullet = _bullet_pool.Create( attack_info, bullet_info, attacker_scale );
		if( bullet != null )
		{
			_bullet_list.Add( bullet );
		}

		return bullet;
	}

	/// <summary>
	/// 총알 삭제
	/// </summary>
	public void DestroyBullet( fcBullet bullet )
	{
		if( bullet != null )
		{
			// Taken off the live list before going back to the pool, so Update no longer advances
			// it.
			_bullet_list.Remove( bullet );
			_bullet_pool.Destroy( bullet );
		}
	}

	/// <summary>
	/// 지형지물 피킹 정보 획득
	/// </summary>
	public bool GetPickingPosition( Vector3 mouse_pos, out Vector3 pick_pos, out fcCharacter target, int layer_mark )
	{
		target = null;
		pick_pos = Vector3.zero;

		// Relies on Camera.main, so a camera tagged as main must exist.
		Ray ray = Camera.main.ScreenPointToRay(mouse_pos);
		RaycastHit hit;
		// First tries a physics hit within 1000 units on the given layer mask; a hit object
		// carrying an fcAnimationController is resolved to a character through its battle uid.
		if( Physics.Raycast(ray, out hit, 1000.0f, layer_mark) )
		{
			fcAnimationController animation = hit.transform.gameObject.GetComponent<fcAnimationController>();
			if( animation != null )
			{
				target = fcSingleton<fcBattleManager>.Instance.GetCharacter( animation.p_BattleUid );
			}
			pick_pos = hit.point;
			return true;
		}

		//allways one screen point position
		Plane plane = new Plane(Vector3.up, new Vector3(0f, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject.transform.position.y, 0f));
		float planeRayDistance;
		// With no physics hit, the ray is intersected with a horizontal plane at the hero's
		// height, so a click toward the ground still yields a point. This needs the hero's game
		// object, and a ray parallel to or facing away from the plane returns false.
		if ( plane.Raycast(ray, out planeRayDistance) )
		{
			// Example: a ray starting at height 10 pointing straight down onto a plane at height 0
			// gives a distance of 10 and the point directly below the origin.
			pick_pos = ray.origin + ray.direction * planeRayDistance;
			return true;
		}

		return false;
	}

	/// <summary>
	/// 지형지물 우측 피킹 처리
	/// </summary>
	public Vector3 ProcessPickingRight()
	{
		// Picking is ignored while disabled or while the room is not running; Vector3.zero then
		// stands for no move requested.
		if( !p_enable_picking )
		{
			return Vector3.zero;
		}

		if( p_battle_room_state != fcE_BATTLEROOM_STATE.Run )
		{
			return Vector3.zero;
		}

		Vector3 pos = Vector3.zero;
		fcCharacter target = null;

		// Right click picks terrain only and never searches for a nearby target, so it ends in a
		// move request or nothing.
		if( GetPickingPosition(Input.mousePosition, out pos, out target, fcSingleton<fcLayer>.Instance.p_pick_terrain) )
		{
			return ProcessPicking(null, pos, true, false);
		}

		return Vector3.zero;
	}

	/// <summary>
	/// 지형지물 좌측 피킹 처리
	/// </summary>
	public Vector3 ProcessPickingLeft(Vector3 mouse_pos)
	{
		if( !p_enable_picking )
		{
			return Vector3.zero;
		}

		if( p_battle_room_state != fcE_BATTLEROOM_STATE.Run )
		{
			return Vector3.zero;
		}

		// A skill waiting for a ground position takes priority and the click becomes its position.
		// The ready skill is cleared even when the pick misses, so one click always ends aiming.
		if (fcSingleton<fcPlayerInfo>.Instance.p_ready_skill != null)
		{
			Vector3 pos = Vector3.zero;
			fcCharacter target = null;

			if (GetPickingPosition(mouse_pos, out pos, out target, fcSingleton<fcLayer>.Instance.p_pick_terrain))
			{
				// Only x and z are sent; the height of the pick is dropped.
				RunSkill(fcSingleton<fcPlayerInfo>.Instance.p_ready_skill, new Vector2(pos.x, pos.z));
				ShowPickingPos(pos);
			}
			fcSingleton<fcPlayerInfo>.Instance.p_ready_skill = null;
		}
		else
		{
			fcCharacter target = null;
			Vector3 pos = Vector3.zero;
			bool move_req = true;			//이동 명령을 보낼 것인지
			
			//캐릭터 클릭
			if( GetPickingPosition(mouse_pos, out pos, out target, fcSingleton<fcLayer>.Instance.p_pick_all) )
			{
				// A character hit is used directly; otherwise ProcessPicking searches for an enemy
				// near the point before falling back to a move.
				return ProcessPicking(target, pos, move_req, true);
			}
		}

		return Vector3.zero;
	}

	/// <summary>
	/// 피킹 처리
	/// </summary>
	private Vector3 ProcessPicking(fcCharacter target, Vector3 pos, bool move_req, bool research_target )
	{
		//주위를 검색해서 타겟 획득
		if( target == null && research_target )
		{
			// When nothing was hit directly, looks for an enemy within 1.5 units of the picked
			// ground point.
			target = GetTarget( new Vector2( pos.x, pos.z ) );
		}

		//옵저버 리스트 처리.
		if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer )
		{
			// Observers never move or change target; a found target only switches the observed
			// party in the UI.
			if( target != null && fcSingleton<fcUIManager>.Instance.p_battle_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_battle_ui.SetObserverParty( target );
			}

			return Vector3.zero;
		}

		if( target != null )
		{
			// A found target wins over movement: a target change request is sent and zero is
			// returned. Terrain moves are skipped entirely while the virtual pad is enabled.
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_ChangeTargetReq( target );
		}
		else if( move_req && !fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad)
		{
			//실신 이벤트 시각에 지형을 클릭시 출력하지 않도록 함.
			if(	!fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsOrderEnable() 
			   || fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsDisableMove()
			   || fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsAbnormalState( fcE_ABNORMAL_TYPE.Fear ) )
			{
				//이동 불가 메세지
				fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Packet_Nak( fcPacketType.Packet_MovePositionReq, fcE_NAK_TYPE.BattleMove_CanNotMove ) );
				// Shows the cannot-move message and sends no request.
				return Vector3.zero;
			}

			if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null )
			{
				fcSingleton<fcUIManager>.Instance.p_battle_ui.SkillButtonEffect( null );
			}

			// Returns the picked position only when a move request was actually sent; every other
			// path returns Vector3.zero.
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_MovePositionReq( pos );
			ShowPickingPos( pos );
			return pos;
		}

		return Vector3.zero;
	}

	/// <summary>
	/// 타켓 캐릭터 획득
	/// </summary>
	private fcCharacter GetTarget( Vector2 pos )
	{
		fcCharacter find_character = null;
		float length = 0;
		foreach( fcCharacter character in _character_list.Values )
		{
			// Skips the hero itself, untargetable characters and teammates.
			if( character.p_battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid
			   || !character.IsTarget(true, true)
			   || character.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id )
			{
				continue;
			}

			Vector2 dist = pos - character.p_server_position;
			// Distance uses the server position in the x/z plane. Example: a picked point (0,0)
			// and an enemy at (1,1) give about 1.41, under 1.5, so it becomes the first candidate;
			// one at (2,0) does not.
			if( find_character == null && dist.magnitude < 1.5f )
			{
				length = dist.magnitude;
				find_character = character;
			}
			else if( find_character != null && dist.magnitude < length )
			{
				find_character = character;
			}
		}

		return find_character;
	}

	/// <summary>
	/// 캐릭터 테두리 사용.
	/// </summary>
	public void SetTargetCircleOutLine( fcCharacter target )
	{
		// Acts only when the target changes, so repeated calls with the same target leave the
		// effects alone; passing null clears the current ones.
		if( _circle_target != target )
		{
			if( _circle_target != null && _circle_target.m_GameObject != null )
			{
				fcTagetCircle.DisalbeTagetCircle(_circle_target.m_GameObject);
				fcCharacter_OutLine.DisableOutLine(_circle_target.m_GameObject);
			}

			// Only character types up to NamedMonster get the red circle and outline, yet the
			// target is remembered below even when nothing is drawn.
			if( target != null && target.m_GameObject != null
			   && target.p_data_character._character_type <= fcE_CHARACTER_TYPE.NamedMonster )
			{
				fcTagetCircle.SetTagetCircle(target.m_GameObject, Color.red, target.p_fRadiusSize);
				fcCharacter_OutLine.EanbleOutLine(target.m_GameObject, Color.red);
			}
		}

		_circle_target = target;
	}

	/// <summary>
	/// 피킹 위치 표시
	/// </summary>
	private void ShowPickingPos( Vector3 pos )
	{
		// Lifts the effect slightly above the picked point; pos is a struct copy, so the vector
		// passed in is not changed.
		pos.y += 0.1f;
		fcSingleton<fcEffectManager>.Instance.CreateEffect( fcE_EFFECT_TYPE.Picking, pos );
	}

	/// <summary>
	/// 모든 캐릭터의 AI state를 대기로 Set.
	/// </summary>
	public void SetAIWaitAllCharacter()
	{
		foreach( fcCharacter character in _character_list.Values )
		{
			// Dead characters and those not moving, following or waiting on a skill keep their
			// current state.
			if( character.p_live )
			{
				if( character.p_current_ai_state == fcE_AI_STATE.Move
				   || character.p_current_ai_state == fcE_AI_STATE.SearchMove
				   || character.p_current_ai_state == fcE_AI_STATE.SkillMove
				   || character.p_current_ai_state == fcE_AI_STATE.AttackMove
					|| character.p_current_ai_state == fcE_AI_STATE.SkillWait
				    || character.p_current_ai_state == fcE_AI_STATE.SkillAttackMove
					|| character.p_current_ai_state == fcE_AI_STATE.Follow )
				{
					character.SetAIState(fcE_AI_STATE.Wait, new fcAIStateParam(), true, 0.0f );
				}
			}
		}
	}

	/// <summary>
	/// 격파 효과
	/// </summary>
	public void AttackHitEffect( fcCharacter attacker, fcCharacter target, Vector3 attacker_position, bool is_long_attack, fcSkill skill = null )
	{
		// Without an attacker no effect or sound plays. The target's game object is used as the
		// sound position.
		if( attacker == null )
			return;

		bool hit_effected = false;

		// Plain attacks pick the effect by attacker kind and range; skills use their own hit
		// effect when the data names one.
		if( skill == null )
		{
			if( attacker.p_data_character.p_IsPlayerHero )
			{
				if( is_long_attack )
				{
					fcSingleton<fcEffectManager>.Instance.CreateHitEffect(fcE_EFFECT_TYPE.Hit_Long, attacker_position, target);
				}
				else
				{
					fcSingleton<fcEffectManager>.Instance.CreateHitEffect(fcE_EFFECT_TYPE.Hit_Short, attacker_position, target);
				}
			}
			else
			{
				fcSingleton<fcEffectManager>.Instance.CreateHitEffect(fcE_EFFECT_TYPE.Hit_Monster, attacker_position, target);
			}
			
			//Hit SE
			if ( attacker.p_data_character._hit_sound_name_list.Count > 0)
			{
				// Random.Range with ints excludes its upper bound, so the index always lies within
				// the list; the pitch varies between 0.9 and 1.1.
				int index = Random.Range(0, attacker.p_data_character._hit_sound_name_list.Count);
				string name = attacker.p_data_character._hit_sound_name_list[index];
				fcSingleton<fcSoundManager>.Instance.PlaySound3D(target.m_GameObject, name, Random.Range(0.9f, 1.1f));
				hit_effected = true;
			}
		}
		else
		{
			if( skill.p_data_skill._hitEffect.Length > 0 )
			{
				fcSingleton<fcEffectManager>.Instance.CreateHitEffect(skill.p_data_skill, attacker_position, target);
			}
			else if( attacker.p_data_character.p_IsPlayerHero )
			{
				fcSingleton<fcEffectManager>.Instance.CreateHitEffect(fcE_EFFECT_TYPE.Hit_Skill, attacker_position, target);
			}
			else
			{
				fcSingleton<fcEffectManager>.Instance.CreateHitEffect(fcE_EFFECT_TYPE.Hit_Monster, attacker_position, target);
			}
			
			//Hit SE
			if ( skill.p_data_skill._hit_sound_name_list.Count > 0)
			{
				int index = Random.Range(0, skill.p_data_skill._hit_sound_name_list.Count);
				string name = skill.p_data_skill._hit_sound_name_list[index];
				fcSingleton<fcSoundManager>.Instance.PlaySound3D(target.m_GameObject, name, Random.Range(0.9f, 1.1f));
				hit_effected = true;
			}
		}

		// When neither the attacker nor the skill had a hit sound, one of the sound manager's
		// general hit sounds plays instead.
		if ( hit_effected == false )
		{
			int index = Random.Range(0, fcSingleton<fcSoundManager>.Instance._hit_sound_list.Count);
			fcE_SOUND_TYPE name = fcSingleton<fcSoundManager>.Instance._hit_sound_list[index];
			fcSingleton<fcSoundManager>.Instance.PlaySound3D(target.m_GameObject, name, Random.Range(0.9f, 1.1f));
		}

	}

	/// <summary>
	/// 스킬 사용.
	/// </summary>
	public void RunSkill( fcSkill skill, Vector2 pos )
	{
		if( skill == null )
		{
			return;
		}

		bool use_target = false;

		// Whether the current target is used comes from the user config; the request goes to the
		// server and nothing runs locally.
		use_target = fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run;

		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_UseSkillReq(skill.p_data_skill._key, pos, use_target);
	}

	/// <summary>
	/// 로딩 중 화면에서 캐릭터 연출에 대한 정보 저장.
	/// </summary>
	/// <returns><c>true</c>, if load character list was added, <c>false</c> otherwise.</returns>
	/// <param name="character">Character.</param>
	public bool AddLoadCharacterList( fcCharacter character )
	{
		// Queues the character when not in the battle scene, or when a UI other than MAIN is up
		// and the loading screen is missing or not yet in its character-loading or end stage.
		// Returns false when the character can be created right away.
		if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene
		   || ( fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI.MAIN
		       && ( fcSingleton<fcUIManager>.Instance.p_battle_loading_ui == null
		           || ( fcSingleton<fcUIManager>.Instance.p_battle_loading_ui.p_load_state != fcUIB_Loading.E_Loading_State.load_character
		               && fcSingleton<fcUIManager>.Instance.p_battle_loading_ui.p_load_state != fcUIB_Loading.E_Loading_State.load_end ))) )
		{
			_load_character_list.Add( character );
			
			return true;
		}
		
		return false;
	}
	
	public void ResetLoadCharacterList()
	{
		// LoadCharacterList does not empty the queue itself, so without this the same characters
		// would be created again on the next load.
		_load_character_list.Clear();
	}

	/// <summary>
	/// 현재 존재 중인 캐릭터들을 로딩.
	/// </summary>
	public void LoadCharacterList()
	{
		foreach( fcCharacter character in _load_character_list )
		{
			// Creates game objects only; gauges and radar entries are not added for these
			// characters.
			CreateCharacterObject( character, true, false );
		}
	}

	public void CreateCharacterObject( fcCharacter ch, bool create_character, bool create_ui )
	{
		fcCharacter player_hero = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;

		if( create_character )
		{
			// Besides the local hero, only living characters that are not player heroes get
			// objects here.
			if (ch == player_hero ||  ( !ch.p_IsPlayerHero && ch.p_live ))
			{
				ch.CreateGameObject();
				ch.ComputeSpeedAnimation();
				ch.SetPosition(ch.p_server_position.x, ch.p_server_position.y, false);
				ch.SetRotation(ch.p_server_rotation.x, ch.p_server_rotation.y);
				// StartIdle takes precedence over Spawn; a character with neither keeps its
				// current AI state.
				if (ch.p_is_start_idle)
				{
					ch.SetAIState(fcE_AI_STATE.StartIdle, new fcAIStateParam(), true);
				}
				else if (ch.p_spawn_time > 0.0f)
				{
					ch.SetAIState(fcE_AI_STATE.Spawn, new fcAIStateParam(), true);
				}
				ch.ShowCreateEffect();
				ch.UpdateLayerGameObject();

				if (ch.p_IsPlayerHero == false)
				{
					// For non-hero characters, load entries for each skill's data are collected
					// and each key is queued for asynchronous loading.
					List<KeyValuePair<string, System.Type>> load_list = new List<KeyValuePair<string, System.Type>>();
					foreach (fcSkill skill in ch.p_battle_skill_list.Values)
					{
						fcGM_Packet_PlayerHeroBattleInfoListAck._LoadAsyncSummon(load_list, skill.p_data_skill);
					}
					
					if (load_list.Count > 0)
					{
						for (int i = 0; i < load_list.Count; i++)
						{
							KeyValuePair<string, System.Type> pair = load_list[i];
							fcSingleton<fcResourceManager>.Instance.AddAsyncLoadData(pair.Key, null, null, false);
						}
					}
				}
			}
		}

		if( create_ui )
		{
			if(fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
			{
				//게이지 푸쉬.
				if( ch.m_GameObject != null )
				{
					// Hero gauges are added only while the hero is not marked for destroy; the
					// local hero initialises its panel, other heroes refresh the minimap.
					if( ch.p_IsPlayerHero )
					{
						if( ch.p_destroy_object == false )
						{
							if( ch == player_hero )
							{
								fcSingleton<fcUIManager>.Instance.p_battle_ui.InitPlayerHeroData();
							}
							else
							{
								fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.InitMinimap();
							}
							fcSingleton<fcUIManager>.Instance.p_battle_ui.p_gageUIMgr.Add( ch );
						}
					}
					else if( ch.p_live )
					{
						fcSingleton<fcUIManager>.Instance.p_battle_ui.p_mob_gageUIMgr.Add( ch );
					}
				}

				//생성시 보스 HP바 설정.
				if( ch != null && ch.p_live && ch.p_data_character._character_type >= fcE_CHARACTER_TYPE.MidBoss
				   && ch.p_team_id != player_hero.p_team_id )
				{
					// Shown only for living enemies whose type is MidBoss or above.
					fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowBossHP( ch );
				}
				//레이더 추가.
				if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null )
				{
					// Every character gets a radar entry, whatever its type or team.
					fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.AddData( ch );
				}
			}
		}		
	}

	/// <summary>
	/// 전장 정보 스코어 저장.
	/// </summary>
	/// <param name="score_info">Score info.</param>
	public void SetBattleZoneScore( fcBattleZoneScoreInfo[] score_info, bool is_start )
	{
		// A start message replaces the list; later ones append, so a repeated uid is kept twice
		// and the lookups below return the first.
		if( is_start )
		{
			_battle_score_info_list.Clear();
		}
		_battle_score_info_list.AddRange( score_info );
	}

	/// <summary>
	/// 점수 점보 삭제.
	/// </summary>
	public void RemoveBattleZoneScore( int battle_uid )
	{
		// Removes only the first entry with that uid.
		fcBattleZoneScoreInfo score_info = _battle_score_info_list.Find( delegate( fcBattleZoneScoreInfo x ){ return ( x._battle_uid == battle_uid ); } );
		
		if( score_info != null )
		{
			_battle_score_info_list.Remove( score_info );
		}
	}

	public bool AddBattleZoneScoreGold( int battle_id, int gold )
	{
		fcBattleZoneScoreInfo score_info = _battle_score_info_list.Find( delegate( fcBattleZoneScoreInfo x ){ return ( x._battle_uid == battle_id ); } );
		
		if( score_info != null )
		{
			// Example: adding 250 to an entry holding 1000 gives 1250. Returns false when no entry
			// has that id.
			score_info._gold += (uint)gold;
			return true;
		}

		return false;
	}

	public fcBattleZoneScoreInfo GetFindScore( int battle_id )
	{
		// Returns null when no entry has that id.
		return _battle_score_info_list.Find( delegate( fcBattleZoneScoreInfo x ){ return ( x._battle_uid == battle_id ); } );
	}

	/// <summary>
	/// 남은 시간 설정.
	/// </summary>
	/// <param name="remain_time">Remain time.</param>
	public void SetRemainTime( float remain_time )
	{
		_remain_time_battle_zone = remain_time;
		// A value of zero or less turns the reward off at once instead of waiting for Update.
		_is_able_reward_battle_zone = ( _remain_time_battle_zone > 0f );
	}

	public void AddPlayerHeroGuildInfo( PlayerHeroBattleInfo hero_info  )
	{

		fcSimplePartyUserInfo party_info = new fcSimplePartyUserInfo();

		party_info.guild_no = hero_info.guild_no;
		// Guild name and symbol are filled only for a non-zero guild number; otherwise they keep
		// the defaults of a new fcSimplePartyUserInfo.
		if( hero_info.guild_no != 0 )
		{
			party_info.guild_name = fcNetManager.ConvertString(hero_info.guild_name);
			party_info.guild_symbol = hero_info.guild_symbol;
		}
		party_info.nation_code = (int)hero_info.nation_code;
		party_info.battle_point = hero_info.battle_point;
		// An id already present keeps its first info and the new one is dropped.
		if( _party_user_info_list.ContainsKey(hero_info.battle_id) == false )
		{
			_party_user_info_list.Add( hero_info.battle_id, party_info );
		}
	}


	public fcSimplePartyUserInfo GetPlayerPartyUserInfo( int balttle_uid )
	{
		fcSimplePartyUserInfo party_user_info = null;

		// Returns null for an unknown id.
		if( _party_user_info_list.TryGetValue(balttle_uid, out party_user_info) )
		{
			return party_user_info;
		}

		return null;
	}
}
