/*
 * Applies a confirmed reinforce level to an item, reports the stat gain to the smithing result
 * screen and rebuilds the hero when the item is in the equip list.
 */
using UnityEngine;

public class fcGM_Packet_ReinforceAck : fcGameMessage
{
    private ulong _uid;
    private byte _reinforce;

    public fcGM_Packet_ReinforceAck()
    {
    }

    public fcGM_Packet_ReinforceAck(ulong uid, byte reinforce)
    {
        _uid = uid;
        _reinforce = reinforce;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ReinforceAck packet = new fcPacket_ReinforceAck();
        packet.ByteToPacket(pData);

        _uid = packet.item_no;
        _reinforce = packet.reinforce;
    }

    public override bool Update()
    {
        fcItemInfo info = fcPlayerInfo.Instance.FindItem(_uid);
        if (info == null)
            return false;

        // This is the number of levels gained. It is taken before SetReinforce, while
        // p_reinforce_level still holds the previous value: going from 5 to 7 gives 2, so the
        // callback receives twice p_add_reinforce_value.
        int old_reinforce = _reinforce - info.p_reinforce_level;

        info.SetReinforce(_reinforce);

        if (fcUIManager.Instance.p_smithing_ui != null)
        {
            fcUIManager.Instance.p_smithing_ui.p_smithing_result.Callback_Reinforce_A(_uid, info.p_data.p_add_reinforce_value * old_reinforce, true);
        }

        // Only items in the equip list trigger a hero rebuild.
        if (info.p_list_type == fcItemManager.eListType.equip)
        {
            fcPlayerInfo.Instance.m_PlayerHero.Init(null);
        }

        return false;
    }
}
