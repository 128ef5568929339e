/*
 * A single inventory slot widget that shows one item. Awake caches its child widgets by name.
 * SetItem first hides everything through CleanUpItem, then turns on only the parts the item needs:
 * icon, lock, trade mark, reinforce level, stack count, grade, artifact marks and the ancient-item
 * effect. Clicks and presses are forwarded to the callbacks in the public fields, and _is_disable
 * stops only the OnClick path. The marker, disable and equip-label setters are applied after
 * SetItem, and the marker and equip label depend on the item it stored.
 */
using UnityEngine;

//---------------------------------------------------------------------------------
public class fcUIM_ItemSlot : MonoBehaviour 
{
	//---------------------------------------------------------------------------------
	public delegate void OnClickCallback( fcUIM_ItemSlot slot );
	public delegate void OnPressCallback( fcUIM_ItemSlot slot, bool is_pressed );

	//---------------------------------------------------------------------------------
	public OnClickCallback _on_click_callback	= null;
	public OnPressCallback _on_press_callback	= null;
	private fcItemInfo	_item_info 				= null;
	/// <summary>
	/// Slot index stored for the owner through SetPosition. Nothing in this class reads it.
	/// </summary>
	private byte 		_position 				= 0;

	private UITexture	_icon					= null;
	private UILabel		_label					= null;
	private UILabel 	_label_level			= null;
	private UISprite	_marker					= null;
	private UISprite	_new 					= null;
	private UISprite 	_lock 					= null;
	private UISprite	_actice_effect			= null;
	private UILabel 	_reinforce				= null;
	private UISprite	_artifact_type			= null;
	private UISprite	_artifact_trans			= null;
	private UILabel 	_label_count			= null;
	private UISprite 	_grade					= null;
	private UISprite 	_disable 				= null;
	private UISprite	_trade_icon				= null;

	/// <summary>
	/// Set by SetDisable and SetDisableColor and read by OnClick. It does not block CilickEvent or
	/// OnPress.
	/// </summary>
	private bool 		_is_disable 			= false;
	private bool 		_is_unusable			= false;
	
	private fcEffectObject	_equip_effect		= null;

	private GameObject _go_slot_effect			= null;
	/// <summary>
	/// Created lazily for the first ancient item and then reused by later SetItem calls.
	/// </summary>
	private fcUIM_ItemSlotEffect _slot_effect	= null;

	//---------------------------------------------------------------------------------
	public fcItemInfo	p_item_info
	{
		get { return _item_info; }
	}

	//---------------------------------------------------------------------------------
	public byte p_position
	{
		get { return _position; }
	}

	//---------------------------------------------------------------------------------
	public void SetPosition( byte pos )
	{
		_position = pos;
	}

	//---------------------------------------------------------------------------------
	void Awake()
	{
		_icon 			= gameObject.GetComponentInChildren<UITexture>();
		// Each name must match a child object. CleanUpItem and SetItem use these widgets without
		// null checks.
		fcGameObject.FindComponent<UILabel>( gameObject, "Label", ref _label );
		fcGameObject.FindComponent<UITexture>( gameObject, "Texture", ref _icon );
		fcGameObject.FindComponent<UISprite>( gameObject, "Marker", ref _marker );
		fcGameObject.FindComponent<UISprite>( gameObject, "New", ref _new );
		fcGameObject.FindComponent<UISprite>( gameObject, "Lock", ref _lock );
		fcGameObject.FindComponent<UILabel>( gameObject, "Reinforce", ref _reinforce );
		fcGameObject.FindComponent<UILabel>( gameObject, "Count", ref _label_count );
		fcGameObject.FindComponent<UILabel>( gameObject, "Level", ref _label_level );
		fcGameObject.FindComponent<UISprite>( gameObject, "ActiveEffect", ref _actice_effect );
		fcGameObject.FindComponent<UISprite>( gameObject, "Artifact_Type", ref _artifact_type );
		fcGameObject.FindComponent<UISprite>( gameObject, "Artifact_Trans", ref _artifact_trans );
		fcGameObject.FindComponent<UISprite>( gameObject, "Disable", ref _disable );
		fcGameObject.FindComponent<UISprite>( gameObject, "Grade", ref _grade );
		fcGameObject.FindComponent<UISprite>( gameObject, "TradeIcon", ref _trade_icon );
	}

	//---------------------------------------------------------------------------------
	void OnClick()
	{
		if( _is_disable == true )
			return;

		if( _on_click_callback != null )
		{
			_on_click_callback( this );
		}
	}
	
	//---------------------------------------------------------------------------------
	public void CilickEvent()
	{
		// Fires the click callback even when the slot is disabled, so code can trigger a selection
		// directly.
		if( _on_click_callback != null )
		{
			_on_click_callback( this );
		}
	}
	
	//---------------------------------------------------------------------------------
	void OnPress(bool is_pressed)
	{
		if( _on_press_callback != null )
		{
			_on_press_callback( this, is_pressed );
		}
	}
	
	//---------------------------------------------------------------------------------
	private void CleanUpItem()
	{
		// Icon and level-label colors are not reset here, so tints from SetDisable or SetUnusable
		// stay after a new SetItem.
		_item_info 				= null;
		_label.gameObject.SetActive			(false);
		_icon.gameObject.SetActive			(false);
		_marker.gameObject.SetActive		(false);
		_lock.gameObject.SetActive			(false);
		_new.gameObject.SetActive			(false);
		_reinforce.gameObject.SetActive		(false);
		_disable.gameObject.SetActive		(false);
		_label_count.gameObject.SetActive	(false);
		_label_level.gameObject.SetActive	(false);
		_actice_effect.gameObject.SetActive (false);
		_artifact_type.gameObject.SetActive (false);
		_artifact_trans.gameObject.SetActive(false);
		_grade.gameObject.SetActive			(false);
		_trade_icon.gameObject.SetActive	(false);

		_is_unusable			= false;
		_is_disable 			= false;
		// Destroys any equip effect still playing from the previous item.
		fcSingleton<fcEffectManager>.Instance.DestroyEffect( _equip_effect );

		if( _go_slot_effect != null )
		{
			_go_slot_effect.SetActive(false);
		}
	}
	
	//---------------------------------------------------------------------------------
	public void SetItem( fcItemInfo item, bool icon_blending = false )
	{
		// Passing null leaves an empty slot with every widget hidden.
		CleanUpItem();

		if( item != null )
		{
			_item_info 				= item;
			fcSingleton<fcUIManager>.Instance.CreateTexture( _icon, item.p_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
			if( icon_blending == true )
			{
				Shader shader = Shader.Find( "Valrelio/Valrelio_UI" );
				if( shader != null )
				{
					_icon.material.shader = shader;
				}
			}
			_icon.gameObject.SetActive(true);
			_lock.gameObject.SetActive(item.p_is_lock);
			_trade_icon.gameObject.SetActive( item.p_is_tradable );

			SetReinforce( item.p_reinforce_level );

			// For example, 3 of a maximum 10 shows "3/10". With no maximum (0 or less) it shows
			// "x3". A single item shows no count.
			if( item.p_data.p_is_stackable == true && item._stack_count > 1 )	// count is shown only for more than one
			{
				_label_count.gameObject.SetActive(true);
				if( item.p_data._stack_count_max > 0 )
				{
					_label_count.text = string.Format( "{0}/{1}", item._stack_count.ToString(), item.p_data._stack_count_max.ToString() );
				}
				else
				{
					_label_count.text = string.Format( "x{0}", item._stack_count.ToString() );
				}
			}

			// slot effect for ancient items
			if( item.p_data._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient )
			{
				if( _go_slot_effect == null )
				{
					GameObject obj  = fcGameObject.FindChild( gameObject, "Effect" );
					// Built under the child named "Effect". The later _slot_effect.Init calls
					// depend on this having run for ancient items.
					_go_slot_effect = fcSingleton<fcUIManager>.Instance.CreateUI( obj.transform, "ItemEffect" );
					_slot_effect    = _go_slot_effect.GetComponent<fcUIM_ItemSlotEffect>();
				}

				_go_slot_effect.SetActive( true );
			}
			else if( _go_slot_effect != null )
			{
				_go_slot_effect.SetActive( false );
			}

			if( item.IsEquipItem() == true )
			{
				SetGrade( item.p_data.p_item_grade, fcE_ITEM_TYPE.Equip );

				if( item.p_data._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient )
				{
					_slot_effect.Init( fcUIM_ItemSlotEffect.fcE_SLOT_EFFECT_TYPE.Equip );
				}
			}
			else if( item.IsArtifactItem() == true )
			{
				_artifact_type.gameObject.SetActive(true);
				// string.Format writes the enum's name, so the sprite name has the form
				// "ArtifactType_" plus the type name.
				_artifact_type.spriteName = string.Format( "ArtifactType_{0}", item.p_data.p_item_artifact_type );

				SetGrade( item.p_data.p_item_grade, fcE_ITEM_TYPE.Artifact );
				if( item.p_transcendence_level > 0 )
				{
					_artifact_trans.gameObject.SetActive(true);
					// Levels 6 and above all use the "Transcendence6" sprite. For example, level 3
					// uses "Transcendence3", and level 0 hides the sprite.
					if( item.p_transcendence_level >= 6 )
					{
						_artifact_trans.spriteName = "Transcendence6";
					}
					else
					{
						_artifact_trans.spriteName = string.Format( "Transcendence{0}", item.p_transcendence_level );
					}
				}
				else
				{
					_artifact_trans.gameObject.SetActive(false);
				}

				if( item.p_data._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient )
				{
					_slot_effect.Init( fcUIM_ItemSlotEffect.fcE_SLOT_EFFECT_TYPE.Artifact );
				}
			}
			else if( item.IsAvatarItem() == true )
			{
				SetGrade( item.p_data.p_item_grade, fcE_ITEM_TYPE.Avatar );

				if( item.p_data._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient )
				{
					_slot_effect.Init( fcUIM_ItemSlotEffect.fcE_SLOT_EFFECT_TYPE.Avatar );
				}
			}
		}
	}
	
	//---------------------------------------------------------------------------------
	public void SetReinforce( int level )
	{
		if( level > 0 )
		{
			_reinforce.gameObject.SetActive(true);
			// Level 5 shows "+5". Zero or negative hides the label.
			_reinforce.text = string.Format( "+{0}", level );
		}
		else
		{
			_reinforce.gameObject.SetActive(false);
		}
	}
	
	//---------------------------------------------------------------------------------
	public void SetGrade( fcE_ITEM_GRADE grade, fcE_ITEM_TYPE type )
	{
		// Grades at or above Count hide the grade sprite. MakePixelPerfect resizes the sprite to
		// its source size.
		if( grade < fcE_ITEM_GRADE.Count )
		{
			_grade.gameObject.SetActive(true);
			_grade.spriteName = fcItemInfo.GetGradeSpriteName( grade, type );
			_grade.MakePixelPerfect();
		}
		else
		{
			_grade.gameObject.SetActive(false);
		}
	}
    
	//---------------------------------------------------------------------------------
	public void SetMarker( bool show, Color color )
	{
		_marker.gameObject.SetActive( show );
		// The color is set even when hiding, so it is already in place for the next show.
		_marker.color = color;

		if( show == true )
		{
			ShowActiveEffect();
		}
	}

	//---------------------------------------------------------------------------------
	public void ShowActiveEffect()
	{
		// Plays only once for each time the item's flag is set, because the flag is cleared here
		// before the effect is created.
		if( _item_info != null && _item_info._show_equip_effect == true)
		{
			_item_info._show_equip_effect = false;

			fcSingleton<fcEffectManager>.Instance.DestroyEffect( _equip_effect );

			if( _item_info.IsEquipItem() == true )
			{
				_equip_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.EquipItem, gameObject, 60 ); 
			}
			else if ( this._item_info.IsArtifactItem() == true)
			{
				// Artifacts in the invne list get the standard equip effect, and all other
				// artifacts get the artifact effect. Items that are neither equipment nor artifact
				// get no effect.
				if( _item_info.p_list_type == fcItemManager.eListType.invne )
				{
					_equip_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.EquipItem, gameObject, 60 ); 
				}
				else
				{
					_equip_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.EquipArtifact, gameObject, 60 ); 
				}
			}
		}
	}

	//---------------------------------------------------------------------------------
	public void SetDisable( bool disable )
	{
		_is_disable = disable;
		
		if( _is_disable == true )
		{
			_icon.color = fcUIManager._disable_color;
		}
		else
		{
			_icon.color = Color.white;
		}
	}

	//----------------------------------------------------------------
	public void SetDisableColor( bool disable_color, Color color, bool disable = false )
	{
		// The last argument defaults to false, so a plain call also makes the slot clickable
		// again. The icon color is not changed.
		_is_disable = disable;
		
		if( disable_color == true )
		{
			_disable.gameObject.SetActive(true);
			// Keeps the given RGB but always uses 30% opacity for the overlay.
			_disable.color = new Color( color.r, color.g, color.b, 0.3f );
		}
		else
		{
			_disable.gameObject.SetActive(false);
		}
	}

	//----------------------------------------------------------------
	public void SetUnusable( bool unusable )
	{
		_is_unusable = unusable;

		// Passing false only records the flag and leaves the current tints, so only CleanUpItem,
		// SetDisable or SetIconColor clear them.
		if( _is_unusable == true )
		{
			_icon.color = fcUIManager._unuseble_color;
			_label_level.color = Color.red;
		}
	}

	//----------------------------------------------------------------
	public void SetNewMarker( bool show )
	{
		_new.gameObject.SetActive( show );
	}

	//----------------------------------------------------------------
	public void SetEquipMarker( bool show )
	{
		// Needs an item set first. Passing false leaves the label as it is. For example, decks 1
		// and 3 add a new line of "[1] [3] ".
		if( show == true )
		{
			_label.gameObject.SetActive(true);
			_label.text = fcSingleton<fcGameText>.Instance.GetText( "GT_ITEM_MAKER_EQUIP", true );
			if( _item_info.IsDeckEquipedItem() == true )
			{
				_label.text += "\n";
				for( int i = 0 ; i < _item_info.p_item_deck.Count ; i++ )
				{
					_label.text += "[" + (int)_item_info.p_item_deck[i] + "] ";
				}
			}
		}
	}

	//---------------------------------------------------------------------------------
	public void SetIconColor( Color color )
	{
		if( _icon != null )
		{
			_icon.color = color;
		}
	}

	//---------------------------------------------------------------------------------
	public void ReplaceTransform( Transform org_transform )
	{
		// Reparents the slot and resets its local transform so it sits exactly on the new parent.
		gameObject.transform.parent		= org_transform;
		gameObject.transform.localPosition	= Vector3.zero;
		gameObject.transform.localRotation	= Quaternion.identity;
		gameObject.transform.localScale		= Vector3.one;
	}

	//---------------------------------------------------------------------------------
	private void PlayTweener( GameObject go, bool play_forward = true )
	{
		go.SetActive (true);
		UITweener[] tweens = go.GetComponents<UITweener>();
		foreach (UITweener tween in tweens)
		{
			if( play_forward == true )
			{
				tween.ResetToBeginning();
				// Sets each tween to its start (factor 0) for a forward play or its end (factor 1)
				// for a reverse play. Each tween deactivates the object when it finishes.
				tween.tweenFactor = 0.0f;
				tween.PlayForward();
			}
			else
			{
				tween.ResetToBeginning();
				tween.tweenFactor = 1.0f;
				tween.PlayReverse();
			}

			tween.SetOnFinished(delegate() 
			{
				go.SetActive (false);
			});
		}
	}
}
