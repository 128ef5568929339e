/*
 * Handles the reply to changing a player property, chosen by change type: type 0, which Update
 * applies as the nickname, GuildName or Nation. SetData reads the result code and type and stores
 * the decoded nickname or guild name. For guild names and nations it also writes the new value
 * into player info at once, before the result is checked. Update acts on the result: 0 applies the
 * change and refreshes the UI, 2 and 100 show duplicate or filtered-name messages per type, and
 * any other result shows a generic error text.
 */
using UnityEngine;

/**
 * @brief 플레이어 정보 변경 응답
 * @ref fcPacket_PlayerInfoChangeAck
*/
public class fcGM_PlayerInfoChangeAck : fcGameMessage
{
    /// <summary>
    /// The nickname case is the enum's value 0 and is always tested by casting _type to int.
    /// </summary>
    private fcE_PLAYER_INFO_CHANGE_TYPE     _type;
    private int                             _result;
    /// <summary>
    /// This is filled only for nickname and guild name changes and stays empty otherwise.
    /// </summary>
    private string                          _name = string.Empty;
    //------------------------------------------------------------------------
    public fcGM_PlayerInfoChangeAck()
    {
    }
    //------------------------------------------------------------------------
    public fcGM_PlayerInfoChangeAck(fcE_PLAYER_INFO_CHANGE_TYPE type, string param)
    {
        _type = type;
        // The constructor keeps param only for type 0 and GuildName; for other types it is
        // dropped.
        if((int)type == 0 || type == fcE_PLAYER_INFO_CHANGE_TYPE.GuildName)
        {
            _name = param;
        }
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_PlayerInfoChangeAck packet = new fcPacket_PlayerInfoChangeAck();
        packet.ByteToPacket(pData);
        // _result picks Update's branch: 0 for success, 2 and 100 for specific messages, and
        // anything else for the generic error.
        _result = packet.result;
        _type = (fcE_PLAYER_INFO_CHANGE_TYPE)packet.change_type;
        if ((int)_type == 0)
        {
            _name = fcNetManager.ConvertString(packet.nickname);
        }
        else if (_type == fcE_PLAYER_INFO_CHANGE_TYPE.GuildName)
        {
            // The raw guild name goes into the guild's public info and the converted string into
            // _guild_name; both are written here whatever the result code.
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.name = packet.guildname;
            _name = fcNetManager.ConvertString(packet.guildname);
            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_name = _name;
        }
        else if (_type == fcE_PLAYER_INFO_CHANGE_TYPE.Nation)
        {
            // The nation code is stored during SetData, so it is in place whatever _result turns
            // out to be.
            fcSingleton<fcPlayerInfo>.Instance._user_country = (int)packet.nation_code;
        }
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        if (_result == 0)
        {
            if ((int)_type == 0)
            {
                // Both the base info and the hero carry the name, so both are set.
                fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name = _name;
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_name = _name;
                if (fcSingleton<fcUIManager>.Instance.p_main_ui != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_main_ui.UpdateNickName();
                }
                // The chat server is reconnected after a nickname change, and the guild name
                // branch does the same.
                fcSingleton<fcPlayerInfo>.Instance.ReconnetChatServer();
                // Closing the applied message calls CheckBlockAccount(true) through the callback.
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Change_NickName_Applied_Msg"), fcE_MESSAGE_BOX_TYPE.OK, (fcE_MESSAGE_BOX_CONFIRM_TYPE bt) => 
                {
                    fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.CheckBlockAccount(true);
                });
            }
            else if (_type == fcE_PLAYER_INFO_CHANGE_TYPE.GuildName)
            {
                // Guild info is redrawn only when the guild UI exists in the main scene and UI
                // type 58 with part 44 is current.
                if ((fcSingleton<fcUIManager>.Instance.p_guild_ui != null) && (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene))
                {
                    if ((fcSingleton<fcUIManager>.Instance.m_iCurUIType == 58) && (fcSingleton<fcUIManager>.Instance.m_iCurPart == 44))
                    {
                        fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.AddGuildInfo(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info);
                    }
                }
                fcSingleton<fcPlayerInfo>.Instance.ReconnetChatServer();
            }
            else if (_type == fcE_PLAYER_INFO_CHANGE_TYPE.Nation)
            {
                // A nation change refreshes the player flag on the main UI.
                fcSingleton<fcUIManager>.Instance.p_main_ui.UpdatePlayerFlag();
            }
        }
        else if (_result == 2)
        {
            // For result 2, nickname and guild name each have their own text, and other types get
            // the generic error text.
            if ((int)_type == 0)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Duplicate_NickName", fcE_MESSAGE_BOX_TYPE.OK);
            }
            else if (_type == fcE_PLAYER_INFO_CHANGE_TYPE.GuildName)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Error_Message_2", fcE_MESSAGE_BOX_TYPE.OK);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Request_Error_6", fcE_MESSAGE_BOX_TYPE.OK);
            }
        }
        else if (_result == 100) 
        {
            // Result 100 maps to the filtered-name texts for nickname and guild name.
            if ((int)_type == 0)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Filtered_Name", fcE_MESSAGE_BOX_TYPE.OK);
            }
            else if (_type == fcE_PLAYER_INFO_CHANGE_TYPE.GuildName)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Filtered_GuildName", fcE_MESSAGE_BOX_TYPE.OK);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Request_Error_6", fcE_MESSAGE_BOX_TYPE.OK);
            }
        }
        else
        {
            // Results other than 0, 2 and 100 show GT_Guild_Request_Error_6 for every type,
            // nickname included.
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Request_Error_6", fcE_MESSAGE_BOX_TYPE.OK);
        }
        return false;
    }
    //------------------------------------------------------------------------
}
