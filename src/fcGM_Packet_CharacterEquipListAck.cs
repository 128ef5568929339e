/*
 * Replaces a hero's equipped-item key list with the keys sent by the server, then in Update
 * reselects that hero in the hero selection list if that screen exists. Both the constructor and
 * SetData change the hero info directly, so the new list is in place before Update runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcGM_Packet_CharacterEquipListAck : fcGameMessage
{
    private fcHeroSimpleInfo _info;
    public fcGM_Packet_CharacterEquipListAck()
    {
    }

    public fcGM_Packet_CharacterEquipListAck(ulong hero_no, List<int> item_list)
    {
        _info = fcPlayerInfo.Instance.GetHeroInfo(hero_no);
        // Cleared first, so the list is replaced rather than appended to; zero keys are dropped.
        _info._equip_item_list.Clear();
        foreach (int item in item_list)
        {
            if(item != 0)
                _info._equip_item_list.Add(item);
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_CharacterEquipListAck packet = new fcPacket_CharacterEquipListAck();
        packet.ByteToPacket(pData);

        _info = fcPlayerInfo.Instance.GetHeroInfo(packet.hero_no);

        _info._equip_item_list.Clear();

        for (int i = 0; i < packet.item_count; i++)
        {
            if(packet.item_key[i] != 0)
            {
                _info._equip_item_list.Add((int)packet.item_key[i]);
            }
        }
    }

    public override bool Update()
    {
        if (fcUIManager.Instance.p_select_hero_ui != null)
        {
            fcUIManager.Instance.p_select_hero_ui.p_sv_hero_list.SelectHero(_info._no);
        }

        return false;
    }
}
