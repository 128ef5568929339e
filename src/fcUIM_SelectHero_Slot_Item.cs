/*
 * Draws one slot of the hero list and handles clicks on it. SetData shows either a hero (icon,
 * name, level, deletion countdown, in-use and leader markers), an empty slot, or a paid slot with
 * its cost. A click on an empty slot opens hero creation. A paid slot asks for confirmation, and a
 * hero waiting for deletion offers a restore. Any other hero first has its equipment requested if
 * none is loaded, and otherwise Select shows it in the main scene and records it in the scene's
 * select_hero.
 */
using UnityEngine;

public class fcUIM_SelectHero_Slot_Item : MonoBehaviour
{
	#region Member Variable
	
	private fcHeroSimpleInfo _data;		// @ Character Data
	private UILabel _name;
	private UITexture _icon;
	private UISprite _using_hero;
	
	// @ Hero Expand Data
	private bool _cash_slot = false;		// @ Cash Slot 은 실제 slot count 보다 높은 slot이다
	/// <summary>
	/// True while the hero is waiting to be deleted, which turns a click into a restore prompt.
	/// </summary>
	private bool _delete = false;			// 삭제대기 중인 Hero
	
	// @ Leader
	private GameObject _leader;

	#endregion
	
	public fcHeroSimpleInfo p_data	{	get { return _data;	}	}
	/// <summary>
	/// Reads the active state of the "Select" sprite, which SetData sets from the hero's _reader
	/// flag.
	/// </summary>
	public bool p_using_hero		{	get { return _using_hero.gameObject.activeSelf;	}	}


	#region MonoBehaviour Function
	
	// Awake
	void Awake()
	{
		fcGameObject.FindComponent<UILabel>( this.gameObject, "Label", ref _name );
		fcGameObject.FindComponent<UITexture>( this.gameObject, "Icon", ref _icon );
		fcGameObject.FindComponent<UISprite>( this.gameObject, "Select", ref _using_hero );
		_leader = fcGameObject.FindChild( this.gameObject, "Leader");
		_leader.gameObject.SetActive(false);
	}

	#endregion
	
	#region Function
	
	public void SetData( object data, bool cash_slot = false )
	{
		// A null value makes this an empty slot.
		_data = (fcHeroSimpleInfo)data;
		// @ Remove Item Slot Expand
		_cash_slot = cash_slot;
		
		// @ UISprite
		UISprite sprite = null;
		fcGameObject.FindComponent<UISprite>( this.gameObject, "Background", ref sprite );
		// The background and cost label are reset on every call, so a slot reused for another
		// state does not keep the paid-slot look.
		sprite.spriteName = "Slot_Normal_3";
		
		// @ Expand Cost Label
		UILabel cost = null;
		fcGameObject.FindComponent<UILabel>( this.gameObject, "Cost", ref cost );
		cost.gameObject.SetActive(false);
		
		// @ Setting
		if( _data != null )		// Hero Info
		{
			fcDataInfoCharacter data_character = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>( _data._key, fcE_DATAINFO_TYPE.Character );
			if( data_character != null )
			{
				// Source
				fcE_CHARACTER_TYPE character_type = data_character._character_type;
				fcSingleton<fcUIManager>.Instance.CreateTexture( _icon, "UIH_" + character_type.ToString(), fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture );
				_icon.color = Color.white;
			}
			// Name
			_name.text = ( data_character != null ? data_character.p_name : "" ) + "\nLv." + _data._level.ToString();
			
			// @ Delete Effect
			if(_data._remain_time > 0)
			{
				_icon.color = Color.gray;
				string remain_time = fcSingleton<fcGameText>.Instance.GetText("GT_Delete_RemainTime");
				remain_time = remain_time.Replace("{time}", fcSingleton<fcGameText>.Instance.GetOnePartTimeString(_data._remain_time));
				_name.text += "\n" + remain_time;
				_delete = true;
			}
			else
			{
				_delete = false;
			}

			// @ Using
			_using_hero.gameObject.SetActive( _data._reader );
		}
		else	// Empty Slot
		{
			_icon.mainTexture = null;
			_name.text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Add_Slot") + "\n";
			
			// @ Cash Slot
			if( cash_slot )
			{
				cost.gameObject.SetActive(true);
				// UISprite - Cash Slot
				sprite.spriteName = "Slot_Normal_4";
				
				// Cost Value
				cost.text = fcSingleton<fcDataManager>.Instance._other_data._hero_slot_expand_cost.ToString();
			}			
			
			// @ Using
			_using_hero.gameObject.SetActive(false);
		}

		// Called last, after _data is assigned. It returns at once for empty slots.
		SetLeaderHero();
	}
	
	#endregion
	
	#region Event
	
	// ClickSlot
	private void OnClick()
	{
		// @ Empty
		if( _data == null )
		{
			// @ Cash Slot
			if( _cash_slot )
			{
				// @ Check Carat
				int buy_cost = fcSingleton<fcDataManager>.Instance._other_data._hero_slot_expand_cost;
				
				// The purchase prompt opens only if ConsumeCarat returns true for the cost.
				if( fcBuyUtil.ConsumeCarat(buy_cost) )
				{
					fcGameText.SetText( "GT_Hero_Add_Cash_Slot" );
					fcGameText.Replace( "{n}", buy_cost.ToString() );
					fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, ConfirmCashSlot);
				}
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_CreateHero);
			}
		}
		else
		{
			if(!_delete)
			{
				// With no equipment loaded, the equipment is requested instead of selecting the
				// hero now.
				if(_data._equip_item_list.Count == 0)
				{
					EquipItemListReq();
				}
				else
				{
					Select();
				}
			}
			else
			{
				// The hero is restored only if OK is pressed in this prompt.
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Cancel_DeleteHero", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, CancelConfirmDelete);
			}
		}
	}

	public void CancelConfirmDelete(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
	{
		if(type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
		{
			if(p_data != null)
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_RestoreHeroReq(p_data._no);
			}
		}
	}
	
	// Confirm Remove Item Slot Expand
	public void ConfirmCashSlot( fcE_MESSAGE_BOX_CONFIRM_TYPE type )
	{
		// Ok
		if( type== fcE_MESSAGE_BOX_CONFIRM_TYPE.OK )
		{
			// Check Carat
			int buy_cost = fcSingleton<fcDataManager>.Instance._other_data._hero_slot_expand_cost;
			
			// The carat check is done again before the expand request is sent.
			if( fcBuyUtil.ConsumeCarat(buy_cost) )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_ExpandItemSlotReq(3, 1);
			}
		}
	}
	
	// Select
	public void Select()
	{
		// @ Change Select Info
		fcSingleton<fcUIManager>.Instance.p_select_hero_ui.select_hero = _data;
		
		if( fcSingleton<fcUIManager>.Instance.p_main_scene_object != null)
		{			
			// @ Clear Hero
			fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.ClearHero();
			
			// @ Set Hero
			fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.SetHero( (fcE_CHARACTER_TYPE)_data._key, _data._equip_item_list );
		}
	}
	
	// SetLeaderHero
	public void SetLeaderHero()
	{
		if( _data == null )
			return;
		
		// A slot that holds the leader also stores its hero as the scene's leader_hero_info.
		bool leader = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_leader_hero_no == _data._no ? true : false;
		if(leader)
		{
			fcSingleton<fcUIManager>.Instance.p_select_hero_ui.leader_hero_info = _data;
		}
		
		_leader.SetActive(leader);
	}

	public void ChangeHeroInfo( fcHeroSimpleInfo info )
	{
		// Resets the slot with the new info as a normal slot, not a paid one, then shows that
		// hero.
		SetData( info );
		Select();
	}
	
	// EquipItemListReq
	public void EquipItemListReq()
	{
		// Needs a hero in this slot, because it reads _data._no.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_CharacterEquipListReq(_data._no);

	}
	#endregion
}
