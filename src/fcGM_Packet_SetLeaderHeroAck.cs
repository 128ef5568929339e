/*
 * On a zero result, stores the new leader hero's number and key in the player's base info and
 * refreshes the leader mark in the hero selection list if that screen exists. A nonzero result
 * changes nothing.
 */
using UnityEngine;

public class fcGM_Packet_SetLeaderHeroAck : fcGameMessage
{
    private ulong _leader_no;
    private int _leader_key;
    private int _result;

    public fcGM_Packet_SetLeaderHeroAck()
    {
    }

    /// <summary>
    /// Leaves _result at 0, so a message built here is applied as a success; note the argument
    /// order is key, then number.
    /// </summary>
    public fcGM_Packet_SetLeaderHeroAck(int leader_key, ulong leader_no)
    {
        _leader_no = leader_no;
        _leader_key = leader_key;
    }
    public override void SetData(byte[] pData)
    {
        fcPacket_SetLeaderHeroAck packet = new fcPacket_SetLeaderHeroAck();
        packet.ByteToPacket(pData);

        _leader_no = packet.leader_hero_no;
        _leader_key = packet.leader_hero_key;
        _result = packet.result;
    }

    public override bool Update()
    {
        if(_result == 0)
        {
            fcPlayerInfo.Instance.p_base_info.m_leader_hero_no  = _leader_no;
            fcPlayerInfo.Instance.p_base_info.m_leader_hero_key = _leader_key;
            
            if (fcUIManager.Instance.p_select_hero_ui != null)
            {
                fcUIManager.Instance.p_select_hero_ui.p_sv_hero_list.SelectLeaderHero();
            }
        }

        return false;
    }
}
