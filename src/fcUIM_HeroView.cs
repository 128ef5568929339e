/*
 * Shows a 3D model of a hero in the lobby and switches it between the lobby camera and a
 * render-texture camera. ChangeScene is the entry point for each UI screen: it turns the object on
 * or off, rebuilds the model through UpdateCharacter or SetHero, and picks a camera mode through
 * SetRenderCamera. UpdateCharacter keeps _view_character, _hero_id and _lst_model_parts in step,
 * and ClearHero resets all three together. Update and SetAnimation share _view_animation,
 * _frameData and _time_sencond to fall back to idle and to play timed emotions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//----------------------------------------------------------------
public class fcUIM_HeroView : MonoBehaviour
{
	//----------------------------------------------------------------
	// public members.
	//----------------------------------------------------------------
	public Vector3		_zoom_to	= Vector3.zero;

	//----------------------------------------------------------------
	// private members.
	//----------------------------------------------------------------
	private GameObject 	_view_character 			= null;
	private Camera		_lobby_camera				= null;
	private Camera		_render_camera				= null;
	private ulong		_hero_id 					= 0;
	/// <summary>
	/// Local position the lobby camera starts at. ZoomInOut moves toward it on negative input, and
	/// SetRenderCamera(true) snaps the camera back to it.
	/// </summary>
	private Vector3		_zoom_from					= Vector3.zero;
	private fcIBL		_lobby_sky					= null;
	private fcIBL		_render_sky					= null;
	private fcCharacter	_hero						= null;
	/// <summary>
	/// Model names already equipped on the current view character, so a rebuild does not equip the
	/// same part twice. ClearHero empties it together with the character.
	/// </summary>
	private List<string>_lst_model_parts			= new List<string>();
	/// <summary>
	/// Seconds since the last animation reset. Update uses it to time the random emotions on the
	/// hero select screen.
	/// </summary>
	private float		_time_sencond				= 0.0f;
	private Animation	_view_animation				= null;
	private fcFrameData	_frameData					= null;

	//----------------------------------------------------------------
	#region Unity Methods
	//----------------------------------------------------------------
	void Awake()
	{
		// Each lookup needs a child object with that exact name. The render camera and both skies
		// are used without null checks later on.
		fcGameObject.FindComponent<fcIBL>( this.gameObject, "Sky_Render", ref _render_sky );
		fcGameObject.FindComponent<fcIBL>( this.gameObject, "Sky_Lobby", ref _lobby_sky );
		fcGameObject.FindComponent<Camera>( this.gameObject, "RenderCamera", ref _render_camera);
		_render_camera.gameObject.tag = "Camera_RenderTexture"; 

		fcGameObject.FindComponent<Camera>( this.gameObject, "LobbyCamera", ref _lobby_camera ); 
		// Captured before any zoom runs, so it stays the "zoomed out" home position for the life
		// of this object.
		_zoom_from = _lobby_camera.transform.localPosition;

		// Starts in lobby mode, with the render camera off and the lobby camera drawing every
		// layer.
		SetRenderCamera( false );
	}

	//-------------------------------------------------------------------------
	void Start()
	{
		fcAspectUtility.UpdateAllCameraRect();
	}

	#endregion
	//-------------------------------------------------------------------------
	private void OnDestroy()
	{
		ClearHero();
	}

	//-------------------------------------------------------------------------
	public void SetRenderCamera( bool active )
	{
		// In render mode, characters and the default layer are drawn only by the render camera,
		// and the lobby camera draws only the background. p_mask_character_all is used as a bit
		// mask as it is, while p_default and p_back_ground are layer indices shifted into bits.
		if( active == true )
		{
			// Resets any zoom, so the render-texture view always starts from the home position.
			_lobby_camera.transform.localPosition = _zoom_from;
			_render_camera.gameObject.SetActive	( true );
			_lobby_sky.gameObject.SetActive		( false );
			_render_sky.gameObject.SetActive	( true );

			_render_camera.cullingMask	=  fcSingleton<fcLayer>.Instance.p_mask_character_all
										|  ( 1 << fcSingleton<fcLayer>.Instance.p_default )
										;
			_lobby_camera.cullingMask	=  ( 1 << fcSingleton<fcLayer>.Instance.p_back_ground );
		}
		else
		{
			_render_camera.gameObject.SetActive	( false );
			_lobby_sky.gameObject.SetActive		( true );
			_render_sky.gameObject.SetActive	( false );

			// In lobby mode the render camera draws nothing, and the lobby camera draws
			// background, characters and default together.
			_render_camera.cullingMask	= 0;
			_lobby_camera.cullingMask	= 	  ( 1 << fcSingleton<fcLayer>.Instance.p_back_ground )
											| fcSingleton<fcLayer>.Instance.p_mask_character_all
											| ( 1 << fcSingleton<fcLayer>.Instance.p_default )
											;
		}
	}
	//----------------------------------------------------------------
	// public methods.
	//----------------------------------------------------------------
	public void ZoomInOut( float value )
	{
		if( _view_character == null )
		{		
			return;
		}

		// Treats input smaller than about 0.032 in magnitude as no input. Comparing the square
		// covers both signs at once.
		if( ( value * value)  < 0.001f )
		{
			return;
		}

		if( value > 0.0f )
		{
			// Vector3.Lerp clamps t to [0,1]. For example, value 0.5 moves the camera halfway from
			// where it is now toward _zoom_to, and any value of 1 or more lands on it exactly.
			// Repeated calls ease in toward the target.
			_lobby_camera.transform.localPosition = Vector3.Lerp( _lobby_camera.transform.localPosition , _zoom_to, value );
		}
		else
		{
			_lobby_camera.transform.localPosition = Vector3.Lerp( _lobby_camera.transform.localPosition , _zoom_from, -value );
		}
	}

	//----------------------------------------------------------------
	public void Rotation( float value )
	{
		if( _view_character == null )
		{		
			return;
		}

		if( ( value * value)  < 0.001f )
		{
			return;
		}
		
		// Rotates about the character's local up axis by value degrees, added on top of the
		// current rotation.
		_view_character.transform.localRotation *= Quaternion.AngleAxis( value, Vector3.up );
	}

	//----------------------------------------------------------------
	public void EquipItem( fcDataInfoItem item, bool is_equip )
	{
		if( item == null )
			return;

		fcDataInfoItem change_data = item;
		// When an avatar item is taken off, the regular equipment in the same slot is equipped in
		// its place, so the gear under the avatar shows again. If there is no such equipment, the
		// avatar model is unequipped instead.
		if( item.p_is_avatar == true && is_equip == false )
		{
			fcItemInfo equip_data = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_equip_manager.FindItem( (byte)item.p_item_avatar_type, fcE_ITEM_TYPE.Equip);
			if ( equip_data != null )
			{
				change_data = equip_data.p_data;
				is_equip = true;
			}
		}
		else if( item.p_is_equip_item == true )
		{
			// Putting on regular equipment changes nothing visible while a non-transparent avatar
			// covers that slot, so the method returns early.
			fcItemInfo avatar = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_equip_manager.FindItem( (byte)item.p_item_equip_type, fcE_ITEM_TYPE.Avatar);
			if( avatar != null )
			{
				if( avatar.p_data.p_is_transparent_avatar_model == false )
					return;
			}
		}

		SkinnedMeshRenderer smr = CombineCharacter.Load_HighResouceModel(change_data.p_model);
		if( smr == null )
			return;

		if( is_equip == true )
		{
			CombineCharacter.Equip(ref _view_character, smr, true);
		}
		else
		{
			// Parts are removed by the tag of the loaded renderer, so the loaded model's tag must
			// match the tag of the part on the character.
			CombineCharacter.Unequip(ref _view_character, smr.tag );
		}

		if( item.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Helmet || item.p_item_avatar_type == fcE_ITEM_AVATAR_TYPE.Helmet )
		{
			// Equipping or removing a helmet can bring the helmet mesh back, so the user's
			// hide-helmet option is applied again.
			HideHelmat( fcSingleton<fcUserConfig>.Instance._option_info._hide_helmet );
		}
	}

	//----------------------------------------------------------------
	public void HideHelmat( bool hide_helmet )
	{
		CombineCharacter.HideHelmat( ref _view_character, hide_helmet );
	}
	//----------------------------------------------------------------
	public void UpdateCharacter( fcCharacter hero, bool is_other_player = false ) 
	{
		if( hero == null )
			return;
		if( hero.p_data_character == null )
			return;
		if( string.IsNullOrEmpty( hero.p_model ) == true )
			return;

		// The model is rebuilt when there is none, when the hero changes, or when the prefab name
		// differs. Other players' heroes are always rebuilt. Otherwise only new parts are added
		// below.
		if( _view_character == null || _hero_id != hero.p_Uid || _view_character.name != hero.p_model || is_other_player == true )
		{
			ClearHero();

			GameObject org_character = fcSingleton<fcResourceManager>.Instance.LoadPrefab( hero.p_model );
			if( org_character == null )
				return;

			_view_character 				= CombineCharacter.Instantiate(org_character);
			_view_character.transform.parent 			= this.gameObject.transform;
			_view_character.transform.localPosition 	= Vector3.zero;
			// The name is set to the prefab key because the rebuild check above compares against
			// it.
			_view_character.name 						= hero.p_model;

			CombineCharacter.Change_HighResouceModel( ref _view_character );

			CombineCharacter.Change_BaseParts( ref _view_character, CombineCharacter.Load_HighResouceModel(hero.p_basebody) );

			_hero_id 		= hero.p_Uid;
			// The hero keeps a reference to the view object. ClearHero destroys that object, but
			// this reference is not cleared.
			hero.m_GameObject 	= _view_character;

			// set camera.
			_render_camera.orthographicSize = fcSingleton<fcDataManager>.Instance._other_data.GetHeroCharacterViewScale( fcE_CHARACTER_VIEW_TYPE.Inventory, hero.p_data_character._character_type );

			Vector3 pos 		= _render_camera.transform.position;
			// Raises the render camera in step with its view size. For example, an orthographic
			// size of 2 puts the camera at height 1.9.
			pos.y 				= _render_camera.orthographicSize * 0.95f; 
			_render_camera.transform.position = pos;

			fcShadow shadow = _view_character.GetComponentInChildren<fcShadow>();
			if( shadow )
			{
				Material mtl       	= shadow.gameObject.GetComponent<Renderer>().material;
				mtl.shader	= Shader.Find("FC_Map/Texture_Alpha");
				// Swaps the shadow to an alpha shader and uses its own main texture as the alpha
				// texture.
				mtl.SetTexture("_AlphaTex", mtl.mainTexture);
			}
		}

		if( _view_character )
		{
			// equip item.
			Array values    = Enum.GetValues(typeof(fcE_ITEM_EQUIP_TYPE));
			// Holds one model name per slot, indexed by the enum's byte value. The array length is
			// the number of equipment slot values.
			string[] str_model_name = new string[ values.Length ];
			foreach( fcE_ITEM_EQUIP_TYPE data in values )
			{
				fcItemInfo item = hero.p_equip_manager.FindItem((byte)data, fcE_ITEM_TYPE.Equip);
				if( item == null) continue;
				str_model_name[ (int)(byte)data ] = item.p_data.p_model;
			}

			// avatar item.
			values    = Enum.GetValues(typeof(fcE_ITEM_AVATAR_TYPE));
			foreach( fcE_ITEM_AVATAR_TYPE data in values )
			{
				fcItemInfo item = hero.p_equip_manager.FindItem((byte)data, fcE_ITEM_TYPE.Avatar);
				if( item == null ) continue;
				string model_name = item.p_data.p_model;
				if( string.IsNullOrEmpty(model_name) == true )
					continue;

				// Avatar slots write into the same indices as the equipment slots, so an avatar
				// with a non-empty model overrides the equipment model for that slot.
				str_model_name[ (int)(byte)data ] = model_name;
			}
		
			// replace model.
			for( int i = 0 ; i < str_model_name.Length ; i++ )
			{
				if( string.IsNullOrEmpty( str_model_name[i] ) == true )
					continue;

				string name = str_model_name[i];
				if( string.IsNullOrEmpty( name ) == true )
					continue;

				if( _lst_model_parts.Contains( name ) == false )
				{
					// The name is recorded before loading, so a model that fails to load is not
					// tried again until ClearHero.
					_lst_model_parts.Add( name );

					SkinnedMeshRenderer smr = CombineCharacter.Load_HighResouceModel( name );
					if( smr == null )
						continue;

					CombineCharacter.Equip( ref _view_character, smr, true );
				}
			}

			// hide.
			bool hide = is_other_player == true ? false : fcSingleton<fcUserConfig>.Instance._option_info._hide_helmet;
			HideHelmat( hide );
				
			_view_animation = _view_character.GetComponent<Animation>();
			_frameData = _view_character.GetComponent<fcFrameData>();
			
			if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_CreateHero || fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_SelectHero )
			{
				// The create and select screens open with the first state whose name contains
				// "Emotion01". Every other screen starts idle.
				SetAnimation( "Emotion01" );
			}
			else
			{
				SetAnimation( "_Idle" );
			}

			_time_sencond = 0.0f;

			// set transform
			_view_character.transform.localRotation	= Quaternion.identity;
			// Resets the scale before multiplying, so repeated calls do not compound the
			// per-character scale factor.
			_view_character.transform.localScale	= Vector3.one; 
			if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_CreateHero )
			{
				_view_character.transform.localScale	*= fcSingleton<fcDataManager>.Instance._other_data.GetHeroCharacterViewScale( fcE_CHARACTER_VIEW_TYPE.CreateHero, hero.p_data_character._character_type );
			}
			else
			{
				_view_character.transform.localScale	*= fcSingleton<fcDataManager>.Instance._other_data.GetHeroCharacterViewScale( fcE_CHARACTER_VIEW_TYPE.Main, hero.p_data_character._character_type );
			}
		}
	}

	//----------------------------------------------------------------
	public void ChangeScene( fcE_UI_TYPE ui_type )
	{
		// Post image processing on the lobby camera is on only for the main, hero select and hero
		// create screens.
		fcIBL.SetPostImageProcess( _lobby_camera.gameObject, ui_type == fcE_UI_TYPE.M_Main || ui_type == fcE_UI_TYPE.M_SelectHero || ui_type == fcE_UI_TYPE.M_CreateHero );

		switch( ui_type )
		{
		case fcE_UI_TYPE.M_SelectHero:
		case fcE_UI_TYPE.M_HeroInfo_Warehouse:
		case fcE_UI_TYPE.M_Option:
		case fcE_UI_TYPE.M_PlayerSkill:
		case fcE_UI_TYPE.M_Quest:
		case fcE_UI_TYPE.M_Shop:
		case fcE_UI_TYPE.M_MailBox:
		case fcE_UI_TYPE.M_Main:
		case fcE_UI_TYPE.M_Guild:
		case fcE_UI_TYPE.M_Guild_GuildList:
		case fcE_UI_TYPE.M_Friend:
		case fcE_UI_TYPE.M_Ranking:
		case fcE_UI_TYPE.M_Notify:
		case fcE_UI_TYPE.M_Reward:
		case fcE_UI_TYPE.M_TradeMarket:
		case fcE_UI_TYPE.M_ContinueityQuest:
			gameObject.SetActive(true);
			// These screens show the player's own hero in lobby mode.
			UpdateCharacter( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero );
			SetRenderCamera( false );
			break;

		case fcE_UI_TYPE.M_CreateHero:
			gameObject.SetActive(true);
			ClearHero();
			// The create screen always starts from a cleared model and builds a preview hero from
			// the chosen class and its starting items.
			SetHero( fcUIM_CreateHero._class, fcSingleton<fcDataManager>.Instance._other_data.GetCreateHeroEquipItem( fcUIM_CreateHero._class ) );
			SetRenderCamera( false );
			break;

		case fcE_UI_TYPE.M_HeroInfo_Equip:
		case fcE_UI_TYPE.M_HeroInfo_Avatar:
			gameObject.SetActive(true);
			UpdateCharacter( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero );
			SetRenderCamera( true );
			break;

		case fcE_UI_TYPE.M_NickName:
		case fcE_UI_TYPE.M_HeroInfo_SkillStone:
		case fcE_UI_TYPE.M_HeroInfo_Smithing:
			gameObject.SetActive(true);
			SetRenderCamera( true );
			break;

		case fcE_UI_TYPE.M_HeroInfo_Artifact:
			gameObject.SetActive(true);
			SetRenderCamera( true );
			// Artifact view uses render mode, with the lobby camera showing only the background
			// and the render sky on, but it then turns the render camera off again.
			_render_camera.gameObject.SetActive(false);
			break;

		default:
			gameObject.SetActive(false);
			break;
		}
	}

	//----------------------------------------------------------------
	public void ClearHero()
	{
		if( _view_character != null )
		{
			// GameObject.Destroy runs at the end of the frame, so the object is still in the scene
			// for the rest of this frame.
			GameObject.Destroy( _view_character );
		}
		
		_view_character 		= null;
		_view_animation 		= null;
		_hero					= null;
		_hero_id 				= 0;
		// After this, _hero_id is 0 and _view_character is null, so the next UpdateCharacter
		// always rebuilds.
		_lst_model_parts.Clear();

		// clean shadow
		fcShadow[] shadows = gameObject.GetComponentsInChildren<fcShadow>();
		foreach( fcShadow shadow in shadows )
		{
			GameObject.Destroy( shadow.gameObject );
		}
	}

	//----------------------------------------------------------------
	public void SetHero( fcE_CHARACTER_TYPE key, List<int> item_list = null )
	{
		// Calling this again with the character type already shown does nothing, so changing class
		// is needed to rebuild.
		if( _hero != null && _hero.p_data_character._character_type == key )
			return;

		// clean already loaded character.
		if( _hero != null && fcSingleton<fcUIManager>.Instance.p_main_scene_object != null )
		{
			// The clearing and the later UpdateCharacter go through the main scene's hero view,
			// not necessarily this instance.
			fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.ClearHero();
		}

		fcDataInfoCharacter data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>( (int)key, fcE_DATAINFO_TYPE.Character );
		if ( data == null ) 
			return;

		_hero = new fcCharacter( data );

		// add init item.
		if( item_list != null )
		{
			ulong item_uid = 0;
			foreach( int item_id in item_list )
			{
				fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( item_id, fcE_DATAINFO_TYPE.Item );
				if ( item == null ) 
					return;

				// Reuses the player's own item entry when one exists. Otherwise a temporary entry
				// gets a uid counting up from 0, so every new entry in the list gets a different
				// uid.
				fcItemInfo info = fcSingleton<fcPlayerInfo>.Instance.p_hero_equip_manamger.FindItem( item_id );
				if( info == null )
				{
					info = new fcItemInfo( item_id );
					info.p_uid = item_uid ++;
				}

				_hero.p_equip_manager.AddItem(info);
			}
		}
		
		if( _hero != null && fcSingleton<fcUIManager>.Instance.p_main_scene_object != null )
		{
			fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.UpdateCharacter( _hero );
		}
	}

	//----------------------------------------------------------------
	//----------------------------------------------------------------
	void Update()
	{
		if( _view_animation != null ) 
		{
			if( _view_animation.isPlaying == false )
			{
				// When a non-looping clip ends, the model falls back to an idle state.
				SetAnimation( "_Idle" );
			}
		}

		_time_sencond += Time.deltaTime;
		if( _time_sencond > 10.0f && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_SelectHero )
		{
			_time_sencond = 0.0f;

			// UnityEngine.Random.Range with int arguments excludes the maximum, so this plays
			// "Emotion01" or "Emotion02" about every ten seconds on the select screen.
			SetAnimation( "Emotion0" + UnityEngine.Random.Range(1,3).ToString() );
		}
	}

	//-------------------------------------------------------------------------
	private void SetAnimation( string name )
	{
		if( _view_animation == null )
		{
			return;
		}

		// Uses a substring match and plays the first matching state in enumeration order. For
		// example, "_Idle" plays whichever state comes first among those whose names contain it.
		foreach (AnimationState state in _view_character.GetComponent<Animation>())
		{
			if (state.name.Contains(name))
			{
				_view_animation.Play(state.name);
				// The state is also passed to fcFrameData. A character with an Animation component
				// but no fcFrameData component would fail here.
				_frameData.SetChangeAnimation( state, 1 );
				break;
			}
		}
	}
}
