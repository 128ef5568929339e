/*
 * Keeps the raw state packet. Update sets the new state on the item found first in the hero's
 * inventory, then its equipment, then the warehouse, and refreshes item slots only when a match is
 * found.
 */
using UnityEngine;

public class fcGM_Packet_UpdateStateItemAck : fcGameMessage
{
	fcPacket_UpdateStateItemAck _ack;
	public fcGM_Packet_UpdateStateItemAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		_ack = new fcPacket_UpdateStateItemAck();
		_ack.ByteToPacket(pData);
	}
	public override bool Update()
	{
		// _ack stays null until SetData runs, so Update does nothing before that.
		if(_ack != null)
		{
			fcItemInfo info = fcPlayerInfo.Instance.m_PlayerHero.p_inven_item_manamger.FindItem(_ack.item_no);
			if(info == null)
			{
				info = fcPlayerInfo.Instance.m_PlayerHero.p_equip_manager.FindItem(_ack.item_no);
			}
			
			if(info == null)
			{
				info = fcPlayerInfo.Instance.p_warehouse_item_manamger.FindItem(_ack.item_no);
			}
			
			if(info != null)
			{
				info.SetState(_ack.state);
				fcUIManager.Instance.UpdateItemSlot();
			}
		}
		return false;
	}
}
