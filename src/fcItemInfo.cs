/*
 * Holds one owned item: it is filled from a server ItemProperty, copied from another item under a
 * new uid, or built from a data key alone, and it keeps a reference to the shared fcDataInfoItem
 * that fcDataManager returns for its key. Most predicates combine that data with local state: uid,
 * the lock bit in _state, deck membership, list type, reinforce and transcendence levels. The
 * IsCan... checks gate smithing, artifact and avatar operations, and most reject uid 0 first.
 * Setters apply server-side results such as levels, options, deck changes, shape swaps and grade
 * ups. GetEquipPoint turns option values into battle point. Many members read _data without a null
 * check, so they need an item whose key resolved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcItemInfo
{
	ulong		_uid ;				// 유니크 번호
	
	int			_key ;		// 해당 아이템 키값
	ulong		_hero_uid ;		// 해당 히어로 키값
	byte		_position ;			// 장착 부위

	/// <summary>
	/// Stays 1 only when the key-only constructor finds no data, because every other construction
	/// path overwrites it.
	/// </summary>
	public uint _stack_count = 1 ;

	byte		_reinforce_level ;
	byte		_transcendence_level;
	uint		_artifact_exp ;			// 유물 강화 경험치
	long		_use_period ;

	bool		_is_new_item ;		// 새로운 아이템(새로 추가된것)

	public bool _show_equip_effect ;

	/// <summary>
	/// Only the 0x01 and 0x02 bits are read, by p_is_tradable and p_is_lock; other bits pass
	/// through unchanged.
	/// </summary>
	byte		_state ;				// 0x01 : Trade, 0x02 : Lock
	/// <summary>
	/// No constructor sets this, so it keeps the enum's default until a caller assigns it; the
	/// material checks accept only invne or warehouse.
	/// </summary>
	fcItemManager.eListType _list_type;	// 필터등으로 어느 종류의 아이템인지 구분하기 위한 정보

	fcDataInfoItem _data;				// 해당 아이템의 데이터 참조

	/// <summary>
	/// Null when the server sent no options; p_option_count turns null into 0 so loops over options
	/// stay safe.
	/// </summary>
	fcItemOption[]		_options ;		// 옵션값, 별도의 class

	// 아이템 덱 정보(어느 덱에 속하는지)
	List<fcE_ITEM_DECK_TYPE>		_item_deck = new List<fcE_ITEM_DECK_TYPE>() ;

	// 코피용
	public fcItemInfo( fcItemInfo org_item , ulong uid )
	{
		// The copy takes the given uid, while _is_new_item, _list_type, _show_equip_effect and the
		// deck list start at their defaults instead of being copied.
		_uid = uid ;
		_key = org_item._key ;
		_data = org_item._data;
		_stack_count = org_item._stack_count ;
		_hero_uid = org_item._hero_uid ;
		_position = org_item._position ;
		_artifact_exp = org_item._artifact_exp ;
		_use_period = org_item._use_period ;
		_state = org_item._state ;

		if(org_item._options != null)
		{
			// Array.Clone is shallow, so both items share the same fcItemOption objects, and
			// SetReOption or the single-option SetOption on one item changes the other.
			_options = (fcItemOption[])org_item._options.Clone() ;
		}
		
		_reinforce_level = org_item._reinforce_level;
		_transcendence_level = org_item._transcendence_level;
	}

	// 서버 프로퍼티로 생성
	public fcItemInfo(ItemProperty info)
	{
		SetItemProperty(info) ;
	}

	// 테스트용
	public fcItemInfo(int key)
	{
		// The uid is never set on this path; if the key lookup fails, SetItemProperty is skipped,
		// so _key stays 0 and _data stays null.
		ItemProperty info = new ItemProperty() ;
		info.key = key ;

		// 아이템 데이터만 참조(아이템 생성이 아닌 단순 참조를 한경우)
		_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item);
		if(_data != null)
		{
			// Avatars take their slot from the avatar type and everything else from the equip
			// type, matching how p_position is read for equipping.
			info.position = (byte)_data.p_item_equip_type;
			if(_data.p_is_avatar == true)
			{
				info.position = (byte)_data.p_item_avatar_type;
			}
			SetItemProperty(info);
		}
	}

	#region ===== property =====
	public ulong p_uid
	{
		get { return _uid; }
		set { _uid = value; }
	}
	
	public ulong p_hero_uid
	{
		get { return _hero_uid; }
	}

	public void SetHeroID(ulong hero_id)
	{
		_hero_uid = hero_id ;
	}

	public int p_key
	{
		get { return _key; }
	}

	public byte p_position
	{
		get { return _position; }
		set { _position = value ; }
	}

	public void SetItemPosition( byte position )
	{
		_position = position;
	}

	public byte p_reinforce_level
	{
		get { return _reinforce_level; }
	}

	public byte p_transcendence_level
	{
		get { return _transcendence_level; }
	}
	
	public int GetArtifactMaxReinforceLevel()
	{
		// The cap depends on both grade and transcendence level, so transcending can raise the
		// reinforce limit.
		return fcSingleton<fcDataManager>.Instance._other_data.GetArtifactMaxLevel(p_data.p_item_grade, _transcendence_level);
	}
	
	public bool IsArtifactMaxReinforceLevel()
	{
		// This tests p_item_type, whereas IsArtifactItem tests the data's p_is_artifact flag.
		if( p_data.p_item_type != fcE_ITEM_TYPE.Artifact )
			return false;
		
		if( _reinforce_level >= GetArtifactMaxReinforceLevel() )
			return true;
		
		return false;
	}

	public int p_reinforce_value
	{
		get 
		{ 
				return _data.GetReinforceValue( _reinforce_level );
		}
	}

	public uint p_artifact_exp
	{
		get { return _artifact_exp; }
	}
	
	public long p_use_period
	{
		get { return _use_period; }
	}

	public bool p_is_new_item
	{
		get { return _is_new_item; }
		set { _is_new_item = value; }
	}
	
	public void SetState( byte value )
	{
		_state = value ;
	}

	public byte p_state
	{
		get { return _state; }
	}

	public fcItemManager.eListType p_list_type
	{
		get { return _list_type; }
		set { _list_type = value; }
	}
	
	public bool p_is_tradable
	{
		// Both the data flag and state bit 0x01 must hold; for example, a state of 0x03 is
		// tradable, if the data allows it, and also locked.
		get { return _data.p_is_tradable && (_state & 0x01) != 0 ; }
	}
	
	public bool p_is_lock
	{
		get { return ( _state & 0x02 ) != 0 ; }
	}

	public string p_item_name
	{
		get 
		{
			// The grade prefix goes first and "[-]" comes after the name, so the pair brackets the
			// name for the UI text.
			return fcItemManager.GetItemGradeColorString( p_data.p_item_grade, false ) + _data.p_name + "[-]" ;
		}
	}

	public fcDataInfoItem p_data
	{
		get { return _data; }
	}
	
	public fcItemOption[] p_options
	{
		get { return _options ; }
	}
	
	public int p_option_count
	{
		get { return _options == null ? 0 : _options.Length ; }
	}

	public List<fcE_ITEM_DECK_TYPE> p_item_deck
	{
		get { return _item_deck ; }
	}

	#endregion

	// 옵션에 특정 타입이 있는지 확인
	public fcItemOption FindOptionData( fcE_CHARACTER_STAT_TYPE type )
	{
		// Returns the first option whose data matches; options with no data entry are skipped, and
		// an empty or null option array gives null.
		for( int loop = 0 ; loop < p_option_count ; ++loop )
		{
			if( _options[loop].p_data_itemoption != null && _options[loop].p_data_itemoption._option_type == type )
			{
				return _options[loop] ;
			}
		}

		return null ;
	}

	public bool IsEquipItem()
	{
		if( _data.p_item_type == fcE_ITEM_TYPE.Equip )
		{
			return true ;
		}

		return false ;
	}
	
	public bool IsArtifactItem()
	{
		return _data.p_is_artifact;
	}
	
	public bool IsAvatarItem()
	{
		return _data.p_is_avatar;
	}
	
	public bool IsDeckEquipedItem()
	{
		return _item_deck.Count > 0 ;
	}

	/// <summary>
	/// An artifact can feed reinforcement only if it has a uid, is unlocked and belongs to no deck.
	/// </summary>
	public bool IsCanArtifactMaterial_Reinforce()
	{
		if( p_uid == 0 )
			return false;
		
		if( p_is_lock )
			return false;
		
		if( IsDeckEquipedItem() == true )
			return false;
		
		if( IsArtifactItem() == true )
			return true;
		
		return false;
	}
	
	public bool IsCanArtifactRankUp()
	{
		if( p_uid == 0 )
			return false;
		
		if( _data._change_item_key <= 0 )
			return false;
		
		// Rank-up needs a successor key in the data and the grade- and transcendence-dependent
		// reinforce cap already reached.
		if( IsArtifactItem() == true && IsArtifactMaxReinforceLevel() == true )
			return true;
		
		return false;
	}
	
	public bool IsCanArtifactCombination( bool check_lock = true)
	{
		if( p_uid == 0 )
			return false;
		
		if( p_is_lock && check_lock)
			return false;

		if( IsDeckEquipedItem() == true )
			return false;
		
		// This compares against the global _max_artifact_reinforce rather than
		// GetArtifactMaxReinforceLevel, and only grades below Grade_A qualify, which splits the
		// artifact grades with IsCanArtifactTrans and IsCanArtifactDismantle.
		if( IsArtifactItem() == true && _reinforce_level >= fcSingleton<fcDataManager>.Instance._other_data._max_artifact_reinforce && _data.p_item_grade < fcE_ITEM_GRADE.Grade_A )
			return true;
		
		return false;
	}
	
	public bool IsCanArtifactTrans(bool check_lock = true)
	{
		if( p_uid == 0 )
			return false;
		
		if( p_is_lock && check_lock)
			return false;
		
		// Deck membership is not checked here, so an equipped artifact of Grade_A or higher can
		// still be offered for transcendence.
		if( IsArtifactItem() == true && _data.p_item_grade >= fcE_ITEM_GRADE.Grade_A && _transcendence_level < fcSingleton<fcDataManager>.Instance._other_data._max_artifact_transcendence )
			return true;
		
		return false;
	}
	
	public bool IsCanArtifactDismantle(bool check_lock = true)
	{
		if( p_uid == 0 )
			return false;
		
		if( p_is_lock && check_lock)
			return false;

		if( IsDeckEquipedItem() == true )
			return false;
		
		if( IsArtifactItem() == true && _data.p_item_grade >= fcE_ITEM_GRADE.Grade_A )
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Reinforce and rank-up split avatars by grade: Grade_SR and above reinforce, and below
	/// Grade_SR ranks up. Lock and deck state are not consulted here.
	/// </summary>
	public bool IsCanAvatarReinforce(bool check_lock = true)
	{
		if( p_uid == 0 )
			return false;
		
		if( IsAvatarItem() == true && _data.p_item_grade >= fcE_ITEM_GRADE.Grade_SR )
			return true;
		
		return false;
	}
	
	public bool IsCanAvatarRankUp(bool check_lock = true)
	{
		if( p_uid == 0 )
			return false;
		
		if( p_is_lock && check_lock)
			return false;

		if( IsDeckEquipedItem() == true )
			return false;	
		
		if( IsAvatarItem() == true && _data.p_item_grade < fcE_ITEM_GRADE.Grade_SR )
			return true;
		
		return false;
	}

	/// <summary>
	/// Any avatar with a nonzero uid qualifies, for both option transfer and shape transfer.
	/// </summary>
	public bool IsCanAvatarTransferOption(bool check_lock = true)
	{
		if( p_uid == 0 )
			return false;

		if( IsAvatarItem() == true )
			return true;
		
		return false;
	}

	public bool IsCanAvatarTransferShape(bool check_lock = true)
	{
		if( p_uid == 0 )
			return false;

		if( IsAvatarItem() == true )
			return true ;
		
		return false;
	}


	/// <summary>
	/// The material must be exactly one grade above the target; for example, a target whose grade
	/// value is 2 needs a material of value 3. The material must also not be the target itself and
	/// must be listed in invne or warehouse.
	/// </summary>
	public bool IsCanArtifactMaterial_RankUp( fcItemInfo taget )
	{
		if( taget == null )
			return false;
		
		if( p_uid == taget.p_uid )
			return false;
		
		if( p_is_lock )
			return false;

		if( IsDeckEquipedItem() == true )
			return false;
		
		if( taget.IsCanArtifactRankUp() == true && _data.p_item_grade == ( taget._data.p_item_grade + 1 ) )
		{
			if( p_list_type == fcItemManager.eListType.invne || p_list_type == fcItemManager.eListType.warehouse )
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Both items must pass IsCanArtifactCombination with the lock check on and must share the same
	/// grade, so locked items cannot pair.
	/// </summary>
	public bool IsCanArtifactMaterial_Combination( fcItemInfo taget )
	{
		if( taget == null )
			return false;
		
		if( p_uid == 0 || p_uid == taget.p_uid )
			return false;

		if( IsDeckEquipedItem() == true )
			return false;
		
		if( taget.IsCanArtifactCombination() == true && IsCanArtifactCombination() == true 
			&& _data.p_item_grade == taget._data.p_item_grade )
		{
			if( p_list_type == fcItemManager.eListType.invne || p_list_type == fcItemManager.eListType.warehouse )
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The material must share the target's grade and have a transcendence level no higher than the
	/// target's; for a target at 2, materials at 0 to 2 pass and 3 fails.
	/// </summary>
	public bool IsCanArtifactMaterial_Transcendence( fcItemInfo taget )
	{
		if( taget == null )
			return false;
		
		if( p_uid == taget.p_uid )
			return false;
		
		if( p_is_lock)
			return false;

		if( IsDeckEquipedItem() == true )
			return false;
		
		if( _transcendence_level <= taget._transcendence_level 
			&& _data.p_item_grade == taget._data.p_item_grade )
		{
			if( p_list_type == fcItemManager.eListType.invne || p_list_type == fcItemManager.eListType.warehouse )
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The target itself passes, as long as it has a uid and no deck; any other item passes only
	/// from the invne list, and its lock is not checked.
	/// </summary>
	public bool IsCanAvatarMaterial( fcItemInfo taget )
	{
		if( taget == null )
			return false;
		
		if( p_uid == 0 )
			return false;

		if( IsDeckEquipedItem() == true )
			return false;
		
		if( p_uid == taget.p_uid )
			return true;
		
		if( p_list_type == fcItemManager.eListType.invne )
			return true;
		
		return false;
	}
	
	public bool IsCombinationMaterial()
	{
		return _data.p_is_combine_material;
	}
	
	public bool IsAlchemyItem()
	{
		return _data.p_is_alchemy_item;
	}

	public bool IsSellItem()
	{
		return _data.p_is_sell_item;
	}

	public bool IsDivideSellItem()
	{
		return _data.p_is_divide_sell_item;
	}

	public bool IsPointItem()
	{
		return _data.p_is_point_item;
	}
	
	public bool IsCanCombinationItem()
	{
		if( p_uid == 0 )
			return false ;
		
		if( _data.p_item_type != fcE_ITEM_TYPE.Equip )
			return false ;

		if( _data._item_combine_group_key == 0 )
			return false ;
		
		return true ;
	}
	
	public bool IsCanExchangeOptionItem()
	{
		if( p_uid == 0 )
			return false ;
		
		if( _data.p_item_type != fcE_ITEM_TYPE.Equip )
			return false ;
		
		if( _data.GetOptionCount() <= 0 )
			return false ;
		
		return true ;
	}
	
	public bool IsCanSell()
	{
		if( p_uid == 0 )
			return false;
		
		if( p_is_lock )
			return false;

		// The Unity object checks treat a missing or destroyed UI as false, so selling is blocked
		// only while the item sits in the smithing UI or the trade market window is active.
		if( fcSingleton<fcUIManager>.Instance.p_smithing_ui && fcSingleton<fcUIManager>.Instance.p_smithing_ui.HasSmithingItemUID(p_uid) )
			return false;
		
		if( fcSingleton<fcUIManager>.Instance.p_trademarket_ui && fcSingleton<fcUIManager>.Instance.p_trademarket_ui.gameObject.activeSelf )
			return false;
		
		// A positive sale price for a quantity of 1 is what finally makes an item sellable.
		if( p_data.GetItemSalesPrice(1) > 0 )
			return true;
		
		return false;
	}
	
	public bool IsUseItem()
	{
		return p_data.p_is_use_item;
	}
	
	public bool IsUseEnterMission()
	{
		return p_data.p_is_use_enter_mission;
	}
	
	public bool IsUseSelectBox()
	{
		return p_data.p_is_use_select_box;
	}

	public fcE_CHARACTER_STAT_TYPE p_ability_type
	{
		get { return _data._ability_type; }
	}

	public int p_ability_value
	{
		get { return _data._ability_value; }
	}
	
	public int p_ability_reinforce
	{
		// The base ability value plus the bonus that the data gives for the current reinforce
		// level.
		get { return _data._ability_value + p_reinforce_value; }
	}

	// 서버 프로퍼티에서 데이터 설정
	public void SetItemProperty(ItemProperty info)
	{
		// _data is looked up before the options are built, because fcItemOption.Set receives it.
		// When option_count is 0, _options is left as it was rather than cleared.
		_uid = info.no;
		_key = info.key;
		_stack_count = info.stack_count ;
		_hero_uid = info.hero_no ;
		_position = info.position;
		_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( _key, fcE_DATAINFO_TYPE.Item );

		_reinforce_level = info.reinforce;
		_transcendence_level = info.transcendence;
		_artifact_exp = info.exp;
		_use_period = info.use_period;
		_state = info.state ;

		if( info.option_count > 0 )
		{
			_options = new fcItemOption[info.option_count] ;

			for( int loop = 0 ; loop < info.option_count ; ++loop )
			{
				_options[ loop ] = new fcItemOption();
				_options[ loop ].Set( info.item_options[ loop ] , _data ) ;
			}	
		}
	}

	public bool IsCanEquip()
	{
		if( p_uid == 0 )
			return false ;
		
		if( _data == null )
			return false ;
		
		if( _data.p_item_type != fcE_ITEM_TYPE.Equip )
			return false ;
		
		if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type != p_data.p_character_type )
			return false ;
			
		return true ;
	}

	public bool IsCanReinforce()
	{
		if( p_uid == 0 )
			return false ;
		
		if( _data == null )
			return false ;
		
		if( _data.p_item_type != fcE_ITEM_TYPE.Equip )
			return false ;
		
		if( p_reinforce_level >= fcSingleton<fcDataManager>.Instance._other_data._max_item_reinforce )
			return false ;
		
		return true ;
	}
	
	public bool IsCanDismantle()
	{
		if( p_uid == 0 )
			return false;

		if( p_is_lock )
			return false;
		
		if( IsEquipItem() == false )
			return false ;

		if( IsDeckEquipedItem() == true )
			return false;
		
		return true ;
	}
	
	public bool IsCanUseItem()
	{
		if( p_uid == 0 )
			return false;
		
		if( IsUseItem() == false )
			return false;
		
		return true;
	}
	
	// 특정 옵션이 완전히 다른 옵션으로 변경되었을 때
	// 주로 장비의 재옵션에 의한 변경 체크
	public void SetReOption( int reoption_no, ItemOption new_option )
	{
		// An index outside the option array is ignored without error.
		if( reoption_no >= 0 && reoption_no < _options.Length )
		{
			_options[ reoption_no ].Set( new_option , _data ) ;
		}
	}
	
	// 일렬 배열 상태에서 옵션의 일부만 변할 때
	// 주로 비율이나 능력치 변화에 의한 것
	public void SetOption( ItemOption new_option )
	{
		// Every slot whose key matches is overwritten; if no slot matches, nothing changes.
		for( int loop = 0 ; loop < _options.Length ; ++loop )
		{
			if( _options[ loop ].p_key == new_option.item_option_no )
			{
				_options[ loop ].Set( new_option , _data ) ;
			}
		}
	}
	
	public void SetOption( ItemOption[] new_options )
	{
		// Only entries that are non-null and have a nonzero item_option_no count. If none qualify,
		// the existing options are kept.
		int option_count = 0 ;
		for( int loop = 0 ; loop < new_options.Length ; ++loop )
		{
			if( new_options[loop] != null && new_options[loop].item_option_no != 0 )
			{
				++option_count ;
			}
		}

		if( option_count > 0 )
		{
			// Only as many slots as valid options are made, and only the valid entries of
			// new_options are copied into them in order.
			_options = new fcItemOption[option_count] ;
			int index = 0 ;
			for( int loop = 0 ; loop < new_options.Length ; ++loop )
			{
				if( new_options[loop] == null || new_options[loop].item_option_no == 0 )
					continue ;
				_options[ index ] = new fcItemOption() ;
				_options[ index ].Set( new_options[loop] , _data ) ;
				++index ;
			}
		}
	}

	public void ExChangeShape( fcDataInfoItem item_info )
	{
		// The swap happens only when the new data has the same item type and the same sub-slot for
		// that type; levels, options and uid are kept and only the key and data change.
		if( item_info.p_item_type != _data.p_item_type
		   || ( item_info.p_item_type == fcE_ITEM_TYPE.Equip 
				&& item_info.p_item_equip_type != _data.p_item_equip_type )
		   || ( item_info.p_item_type == fcE_ITEM_TYPE.Artifact 
				&& item_info.p_item_artifact_type != _data.p_item_artifact_type ) 
		   || ( item_info.p_item_type == fcE_ITEM_TYPE.Avatar
				&& item_info.p_item_avatar_type != _data.p_item_avatar_type ) )
		{
			return ;
		}

		_key = item_info._key ;
		_data = item_info ;
	}

	public void SetReinforce( byte level )
	{
		_reinforce_level = level;
	}
	
	public void SetTranscendence( byte level )
	{
		_transcendence_level = level;
	}

	// 중요문서의 여부를 체크
	public bool IsImportantItem()
	{
		if( IsSellItem() == false )
		{
			// An item is important only if it cannot be sold and is either reinforced or an
			// artifact of Grade_R or higher.
			if ( _reinforce_level > 0 
				|| ( IsArtifactItem() == true && _data.p_item_grade >= fcE_ITEM_GRADE.Grade_R ) )
			{
				return true ;
			}
		}

		return false ;
	}

	// 연구소의 강화 및 등급업에 의한 변경에 따름
	public void SetArtifact_LevelUp( byte level , uint exp )
	{
		if( IsArtifactItem() == true )
		{
			_reinforce_level = level ;
			_artifact_exp = exp ;
		}
	}

	public void SetAvatar_LevelUp( byte level )
	{
		if( IsAvatarItem() == true )
		{
			_reinforce_level = level ;
		}
	}
	
	public void SetArtifact_GradeUp()
	{
		if( IsArtifactItem() == true )
		{
			// Moves to the successor item data and restarts reinforcement at level 0 with 0 exp;
			// transcendence level is kept.
			_key = _data._change_item_key ;
			_data = _data._change_item_data ;
			_reinforce_level = 0 ;
			_artifact_exp = 0 ;
		}
	}

	// 아이템의 덱 소속 변경
	public void SetItemDeck( fcE_ITEM_DECK_TYPE deck_type , bool is_equip_on )
	{
		// Adding a deck that is already present, or removing one that is absent, changes nothing;
		// the sort then keeps the decks in enum order.
		if( is_equip_on == true && _item_deck.Contains( deck_type ) == false )
		{
			_item_deck.Add( deck_type ) ;
		}
		else if( is_equip_on == false && _item_deck.Contains( deck_type ) == true )
		{
			_item_deck.Remove( deck_type ) ;
		}

		// 정렬 순서 유지
		_item_deck.Sort() ;
	}

	// equipment calc
	// 장비의 경우 point를 리턴하는데, 강화에 따라 가변하도록 데이터 계산 반영.
	// battle point 계산 방식 : ( 포인트 + ( ( 생성 옵션만큼 총 1000점 )과 강화레벨에 의한 10점 ( R 등급은 옵션이 없으므로 제외 ) ) )
	public int GetEquipPoint()
	{
		// The base point comes from the data at the current reinforce level; options can only add
		// to it.
		int equip_point = p_data.GetEquipPoint( p_reinforce_level );

		// 전설 이상 등급에 옵션이 있으면 계산
		if( p_data.p_item_grade >= fcE_ITEM_GRADE.Grade_R && p_option_count > 0 )
		{
			// n%당 추가되는 점수 , ( 20% )
			int point_div_count = fcSingleton<fcDataManager>.Instance._other_data._equip_option_rate_battle_point ;

			// n%당 추가 점수(40)
			int point_div = ( 1000 - fcSingleton<fcDataManager>.Instance._other_data._equip_option_min_rate ) / point_div_count ;

			// 현재 옵션의 비율 , 최소 생성율을 뺀다(40).
			int option_rate = GetOptionBattlePointRate() - fcSingleton<fcDataManager>.Instance._other_data._equip_option_min_rate ;

			// Rates are in tenths of a percent, where 1000 means every option is at its max. For
			// example, with a minimum of 200 and a divisor count of 20, point_div is 40, and a
			// rate of 1000 adds (1000 - 200) / 40 = 20 points. Integer division truncates, and
			// rates below the minimum give nothing.
			int equip_add_point = option_rate / point_div ;
			
			// 결과값이 0 이하이면 무시
			if( equip_add_point > 0 )
			{
				equip_point += equip_add_point ;
			}
		}

		return equip_point ;
	}
	
	public int GetOptionBattlePointRate()
	{
		// The divisor is the data's option count for this type at Grade_R, not the number of
		// options the item actually has, so missing options pull the average down.
		int option_count = _data.GetOptionCount(_data.p_item_type, fcE_ITEM_GRADE.Grade_R);
		if( option_count <= 0 )
		{
			return 0 ;
		}

		int all_option_point = 0 ;
		for(int loop = 0 ; loop < p_option_count; ++loop)
		{
			float rate = ((p_options[loop].p_value * 100));

			int value = (int)rate;

			// Each option scores value/max scaled to 10000; for example, p_value 1.5 against max 3
			// gives 150 * 10000 / 300 = 5000.
			all_option_point += ((int)value * 10000) / (int)(p_options[loop].p_data_itemoption._max_value * 100);
		}

		// With two options scoring 5000 and 10000 and a divisor of 2, the average is 7500, which
		// becomes 750 after the rounding below.
		int option_point = all_option_point / option_count ;		// 옵션별 평균을 출력

		// 소숫점 자리수에 의한 반올림
		if( option_point % 10 > 4 )		// 1.1234가 133.4 로 최대옵션 133이므로 133.45까지는 133% 체크
		{
			// Rounds the last digit half-up before dropping it; for example, 7505 becomes 7515 and
			// then 751.
			option_point += 10 ;
		}

		option_point /= 10 ;

		return option_point ;
	}
	
	public float GetOptionRate()
	{
		float all_option_rate = 0 ;
		for(int loop = 0 ; loop < p_option_count; ++loop)
		{
			//소숫점 2째자리에서 반올림하여 1자리예 내남김.
			float rate = (float)System.Math.Round( p_options[loop].p_value, 1);

			// Each option adds its percentage of max after rounding to one decimal; for example,
			// 1.26 rounds to 1.3, and against a max of 2 it adds 65.
			all_option_rate += ((rate*100)/p_options[loop].p_data_itemoption._max_value);
		}
		
		float option_rate = all_option_rate / _data.GetOptionCount(_data.p_item_type, fcE_ITEM_GRADE.Grade_R);		// 옵션별 평균을 출력
		
		return option_rate;
	}

	public static string GetGradeSpriteName( fcE_ITEM_GRADE grade, fcE_ITEM_TYPE type )
	{
		string grade_sprite_name = string.Empty;

		if( type == fcE_ITEM_TYPE.Artifact )
		{
			// The number in the sprite name is the grade value plus one, so the first grade maps
			// to 1; types other than these three get an empty name.
			grade_sprite_name = string.Format( "ArtifactType_Grade{0}" ,(int)grade + 1 );
		}
		else if( type == fcE_ITEM_TYPE.Avatar )
		{
			grade_sprite_name = string.Format( "Grade{0}" , (int)grade + 1 );
		}
		else if( type == fcE_ITEM_TYPE.Equip )
		{
			grade_sprite_name = string.Format( "Equip_Grade{0}" , (int)grade + 1 );
		}

		return grade_sprite_name;
	}
}
