using UnityEngine;

public class fcGM_Packet_CreatePlayerAck : fcGameMessage
{
    fcPacket_CreatePlayerAck.result_type _result;

    public fcGM_Packet_CreatePlayerAck()
    {
    }

    public fcGM_Packet_CreatePlayerAck(ulong player_no, string name)
    {
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no = player_no;
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name = name;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_CreatePlayerAck resPacket = new fcPacket_CreatePlayerAck();
        resPacket.ByteToPacket(pData);

        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no = (ulong)resPacket.player_no;
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name = fcNetManager.ConvertString(resPacket.name);
        _result = (fcPacket_CreatePlayerAck.result_type)resPacket.result;
    }

    public override bool Update()
    {
        if(_result == fcPacket_CreatePlayerAck.result_type.gameplay_name_exist_already 
           || _result == fcPacket_CreatePlayerAck.result_type.service_name_exist_already)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Duplicate_NickName");
        }
        else if(_result == fcPacket_CreatePlayerAck.result_type.name_filtered)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Filtered_Name");
        }
        else if(_result == fcPacket_CreatePlayerAck.result_type.gameplay_recommand_not_exist)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Recommand_Not_Exsit");
        }
        else if(_result == fcPacket_CreatePlayerAck.result_type.gameplay_player_create_error)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Server_CreateError", fcE_MESSAGE_BOX_TYPE.OK, (fcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                {
                    fcSingleton<fcNetManager>.Instance.NetClose();
                    fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldList(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
                });
        }
        else if(_result == fcPacket_CreatePlayerAck.result_type.succsss)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetPlayerBasicInfoReq();
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.Replace("GT_Failed_Create_Player", "{n}", ((int)_result).ToString()));
        }
        return false;
    }
}

public class fcGM_Packet_GetPlayerBasicInfoAck : fcGameMessage
{
    string _name = string.Empty;
    ulong _leader_hero_no;
    ulong _hero_no;
    ulong _guild_no;
    int _result = 0;
    int _country;
    int _warehouse_slot = 0;

    public fcGM_Packet_GetPlayerBasicInfoAck()
    {
    }

    public fcGM_Packet_GetPlayerBasicInfoAck(string name, ulong learder_hero_no, int result, int warehouse_slot)
    {
        _name = name;
        _leader_hero_no = learder_hero_no;
        _result = result;
        _country = fcSingleton<fcPlayerInfo>.Instance._user_country;
        _warehouse_slot = warehouse_slot;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetPlayerBasicInfoAck resPacket = new fcPacket_GetPlayerBasicInfoAck();
        resPacket.ByteToPacket(pData);
        _result = resPacket.result;
        if(resPacket.result != 0)
        {
            return;
        }
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_message = fcNetManager.ConvertString(resPacket.message);

        if(fcSingleton<fcNetManager>.Instance.p_is_move_to_server == false)
        {
            fcSingleton<fcPartyManager>.Instance.p_party_info.Clear();
            fcSingleton<fcPartyManager>.Instance.Clear();
        }

        fcSingleton<fcEventManager>.Instance.p_is_get_event_info = false;

        _name = fcNetManager.ConvertString(resPacket.name);
        _leader_hero_no = resPacket.leader_hero_no;
        _hero_no = resPacket.hero_no;
        _guild_no = resPacket.guild_no;
        _country = (int)resPacket.nation_code;
        _warehouse_slot = resPacket.warehouse_slot;
    }

    public override bool Update()
    {
        if(_result == 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name = _name;
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no = (long)_guild_no;
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid = _hero_no;
            fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_leader_hero_no = _leader_hero_no;
            fcSingleton<fcBattleManager>.Instance.p_enable_picking = true;

            fcSingleton<fcPlayerInfo>.Instance.p_base_info._warehouse_slot_size = _warehouse_slot;

            fcDataInfoFlag pFlagInfo = null;
            if(_country > 0)
            {
                pFlagInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoFlag>(_country , fcE_DATAINFO_TYPE.Flag);
            }

            if(pFlagInfo != null)
            {
                fcSingleton<fcPlayerInfo>.Instance._user_country = _country;
            }

            if(fcSingleton<fcPlayerInfo>.Instance.p_connect_chat && !fcSingleton<fcNetManager>.Instance._net_client_chat.p_IsConnected)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.ConnectChat();
            }
        }    
        else
        {
            fcGameText.Replace("GT_NetError_PlayerInfo", "{error}", _result.ToString());
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text);
        }
        return false;
    }
}

public class fcGM_Packet_PlayerInfoFinishAck : fcGameMessage
{
    public fcGM_Packet_PlayerInfoFinishAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_PlayerInfoFinishAck resPacket = new fcPacket_PlayerInfoFinishAck();
        resPacket.ByteToPacket(pData);
    }

    public override bool Update()
    {
        #if UNITY_ANDROID || UNITY_IOS
        fcSingleton<fcGameManager>.Instance._ready_to_alarm = true;

		fcSingleton<fcPurchaseManager>.Instance.CheckPurchase(fcE_Billing_CheckType.Login_Game);
        
        #endif
        fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType = fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType;
        fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = null;

        if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no > 0)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildMatch.Packet_GetGuildWarInfoReq();
        }
        
        if(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid == 0)
        {
            if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_CreateHero, 0);
            }
            else
            {
                fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.MainScene);
            }
        }       

        fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.Auth_PushMessageToken();

        return false;
    }
}
