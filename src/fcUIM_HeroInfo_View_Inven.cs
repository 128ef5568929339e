/*
 * Shows the player's items as a scrolling grid of item slots for the hero inventory, the
 * warehouse, several smithing screens and the trade-market sell popup. A caller picks a view with
 * SetViewType, optionally narrows it with SetItemType or SetItemFilter, and then calls
 * UpdateItemSlots. That call rebuilds _view_items from the item managers, sizes the scroll view
 * and binds each pooled slot through ChangeIndexDelegate. The DisableMaker_* and SetItemMaker
 * methods fill the disable and marker collections that the binding step reads, and each of them
 * repaints right away. A single hidden template slot is shared across instances through a static
 * field and is cloned by the scroll view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_HeroInfo_View_Inven : MonoBehaviour
{
	/// <summary>
	/// Selects which item sources and filters UpdateItemSlots uses, and which count labels
	/// SetViewType shows.
	/// </summary>
	public enum eViewType
	{
		None,
		Inven,
		Smithing_Dismantle,
		Smithing_Reinforce,
		Smithing_Combination,
		Smithing_ExchangeOption,
		Artifact,
		Smithing_Artifact_Reinforce,
		Smithing_Artifact_Combination,
		Smithing_Artifact_RankUp,
		Smithing_Artifact_Trans,
		Smithing_Artifact_Dismantle,
		Warehouse,
		Warehouse_Inven,
		Avatar,
		Smithing_Avatar_Reinforce,
		Smithing_Avatar_RankUp,
		Smithing_Avatar_TransferOption,
		Smithing_Avatar_TransferShape,

		TradeMarket_Sell_Popup,
	}

	/// <summary>
	/// Sub-filter for the Inven view only. UpdateItemSlots ignores it for every other view type.
	/// </summary>
	public enum eFilterType
	{
		Show_All,
		Show_Weapon,
		Show_Armor,
		Show_Accessory,
		Show_Artifacts,
		Show_Consumable,
		Show_Avatar
	}

	public delegate void UpdateCallback();

	private eViewType _view_type;
	private eFilterType _filter_type;
	/// <summary>
	/// Bit mask tested by Check_EnableItemType, where bit n stands for the item type whose enum
	/// value is n. The default 0xffff sets the low 16 bits, so every type whose value is below 16
	/// passes.
	/// </summary>
	private int _enable_item_type = 0xffff;

	private UIScrollView2 _scroll_view;
	private GameObject _btn_add_slot;
	private UISprite _slot_background;

	/// <summary>
	/// Static, so it is shared by every instance. The first instance to wake builds it, and later
	/// instances reuse it as the prototype given to _scroll_view.Init.
	/// </summary>
	private static fcUIM_ItemSlot _base_item_slot;

	/// <summary>
	/// Filtered and sorted items in display order. A scroll entry with Index i shows _view_items[i]
	/// when i &lt; Count and an empty slot otherwise.
	/// </summary>
	private List<fcItemInfo> _view_items = new List<fcItemInfo>();
	private UILabel _label_inventory_name;
	private UILabel _label_inventory_slotcount;
	private UILabel _label_reinforce_slotcount;
	private UILabel _label_reoption_slotcount;
	private UILabel _label_artifact_parts_count;

	/// <summary>
	/// Number of scroll entries, at least the container capacity. Entries at or beyond this index
	/// are hidden by ChangeIndexDelegate.
	/// </summary>
	private int _slot_count;
	private UpdateCallback _on_update;
	private fcUIM_ItemSlot.OnClickCallback _slot_callback;

	/// <summary>
	/// Uids drawn greyed out. Entries build up across DisableMaker_* calls until ClearItemMaker
	/// empties them.
	/// </summary>
	private List<ulong> _lst_disable = new List<ulong>();
	private List<ulong> _lst_unusable = new List<ulong>();
	/// <summary>
	/// Uid to highlight colour, filled by SetItemMaker. Dictionary.Add throws on a duplicate key,
	/// so the same item cannot be marked twice without a ClearItemMaker in between.
	/// </summary>
	private Dictionary<ulong, Color> _lst_maker = new Dictionary<ulong, Color>();

	private void Awake()
	{
		fcGameObject.FindComponent<UIScrollView2>(gameObject, "ScrollView_Inven", ref _scroll_view);
		fcGameObject.FindComponent<UISprite>(gameObject, "Slot_Background", ref _slot_background);
		// The background is hidden here. It is only shown again when this instance becomes the one
		// that builds the shared template.
		_slot_background.gameObject.SetActive(false);

		fcGameObject.FindComponent<UILabel>(gameObject, "Label_InventoryName", ref _label_inventory_name);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_InventoryCount", ref _label_inventory_slotcount);
		_btn_add_slot = fcUIEventButton.EventClick(gameObject, "Btn_AddInventory");

		fcGameObject.FindComponent<UILabel>(gameObject, "Label_ReinforceCount", ref _label_reinforce_slotcount);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_ReoptionCount", ref _label_reoption_slotcount);
		fcGameObject.FindComponent<UILabel>(gameObject, "Label_ArtifactPieceCount", ref _label_artifact_parts_count);

		if (_base_item_slot == null)
		{
			// Stores the background's local position, which is restored after reparenting so the
			// background keeps its offset inside the new slot.
			Vector3 slot_4_scale = _slot_background.transform.localPosition;

			GameObject slot_4_go = fcResourceManager.Instance.LoadPrefabAndInstantiate("UIM_ItemSlot");
			slot_4_go.transform.parent = gameObject.transform;
			slot_4_go.AddComponent<UIListItem>();

			_slot_background.gameObject.SetActive(true);
			// Reparenting the background under the template means every clone made by the scroll
			// view carries its own background.
			_slot_background.transform.parent = slot_4_go.transform;
			_slot_background.transform.localPosition = slot_4_scale;

			_base_item_slot = slot_4_go.GetComponent<fcUIM_ItemSlot>();
			_base_item_slot.gameObject.SetActive(false);
			// The background's scale moves onto the template and the background is reset to one.
			// The product of the two scales stays the same: with a background scale of 0.8, the
			// template becomes 0.8 and the background 1.
			_base_item_slot.transform.localScale = _slot_background.transform.localScale;
			_slot_background.transform.localScale = Vector3.one;
		}
	}


	/// <summary>
	/// Finds the scroll entry whose data index matches and calls the slot click callback on its
	/// slot. Returns false when no entry has that index. SetClickCallback must have run first, or
	/// _slot_callback is null.
	/// </summary>
	public bool Call_SlotCallback(int index)
	{
		ListItem found = _scroll_view.p_items.Find((ListItem item) =>
		{
			return (item.Index == index);
		});

		if (found != null)
		{
			fcUIM_ItemSlot slot = found.Target.GetComponentInChildren<fcUIM_ItemSlot>();
			_slot_callback(slot);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Only searches entries in _scroll_view.p_items. Returns that entry's data index, or -1 when
	/// no entry matches.
	/// </summary>
	public int GetItemIndex(Predicate<ListItem> match)
	{
		ListItem item = _scroll_view.p_items.Find(match);
		if (item != null)
		{
			return item.Index;
		}

		return -1;
	}

	public int GetItemSlotIndexByName(string name)
	{
		// Unlike Call_SlotCallback, this reads the slot component from Target itself, not from its
		// children. It matches the first entry whose item has the given name and a reinforce level
		// below 10.
		ListItem found = _scroll_view.p_items.Find((ListItem item) =>
		{
			fcUIM_ItemSlot slot = item.Target.GetComponent<fcUIM_ItemSlot>();
			if (slot != null && slot.p_item_info != null)
			{
				if(slot.p_item_info.p_data.p_name == name)
				{
					if(slot.p_item_info.p_reinforce_level < 10)
					{
						return true;
					}
				}
			}

			return false;
		});

		if (found != null)
		{
			return found.Index;
		}

		return -1;
	}

	public int GetItemSlotIndexEquip()
	{
		// Returns the data index of the first scroll entry holding an item whose list type is
		// equip, or -1 when there is none.
		ListItem found = _scroll_view.p_items.Find((ListItem item) =>
		{
			fcUIM_ItemSlot slot = item.Target.GetComponent<fcUIM_ItemSlot>();
			if (slot != null && slot.p_item_info != null)
			{
				if (slot.p_item_info.p_list_type == fcItemManager.eListType.equip)
				{
					return true;
				}
			}

			return false;
		});

		if (found != null)
		{
			return found.Index;
		}

		return -1;
	}

	/// <summary>
	/// Stores both callbacks and also puts the slot callback on the shared template.
	/// ChangeIndexDelegate assigns it again to each slot it binds to an item.
	/// </summary>
	public void SetClickCallback(UpdateCallback callback_updata, fcUIM_ItemSlot.OnClickCallback callback_slot)
	{
		_on_update = callback_updata;
		_slot_callback = callback_slot;

		_base_item_slot._on_click_callback = _slot_callback;
	}

	/// <summary>
	/// Looks for the same object by reference in _view_items, so the index matches a scroll entry's
	/// Index. Returns -1 for null or for an item that is not currently listed.
	/// </summary>
	public int GetItemSlotIndex(fcItemInfo iteminfo)
	{
		if (iteminfo == null || _view_items == null)
		{
			return -1;
		}

		return _view_items.FindIndex((fcItemInfo item) => { return (item == iteminfo); });
	}

	/// <summary>
	/// Appends the listed items of the given grade without clearing the caller's list. A null list
	/// is left alone.
	/// </summary>
	public void GetItemByGrade(fcE_ITEM_GRADE grade, ref List<fcItemInfo> lst_items)
	{
		if (lst_items != null)
		{
			foreach (fcItemInfo iteminfo in _view_items)
			{
				if (iteminfo.p_data.p_item_grade == grade)
					lst_items.Add(iteminfo);
			}
		}
	}

	/// <summary>
	/// Counts only real items. This can be less than _slot_count, which also counts empty slots.
	/// </summary>
	public int GetViewItemCount()
	{
		if (_view_items == null)
			return -1;
		return _view_items.Count;
	}

	/// <summary>
	/// Only Warehouse uses warehouse text. Every other view type, Warehouse_Inven included, shows
	/// the hero's inventory name and slot text.
	/// </summary>
	public void ResetUILabel()
	{
		if (_label_inventory_name != null)
		{
			if (_view_type == eViewType.Warehouse)
			{
				_label_inventory_name.text = fcGameText.Instance.GetText("GT_ITEM_BASEVIEW_WAREHOUSE");
			}
			else
			{
				_label_inventory_name.text = fcGameText.Instance.GetText("GT_ITEM_BASEVIEW_INVENTORY");
			}
		}

		if (_label_inventory_slotcount != null)
		{
			if (_view_type == eViewType.Warehouse)
			{
				_label_inventory_slotcount.text = fcPlayerInfo.Instance.GetWarehouseSlotText();
			}
			else
			{
				_label_inventory_slotcount.text = fcPlayerInfo.Instance.m_PlayerHero.GetInvenSlotText();
			}
		}

		if (_label_artifact_parts_count != null)
		{
			// The material count is always looked up in the warehouse manager. The label shows 0
			// when the item is absent there.
			fcItemInfo artifact_piece = fcPlayerInfo.Instance.p_warehouse_item_manamger.FindItem(fcDataManager.Instance._other_data._artifact_ancient_material_key);
			if (artifact_piece == null)
			{
				_label_artifact_parts_count.text = 0.ToString();
			}
			else
			{
				_label_artifact_parts_count.text = artifact_piece._stack_count.ToString();
			}
		}
	}

	/// <summary>
	/// Only Inven, Warehouse and Warehouse_Inven show the slot-count label. Every other listed type
	/// hides all four labels, and None leaves their visibility as it was. Call this before
	/// UpdateItemSlots, since the stored type picks the item sources.
	/// </summary>
	public void SetViewType(eViewType view_type)
	{
		_view_type = view_type;

		if (_view_type == eViewType.Inven)
		{
			_label_inventory_slotcount.gameObject.SetActive(true);
			_label_reinforce_slotcount.gameObject.SetActive(false);
			_label_reoption_slotcount.gameObject.SetActive(false);
			_label_artifact_parts_count.gameObject.SetActive(false);
		}
		else if (_view_type == eViewType.Warehouse ||
			_view_type == eViewType.Warehouse_Inven)
		{
			_label_inventory_slotcount.gameObject.SetActive(true);
			_label_reinforce_slotcount.gameObject.SetActive(false);
			_label_reoption_slotcount.gameObject.SetActive(false);
			_label_artifact_parts_count.gameObject.SetActive(false);
		}
		else if (_view_type == eViewType.Artifact)
		{
			_label_inventory_slotcount.gameObject.SetActive(false);
			_label_reinforce_slotcount.gameObject.SetActive(false);
			_label_reoption_slotcount.gameObject.SetActive(false);
			_label_artifact_parts_count.gameObject.SetActive(false);
		}

		else if (_view_type == eViewType.Smithing_Artifact_Reinforce
			|| _view_type == eViewType.Smithing_Artifact_RankUp
			|| _view_type == eViewType.Smithing_Artifact_Combination
			|| _view_type == eViewType.Smithing_Artifact_Trans)
		{
			_label_inventory_slotcount.gameObject.SetActive(false);
			_label_reinforce_slotcount.gameObject.SetActive(false);
			_label_reoption_slotcount.gameObject.SetActive(false);
			_label_artifact_parts_count.gameObject.SetActive(false);
		}
		else if (_view_type == eViewType.Smithing_Dismantle
			|| _view_type == eViewType.Smithing_Reinforce
			|| _view_type == eViewType.Smithing_ExchangeOption
			|| _view_type == eViewType.Smithing_Combination)
		{
			_label_inventory_slotcount.gameObject.SetActive(false);
			_label_reinforce_slotcount.gameObject.SetActive(false);
			_label_reoption_slotcount.gameObject.SetActive(false);
			_label_artifact_parts_count.gameObject.SetActive(false);
		}
		else if (_view_type == eViewType.Smithing_Artifact_Dismantle)
		{
			_label_inventory_slotcount.gameObject.SetActive(false);
			_label_reinforce_slotcount.gameObject.SetActive(false);
			_label_reoption_slotcount.gameObject.SetActive(false);
			_label_artifact_parts_count.gameObject.SetActive(false);
		}
		else if (_view_type == eViewType.Avatar
			|| _view_type == eViewType.Smithing_Avatar_Reinforce
			|| _view_type == eViewType.Smithing_Avatar_RankUp
			|| _view_type == eViewType.Smithing_Avatar_TransferOption
			|| _view_type == eViewType.Smithing_Avatar_TransferShape)
		{
			_label_inventory_slotcount.gameObject.SetActive(false);
			_label_reinforce_slotcount.gameObject.SetActive(false);
			_label_reoption_slotcount.gameObject.SetActive(false);
			_label_artifact_parts_count.gameObject.SetActive(false);
		}
		else if (_view_type == eViewType.TradeMarket_Sell_Popup)
		{
			_label_inventory_slotcount.gameObject.SetActive(false);
			_label_reinforce_slotcount.gameObject.SetActive(false);
			_label_reoption_slotcount.gameObject.SetActive(false);
			_label_artifact_parts_count.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Setting the type mask also resets the Inven sub-filter to Show_All.
	/// </summary>
	public void SetItemType(int item_type)
	{
		_enable_item_type = item_type;

		_filter_type = eFilterType.Show_All;
	}

	/// <summary>
	/// Takes effect at the next UpdateItemSlots and is read only in the Inven view.
	/// </summary>
	public void SetItemFilter(eFilterType type)
	{
		_filter_type = type;
	}

	/// <summary>
	/// Shifts 1 left by the enum value and tests that bit. For example, a type value of 3 gives
	/// mask 8, and any odd-free mask without bit 3 rejects it.
	/// </summary>
	public bool Check_EnableItemType(fcE_ITEM_TYPE type)
	{
		if ((((int)0x01 << (int)type) & _enable_item_type) == 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Rebuilds the list from scratch. An inactive object returns early, which leaves the previous
	/// _view_items and scroll state untouched. With reset_pos true the scroll view goes back to its
	/// start; otherwise the scroll view's UpdatePosition runs.
	/// </summary>
	public void UpdateItemSlots(bool reset_pos = false)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		_view_items.Clear();
		_lst_unusable.Clear();

		if (_view_type == eViewType.Inven)
		{
			// Passing fcE_ITEM_TYPE.None here fetches the whole inventory, which the sub-filter
			// then narrows.
			var item_array = fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.None);
			foreach (var item in item_array)
			{
				if(_filter_type == eFilterType.Show_All)
				{
					_view_items.Add(item);
				}
				else if (_filter_type == eFilterType.Show_Weapon)
				{
					// As coded, the weapon filter also admits Gloves and Boots, not just Weapon
					// and SubWeapon.
					if (item.p_data.p_item_type == fcE_ITEM_TYPE.Equip)
					{
						if (item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Weapon
							|| item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.SubWeapon
							|| item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Gloves
							|| item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Boots
							)
						{ 
							_view_items.Add(item);
						}
					}
				} 
				else if (_filter_type == eFilterType.Show_Armor)
				{
					if (item.p_data.p_item_type == fcE_ITEM_TYPE.Equip)
					{
						if (item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Chest
							|| item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Shoulder
							|| item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Helmet
							)
						{ 
							_view_items.Add(item);
						}
					}
				}
				else if (_filter_type == eFilterType.Show_Accessory)
				{
					if (item.p_data.p_item_type == fcE_ITEM_TYPE.Equip)
					{
						if (item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Bracelet
							|| item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Necklace
							|| item.p_data.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Ring
							)
						{ 
							_view_items.Add(item);
						}
					}
				}
				else if(_filter_type == eFilterType.Show_Consumable)
				{
					if (item.p_data.p_item_type == fcE_ITEM_TYPE.Consumable)
					{
						_view_items.Add(item);
					}
				}
				else if (_filter_type == eFilterType.Show_Artifacts)
				{
					if (item.p_data.p_item_type == fcE_ITEM_TYPE.Artifact)
					{
						_view_items.Add(item);
					}
				}
				else if (_filter_type == eFilterType.Show_Avatar)
				{
					if (item.p_data.p_item_type == fcE_ITEM_TYPE.Avatar)
					{
						_view_items.Add(item);
					}
				}

			}
		}
		else if (_view_type == eViewType.Avatar)
		{
			var item_array = fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.None);
			foreach (var item in item_array)
			{
				if (item.IsAvatarItem())
					_view_items.Add(item);
			}
		}
		else if(_view_type == eViewType.Artifact)
		{
			var item_array = fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.None);
			foreach (var item in item_array)
			{
                if (item.IsArtifactItem())
                    _view_items.Add(item);
			}
		}

		else if (_view_type == eViewType.Smithing_Artifact_Reinforce)
		{
			// Reinforce and RankUp take every artifact from the warehouse, equipped items and the
			// inventory, without filtering. Which items are usable is decided later by
			// DisableMaker_*.
			List<fcItemInfo> lst_artifact = new List<fcItemInfo>();
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_hero_equip_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));

			foreach (var item in lst_artifact)
			{
				_view_items.Add(item);
			}
		}
		else if (_view_type == eViewType.Smithing_Artifact_RankUp)
		{
			List<fcItemInfo> lst_artifact = new List<fcItemInfo>();
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_hero_equip_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));

			foreach (var item in lst_artifact)
			{
				_view_items.Add(item);
			}
		}
		else if (_view_type == eViewType.Smithing_Artifact_Combination)
		{
			List<fcItemInfo> lst_artifact = new List<fcItemInfo>();
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_hero_equip_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));

			foreach (var item in lst_artifact)
			{
				// Combination lists only artifacts already at or above the maximum reinforce
				// level.
				if(item.p_reinforce_level >= fcDataManager.Instance._other_data._max_artifact_reinforce)
				{
					_view_items.Add(item);
				}
			}
		}
		else if (_view_type == eViewType.Smithing_Artifact_Trans)
		{
			List<fcItemInfo> lst_artifact = new List<fcItemInfo>();
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_hero_equip_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));

			foreach (var item in lst_artifact)
			{
				if (item.p_data.p_item_grade >= fcE_ITEM_GRADE.Grade_A)
				{
					_view_items.Add(item);
				}
			}
		}
		else if (_view_type == eViewType.Smithing_Artifact_Dismantle)
		{
			// Dismantle leaves out equipped artifacts, and Trans includes them. Both keep only
			// Grade_A and above.
			List<fcItemInfo> lst_artifact = new List<fcItemInfo>();
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));
			lst_artifact.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Artifact));

			foreach (var item in lst_artifact)
			{
				if (item.p_data.p_item_grade >= fcE_ITEM_GRADE.Grade_A)
				{
					_view_items.Add(item);
				}
			}
		}

		else if (_view_type == eViewType.Smithing_Dismantle)
		{
			// Equipment dismantling also skips equipped items. Like the other equipment smithing
			// views, it drops gear for a different character type than the current hero.
			List<fcItemInfo> lst_equip = new List<fcItemInfo>();
			lst_equip.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));

			foreach (var item in lst_equip)
			{
				if (item.p_data.p_character_type != fcPlayerInfo.Instance.m_PlayerHero.p_character_type)
					continue;

				_view_items.Add(item);
			}
		}
		else if (_view_type == eViewType.Smithing_Reinforce)
		{
			List<fcItemInfo> lst_equip = new List<fcItemInfo>();
			lst_equip.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_hero_equip_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));

			foreach (var item in lst_equip)
			{
				if (item.p_data.p_character_type != fcPlayerInfo.Instance.m_PlayerHero.p_character_type)
					continue;

				_view_items.Add(item);
			}
		}
		else if (_view_type == eViewType.Smithing_ExchangeOption)
		{
			List<fcItemInfo> lst_equip = new List<fcItemInfo>();
			lst_equip.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_hero_equip_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));

			foreach (var item in lst_equip)
			{
				// Items whose data reports no options cannot appear in the option exchange list.
				if (item.p_data.GetOptionCount() <= 0)
					continue;

				if (item.p_data.p_character_type != fcPlayerInfo.Instance.m_PlayerHero.p_character_type)
					continue;

				_view_items.Add(item);
			}
		}
		else if (_view_type == eViewType.Smithing_Combination)
		{
			List<fcItemInfo> lst_equip = new List<fcItemInfo>();
			lst_equip.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_hero_equip_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));

			foreach (var item in lst_equip)
			{
				if (item.IsCanCombinationItem() && item.p_data.p_character_type == fcPlayerInfo.Instance.m_PlayerHero.p_character_type)
					_view_items.Add(item);
			}
		}

		else if (_view_type == eViewType.Smithing_Avatar_Reinforce)
		{
			List<fcItemInfo> lst_equip = new List<fcItemInfo>();
			lst_equip.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_hero_equip_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));

			foreach (var item in lst_equip)
			{
				// 에픽 이상
				if (item.p_data.p_item_grade < fcE_ITEM_GRADE.Grade_A) continue;

				// 캐릭터별 아바타 쳐내기
				if (item.p_data.p_character_type != fcPlayerInfo.Instance.m_PlayerHero.p_character_type)
				{
					continue;
				}

				_view_items.Add(item);
			}
		}
		else if (_view_type == eViewType.Smithing_Avatar_RankUp)
		{
			List<fcItemInfo> lst_equip = new List<fcItemInfo>();
			lst_equip.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));

			foreach (var item in lst_equip)
			{
				// 에픽 미만만 가능
				if (item.p_data.p_item_grade >= fcE_ITEM_GRADE.Grade_A) continue;

				// 캐릭터별 아바타 쳐내기
				if (item.p_data.p_character_type != fcPlayerInfo.Instance.m_PlayerHero.p_character_type)
					continue;

				_view_items.Add(item);
			}
		}
		else if (_view_type == eViewType.Smithing_Avatar_TransferOption)
		{
			List<fcItemInfo> lst_equip = new List<fcItemInfo>();
			lst_equip.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_hero_equip_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));
		
			foreach (var item in lst_equip)
			{
				// 에픽 이상만 가능
				if (item.p_data.p_item_grade < fcE_ITEM_GRADE.Grade_A) continue;

				// 캐릭터별 아바타 쳐내기
				if (item.p_data.p_character_type != fcPlayerInfo.Instance.m_PlayerHero.p_character_type)
					continue;

				_view_items.Add(item);
			}
		}
		else if (_view_type == eViewType.Smithing_Avatar_TransferShape)
		{
			List<fcItemInfo> lst_equip = new List<fcItemInfo>();
			lst_equip.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));
			lst_equip.AddRange(fcPlayerInfo.Instance.p_hero_equip_manamger.GetItemArray(fcE_ITEM_TYPE.Avatar));

			foreach (var item in lst_equip)
			{
				// 에픽 이상만 가능
				if (item.p_data.p_item_grade < fcE_ITEM_GRADE.Grade_A) continue;

				// 캐릭터별 아바타 쳐내기
				if (item.p_data.p_character_type != fcPlayerInfo.Instance.m_PlayerHero.p_character_type)
					continue;

				_view_items.Add(item);
			}
		}

		else if(_view_type == eViewType.TradeMarket_Sell_Popup)
		{
			// The sell popup combines inventory and warehouse items and keeps only tradable ones.
			List<fcItemInfo> current_items = new List<fcItemInfo>();
			current_items.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.None));
			current_items.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.None));

			foreach(var item in current_items)
			{
				if(item.p_data.p_is_tradable == true)
				{
					_view_items.Add(item);
				}
			}
		}

		else if (_view_type == eViewType.Warehouse)
		{
			_view_items.AddRange(fcPlayerInfo.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.None));
		}
		else if (_view_type == eViewType.Warehouse_Inven)
		{
			List<fcItemInfo> lst_item = new List<fcItemInfo>();
			lst_item.AddRange(fcPlayerInfo.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.None));
			foreach (var item in lst_item)
			{
				// Warehouse_Inven lists inventory items that the data allows to move into the
				// warehouse.
				if (item.p_data.p_is_can_move_warehouse)
					_view_items.Add(item);
			}
		}


		// Sorting comes after all sources are merged. The order in which managers were added does
		// not set the display order, except where the comparer reports ties.
		_view_items.Sort(fcItemManager.CompareEquipItem);

		int slot_size = 0;
		// Capacity comes from the warehouse only for Warehouse. Every other view, including
		// smithing views that merge warehouse and equipped items, uses the hero's inventory
		// maximum.
		if (_view_type == eViewType.Warehouse)
		{
			slot_size = fcPlayerInfo.Instance.p_base_info._warehouse_slot_size;
		}
		else
		{
			slot_size = (int)fcPlayerInfo.Instance.m_PlayerHero.p_info_max_inven;
		}

		// The slot count is the larger of the item count and the capacity. For example, 30 items
		// with capacity 40 gives 40 slots, 10 of them empty, while 45 items with capacity 40 gives
		// 45 slots.
		_slot_count = (_view_items.Count > slot_size ? _view_items.Count : slot_size);
		// Init comes before positioning and before UpdateScrollItem, so the pooled entries exist
		// when they are bound.
		_scroll_view.Init(_slot_count, ChangeIndexDelegate, _base_item_slot.gameObject);
		
		if (reset_pos)
		{
			_scroll_view.ResetPosition();
		}
		else
		{
			_scroll_view.UpdatePosition();
		}

		ResetUILabel();
		UpdateScrollItem();

		// The update callback runs after the slots are bound, so it can rely on the indices and
		// marker lists.
		if (_on_update != null)
		{
			_on_update();
		}

		if (fcUIManager.Instance.p_base_view != null)
		{
			fcUIManager.Instance.p_base_view.Check_Notify();
		}
	}

	/// <summary>
	/// Clears every disable and highlight state and repaints the current slots without rebuilding
	/// _view_items.
	/// </summary>
	public void ClearItemMaker()
	{
		_lst_maker.Clear();
		_lst_disable.Clear();
		_lst_unusable.Clear();
		UpdateScrollItem();
	}

	/// <summary>
	/// With the default none, every listed item is disabled. With a list type, only items in that
	/// list are disabled.
	/// </summary>
	public void DisableMaker(fcItemManager.eListType type = fcItemManager.eListType.none)
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{ 
			if (_view_items[i] == null)
				continue;
			else if (type != fcItemManager.eListType.none)
			{
				if(_view_items[i].p_list_type != type)
				{
					continue;
				}
			}

			_lst_disable.Add(_view_items[i].p_uid);
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// Disables each listed item that reports it cannot be dismantled. The argument is not read.
	/// </summary>
	public void DisableMaker_Dismantle(fcItemInfo taget)
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == null)
				continue;

			if (!_view_items[i].IsCanDismantle())
			{
				_lst_disable.Add(_view_items[i].p_uid);
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// With no target, it disables items that cannot serve as a transcendence base. With a target,
	/// it disables items that are not valid material for it or that have a different key.
	/// </summary>
	public void DisableMaker_ArtifactTrans(fcItemInfo taget)
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == null)
				continue;

			if (taget == null && !_view_items[i].IsCanArtifactTrans(true))
			{
				_lst_disable.Add(_view_items[i].p_uid);
			}
			else if (taget != null)
			{
				if (!_view_items[i].IsCanArtifactMaterial_Transcendence(taget) || taget.p_key != _view_items[i].p_key)
				{
					_lst_disable.Add(_view_items[i].p_uid);
				}
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// With no target, it disables items that cannot be ranked up. With a target, it disables items
	/// that are not valid rank-up material for it.
	/// </summary>
	public void DisableMaker_ArtifactRankUp(fcItemInfo taget)
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == null)
				continue;

			if (taget == null && !_view_items[i].IsCanArtifactRankUp())
			{
				_lst_disable.Add(_view_items[i].p_uid);
			}
			else if (taget != null && !_view_items[i].IsCanArtifactMaterial_RankUp(taget))
			{
				_lst_disable.Add(_view_items[i].p_uid);
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// With no target, it disables items that cannot start a combination. With a target, it
	/// disables items that are not valid combination material for it.
	/// </summary>
	public void DisableMaker_ArtifactCombination(fcItemInfo taget)
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == null)
				continue;

			if (taget == null && !_view_items[i].IsCanArtifactCombination(true))
			{
				_lst_disable.Add(_view_items[i].p_uid);
			}
			else if (taget != null && !_view_items[i].IsCanArtifactMaterial_Combination(taget))
			{
				_lst_disable.Add(_view_items[i].p_uid);
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// Disables each listed artifact that reports it cannot be dismantled.
	/// </summary>
	public void DisableMaker_ArtifactDismantle()
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == null)
				continue;

			if (!_view_items[i].IsCanArtifactDismantle(true))
			{
				_lst_disable.Add(_view_items[i].p_uid);
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// Does nothing without a target. With one, it disables materials of a higher grade than the
	/// target and items that are not valid reinforce material.
	/// </summary>
	public void DisableMaker_ArtifactReinforce(fcItemInfo taget)
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == null)
				continue;

			if (taget != null)
			{
				if (taget.p_data.p_item_grade < _view_items[i].p_data.p_item_grade ||
					!_view_items[i].IsCanArtifactMaterial_Reinforce())
				{
					_lst_disable.Add(_view_items[i].p_uid);
				}
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// Does nothing without a target. With one, it disables items below Grade_B and items that are
	/// not valid avatar material for the target.
	/// </summary>
	public void DisableMaker_AvatarReinforceOption(fcItemInfo taget)
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == null)
				continue;

			if (taget != null)
			{
				if (_view_items[i].p_data.p_item_grade < fcE_ITEM_GRADE.Grade_B ||
					!_view_items[i].IsCanAvatarMaterial(taget))
				{
					_lst_disable.Add(_view_items[i].p_uid);
				}
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// The two checks cannot both fire, because the target is either null or not. With a target,
	/// the material must be the same grade and valid avatar material.
	/// </summary>
	public void DisableMaker_AvatarRankUp(fcItemInfo taget)
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == null)
				continue;

			if (taget == null && !_view_items[i].IsCanAvatarRankUp(true))
			{
				_lst_disable.Add(_view_items[i].p_uid);
			}
			if (taget != null)
			{
				if (taget.p_data.p_item_grade != _view_items[i].p_data.p_item_grade ||
					!_view_items[i].IsCanAvatarMaterial(taget)) 
				{
					_lst_disable.Add(_view_items[i].p_uid);
				}
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// With a target, a material must match its grade, avatar type and character type, and must
	/// also be valid avatar material.
	/// </summary>
	public void DisableMaker_AvatarTransferOption(fcItemInfo taget)
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == null)
				continue;

			if (taget != null)
			{
				if (taget.p_data.p_item_grade != _view_items[i].p_data.p_item_grade ||
					taget.p_data.p_item_avatar_type != _view_items[i].p_data.p_item_avatar_type || 
					!_view_items[i].IsCanAvatarMaterial(taget)||
					taget.p_data.p_character_type != _view_items[i].p_data.p_character_type)
				{
					_lst_disable.Add(_view_items[i].p_uid);
				}
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// With no target, it disables items that cannot have options exchanged. With a target, a
	/// material must share both the equip type and the key.
	/// </summary>
	public void DisableMaker_ExchangeOption(fcItemInfo taget)
	{
		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == null)
				continue;

			if (taget == null && !_view_items[i].IsCanExchangeOptionItem())
			{
				_lst_disable.Add(_view_items[i].p_uid);
			}
			if (taget != null)
			{
				if (taget.p_data.p_item_equip_type != _view_items[i].p_data.p_item_equip_type ||
					taget.p_key != _view_items[i].p_key)
				{
					_lst_disable.Add(_view_items[i].p_uid);
				}
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// Matches by reference, so only an object that is currently listed gets a highlight. A null
	/// item or one not in the list adds nothing.
	/// </summary>
	public void SetItemMaker(fcItemInfo maker_item, Color color)
	{
		if (maker_item == null)
			return;

		for (int i = 0; i < _view_items.Count; ++i)
		{
			if (_view_items[i] == maker_item)
			{
				_lst_maker.Add(_view_items[i].p_uid, color);
			}
		}
		UpdateScrollItem();
	}

	/// <summary>
	/// Binds one pooled scroll entry to data index. It is called by the scroll view while scrolling
	/// and by UpdateScrollItem after state changes. Indices past _slot_count are hidden. Indices
	/// past the item count show an empty slot.
	/// </summary>
	private void ChangeIndexDelegate(ListItem lst_item, int index)
	{
		if (index >= _slot_count)
		{
			lst_item.Target.SetActive(false);
		}
		else
		{
			lst_item.Target.SetActive(true);
		}

		fcUIM_ItemSlot item_slot = lst_item.Target.GetComponentInChildren<fcUIM_ItemSlot>();
		if (item_slot == null)
			return;

		// Each entry takes the template's scale, which Awake copied from the original background.
		lst_item.Target.transform.localScale = _base_item_slot.transform.localScale;
		if (_view_items.Count > index)
		{
			item_slot._on_click_callback = _slot_callback;

			fcItemInfo iteminfo = _view_items[index];
			item_slot.SetItem(iteminfo);
			item_slot.SetNewMarker(iteminfo.p_is_new_item);
			if (iteminfo.p_list_type == fcItemManager.eListType.equip || iteminfo.IsDeckEquipedItem())
				item_slot.SetEquipMarker(true);

			// The slot is greyed out when its uid appears in either disable list.
			item_slot.SetDisable(_lst_disable.Contains(iteminfo.p_uid) || _lst_unusable.Contains(iteminfo.p_uid));
            // The marker is reset to off and white when there is no entry, so a recycled slot does
            // not keep an earlier item's highlight.
            if (_lst_maker.ContainsKey(iteminfo.p_uid))
            {
                item_slot.SetMarker(true, _lst_maker[iteminfo.p_uid]);
            }
            else
            {
                item_slot.SetMarker(false, Color.white);
            }

			// Items bound to a character type other than the current hero get a red tint. A type
			// of None means the item fits any hero.
			if (item_slot.p_item_info.p_data.p_character_type != fcE_CHARACTER_TYPE.None &&
				item_slot.p_item_info.p_data.p_character_type != fcPlayerInfo.Instance.m_PlayerHero.p_character_type)
			{
				item_slot.SetDisableColor(true, Color.red);
			}

			// Only usable items are checked. Those the player currently cannot use are flagged
			// unusable.
			if(iteminfo.IsUseItem())
			{
				if(!iteminfo.IsCanUseItem())
				{
					item_slot.SetUnusable(true);
				}
			}
		}
		else
		{
			item_slot.SetItem(null);
		}
	}

	private void UpdateScrollItem()
	{
		// Rebinds every pooled entry from the current lists without calling Init again. That is
		// enough after disable or marker changes, but not after _view_items changes size.
		foreach (ListItem item in _scroll_view.p_items)
		{
			ChangeIndexDelegate(item, item.Index);
		}
	}

	/// <summary>
	/// Handles the add-slot button. The inventory branch covers Inven and Warehouse_Inven, and the
	/// warehouse branch covers Warehouse. Every other view type does nothing.
	/// </summary>
	private void Event_Click(string event_name)
	{
		if (event_name == _btn_add_slot.name)
		{
			// 인벤 슬롯 확장
			if (_view_type == eViewType.Inven || _view_type == eViewType.Warehouse_Inven)
			{
				// Returns silently when the player's VIP level has no data for this content type.
				var vip_inven_equipment = fcDataManager.Instance.GetVipContentsData(fcPlayerInfo.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.InventorySlotPurchaseRight);
				if (vip_inven_equipment == null)
				{
					return;
				}

				// Once the hero's capacity reaches the configured maximum, only the limit message
				// is shown.
				if(fcDataManager.Instance._other_data._max_inven_slot <= fcPlayerInfo.Instance.m_PlayerHero.p_info_max_inven)
				{
					fcUIManager.Instance.p_message_box.ShowMessage(fcGameText.Instance.GetText("GT_Inven_Add_Item_Slot_LIMIT"));
					return;
				}

				// 새로 변경될 슬롯 사이즈
				int expected_slot_limit = (int)fcPlayerInfo.Instance.m_PlayerHero.p_info_max_inven + 4;
				// VIP에 의해 확장될 수 있는 양(TOTAL)
				int possible_slot_limit = fcDataManager.Instance._other_data._default_inven_slot + (vip_inven_equipment._int * 4);

				// VIP 할당량 보다 요구량이 많을 경우...Pass
				if (possible_slot_limit < expected_slot_limit)
				{
					fcGameText.SetText("GT_Inven_Add_Item_Slot_VIP");
					fcGameText.Append("\n" + fcGameText.Instance.GetText("GT_Vip_Level_Up_Please"));
					fcUIManager.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text);
					return;
				}
				// 개수를 늘려서 보내자...
				int msg_count = (possible_slot_limit - (int)fcPlayerInfo.Instance.m_PlayerHero.p_info_max_inven) / 4;
				string msg = fcGameText.Instance.GetText("GT_Inven_Add_Item_Slot").Replace("{Cost}", fcDataManager.Instance._other_data._inven_slot_expand_cost.ToString());
				// The counting box gets the cost per step and the step count. The count chosen by
				// the player goes to the expand request.
				fcUIManager.Instance.p_counting_box.Show(msg, fcE_REWARD_TYPE.CaratReward, fcDataManager.Instance._other_data._inven_slot_expand_cost, msg_count, (count) =>
				{
					fcNetManager.Instance.m_PacketHandler_System.Packet_ExpandItemSlotReq(1, count);
				});
			}
			// 창고 인벤 슬롯 확장
			else if (_view_type == eViewType.Warehouse)
			{
				// The warehouse branch reads the same VIP content type as the inventory branch,
				// but uses warehouse defaults, limits and cost.
				var vip_warehouse_equipment = fcDataManager.Instance.GetVipContentsData(fcPlayerInfo.Instance.p_base_info._vip, fcE_VIP_CONTENTS_TYPE.InventorySlotPurchaseRight);
				if (vip_warehouse_equipment == null)
				{
					return;
				}

				if (fcDataManager.Instance._other_data._max_warehouse_slot <= fcPlayerInfo.Instance.p_info_max_warehouse)
				{
					fcUIManager.Instance.p_message_box.ShowMessage(fcGameText.Instance.GetText("GT_Warehouse_Add_Item_Slot_LIMIT"));
					return;
				}

				// 새로 변경될 슬롯 사이즈
				int expected_slot_limit = fcPlayerInfo.Instance.p_info_max_warehouse + 4;
				// VIP에 의해 확장될 수 있는 양(TOTAL)
				int possible_slot_limit = fcDataManager.Instance._other_data._default_warehouse_slot + (vip_warehouse_equipment._int * 4);

				// VIP 할당량 보다 요구량이 많을 경우...Pass
				if (possible_slot_limit < expected_slot_limit)
				{
					fcGameText.SetText("GT_Inven_Add_Item_Slot_VIP");
					fcGameText.Append("\n" + fcGameText.Instance.GetText("GT_Vip_Level_Up_Please"));
					fcUIManager.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text);
					return;
				}
				// 개수를 늘려서 보내자...
				int msg_count = (possible_slot_limit - fcPlayerInfo.Instance.p_info_max_warehouse) / 4;
				string msg = fcGameText.Instance.GetText("GT_Warehouse_Add_Item_Slot").Replace("{Cost}", fcDataManager.Instance._other_data._warehouse_slot_expand_cost.ToString());
				// Mirrors the inventory flow but passes the warehouse cost and 2 as the first
				// argument of the expand request.
				fcUIManager.Instance.p_counting_box.Show(msg, fcE_REWARD_TYPE.CaratReward, fcDataManager.Instance._other_data._warehouse_slot_expand_cost, msg_count, (count) =>
				{
					fcNetManager.Instance.m_PacketHandler_System.Packet_ExpandItemSlotReq(2, count);
				});
			}
		}
	}
}
