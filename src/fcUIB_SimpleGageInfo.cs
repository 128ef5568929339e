/*
 * Draws a floating HP gauge above a character, plus an MP gauge when the character is the local
 * player's own hero. SetData picks bar and name colors from team, observer mode and class, then
 * calls UpdateUI. UpdateUI refreshes the fill values and visibility, and hands the gauge back to
 * the player or mob gauge manager once the character dies or loses its game object. LateUpdate
 * re-anchors the gauge each frame and hides it when the character is gone, or on the not-picking
 * layer while _is_my_player is false.
 */
using UnityEngine;

[AddComponentMenu( "dorlaNix/UI/Battle/fcUIB_SimpleGageInfo" )]
public class fcUIB_SimpleGageInfo : fcUIInstant
{
	fcCharacter _info;
	
	UISlider _hp;
	UISlider _mp;

	/// <summary>
	/// Set true for same-team characters, and for every character when the local hero is an
	/// observer; it keeps their gauges visible on the not-picking layer.
	/// </summary>
	bool _is_my_player = false;

	//==========================================================================================
	#region > property
	public fcCharacter p_info{ get { return _info; } }
	/// <summary>
	/// Returns 0 when no character is bound.
	/// </summary>
	public int p_iBattleUid{ get { return _info != null ? _info.p_battle_uid : 0; } }
	#endregion

	#region Awake
	void Awake()
	{
		fcGameObject.FindComponent<UISlider>( gameObject, "HP", ref _hp, false );
		GameObject mpObj = fcGameObject.FindChild( gameObject, "MP" );
		// The MP child is optional; UpdateUI skips the MP fill when it is absent.
		if( mpObj != null ) _mp = mpObj.GetComponent<UISlider>();

		_hp.value = 1.0f;


	}
	#endregion
	
	//==========================================================================================
	#region data
	public override object GetData()
	{
		return _info;
	}
	
	public override void SetData( object data )
	{
		_info = data as fcCharacter;
		if( _info == null ) return;

		_is_my_player = false;

		UISprite sprite = _hp.foregroundWidget as UISprite;
		if( sprite != null )
		{
			if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer )
			{
				// In observer mode, team id 10 gets the enemy color and every other team gets
				// ours.
				sprite.color = _info.p_team_id == 10 ? fcColor._color_enemy : fcColor._color_our;
				_is_my_player = true;
			}
			else
			{
				// Outside observer mode, other teams are red and the hero's own team is green.
				if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id != _info.p_team_id ) sprite.color = Color.red; //Color(1.0.0.0)
				else
				{
					sprite.color = new Color(4f/255f, 214f/255f, 0.0f);
					_is_my_player = true;
				}
			}//Color(4.214.0)
		}

		if( _info.p_data_character.p_IsPlayerHero )
		{
			string name = string.Empty;
			// The local hero's own gauge gets an empty name. Anyone else shows "Lv.<level>
			// <name>", such as "Lv.12 Name".
			if( _info.p_Uid != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid )
			{
				name = "Lv." + _info.p_level + " " + _info.p_name;
				if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer )
				{
					if( _info.p_team_id == 10 )
					{
						name = fcColor._team_enemy + name + "[-]";
					}
					else
					{
						name = fcColor._team_our + name + "[-]";
					}
				}
				else
				{
					// Outside observer mode, only enemies get a color tag; teammates keep the
					// label's default color.
					if(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id != _info.p_team_id)
					{
						name = fcColor._team_enemy + name + "[-]"; // 팀을 보기위해 팀별로 라벨 색 변경
					}
				}
			}
			fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Name", name, false );
			
			// The MP bar is shown only on the local hero's own gauge. It is tinted by class:
			// Knight orange, Ranger yellow, Wizard purple, and white for any other class.
			if( _info.p_battle_uid != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid )
			{
				_mp.gameObject.SetActive( false );
			}
			else
			{
				sprite = _mp.foregroundWidget as UISprite;
				if( sprite != null )
				{
					Color c = new Color( 1.0f, 1.0f, 1.0f );
					if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type == fcE_CHARACTER_TYPE.Knight )
					{
						c = new Color( 1.0f, 90f/255f, 0.0f );
					}
					else if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type == fcE_CHARACTER_TYPE.Ranger )
					{
						c = new Color( 1.0f, 214f/255f, 0.0f );
					}
					else if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type == fcE_CHARACTER_TYPE.Wizard )
					{
						c = new Color( 148f/255f, 41f/255f, 242f/255f );
					}

					sprite.color = c;
				}
				_mp.gameObject.SetActive( true );
			}
		}

		UpdateUI();
	}
	#endregion

	//==========================================================================================
	#region UpdateUI
	public override void UpdateUI()
	{
		if( _info == null )
		{
			gameObject.SetActive( false );
			return;
		}

		// For example, 30 of 120 HP gives a fill of 0.25.
		_hp.value = (float)_info.p_hp / (float)_info.p_max_hp;
		if( _mp != null )
		{
			_mp.value = (float)_info.p_mana / (float)_info.p_max_mana;
		}

		if( _info.p_data_character.p_IsPlayerHero )
		{
			// A dead or object-less hero returns its index to the gauge manager and skips the
			// position update below.
			if( !_info.p_live || _info.m_GameObject == null )
			{
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_gageUIMgr.Delete( p_index );
				return;
			}

			// An active gauge hides when the hero's AI is Idle, and an inactive one is re-shown.
			// So for a hero that stays idle, the gauge flips on alternate calls.
			if( gameObject.activeSelf )
			{
				if( _info.p_current_ai_state == fcE_AI_STATE.Idle )
				{
					gameObject.SetActive( false );
				}
			}
			else
			{
				gameObject.SetActive( true );
			}
		}
		else
		{
			if( !_info.p_live || _info.m_GameObject == null )
			{
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_mob_gageUIMgr.Delete( p_index );
				return;
			}

			if( gameObject.activeSelf )
			{
				// Mob gauges show only while HP is below full, tested by exact comparison with 1.
				if( _hp.value == 1.0f )
				{
					gameObject.SetActive( false );
				}
			}
			else
			{
				if( _hp.value != 1.0f )
				{
					gameObject.SetActive( true );
				}
			}
		}
		
		// Anchored at the character's height; LateUpdate adds a further 0.3 on top of this.
		Vector3 v = new Vector3( _info.m_GameObject.transform.position.x, _info.m_GameObject.transform.position.y + _info.p_fHeightSize, _info.m_GameObject.transform.position.z );

		transform.position = fcSingleton<fcUIManager>.Instance.GetWP2SP( v );
	}
	#endregion

	//==========================================================================================
	#region Update
	void LateUpdate()
	{
		// Only hides the gauge; releasing it to the manager happens in UpdateUI.
		if( _info == null ||
		    !_info.p_live || _info.m_GameObject == null ||
		    ( _info.m_GameObject.layer == fcSingleton<fcLayer>.Instance.p_not_picking && !_is_my_player ) )
		{
			gameObject.SetActive( false );
			return;
		}

		Vector3 v = new Vector3( _info.m_GameObject.transform.position.x, _info.m_GameObject.transform.position.y + _info.p_fHeightSize + 0.3f, _info.m_GameObject.transform.position.z );
		
		transform.position = fcSingleton<fcUIManager>.Instance.GetWP2SP( v );
	}
	#endregion

	//==========================================================================================
	#region Clear
	public override void Clear()
	{
		// Only drops the character; the next UpdateUI then hides the object.
		_info = null;
	}
	#endregion

	void OnClick()
	{
		// With no skill readied, a tap asks the server to change target to this character.
		// Otherwise the touch point goes to left-click picking, so the readied skill aims there.
		if( fcSingleton<fcPlayerInfo>.Instance.p_ready_skill == null )
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_ChangeTargetReq( _info );
		}
		else if( fcSingleton<fcPlayerInfo>.Instance.p_ready_skill != null )
		{
			Vector3 vTouchPos = (Vector3)( UICamera.GetTouch( UICamera.currentTouchID ).pos );
			fcSingleton<fcBattleManager>.Instance.ProcessPickingLeft( vTouchPos );
		}
	}
}
