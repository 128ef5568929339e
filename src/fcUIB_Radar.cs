/*
 * Draws a battle radar. The hero icon stays fixed and turns to face the hero's direction. Every
 * other tracked character gets an icon that is placed relative to the hero each frame, scaled from
 * world units into pixels of the background sprite. AddData and DeleteData keep the icon list and
 * the companion minimap in step, and Update also drops entries whose icon is gone or whose
 * non-hero character has died. Awake must run before Update, because it finds the hero icon and
 * background and computes the scale and rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIB_Radar : MonoBehaviour 
{
	UISprite _hero_icon = null;
	Vector2 _rate;
	Quaternion _rotate;
	UISprite _bg;
	float _radius = 0.0f;
	
	/// <summary>
	/// SetRate picks one of these three radii by _step (2 and 3 select the larger ones, and any
	/// other value falls back to _RADIUS_1).
	/// </summary>
	public static float _RADIUS_1 = 20.0f;
	float _RADIUS_2 = 30.0f;
	float _RADIUS_3 = 40.0f;
	/// <summary>
	/// Awake turns the "Scroll View" child by this angle about Z, and _rotate holds the same
	/// rotation so the hero's facing arrow lines up with the turned view.
	/// </summary>
	float _ANGLE = -45.0f;
	
	List<fcMobInfo> _mob_info_list = new List<fcMobInfo>();
	/// <summary>
	/// Reusable buffer that lets Update remove entries after its foreach ends, since changing
	/// _mob_info_list inside that loop would throw.
	/// </summary>
	List<fcMobInfo> _remove_list = new List<fcMobInfo>();
	
	int _step = 1;
	
	fcUIB_Minimap _mini_map;
	/// <summary>
	/// Creates the minimap on first access, gives it a back-reference to this radar, and places it
	/// at the "MinimapPosition" child, so every caller of p_mini_map can rely on a non-null
	/// minimap.
	/// </summary>
	fcUIB_Minimap p_mini_map{
		get{
			if( _mini_map == null ){
				_mini_map = 
					fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_Minimap>( 
						this.gameObject.transform, "UIB_MIniMap", true );
				_mini_map.m_radar = this;
				
				GameObject go = fcGameObject.FindChild( this.gameObject, 
					"MinimapPosition" );
				_mini_map.transform.localPosition = go.transform.localPosition;
			}
			
			return _mini_map;
		}
	}
	
	/// <summary>
	/// Unlike p_mini_map, this returns the field as is, so it is null until something has created
	/// the minimap.
	/// </summary>
	public fcUIB_Minimap p_minimap
	{
		get { return _mini_map; }
		set { _mini_map = value; }
	}

	// Use this for initialization
	void Awake( )
	{
		string stage_name = fcSingleton<fcBattleManager>.Instance._mission_data.p_name;
		
		// Difficulties other than None and Normal add localized text to the stage name; for
		// example, enum value 2 builds the key "GT_Stage_Difficulty_2" and the label "name
		// (text)".
		if( fcSingleton<fcBattleManager>.Instance._mission_data._difficulty_type != fcE_MISSION_DIFFICULTY_TYPE.None &&
			fcSingleton<fcBattleManager>.Instance._mission_data._difficulty_type != fcE_MISSION_DIFFICULTY_TYPE.Normal )
		{
			string gt_key = "GT_Stage_Difficulty_";
			gt_key += ((int)fcSingleton<fcBattleManager>.Instance._mission_data._difficulty_type);
			
			stage_name = (fcSingleton<fcBattleManager>.Instance._mission_data.p_name + " (" + 
					fcSingleton<fcGameText>.Instance.GetText(gt_key, true) +")");
		}
		
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "StageName", 
			stage_name, false );
		
		fcGameObject.FindComponent<UISprite>( this.gameObject, "Hero", ref _hero_icon, false );

		GameObject go = fcGameObject.FindChild( this.gameObject, "Scroll View" );
		go.transform.Rotate( 0.0f, 0.0f, _ANGLE );
		
		_rotate = Quaternion.AngleAxis( _ANGLE, new Vector3( 0.0f, 0.0f, 1.0f ) );

		fcGameObject.FindComponent<UISprite>( this.gameObject, "BG", ref _bg, false );
		
		// Must come after _bg is found, because SetRate reads the background's width and height.
		SetRate();
		
		// Registers the click under this object's name, which Event_Click compares against before
		// toggling the minimap.
		fcUIEventButton.EventClick( this.gameObject, this.name, fcE_SOUND_TYPE.Button );
	}
	
	public void InitMinimap()
	{
		// Opens the minimap only when it is hidden and the user config asks for it, because
		// calling Toggle on a visible minimap would close it.
		if( p_mini_map.gameObject.activeSelf == false && 
			fcSingleton<fcUserConfig>.Instance.p_open_mini_map == true )
		{
			p_mini_map.Toggle();
		}
	}
		
	void Event_Click( string name )
	{
		if( this.name == name )
		{
			// The state that Toggle returns is saved as the user's minimap preference, so the next
			// InitMinimap restores it.
			bool default_value = p_mini_map.Toggle();
			fcSingleton<fcUserConfig>.Instance.SaveOpenMinimap( default_value );
		}
	}
	
	/// <summary>
	/// Converts world distance into background pixels; for example, a width of 200 with radius 20
	/// gives _rate.x = 200 × 0.5 / 20 = 5, so a character 20 units away lands on the background's
	/// edge.
	/// </summary>
	void SetRate()
	{
		_radius = _RADIUS_1;
		
		if( _step == 2 ){
			_radius = _RADIUS_2;
		}else if( _step == 3 ){
			_radius = _RADIUS_3;
		}
		
		// 미니맵 내, 캐릭터의 위치를 지정하기 위한 비율
		// ( x : y ) = ( 가로 : 세로 ) = ( 두 원의 반지름을 가로로 합친 값 : 두 원의 반지름을 세로로 합친 값 )
		// 가로 두 원의 반지름( 양 옆으로 나옴 )
		_rate.x = _bg.width*0.5f/_radius;
		_rate.y = _bg.height*0.5f/_radius;
	}
	
	public void ResetData()
	{
		// Destroys the icon objects as well, unlike Clear, which only empties the list and leaves
		// the icons in the scene.
		foreach( fcMobInfo info in _mob_info_list ){
			if(info.item != null){
				GameObject.Destroy(info.item);
			}
		}
		
		_mob_info_list.Clear();
		
		p_mini_map.ResetData();
	}
	
	public void AddData( fcCharacter character )  //몬스터 정보 생성 및 갱신 
	{ 
		// The player's own hero is never listed; it only shows or hides the fixed hero icon, which
		// is hidden while observing.
		if(character.p_battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid){
			ShowHeroIcon( !character.p_is_observer );
			return;
		}
		
		if(character.p_is_observer || character.p_is_skill_monster) {
			return;
		}
		
		// A character that is already tracked is ignored, so repeated calls for the same character
		// create no second icon.
		fcMobInfo mob_info = _mob_info_list.Find(item => item.mob == character);
		
		if(mob_info != null){
			return;
		}
	
		// Parenting under the hero icon's parent puts monster icons in the same local space as the
		// hero icon, which stays at the centre.
		GameObject monster_icon = fcSingleton<fcUIManager>.Instance.CreateUI( _hero_icon.gameObject.transform.parent, "MinimapItem" );
	
		UISprite sprite = monster_icon.GetComponentInChildren<UISprite>();
		
		if( sprite != null ){
			string icon_name = GetSprite( character );
			
			sprite.spriteName = icon_name;
			sprite.MakePixelPerfect();
		}
		
		fcMobInfo info = new fcMobInfo( monster_icon, character );
		_mob_info_list.Add( info );
		
		p_mini_map.AddData( character );
	}
	
	public void DeleteData( fcCharacter character )
	{
		fcMobInfo mob_info = _mob_info_list.Find(item => item.mob == character);
		
		if(mob_info != null){
			if(mob_info.item != null){
				GameObject.Destroy(mob_info.item);
			}
			
			_mob_info_list.Remove(mob_info);
		}
		
		// Forwarded even when the radar did not track the character, so the minimap clears its own
		// entry regardless.
		p_mini_map.DeleteData( character );
	}
	
	/// <summary>
	/// The checks run in order: player heroes first, then types at or above GuildTower as flags,
	/// then types at or above MidBoss as bosses. Because these are &gt;= comparisons, the flag
	/// check must stay before the boss check. Observers see team 10 as red and other teams as blue
	/// variants.
	/// </summary>
	public string GetSprite( fcCharacter ch )
	{
		if( ch.p_data_character.p_IsPlayerHero == true ){ 
			
			// 옵져버면
			if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer ){
				if(ch.p_team_id == 10){
					return "MapIcon_Enemy";
				}
				
				return "MapIcon_Enemy_Blue";
			}
			
			if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id == ch.p_team_id ){
				return "MapIcon_Ally";
			}else{
				return "MapIcon_Enemy";
			}
		}
		
		// 깃발
		if( ch.p_data_character._character_type >= fcE_CHARACTER_TYPE.GuildTower ){
			if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id == ch.p_team_id ){
				return "MapIcon_GreenFlag";
			}else{
				return "MapIcon_RedFlag";
			}
		}
		
		// 보스 몬스터
		if( ch.p_data_character._character_type >= fcE_CHARACTER_TYPE.MidBoss ){
			return "MapIcon_Boss";
		}
		
		// 지금 팀과 다른팀인 경우
		if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer ){
			if( ch.p_team_id == 1 ){
				return "MapIcon_MonsterAlly";
			}else if( ch.p_team_id == 10 ){
				return "MapIcon_MonsterEnemy";
			}else{
				return "MapIcon_MonsterAlly_Blue";
			}
		}else if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id == ch.p_team_id ){
			return "MapIcon_MonsterAlly";
		}else{
			return "MapIcon_MonsterEnemy";
		}
	}
	
	void Update () 
	{ 
		// World x/z become radar x/y scaled by _rate, and the hero icon's up vector is set to the
		// rotated facing direction.
		Vector3 my_pos = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position; 
		
		// 캐릭터의 미니맵에서 값 -> 실제 게임상의 캐릭터 위치를 기준으로 한 값
		my_pos.x *= _rate.x;   // 게임상의 회전값이 반영된 상태
		my_pos.z *= _rate.y;
			
		// 캐릭터의 실제 방향
		Vector3 fDir = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_dir;
		
		// 캐릭터가 보고있는 방향으로 미니맵 캐릭터 정보 회전하기
		_hero_icon.gameObject.transform.up = _rotate*( new Vector3( fDir.x, fDir.z, 0.0f ) );
		
		// Range is 80% of the radius; for example, radius 20 gives 16 world units.
		float radius_rate = _radius*0.8f;	// 미니맵의 범위
		
		_remove_list.Clear();
		
		foreach( fcMobInfo info in _mob_info_list ){
			if(info.item == null){
				_remove_list.Add( info );
				continue;
			}
			
			if(info.mob.p_live == false && info.mob.p_IsPlayerHero == false){
				_remove_list.Add( info );
				continue;
			}
			
			if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer == false ){
				// 서버상의 캐릭터 위치를 기준으로 바꿈
				Vector2 server_pos = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_server_position - info.mob.p_server_position; 
				
				// Beyond range, allied icons are pinned to the range edge; for example, an offset
				// of (30, 0) normalizes to (1, 0), scales to (16, 0), and with rate 5 ends at
				// localPosition (80, 0). Enemies beyond range are hidden.
				if( server_pos.magnitude > radius_rate )
				{
					if( info.mob.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id ){
						info.item.SetActive( true );
						
						server_pos.Normalize();
					
						Vector2 pos_temp =  server_pos*radius_rate;
						info.item.transform.localPosition = new Vector3( pos_temp.x*_rate.x, pos_temp.y*_rate.y, 0.0f );
						
						continue;
					}else
					{
						info.item.SetActive( false );
						
						continue;
					}
				}
			} 
			
			// Within range, enemies that fail IsTarget(true, true) are hidden unless the player is
			// observing.
			if( info.mob.p_team_id != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id &&
				info.mob.IsTarget( true, true ) == false && 
				fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer == false ){
				info.item.SetActive( false );
				continue;
			}
			
			info.item.SetActive( true );
			
			Vector3 pos = info.mob.p_Position; 
			pos.x *= _rate.x;   
			pos.z *= _rate.y;
			
			// Hero minus mob, the same sign as the server_pos offset above, so icons inside and
			// beyond range agree in direction.
			pos = my_pos - pos;

			info.item.transform.localPosition = new Vector3( pos.x, pos.z, 0.0f );
		}
		
		// Removal happens after the loop, and icons are destroyed only when they still exist.
		foreach( fcMobInfo info in _remove_list ){
			if(info.item != null){
				GameObject.Destroy(info.item);
			}
			
			_mob_info_list.Remove(info);
		}
		_remove_list.Clear();
	}
	
	public void Clear(){
		_mob_info_list.Clear();
	}
	
	public void Hide(){
		// Hide uses Toggle only when the minimap is showing, since Toggle flips the state.
		if( p_mini_map.p_is_show ){
			p_mini_map.Toggle();
		}
	}
	
	public bool Toggle(){
		return p_mini_map.Toggle();
	}
	
	public void ShowHeroIcon( bool is_show )
	{
		// When the hero icon was not found, the minimap's hero icon is left unchanged too.
		if( _hero_icon != null ){
			_hero_icon.gameObject.SetActive( is_show );
			p_mini_map.ShowHeroIcon( is_show );
		}
	}
}
