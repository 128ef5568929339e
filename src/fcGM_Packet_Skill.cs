/*
 * Turns server skill deck data into lists of 0-based slot and skill pairs. The local player's
 * decks go to the hero's skill controller and refresh any open skill, stage or raid screens. Other
 * players' decks go to the other-player window if it is open. The list reply splits each deck into
 * its own queued message, and the byte path and the constructor share the SetData overload.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcGM_Packet_UpdateDeckInfoAck : fcGameMessage
{
    fcE_DECK_TYPE _deck_type;
    List<fcSkillSlotInfo> _skill_list;
    /// <summary>
    /// Owner of the deck. Update compares it with the local player number to choose the own or
    /// other-player path.
    /// </summary>
    ulong _player_no;
    
    public fcGM_Packet_UpdateDeckInfoAck()
    {
    }
    
    /// <summary>
    /// This constructor leaves _player_no at zero.
    /// </summary>
    public fcGM_Packet_UpdateDeckInfoAck(fcE_DECK_TYPE deck_type, List<fcSkillSlotInfo> list)
    {
        _deck_type = deck_type;
        _skill_list = list;
    }

    public fcGM_Packet_UpdateDeckInfoAck(ulong player_no, SkillDeckListInfo info)
    {
        SetData(player_no, info);
    }
    
    public override void SetData(byte[] pData)
    {
        fcPacket_UpdateDeckInfoAck resPacket = new fcPacket_UpdateDeckInfoAck();
        resPacket.ByteToPacket(pData);

        SetData(resPacket.owner_player_no, resPacket.deck_info);
    }

    public void SetData(ulong player_no, SkillDeckListInfo info)
    {
        _player_no = player_no;
        _deck_type = (fcE_DECK_TYPE)info.type;

        // A fresh list is made for each call, so a message never mixes decks.
        _skill_list = new List<fcSkillSlotInfo>();
        int skill_count = info.count;

        for(int i = 0 ; i < skill_count ; i++)
        {
            // A skill key of zero or less marks an empty slot and is left out, so the list holds
            // only filled slots.
            if(info.info[i].skill_key > 0)
            {
                fcSkillSlotInfo skill_slot_info = new fcSkillSlotInfo();
                // Server slots are 1-based. Slot 1 becomes index 0.
                skill_slot_info._slot_index = info.info[i].slot - 1;
                skill_slot_info._skill_key = info.info[i].skill_key;
                _skill_list.Add(skill_slot_info);
            }
        }
    }

    public override bool Update()
    {
        if(_player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.SetSkillDeckInfo(_deck_type, _skill_list);

            if (fcSingleton<fcUIManager>.Instance.p_select_skill != null)
            {
                if (fcSingleton<fcUIManager>.Instance.p_spare_skill != null && fcSingleton<fcUIManager>.Instance.p_spare_skill.gameObject.activeSelf)
                {
                    // While the spare skill window is open, the answered deck's change flag is
                    // cleared and the next changed deck sent, and the stage and raid refresh below is skipped.
                    fcSingleton<fcUIManager>.Instance.p_spare_skill.ChaneDeck(_deck_type, false);
                    // The early return also skips the stage and raid refresh further down.
                    fcSingleton<fcUIManager>.Instance.p_spare_skill.UpdateDeckReq();
                    return false;
                }
                else
                {
                    if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
                    {
                        if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage)
                        {
                            if(fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.RankingMatch)
                            {
                                // The save confirmation appears only for the ranking match defense
                                // deck on the ranking match part of the stage screen.
                                if(fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.p_deck_type == fcE_DECK_TYPE.RankingMatchDefense)
                                {
                                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Deck_Save_Success");
                                }
                            }
                        }
                    }
                    // The equip UI is closed after every own-deck update while the skill select UI
                    // exists.
                    fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.OnCloseCallback();
                }
            }    

            // Refreshes the visible stage mission label or raid skill info so that they show the
            // new deck.
            if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
            {
                if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage)
                {
                    if(fcSingleton<fcUIManager>.Instance.p_stage_ui != null)
                    {
                        if(fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info != null)
                        {
                            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission_info.UpdateLabel();
                        }
                    } 
                }

                if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Raid)
                {
                    if(fcSingleton<fcUIManager>.Instance.p_raid_ui != null)
                    {
                        fcSingleton<fcUIManager>.Instance.p_raid_ui.UpdateSkillInfo();
                    }
                }
            }
        }
        else // 타 영웅
        {
            // 영웅 정보 리플래쉬 해 줘야 함.
            if(fcSingleton<fcUIManager>.Instance.p_titlebar.p_active_other_window == true)
            {
                // A reply for another player updates the other-player window only when it is open,
                // and otherwise changes nothing.
                fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.SetSkillDeckInfo(_deck_type, _skill_list, _player_no);
            }
        }

        return false;
    }
}

public class fcGM_Packet_UpdateDeckInfoListAck : fcGameMessage
{
    public fcGM_Packet_UpdateDeckInfoListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_UpdateDeckInfoListAck resPacket = new fcPacket_UpdateDeckInfoListAck();
        resPacket.ByteToPacket(pData);

        for(int i = 0; i < resPacket.info_count; i++)
        {
            SkillDeckListInfo deck_info = resPacket.deck_info[i];
            // Each deck becomes its own message, carrying the shared owner number and decoded
            // during construction.
            fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Packet_UpdateDeckInfoAck(resPacket.owner_player_no, deck_info));
        }
    }

    public override bool Update()
    {
        return false;
    }
}
