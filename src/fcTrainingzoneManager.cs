/*
 * Tracks the hero characters of a training zone battle by battle uid, together with the uid of the
 * host, and handles training zone invitations. EnterHero and DeleteHero change the roster only in
 * TrainingZone missions and refresh the battle UI when it exists; EndBattle resets host and
 * roster. An incoming invitation is declined with a reason code when the player is not on the main
 * scene, is busy, has blocked the sender, or is below the mission entry level. Otherwise a confirm
 * box lets the player accept, choose skills and send the enter request. Rejections from others are
 * shown using a text key built from their error code.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcTrainingzoneManager : fcSingleton<fcTrainingzoneManager>
{
    int _host_uid = 0;

    Dictionary<int, fcCharacter> _hero_list = new Dictionary<int, fcCharacter>();

    public int p_host_uid
    {
        get { return _host_uid; }
        set { _host_uid = value; }
    }

    public bool p_is_host
    {
        // Compares against the stored host uid, which is 0 after EndBattle.
        get { return fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid == _host_uid; }
    }

    public Dictionary<int, fcCharacter> p_hero_list
    {
        get { return _hero_list; }
    }

    public void EnterHero(fcCharacter hero)
    {
        if (null == hero)
            return;

        // Only player heroes in a TrainingZone mission join the roster.
        if(fcBattleManager.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone && hero.p_IsPlayerHero == true)
        {
            if(_hero_list.ContainsKey(hero.p_battle_uid) == false)
            {
                _hero_list.Add(hero.p_battle_uid, hero);

                if(fcUIManager.Instance.p_battle_ui != null)
                {
                    fcUIManager.Instance.p_battle_ui.UpdateTrainingZoneUI();
                }
            }
            else
            {
                // A uid already present leaves the roster unchanged but still refreshes the UI.
                if(fcUIManager.Instance.p_battle_ui != null)
                {
                    fcUIManager.Instance.p_battle_ui.UpdateTrainingZoneUI();
                }
            }
        }
    }

    public void DeleteHero(fcCharacter hero)
    {
        if (null == hero)
            return;

        if(fcBattleManager.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone)
        {
            // Remove returns false for an unknown uid, so the UI is refreshed only when a hero
            // actually left.
            if(_hero_list.Remove(hero.p_battle_uid) == true)
            {
                if (fcUIManager.Instance.p_battle_ui != null)
                {
                    fcUIManager.Instance.p_battle_ui.UpdateTrainingZoneUI();
                }
            }
        }
    }

    public fcCharacter FindHero(int battle_uid)
    {
        fcCharacter ret = null;

        if(_hero_list.TryGetValue(battle_uid, out ret) == true)
        {
            return ret;
        }

        return null;
    }

    /// <summary>
    /// Resets the host to 0 and empties the roster.
    /// </summary>
    public void EndBattle()
    {
        _host_uid = 0;
        _hero_list.Clear();
    }

    public void SuccessCastInvitation(char[] sender_name, ulong sender_player_no)
    {
        // Looked up before the checks; a null mission skips the level rejection and makes
        // accepting do nothing.
        fcDataInfoMission data_mission = fcDataManager.Instance._other_data.GetMapKeyByHeroLevelOne(fcE_SUB_MISSION_TYPE.TrainingZone, 0);

        if (fcGameManager.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.MainScene)
        {
            // Reason code 1: the player is not on the main scene.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_REJECTION, 1);
            return;
        }
        else if(fcUIManager.Instance.m_iCurUIType == 60 || fcPartyManager.Instance.p_party_info._no > 0 || fcUIManager.Instance.p_party_loading.p_is_active == true)
        {
            // Reason code 1 again: a UI type of 60, membership in a party, or active party loading
            // counts as busy.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_REJECTION, 1);
            return;
        }
        else if(fcUserConfig.Instance.p_block_name_list.Contains(fcNetManager.ConvertString(sender_name)) == true)
        {
            // Reason code 2: the sender's converted name is on the block list.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_REJECTION, 2);
            return;
        }
        else if (data_mission != null && data_mission._start_enter_level > fcPlayerInfo.Instance.m_PlayerHero.p_level)
        {
            // Reason code 3: the hero is below the mission's entry level.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_REJECTION, 3);
            return;
        }

        string msg = fcGameText.Instance.GetText("GT_TrainingZone_Invite_Popup");
        msg = msg.Replace(@"{Name}", fcNetManager.ConvertString(sender_name));
        // The callback runs after the player answers, so state may have changed by then.
        fcUIManager.Instance.p_top_message_box.ShowMessage(msg, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
        {
            if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
            {
                // The level is checked again at accept time, and failing it sends no rejection.
                if (data_mission != null && data_mission.CheckMissionEnterLevel(fcPlayerInfo.Instance.m_PlayerHero.p_level) == true)
                {
                    fcPlayerInfo.Instance.SetMissionInfo(data_mission);
                    // The enter request is sent only after skill selection completes.
                    fcUIManager.Instance.p_select_skill.Show(true, data_mission._deck_type, delegate()
                    {
                        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Trainingzone.Packet_EnterTrainingzoneReq(sender_player_no);
                    });
                }
            }
            else
            {
                // Cancelling sends the same code 2 as a blocked sender.
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_UnicastScalarReq(sender_name, fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_REJECTION, 2);
            }
        });
    }

    public void SuccessCastRejection(char[] sender_name, int error)
    {
        // Error 3 looks up GT_TrainingZone_Error_3, matching the codes 1–3 sent above.
        string msg = fcGameText.Instance.GetText("GT_TrainingZone_Error_" + error.ToString());
        msg = msg.Replace(@"{Name}", fcNetManager.ConvertString(sender_name));
        fcUIManager.Instance.p_message_box.SendMessage(msg, fcE_MESSAGE_BOX_TYPE.OK);
    }
}
