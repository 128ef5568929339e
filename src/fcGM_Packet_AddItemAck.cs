/*
 * Applies a server acknowledgement that an item was added. SetData, fed either raw packet bytes or
 * an ItemProperty, builds the item, snapshots the player's VIP level and works out how many units
 * were gained. Update later files the item into one of three item lists and refreshes whichever
 * screens the change reason and current UI type call for. Both methods route by the same rule, so
 * the gain is measured against the list the item ends up in.
 */
using UnityEngine;

public class fcGM_Packet_AddItemAck : fcGameMessage
{
    private fcItemInfo _new_item;
    private fcE_CHANGE_ITEM_REASON _reason;
    /// <summary>
    /// Units gained by this ack, not the new stack total.
    /// </summary>
    private int _add_item_count;
    /// <summary>
    /// VIP level as read when SetData ran; Update compares it with the current level to tell
    /// whether this addition raised VIP.
    /// </summary>
    private int _vip;

    public fcGM_Packet_AddItemAck()
    {
    }

    public fcGM_Packet_AddItemAck(ItemProperty item_property, fcE_CHANGE_ITEM_REASON reason)
    {
        SetData(item_property, reason);
    }

    public void SetData(ItemProperty item_property, fcE_CHANGE_ITEM_REASON reason)
    {
        _new_item   = new fcItemInfo(item_property);
        _reason     = reason;
        _vip        = fcPlayerInfo.Instance.p_base_info._vip;
        int item_cnt = 0;
        fcItemInfo info = null;
        // Look up the existing stack in the same list Update will add to: other items first, then
        // a hero uid of 0 for the warehouse, else the inventory.
        if (_new_item.p_data.p_is_other_item)
        {
            info = fcPlayerInfo.Instance.p_other_item_manamger.FindItem(item_property.key);
        }
        else if (_new_item.p_hero_uid == 0)
        {
            info = fcPlayerInfo.Instance.p_warehouse_item_manamger.FindItem(item_property.key);
        }
        else
        {
            info = fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(item_property.key);
        }

        if(info != null)
        {
            item_cnt = (int)info._stack_count;
        }

        // The packet carries the new stack total, so the gain is that minus what is already held:
        // a held stack of 10 and a reported 13 give 3, and with no existing entry the whole stack
        // counts. It is measured here, before Update's AddItem call changes the list.
        _add_item_count = (int)_new_item._stack_count - item_cnt;
    }
    
    public override void SetData(byte[] pData)
    {
        fcPacket_AddItemAck packet = new fcPacket_AddItemAck();
        packet.ByteToPacket(pData);

        // Decodes the packet and reuses the ItemProperty path, so both entry points fill the same
        // fields.
        SetData(packet.item, (fcE_CHANGE_ITEM_REASON)packet.reason);
    }

    public override bool Update()
    {
        if (_new_item.p_data.p_is_other_item)
        {
            fcPlayerInfo.Instance.p_other_item_manamger.AddItem(_new_item);
        }
        else if (_new_item.p_hero_uid == 0)
        {
            fcPlayerInfo.Instance.p_warehouse_item_manamger.AddItem(_new_item);
        }
        else
        {
            fcPlayerInfo.Instance.p_inven_item_manamger.AddItem(_new_item);
        }

        // A VIP level higher now than at SetData time shows the VIP popup.
        if (_vip < fcPlayerInfo.Instance.p_base_info._vip)
        {
            fcUIManager.Instance.p_reward_popup.ShowVIP();
        }

        // Each reason refreshes only the view tied to it, and only in the main scene with the
        // matching UI type id current.
        if (_reason == fcE_CHANGE_ITEM_REASON.ADD_PURCHASE)
        {
            if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcUIManager.Instance.m_iCurUIType == 57)
            {
                if (fcUIManager.Instance.p_stage_ui != null && fcUIManager.Instance.p_stage_ui.p_skip != null)
                {
                    fcUIManager.Instance.p_stage_ui.p_skip.UpdateLabel();
                }
            }
        }
        else if (_reason == fcE_CHANGE_ITEM_REASON.ADD_DEATH_MATCH_POINT_PURCHASE || _reason == fcE_CHANGE_ITEM_REASON.ADD_ITEM_PURCHASE)
        {
            if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcUIManager.Instance.m_iCurUIType == 54)
            {
				// The reward effect shows the gained count, not the stack total.
				fcRewardData data = new fcRewardData(fcE_REWARD_TYPE.Item, _new_item.p_key, _add_item_count);
                fcUIManager.Instance.p_shop_ui.SetRewardEffect(fcE_SHOP_SELL_TYPE.Item, data, false );
            }
        }
        else if (_reason == fcE_CHANGE_ITEM_REASON.ADD_ENDLESS)
        {
            // This branch only records the item key on the player info and touches no UI.
            fcPlayerInfo.Instance.p_endless_dungeon_reward_item_key = _new_item.p_key;
        }
        else if (_reason == fcE_CHANGE_ITEM_REASON.ADD_BUDDY_POINT)
        {
            if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcUIManager.Instance.m_iCurUIType == 61)
            {
                fcUIManager.Instance.p_friend_ui.p_part_gamefriend.UpdateUILabel();
            }
        }

        fcPlayerInfo.Instance.UpdateLabel();

        // Flagged after the AddItem call, on the object that was passed to it.
        _new_item.p_is_new_item = true;

        // Each of these views is null-checked and refreshed only if present.
        if (fcUIManager.Instance.p_base_view != null)
        {
            fcUIManager.Instance.p_base_view.Check_Notify();
        }

        if (fcUIManager.Instance.p_main_ui != null)
        {
            fcUIManager.Instance.p_main_ui.Check_HeroInfoNotify();
        }

        if (fcUIManager.Instance.p_stage_ui != null)
        {
            fcUIManager.Instance.p_stage_ui.Check_HeroInfoNotify();
        }
        fcUIManager.Instance.UpdateItemSlot();
		
		// With UI type 54 current in the main scene, point display and free-purchase state are
		// refreshed after every add, whatever the reason.
		if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && (fcUIManager.Instance.m_iCurUIType == 54))
        {
			fcUIManager.Instance.p_shop_ui.UpdatePointUI();
            fcUIManager.Instance.p_shop_ui.p_scr.SetFreePurchase(0);
        }
        
        return false;
    }
}
