/*
 * Removes an item, or part of its stack, once the server confirms it. The uid is tried against the
 * hero's equipment first, then the inventory, warehouse and other-item lists, and only the first
 * list that holds it is changed. SellItemAck and SellItemMultiAck queue this message to carry out
 * their removals.
 */
using UnityEngine;

public class fcGM_Packet_RemoveItemAck : fcGameMessage
{
    private ulong _remove_item_uid;
    private uint _move_count;
    public fcGM_Packet_RemoveItemAck()
    {
    }

    public fcGM_Packet_RemoveItemAck(ulong uid, uint move_count)
    {
        _remove_item_uid = uid;
        _move_count = move_count;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_RemoveItemAck packet = new fcPacket_RemoveItemAck();
        packet.ByteToPacket(pData);

        _remove_item_uid = packet.item_no;
        _move_count = (uint)packet.move_count;
    }

    public override bool Update()
    {
        // For an equipped item, _move_count is not used and the hero is rebuilt.
        if (fcPlayerInfo.Instance.m_PlayerHero.UnEquipItem(_remove_item_uid))
        {
            fcPlayerInfo.Instance.m_PlayerHero.Init(null);
        }
        else if (fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(_remove_item_uid) != null)
        {
            // _move_count units are taken from the stack.
            fcPlayerInfo.Instance.p_inven_item_manamger.RemoveItem(_remove_item_uid, _move_count);
        }
        else if (fcPlayerInfo.Instance.p_warehouse_item_manamger.FindItem(_remove_item_uid) != null)
        {
            fcPlayerInfo.Instance.p_warehouse_item_manamger.RemoveItem(_remove_item_uid, _move_count);
        }
        else if (fcPlayerInfo.Instance.p_other_item_manamger.FindItem(_remove_item_uid) != null)
        {
            fcPlayerInfo.Instance.p_other_item_manamger.RemoveItem(_remove_item_uid, _move_count);
        }

		// These refreshes run whether or not any list held the uid.
		if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && (fcUIManager.Instance.m_iCurUIType == 54))
		{
			fcUIManager.Instance.p_shop_ui.UpdatePointUI();
            fcUIManager.Instance.p_shop_ui.p_scr.SetFreePurchase(0);
		}
		fcUIManager.Instance.UpdateItemSlot();
        return false;
    }
}
