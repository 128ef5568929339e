/*
 * Shows the hero's ten equipment slots together with attack, defence, HP and battle point, a
 * helmet visibility toggle and a deck selector. Awake creates one item slot UI per equip position.
 * SetHeroCharacter then picks the weapon slot art for the hero's class and fills the slots from
 * the hero's equip manager. Owners register click and refresh callbacks with SetClickCallback,
 * move between occupied slots with GetPrevItemSlot and GetNextItemSlot, and highlight a slot with
 * the marker methods. Dragging on the view rotates the 3D hero model.
 */
using UnityEngine;

public class fcUIM_HeroInfo_View_Equip : MonoBehaviour
{
	// Button Name
	private static readonly string _btn_tip = "Btn_Tip";
	private static readonly string _btn_ranking = "Btn_Ranking";
	
	// ItemSlot
	private fcUIM_ItemSlot[] _equip_slots = new fcUIM_ItemSlot[ 10 ];
	private UISprite[] _base_slots = new UISprite[ 10 ];

	// Hero Character
	private fcCharacter	_hero_character = null;
	private int _player_level = 1;
	
	// Lable
	private UILabel _labal_hero_attack = null;
	private UILabel _labal_hero_defance = null;
	private UILabel _labal_hero_hp = null;
	private UILabel _labal_hero_battle_point = null;

	//Toggle
	private UIToggle _toggle_helmet = null;

	private fcUIM_HeroInfo_View_Item_Deck _deck_buttons;

	// Event
	public delegate void UpdateCallback();
	private UpdateCallback _on_update = null;

	/// <summary>
	/// Converts the 1-based equip type into an array index, e.g. type 1 gives element 0.
	/// </summary>
	public fcUIM_ItemSlot GetEquipItemSlot( fcE_ITEM_EQUIP_TYPE type )
	{
		return _equip_slots[ ( int )type - 1 ];
	}

	void Awake()
	{
		// UIEventButton
		fcUIEventButton.EventClick( this.gameObject, _btn_tip, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _btn_ranking, fcE_SOUND_TYPE.Button );

		for( int i = 0; i < _equip_slots.Length; ++i )
		{
			// The base sprite is found by a child name built from the enum name of position i + 1,
			// and the new item slot is created under that sprite's child named "Slot".
			fcGameObject.FindComponent< UISprite >( this.gameObject, "Slot_" + ( fcE_ITEM_EQUIP_TYPE )( i + 1 ), ref _base_slots[ i ] );
			_equip_slots[ i ] = fcSingleton< fcUIManager >.Instance.CreateUI< fcUIM_ItemSlot >( fcGameObject.FindChild( _base_slots[ i ].gameObject, "Slot" ).transform, "UIM_ItemSlot" );
			_equip_slots[ i ]._on_click_callback = null;
			_equip_slots[ i ].SetPosition( ( byte )( i + 1 ) );
		}

		fcGameObject.FindComponent< UILabel >( this.gameObject, "HeroOffensiveLabel", ref _labal_hero_attack );
		fcGameObject.FindComponent< UILabel >( this.gameObject, "HeroDefensiveLabel", ref _labal_hero_defance );
		fcGameObject.FindComponent< UILabel >( this.gameObject, "HeroHitPointLabel", ref _labal_hero_hp );
		fcGameObject.FindComponent< UILabel >( this.gameObject, "HeroBattlePowerLabel", ref _labal_hero_battle_point );
		fcGameObject.FindComponent< fcUIM_HeroInfo_View_Item_Deck >( this.gameObject, "DeckSelect", ref _deck_buttons );
		fcGameObject.FindComponent< UIToggle >( this.gameObject, "Toggle_Helmet", ref _toggle_helmet );
		// A checked toggle means the helmet is shown, so the stored hide flag is its inverse. The
		// flag is kept on the other window when one is open; otherwise it goes into the user
		// config and is saved locally.
		_toggle_helmet.onChange.Add( new EventDelegate( () =>	// 투구 보이기/가리기
		{
			if( _hero_character != null )
			{
				bool isHide = false;
				if( fcSingleton< fcUIManager >.Instance.p_titlebar.p_active_other_window )
				{
					fcSingleton< fcUIManager >.Instance.p_titlebar.p_other_window.p_back_hide_helmet = !_toggle_helmet.value;
					isHide = fcSingleton< fcUIManager >.Instance.p_titlebar.p_other_window.p_back_hide_helmet;
				}
				else
				{
					fcSingleton< fcUserConfig >.Instance._option_info._hide_helmet = !_toggle_helmet.value;
					isHide = fcSingleton< fcUserConfig >.Instance._option_info._hide_helmet;
					
					// 유저 설정으로 바뀜에 따라 로컬 저장
					fcGameConfig.Set( "HideHelmet", fcSingleton< fcUserConfig >.Instance._option_info._hide_helmet );
					fcGameConfig.Save();
				}

				fcSingleton< fcUIManager >.Instance.p_main_scene_object.p_hero_view.HideHelmat( isHide );
			}	
		}));
	}

	// Event
	void Event_Click( string strName )
	{		
		if( strName == _btn_tip )
		{
			string tooltip = fcSingleton< fcGameText >.Instance.GetText( "GT_Tip_BattlePoint" );
			fcE_DECK_TYPE bestDeck = fcSingleton< fcPlayerInfo >.Instance.GetBestBattlePointDeckType( _hero_character );
			if( bestDeck != fcE_DECK_TYPE.None )
			{
				// The deck's text key is "GT_" followed by the enum name. With no best deck, the
				// {decktype} placeholder is replaced with an empty string.
				string deck_type = "GT_" + bestDeck.ToString();
				tooltip = tooltip.Replace( "{decktype}", fcSingleton< fcGameText >.Instance.GetText( deck_type ) );
			}
			else
			{
				tooltip = tooltip.Replace( "{decktype}", string.Empty );
			}
			
			fcSingleton< fcUIManager >.Instance.p_tooltip.ShowToolTip( tooltip, string.Empty );
		}
		else if( strName == _btn_ranking )
		{
			// Stores the current UI type and part as a reservation before switching to the ranking
			// scene, which then opens on the total battle point list.
			fcSingleton< fcUIManager >.Instance.SetReservationScene( ( fcE_UI_TYPE )fcSingleton< fcUIManager >.Instance.m_iCurUIType, fcSingleton< fcUIManager >.Instance.m_iCurPart );
			fcSingleton< fcUIManager >.Instance.ChangeScene( fcE_UI_TYPE.M_Ranking );
			fcSingleton< fcUIManager >.Instance.p_ranking_ui.SelectRanking( fcE_RANKING_TYPE.BattlePointTotal );
		}
	}

	/// <summary>
	/// Replaces the previous callbacks. Slots created in Awake start with no click callback until
	/// this is called.
	/// </summary>
	public void SetClickCallback( UpdateCallback callback_update, fcUIM_ItemSlot.OnClickCallback callback_slot )
	{
		_on_update = callback_update;

		foreach( fcUIM_ItemSlot slot in _equip_slots )
		{
			if( slot != null )
				slot._on_click_callback = callback_slot;
		}
	}

	/// <summary>
	/// Returns the last occupied slot before the slot holding item, or null if item is the first
	/// occupied one or is not found. For example, with slots [A, empty, B], item B gives A's slot.
	/// </summary>
	public fcUIM_ItemSlot GetPrevItemSlot( fcItemInfo item )
	{
		fcUIM_ItemSlot prev = null;
		foreach( fcUIM_ItemSlot slot in _equip_slots )
		{
			if( slot != null )
			{
				if( slot.p_item_info == item )
					return prev;
				if( slot.p_item_info != null )
					prev = slot;
			}
		}
		return null;
	}

	/// <summary>
	/// Once the slot holding item has been seen, returns the next slot that holds an item; the
	/// matching slot itself is skipped because the prev check comes first. For example, with [A,
	/// empty, B], item A gives B's slot; the last item gives null.
	/// </summary>
	public fcUIM_ItemSlot GetNextItemSlot( fcItemInfo item )
	{
		fcUIM_ItemSlot prev = null;
		foreach( fcUIM_ItemSlot slot in _equip_slots )
		{
			if( slot != null )
			{
				if( prev != null && slot.p_item_info != null )
					return slot;

				if( slot.p_item_info == item )
					prev = slot;
			}
		}
		return null;
	}

	/// <summary>
	/// Elements 8 and 9 are equip positions 9 and 10; their base art is chosen by character type
	/// before the slots are filled.
	/// </summary>
	private void SetEquipItemType()
	{
		_base_slots[ 8 ].spriteName = "ItemBase_Weapon_" + _hero_character.p_data_character._character_type;
		_base_slots[ 9 ].spriteName = "ItemBase_SubWeapon_" + _hero_character.p_data_character._character_type;

		UpdateItemSlots();
	}

	public void SetHeroCharacter( fcCharacter hero, int player_level )
	{
		_hero_character = hero;
		_player_level = player_level;

		if( _hero_character != null )
		{
			SetEquipItemType();
		}
	}

	/// <summary>
	/// Fills each slot with the hero's item at that slot's position, runs the owner's update
	/// callback, then refreshes the stat labels, the helmet toggle and the deck buttons. It does
	/// nothing until a hero is set.
	/// </summary>
	public void UpdateItemSlots()
	{
		if( _hero_character == null )
			return;

		for( int i = 0; i < _equip_slots.Length; ++i )
		{
			if( _equip_slots[ i ] == null )
				continue;

			fcItemInfo item = _hero_character.p_equip_manager.FindItem( _equip_slots[ i ].p_position, fcE_ITEM_TYPE.Equip );
			_equip_slots[ i ].SetItem( item );
			_equip_slots[ i ].ShowActiveEffect();
		}

		if( _on_update != null )
		{
			_on_update.Invoke();
		}

		_labal_hero_attack.text = _hero_character.GetStatValue( fcE_CHARACTER_STAT_TYPE.Attack ).ToString();
		_labal_hero_defance.text = _hero_character.GetStatValue( fcE_CHARACTER_STAT_TYPE.Defense ).ToString();
		_labal_hero_hp.text = _hero_character.p_max_hp.ToString();
		_labal_hero_battle_point.text = _hero_character.GetBattlePoint( _player_level, fcE_DECK_TYPE.None ).ToString();

		bool isHide = fcSingleton< fcUserConfig >.Instance._option_info._hide_helmet;
		// When another window is active, its helmet flag takes priority over the user config,
		// matching where the toggle handler stores the value.
		if( fcSingleton< fcUIManager >.Instance.p_titlebar.p_active_other_window )
		{
			isHide = fcSingleton< fcUIManager >.Instance.p_titlebar.p_other_window.p_back_hide_helmet;
		}
		_toggle_helmet.value = !isHide;

		_deck_buttons.UpdataInfo();
	}

	public void ClearItemMaker()
	{
		foreach( fcUIM_ItemSlot slot in _equip_slots )
		{
			if( slot == null )
				continue;

			slot.SetDisable( false );
			slot.SetMarker( false, Color.white );
		}
	}

	public void DisableMaker()
	{
		foreach( fcUIM_ItemSlot slot in _equip_slots )
		{
			slot.SetDisable( true );
		}
	}

	/// <summary>
	/// Marks only the first slot whose item is maker_item and re-enables it; a null item leaves
	/// every slot unchanged.
	/// </summary>
	public void SetItemMaker( fcItemInfo maker_item, Color color )
	{
		if( maker_item == null )
		{
			return;
		}

		foreach( fcUIM_ItemSlot slot in _equip_slots )
		{
			if( slot == null )
				continue;

			if( slot.p_item_info == maker_item )
			{
				slot.SetDisable( false );
				slot.SetMarker( true, color );

				break;
			}
		}
	}	

	private void OnDrag( Vector2 delta )
	{
		if( fcSingleton< fcUIManager >.Instance.p_main_scene_object == null || fcSingleton< fcUIManager >.Instance.p_main_scene_object.p_hero_view == null )
			return;

		// Horizontal drag turns the hero at half speed in the opposite direction, e.g. a 20 px
		// drag to the right gives -10.
		fcSingleton< fcUIManager >.Instance.p_main_scene_object.p_hero_view.Rotation( -delta.x * 0.5f );
	}
}
