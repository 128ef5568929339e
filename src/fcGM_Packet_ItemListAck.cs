/*
 * Loads the player's full item list, which may arrive over several packets. The packet flagged
 * start clears every item list, each packet adds its items, and the packet flagged end
 * reinitialises the hero. Items are routed as other, warehouse (hero uid 0), inventory (position
 * 0) or equipped. Equipment, artifact and avatar items get their deck flags restored from the
 * hero's deck lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcGM_Packet_ItemListAck : fcGameMessage
{
    private List<fcItemInfo> _item_list = new List<fcItemInfo>();
    private bool _begin_list;
    private bool _end_list;
    public fcGM_Packet_ItemListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ItemListAck packet = new fcPacket_ItemListAck();
        packet.ByteToPacket(pData);

        _begin_list = packet.start;
        _end_list = packet.end;

        int item_cnt = packet.item_count;

        for (int i = 0; i < item_cnt; i++)
        {
			// Entries with key 0, or with no item data record for their key, are dropped.
			if(packet.item_list[i].key != 0 && fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(packet.item_list[i].key, fcE_DATAINFO_TYPE.Item) != null)
			{
				_item_list.Add(new fcItemInfo(packet.item_list[i]));
			}
        }

    }

    public override bool Update()
    {
        // Clearing happens only on the start packet, so later packets of the same batch append
        // rather than replace.
        if (_begin_list)
        {
            fcPlayerInfo.Instance.p_hero_equip_manamger.ClearItemList();
            fcPlayerInfo.Instance.p_inven_item_manamger.ClearItemList();
            fcPlayerInfo.Instance.p_other_item_manamger.ClearItemList();
            fcPlayerInfo.Instance.p_warehouse_item_manamger.ClearItemList();
        }

        foreach (fcItemInfo info in _item_list)
        {
            if(info.p_data.p_is_other_item)
            {
                fcPlayerInfo.Instance.p_other_item_manamger.AddItem(info);
            }
            else if(info.p_hero_uid == 0)
            {
                fcPlayerInfo.Instance.p_warehouse_item_manamger.AddItem(info);
            }
            else if (info.p_position == 0)
            {
                fcPlayerInfo.Instance.p_inven_item_manamger.AddItem(info);
            }
            else
            {
                fcPlayerInfo.Instance.m_PlayerHero.EquipItem(info);
            }

            if (info.IsEquipItem() || info.IsArtifactItem() || info.IsAvatarItem())
            {
                // Every deck type is checked, so one item can be flagged in several decks.
                foreach (fcE_ITEM_DECK_TYPE eItemDeck in System.Enum.GetValues(typeof(fcE_ITEM_DECK_TYPE)))
                {
                    if (fcPlayerInfo.Instance.m_PlayerHero.p_item_deck_list.ContainsKey(eItemDeck) && fcPlayerInfo.Instance.m_PlayerHero.p_item_deck_list[eItemDeck].Contains(info.p_uid))
                        info.SetItemDeck(eItemDeck, true);
                }
            }
        }

        // The hero is rebuilt once, after the last packet, rather than once per packet.
        if (_end_list)
        {
            fcPlayerInfo.Instance.m_PlayerHero.Init(null);
        }
		
        return false;
    }
}
