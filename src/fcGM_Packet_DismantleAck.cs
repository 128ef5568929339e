/*
 * Collects the items produced by dismantling as parallel key and count lists. Update passes them
 * to the smithing result callback, then either to the auto-dismantle panel or to the regular
 * dismantle result, depending on the auto flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcGM_Packet_DismantleAck : fcGameMessage
{
    private bool _is_auto;
    /// <summary>
    /// Index i of the key list and of the count list describe the same item, so the two lists must
    /// stay the same length.
    /// </summary>
    private List<int> _item_key_list = new List<int>();
    private List<int> _item_cnt_list = new List<int>();

    public fcGM_Packet_DismantleAck()
    {
    }

    public fcGM_Packet_DismantleAck(List<int> item_key_list, List<int> item_cnt_list, bool is_auto = false)
    {
        // Stores the caller's lists by reference in place of the initial empty ones.
        _item_key_list = item_key_list;
        _item_cnt_list = item_cnt_list;
        _is_auto                = is_auto;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_DismantleAck packet = new fcPacket_DismantleAck();
        packet.ByteToPacket(pData);

        for (int i = 0; i < packet.new_item_key.Length; i++)
        {
            // Entries with a zero key or a zero count are skipped. new_item_cnt is indexed up to
            // new_item_key's length, so it must be at least as long.
            if (packet.new_item_key[i] != 0 && packet.new_item_cnt[i] != 0)
            {
                _item_key_list.Add((int)packet.new_item_key[i]);
                _item_cnt_list.Add((int)packet.new_item_cnt[i]);
            }
        }

        _is_auto = packet.auto_combination;
    }

    public override bool Update()
    {
        fcUIManager.Instance.p_smithing_ui.p_smithing_result.Callback_Dismantle_A(_item_key_list, _item_cnt_list);
        
        if (_is_auto)
        {
            fcUIManager.Instance.p_smithing_ui.p_auto_equip_dismantle.Setting(_item_key_list, _item_cnt_list);
        }
        else
        {
            fcUIManager.Instance.p_smithing_ui.p_smithing_result.Result_Dismantle(_item_key_list, _item_cnt_list);
        }
        
	    return false;
    }
}
