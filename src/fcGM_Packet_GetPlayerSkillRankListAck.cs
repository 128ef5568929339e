/*
 * Collects skill recommendation rank entries and hands them to the skill recommend popup. SetData
 * copies the packet's start and end flags, its skill_key cast to a deck type, and its rank
 * entries. Update passes the entries and the start flag to the popup, and on the packet marked end
 * it shows the popup for that deck type. Update returns true without doing anything while the
 * skill selection UI or its equip UI is missing.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @brief 스킬 추천 추천 목록 확인
 * @ref fcPacket_GetPlayerSkillRankListAck
*/
public class fcGM_Packet_GetPlayerSkillRankListAck : fcGameMessage
{
    private fcE_DECK_TYPE         _deck_type;
    private bool                  _is_start = false;
    private bool                  _is_end = false;
    /// <summary>
    /// Each message instance starts with an empty list, so this holds only the entries of its own
    /// packet.
    /// </summary>
    private List<PlayerSkillRankInfo> _info_list = new List<PlayerSkillRankInfo>();
    //------------------------------------------------------------------------

    public fcGM_Packet_GetPlayerSkillRankListAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_GetPlayerSkillRankListAck packet = new fcPacket_GetPlayerSkillRankListAck();
        packet.ByteToPacket(pData);

        _is_start    = packet.start;
        _is_end      = packet.end;
        // The packet's skill_key field is read as the deck type.
        _deck_type   = (fcE_DECK_TYPE)packet.skill_key;
        
        for (int i = 0; i < packet.rank_count; ++i)
        {
            _info_list.Add(packet.rank_list[i]);
        }
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
       if (fcSingleton<fcUIManager>.Instance.p_select_skill == null) return true;
        if (fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui == null) return true;

        // The entries and the start flag go to the popup's SetData on every packet, not only on
        // the last one.
        fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.p_skill_recommend_popup.SetData(_info_list, _is_start);

        // The popup is shown only after the batch marked end has been handed over.
        if (_is_end)
        {
            fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.p_skill_recommend_popup.Show(true, _deck_type);
        }


        return false;
    }
    //------------------------------------------------------------------------
}
