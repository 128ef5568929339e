/*
 * Records the combined item's new uid and the uid it replaced. Update notifies the smithing result
 * screen, then swaps the old uid for the new one through the hero's ChangeItemDeck_OneItem.
 */
using UnityEngine;

public class fcGM_Packet_CombinationItemAck : fcGameMessage
{
    private ulong _item_uid;
    private ulong _old_uid;
    public fcGM_Packet_CombinationItemAck()
    {
    }

    public fcGM_Packet_CombinationItemAck(ulong uid, ItemProperty item)
    {
        _item_uid   = uid;
        _old_uid    = item.no;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_CombinationItemAck packet = new fcPacket_CombinationItemAck();
        packet.ByteToPacket(pData);

        _item_uid = packet.item.no;
        _old_uid = packet.old_item_no;
    }

    public override bool Update()
    {
	    fcUIManager.Instance.p_smithing_ui.p_smithing_result.Callback_Combination_A();

        fcPlayerInfo.Instance.m_PlayerHero.ChangeItemDeck_OneItem(_old_uid, _item_uid);

        return false;
    }
}
