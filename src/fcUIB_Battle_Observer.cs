/*
 * Spectator UI for a team battle: it lists the red and blue players in two scroll views, lets the
 * spectator pick one to follow, and pans a free view point by mouse drag. Show(true) builds an
 * "ObserverCharacter" object with an AudioListener and places it at the player hero. It also
 * derives movement bounds from the stage and passes the object to the battle UI as the followed
 * party. Show(false) destroys the object and hands focus back to the player hero. Update turns
 * drags into a clamped terrain target, eases the object toward it while the camera's player is
 * that object, and copies its position onto the player hero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Function : fcUIB_Battle_Observer
/// Content : 대전 UIB (관전자) ui 구성
/// Create: 2014.07.18
/// Update: 2015.02.10
/// </summary>
public class fcUIB_Battle_Observer : MonoBehaviour
{
	/// <summary>
	/// Child object names, also compared against the click names received in Event_Click.
	/// </summary>
	const string _btn_invite		= "BTN_Invite";
	const string _btn_state			= "BattleStateInfo";

	GameObject _invite_object		= null;
	UILabel _state_text				= null;	

	fcUIScrollView _scroll_red		= null;
	fcUIScrollView _scroll_blue		= null;

	// Observer 이동 관련
	Vector3 _left_dir				= Vector3.zero;
	/// <summary>
	/// Camera left and back directions flattened in Show; a drag's x moves along _left_dir and its
	/// y along _back_dir.
	/// </summary>
	Vector3 _back_dir				= Vector3.zero;
	/// <summary>
	/// _prev_pos is the last mouse screen position used for the drag delta; _next_pos is the
	/// terrain point the observer object eases toward.
	/// </summary>
	Vector3 _prev_pos				= Vector3.zero;
	Vector3 _next_pos				= Vector3.zero;
	/// <summary>
	/// Movement bounds: the x members hold world x limits and the y members hold world z limits.
	/// </summary>
	Vector2 _min					= Vector3.zero;
	Vector2 _max					= Vector3.zero;
	
	fcCameraControl _battle_camera	= null;	
	fcCharacter _observer_character	= null;
	/// <summary>
	/// True from mouse press until click release; while false the observer object snaps to the
	/// camera's player.
	/// </summary>
	bool _is_press					= false;

	GameObject _skill_list_object	= null;

	void Awake( )
	{
		// The returned button object is kept so ShowInviteButton can toggle it and ResetUILabel
		// can set its label.
		_invite_object				= fcUIEventButton.EventClick( base.gameObject, _btn_invite );

		// Bottom 버튼
		GameObject obj				= fcUIEventButton.EventClick( base.gameObject, _btn_state );
		if( obj != null ) {
			fcGameObject.FindComponent<UILabel>( obj, "LabelReturn", ref _state_text );
		}

		// 스코어 ScrollView
		fcGameObject.FindComponent<fcUIScrollView>( base.gameObject, "Red_ScrollView", ref _scroll_red );
		fcGameObject.FindComponent<fcUIScrollView>( base.gameObject, "Blue_ScrollView", ref _scroll_blue );

		// 스킬 리스트
		_skill_list_object			= fcGameObject.FindChild( base.gameObject, "SkillList" );
		if( _skill_list_object != null ) {
			_skill_list_object.SetActive( false );
		}

		GameObject direction_obj	= fcGameObject.FindChild( obj, "Direction" );
		if( direction_obj != null ) {
			direction_obj.SetActive( false );
		}

		ResetUILabel();
	}

	void ResetUILabel()
	{
		if( _state_text != null ) {
			_state_text.text		= fcSingleton<fcGameText>.Instance.GetText( "GT_Battle_Zone_Score_Title" );
		}

		// UIText
		fcSingleton<fcUIManager>.Instance.SetUILabel( _invite_object, "Label", "GT_TrainingZone_Management" );
	}

	/// <summary>
	/// UI를 보여주거나 감춘다.
	/// </summary>
	public void Show( bool is_show )
	{
		if( is_show ) {
			// The resurrection UI is hidden before the spectator panel is shown.
			if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_resurrection_ui != null ) {
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_resurrection_ui.Show( false );
			}

			base.gameObject.SetActive( true );

			ResetTeamScroll();

            // observer character를 새로 추가해준다.
            if ( _observer_character == null ) {
                _observer_character = new fcCharacter();
                _observer_character.m_GameObject = new GameObject( "ObserverCharacter" );
                _observer_character.m_GameObject.AddComponent< AudioListener >();

                fcSingleton<fcSoundManager>.Instance.ClearListener();
            }
            // Each show starts at the player hero's position, and _next_pos becomes that point's
            // terrain position so Update has no pending move.
            _observer_character.m_GameObject.transform.position = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject.transform.position;
            fcSingleton<fcStageManager>.Instance.GetTerrainPosition( _observer_character.m_GameObject.transform.position, out _next_pos );

            Vector2 center = Vector2.zero;
            Vector2 size = Vector2.zero;
            // Camera bounds are tried first, then the minimap; both give center ± half size, e.g.
            // center (50,40) and size (100,60) give min (0,10) and max (100,70). If neither
            // succeeds, _min and _max keep their earlier values.
            if( fcSingleton<fcStageManager>.Instance.GetCameraBound( ref center, ref size ) == true ){
                _min = center - size * 0.5f;
                _max = center + size * 0.5f;
            }
            else if( fcSingleton<fcStageManager>.Instance.GetMiniMapSize( ref center, ref size ) == true ) {
                _min = center - size * 0.5f;
                _max = center + size * 0.5f;
            }

			// Camera axes are flattened to the horizontal plane and normalized, so drag speed does
			// not depend on the camera's pitch.
			_left_dir = -Camera.main.transform.right;
			_left_dir.y = 0;
			_left_dir.Normalize();
			_back_dir = -Camera.main.transform.forward;
			_back_dir.y = 0;
			_back_dir.Normalize();
			_battle_camera = FindObjectOfType( typeof( fcCameraControl ) ) as fcCameraControl;
			fcSingleton<fcUIManager>.Instance.p_battle_ui.SetObserverParty( _observer_character );

			// 스킬 리스트 숨기기
			_skill_list_object.SetActive( false );
		} else {
			base.gameObject.SetActive( false );

			// Destroying the object here makes the next Show(true) build a fresh one.
			if( _observer_character != null ) {
				if( _observer_character.m_GameObject != null ) {
					GameObject.Destroy( _observer_character.m_GameObject );
				}
				_observer_character		= null;
			}
			fcSingleton<fcSoundManager>.Instance.ClearListener();

			if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null ) {
				fcSingleton<fcUIManager>.Instance.p_battle_ui.SetObserverParty( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero as fcCharacter );
			}
		}
	}

	/// <summary>
	/// 이벤트를 처리한다.
	/// </summary>
	void Event_Click( string click_name )
	{
		if( click_name == _btn_invite ) {
			if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null ) {
				fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowTrainingZoneInvite();
			}
		}
		else if( click_name == _btn_state ) {
			if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null ) {
				// The score panel is toggled against its current active state.
				if( fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_state.gameObject.activeSelf ) {
					fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowBattleScore( false );
				}
				else {
					fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowBattleScore( true );
				}
			}
		}
	}

	public void ShowInviteButton( bool is_show )
	{
		if( _invite_object != null ) {
			_invite_object.SetActive( is_show );
		}
	}


	void Update()
	{
		// A mouse press starts a drag, records the start position, gives focus back to the
		// observer object and clears the highlight in both lists; a click ends the drag.
		if( fcMouseEvent.L_button_down ){
			_is_press = true;
            _prev_pos = Input.mousePosition;
			fcSingleton<fcUIManager>.Instance.p_battle_ui.SetObserverParty( _observer_character );
			_ResetSelectParty( null );
		}
		else if( fcMouseEvent.L_button_click ){
			_is_press = false;
		}

		// Nothing moves until Show(true) has created the observer object and a camera with a
		// player was found.
		if( _battle_camera != null && _battle_camera.p_player != null && _observer_character != null ) {
			if( _is_press ) {
                Vector3 mouse_pos = Input.mousePosition;
                // Drag delta is scaled by frame time and 10, e.g. 30 pixels right in a 0.02 s
                // frame gives 6 units along _left_dir, so the view moves opposite the camera's
                // right.
                Vector3 dir = ( mouse_pos - _prev_pos ) * Time.deltaTime * 10f;
                Vector3 move = _left_dir * dir.x + _back_dir * dir.y;
                Vector3 next = _observer_character.m_GameObject.transform.position + move;
                // x is clamped to _min.x.._max.x and z to _min.y.._max.y before the terrain
                // lookup.
                if( next.x > _max.x ) {
                    next.x = _max.x;
                }
                if( next.x < _min.x ) {
                    next.x = _min.x;
                }
                if( next.z > _max.y ) {
                    next.z = _max.y;
                }
                if( next.z < _min.y ) {
                    next.z = _min.y;
                }

                // The clamped point becomes the easing target rather than being applied directly.
                fcSingleton<fcStageManager>.Instance.GetTerrainPosition( next, out _next_pos );
                _prev_pos = mouse_pos;
			} else {
				// Without a drag the observer object follows whatever object the camera currently
				// tracks as its player.
				_observer_character.m_GameObject.transform.position = _battle_camera.p_player.transform.position;
			}

			// Easing runs only while the camera tracks the observer object; within 0.1 units the
			// target is reset to the current position, ending the move.
			if( _observer_character.m_GameObject == _battle_camera.p_player ) {
				if( Vector3.Distance( _observer_character.m_GameObject.transform.position, _next_pos ) > 0.1f ) {
					Vector3 vel = Vector3.one;
					_observer_character.m_GameObject.transform.position = Vector3.SmoothDamp( _observer_character.m_GameObject.transform.position, _next_pos, ref vel, 0.1f );
				}
				else {
					_next_pos = _observer_character.m_GameObject.transform.position;
				}
			}

			// The player hero is kept at the observer object's position every frame.
			if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject != null ) {
				fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject.transform.position = _observer_character.m_GameObject.transform.position;
			}
		}
	}

	public void ResetTeamScroll()
	{
		// Both lists are rebuilt from scratch; each hero except the local one goes to the red or
		// blue list by team id, and any other team id is skipped.
		_scroll_red.DeleteItemAll();
		_scroll_blue.DeleteItemAll();

		foreach( fcCharacter hero_info in fcSingleton<fcTrainingzoneManager>.Instance.p_hero_list.Values ) {
			// 나는 스킵
			if( hero_info == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero ) {
				continue;
			}

			fcUIB_PartyPlayerInfo_Item party_item = null;
			if( hero_info.p_team_id == ( int )fcE_TrainingZoneTeam_Type.Red ) {
				party_item = _scroll_red.AddItem<fcUIB_PartyPlayerInfo_Item>( "PartyPlayerInfo_Item" );
			}
			else if( hero_info.p_team_id == ( int )fcE_TrainingZoneTeam_Type.Blue ) {
				party_item = _scroll_blue.AddItem<fcUIB_PartyPlayerInfo_Item>( "PartyPlayerInfo_Item" );
			}
			else {
				continue;
			}

			if( party_item != null ) {
				// Clicking an entry makes the battle UI follow that character and highlights only
				// this entry.
				party_item.SetData( hero_info, delegate( fcCharacter ch )
				{
					fcSingleton<fcUIManager>.Instance.p_battle_ui.SetObserverParty( ch );
					_ResetSelectParty( party_item );
				} );
			}
		}

		_scroll_red.AfterDo( UIWidget.Pivot.Top );
		_scroll_blue.AfterDo( UIWidget.Pivot.Top );
	}

	public void UpdateTeamScroll( fcCharacter hero_info )
	{
		// Observers are ignored; any other non-red team id is looked up in the blue list, and
		// matching items are refreshed by reference.
		fcE_TrainingZoneTeam_Type team_type = ( fcE_TrainingZoneTeam_Type )hero_info.p_team_id;
		if( team_type == fcE_TrainingZoneTeam_Type.Observer ) {
			return;
		}

		fcUIScrollView scroll = team_type == fcE_TrainingZoneTeam_Type.Red ? _scroll_red : _scroll_blue;
		int count = scroll.GetChildCount();
		for( int i = 0; i < count; i++ ) {
			fcUIB_PartyPlayerInfo_Item item = scroll.GetChild<fcUIB_PartyPlayerInfo_Item>( i );
			if( item != null && item.p_info == hero_info ) {
				item.UpdateUI( hero_info );
			}
		}
	}

	public void UpdateSkillUI( fcCharacter character )
	{
		// 관전자가 활성화 되어있지 않으면 패스
		if( _skill_list_object == null || fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer == false ) {
			return;
		}

		// 이미지 매칭 문제 때문에 자기꺼랑 관전 중 캐릭은 스킬 못보여줌
		if( character == null || fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero == character || character == _observer_character ) {
			_skill_list_object.SetActive( false );
			return;
		}
		_skill_list_object.SetActive( true );

		// 초기화
		Transform tr_skill = null;
		// The first nine slot icons are cleared before the new skill icons are set.
		for( int i = 0; i < 9; i++ ) {
			tr_skill = _skill_list_object.transform.GetChild( i );
			if( tr_skill != null ) {
				UITexture texture = null;
				fcGameObject.FindComponent<UITexture>( tr_skill.gameObject, "Icon", ref texture );
				texture.mainTexture = null;
			}
		}

		// 세팅
		int active_idx = 0;		// 1 ~ 4
		int ult_idx = 4;		// 5
		int passive_idx = 5;	// 6 ~ 9
		Dictionary<int,fcSkill> skill_list = character.p_skill_controller.GetBattleSkillList();
		foreach( fcSkill skill in skill_list.Values ) {
			tr_skill = null;
			switch( skill.p_data_skill._item_skillstone_type ) {
				case fcE_ITEM_SKILLSTONE_TYPE.Active:		if( active_idx < ult_idx )		tr_skill = _skill_list_object.transform.GetChild( active_idx++ ); break;
				case fcE_ITEM_SKILLSTONE_TYPE.Ultimate:		if( ult_idx < passive_idx )		tr_skill = _skill_list_object.transform.GetChild( ult_idx++ ); break;
				case fcE_ITEM_SKILLSTONE_TYPE.Passive:		if( passive_idx < 9 )	tr_skill = _skill_list_object.transform.GetChild( passive_idx++ ); break;
			}

			if( tr_skill != null ) {
				UITexture texture = null;
				fcGameObject.FindComponent<UITexture>( tr_skill.gameObject, "Icon", ref texture );
				fcSingleton<fcUIManager>.Instance.CreateTexture( texture, skill.p_data_skill._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
			}
		}
	}

	void _ResetSelectParty( fcUIB_PartyPlayerInfo_Item item = null )
	{
		// Only the item passed in is selected in either list; null clears every highlight.
		int num = _scroll_red.GetChildCount();
		for( int i = 0; i < num; i++ ) {
			fcUIB_PartyPlayerInfo_Item temp_item = _scroll_red.GetChild<fcUIB_PartyPlayerInfo_Item>( i );
			if( temp_item != null ) {
				temp_item.SetSelect( item == temp_item );
			}
		}

		num = _scroll_blue.GetChildCount();
		for( int i = 0; i < num; i++ ) {
			fcUIB_PartyPlayerInfo_Item temp_item = _scroll_blue.GetChild<fcUIB_PartyPlayerInfo_Item>( i );
			if( temp_item != null ) {
				temp_item.SetSelect( item == temp_item );
			}
		}
	}
}
