/*
 * Turns server acknowledgements for skill data, login, character lists and battle start or finish
 * into client state changes, with one fcGameMessage subclass per acknowledgement. Each class
 * follows the same two steps. First, SetData decodes raw bytes through the matching fcPacket
 * type's ByteToPacket, or a constructor with arguments fills the same private fields locally.
 * Later, Update applies those fields to shared singletons such as the hero's skill controller,
 * fcUIManager, fcNetManager and fcBattleManager. An Update that returns false tells
 * fcGameMessageManager the message is finished. Only fcGM_Packet_FinishBattleAck returns true,
 * once, so that the manager keeps it for a second pass.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads a batch of skills into the hero's skill controller, either decoded from the server or
/// built from a local skill dictionary.
/// </summary>
public class fcGM_Packet_AngelStoneListAck : fcGameMessage
{
    /// <summary>
    /// SetData or the dictionary constructor fills this list. The parameterless constructor leaves
    /// it null, so one of those two must run before Update iterates it.
    /// </summary>
    private List<SkillInfo> _skill_list;
    /// <summary>
    /// When true, Update empties the hero's skill list before adding, so the batch replaces the
    /// list instead of extending it.
    /// </summary>
    private bool _start = false;

    public fcGM_Packet_AngelStoneListAck() { }

    /// <summary>
    /// The casts narrow values: level and reinforce level become ushort and grade becomes byte, so
    /// a grade of 256 would arrive as 0. Entries follow the dictionary's Values order, and _start
    /// is forced true so Update rebuilds the whole list.
    /// </summary>
    public fcGM_Packet_AngelStoneListAck(Dictionary<int, fcSkill> skill_list)
    {
        _skill_list = new List<SkillInfo>();
        foreach (fcSkill skill in skill_list.Values)
        {
            SkillInfo skill_info = new SkillInfo();
            skill_info.skill_key = skill.p_data_skill._key;
            skill_info.level = (ushort)skill.p_skill_level;
            skill_info.grade = (byte)skill.p_skill_grade;
            skill_info.point = skill.p_skill_point;
            skill_info.reinforce_level = (ushort)skill.p_reinforce_level;

            _skill_list.Add(skill_info);
        }

        _start = true;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_AngelStoneListAck packet = new fcPacket_AngelStoneListAck();
        packet.ByteToPacket(pData);

        _skill_list = new List<SkillInfo>();
        // The count is read once from skill_info_count, and only that many entries are copied. For
        // example, a count of 3 copies indices 0 to 2 even if the array is longer.
        for (int i = 0, count = packet.skill_info_count; i < count; ++i )
        {
            _skill_list.Add(packet.skill_info[i]);
        }
        
        _start = packet.start;
    }

    /// <summary>
    /// Clears first when _start is set, then re-adds each entry through AddSkill. Entries whose key
    /// has no skill data are skipped silently, so the resulting list can be shorter than the batch.
    /// </summary>
    public override bool Update()
    {
        if (_start)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.ClearSkillList();
        }

        foreach (SkillInfo info in _skill_list)
        {
            fcDataInfoSkill data_skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(info.skill_key, fcE_DATAINFO_TYPE.Skill);
            if (data_skill != null)
            {
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.AddSkill(data_skill, info.level, info.grade, info.point, info.reinforce_level);
            }
        }
        return false;
    }
}

/// <summary>
/// 고급, 전용 스킬 강화
/// </summary>
public class fcGM_Packet_AngelStoneUpdateAck : fcGameMessage
{
    /// <summary>
    /// Applies one skill's new values and, in the main scene, shows how many points were gained and
    /// refreshes notification markers.
    /// </summary>
    private int _skill_key;
    private int _skill_level;
    private int _skill_grade;
    private int _skill_point;
    /// <summary>
    /// Holds the hero's point total from before this update, so Update can show the difference. It
    /// stays 0 when the skill is not found or when the message is built from a local skill, and
    /// then the whole point total counts as gained.
    /// </summary>
    private int _skill_old_point;
    private int _skill_reinforce_level;

    public fcGM_Packet_AngelStoneUpdateAck() { }

    /// <summary>
    /// The old point total is not captured here, so a shop effect built from this path reports the
    /// full point value.
    /// </summary>
    public fcGM_Packet_AngelStoneUpdateAck(fcSkill skill)
    {
        _skill_key = skill.p_data_skill._key;
        _skill_level = skill.p_skill_level;
        _skill_grade = skill.p_skill_grade;
        _skill_point = skill.p_skill_point;
        _skill_reinforce_level = skill.p_reinforce_level;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_AngelStoneUpdateAck packet = new fcPacket_AngelStoneUpdateAck();
        packet.ByteToPacket(pData);

        _skill_key = packet.skill_info.skill_key;
        _skill_level = packet.skill_info.level;
        _skill_grade = packet.skill_info.grade;
        _skill_point = packet.skill_info.point;

        // The old point total must be read here, before Update calls UpdateSkillInfo. Read
        // afterwards, it would equal the new value and the gain would always be 0.
        fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_skill_key);
        if (skill != null)
        {
            _skill_old_point = skill.p_skill_point;
        }

        _skill_reinforce_level = packet.skill_info.reinforce_level;
    }

    /// <summary>
    /// The skill update happens in any scene, but every UI refresh below runs only in MainScene.
    /// Each UI object is null-checked because it may not exist at that moment.
    /// </summary>
    public override bool Update()
    {
        fcDataInfoSkill data_skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_skill_key, fcE_DATAINFO_TYPE.Skill);
        if (data_skill != null)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.UpdateSkillInfo(data_skill, _skill_level, _skill_grade, _skill_point, _skill_reinforce_level); // 강화 스킬 업데이트
        }

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Shop)
            {
                // The reward amount is the gain, not the new total. For example, an old total of
                // 40 and a new total of 55 give a reward of 15.
                fcRewardData reward_data = new fcRewardData(fcE_REWARD_TYPE.AngelStone, _skill_key, _skill_point - _skill_old_point);
                fcSingleton<fcUIManager>.Instance.p_shop_ui.SetRewardEffect(fcE_SHOP_SELL_TYPE.AngelStone, reward_data);
            }

            if (fcSingleton<fcUIManager>.Instance.p_base_view != null) //올라간만큼 레드닷 갱신
            {
                fcSingleton<fcUIManager>.Instance.p_base_view.Check_Notify();
            }

            if (fcSingleton<fcUIManager>.Instance.p_main_ui != null) //올라간만큼 레드닷 갱신
            {
                fcSingleton<fcUIManager>.Instance.p_main_ui.Check_HeroInfoNotify();
            }

            if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null) //올라간만큼 레드닷 갱신
            {
                fcSingleton<fcUIManager>.Instance.p_stage_ui.Check_HeroInfoNotify();
            }

            // The reward popup is refreshed only while it is both present and showing.
            if (fcSingleton<fcUIManager>.Instance.p_reward_popup != null
                && fcSingleton<fcUIManager>.Instance.p_reward_popup.p_is_show)
            {
                fcSingleton<fcUIManager>.Instance.p_reward_popup.UpdateAngelstoneRewardInfo(_skill_key);
            }
        }
        return false;
    }
}

/// <summary>
/// 고급 스킬 등급 강화 UI에서 호출됨
/// </summary>
public class fcGM_Packet_AngelStoneGradeUpAck : fcGameMessage
{
    private int _skill_key;
    private int _level;
    private int _grade;
    private int _point;
    private int _reinforce_level;


    public fcGM_Packet_AngelStoneGradeUpAck() { }

    /// <summary>
    /// Lets client code raise the same skill update locally with explicit values instead of decoded
    /// bytes.
    /// </summary>
    public fcGM_Packet_AngelStoneGradeUpAck(int skill_key, int level, int grade, int point, int reinforce_level)
    {
        _skill_key = skill_key;
        _level = level;
        _grade = grade;
        _point = point;
        _reinforce_level = reinforce_level;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_AngelStoneGradeUpAck packet = new fcPacket_AngelStoneGradeUpAck();
        packet.ByteToPacket(pData);

        _skill_key = packet.skill_info.skill_key;
        _level = packet.skill_info.level;
        _grade = packet.skill_info.grade;
        _point = packet.skill_info.point;
        _reinforce_level = packet.skill_info.reinforce_level;
    }

    /// <summary>
    /// Nothing happens when the key has no skill data. When it does, the stored skill is updated
    /// first, then the detail popup (if open) and the skill stone UI are refreshed in that order.
    /// </summary>
    public override bool Update()
    {
        fcDataInfoSkill data_skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_skill_key, fcE_DATAINFO_TYPE.Skill);
        if (data_skill != null)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.UpdateSkillInfo(data_skill, _level, _grade, _point, _reinforce_level);

            if (fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui != null)
            {
                if (fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.p_skill_detail_popup != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.p_skill_detail_popup.ShowLearnSkill(data_skill);
                }

                fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.UpdateAngelStoneGradeUp(data_skill);
            }
        }

        return false;
    }
}

/// <summary>
/// 스킬 레벨 강화 UI에서 호출됨
/// </summary>
public class fcGM_Packet_AngelStoneLevelUpAck : fcGameMessage
{
    private int _skill_key;
    private int _level;
    private int _grade;
    private int _point;
    private int _reinforce_level;

    public fcGM_Packet_AngelStoneLevelUpAck() { }

    public fcGM_Packet_AngelStoneLevelUpAck(int skill_key, int level, int grade, int point, int reinforce_level)
    {
        _skill_key = skill_key;
        _level = level;
        _grade = grade;
        _point = point;
        _reinforce_level = reinforce_level;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_AngelStoneLevelUpAck packet = new fcPacket_AngelStoneLevelUpAck();
        packet.ByteToPacket(pData);

        _skill_key = packet.skill_info.skill_key;
        _level = packet.skill_info.level;
        _grade = packet.skill_info.grade;
        _point = packet.skill_info.point;
        _reinforce_level = packet.skill_info.reinforce_level;
    }

    /// <summary>
    /// Follows the same order as the grade-up handler, but calls the level-up refresh methods.
    /// </summary>
    public override bool Update()
    {
        fcDataInfoSkill data_skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_skill_key, fcE_DATAINFO_TYPE.Skill);
        if (data_skill != null)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.UpdateSkillInfo(data_skill, _level, _grade, _point, _reinforce_level);

            if (fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui != null)
            {
                if (fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.p_skill_detail_popup != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.p_skill_detail_popup.ShowLevelUpSkill();
                }

                fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.UpdateSkillLevelUp(data_skill);
            }
        }

        return false;
    }
}

/// <summary>
/// 스킬 강화(각인) UI에서 호출됨
/// </summary>
public class fcGM_Packet_AngelStoneReinforceAck : fcGameMessage
{
    private int _skill_key;
    private int _level;
    private int _grade;
    private int _point;
    private int _reinforce_level;

    public fcGM_Packet_AngelStoneReinforceAck() { }

    public fcGM_Packet_AngelStoneReinforceAck(int skill_key, int level, int grade, int point, int reinforce_level)
    {
        _skill_key = skill_key;
        _level = level;
        _grade = grade;
        _point = point;
        _reinforce_level = reinforce_level;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_AngelStoneReinforceAck packet = new fcPacket_AngelStoneReinforceAck();
        packet.ByteToPacket(pData);

        _skill_key = packet.skill_info.skill_key;
        _level = packet.skill_info.level;
        _grade = packet.skill_info.grade;
        _point = packet.skill_info.point;
        _reinforce_level = packet.skill_info.reinforce_level;
    }

    /// <summary>
    /// Follows the same order as the grade-up handler, but plays the reinforce effect in the detail
    /// popup and refreshes the reinforce info.
    /// </summary>
    public override bool Update()
    {
        fcDataInfoSkill data_skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_skill_key, fcE_DATAINFO_TYPE.Skill);
        if (data_skill != null)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.UpdateSkillInfo(data_skill, _level, _grade, _point, _reinforce_level);

            if (fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui != null)
            {
                if (fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.p_skill_detail_popup != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.p_skill_detail_popup.SkillReinforceEffect();
                }

                fcSingleton<fcUIManager>.Instance.p_s_skillstone_ui.UpdateReinforceInfo(data_skill);
            }
        }

        return false;
    }
}

/// <summary>
/// Chooses which connection answers an authorise request. Loadbalance uses the load-balance
/// handler, Community and Chat share the community handler, and any other server type falls through
/// to the auth handler's player login request.
/// </summary>
public class fcGM_Net_AuthorizeReq : fcGameMessage
{
    private short _server_type;

    public fcGM_Net_AuthorizeReq() { }

    public override void SetData(byte[] pData)
    {
        fcPacket_AuthorizeReq packet = new fcPacket_AuthorizeReq();
        packet.ByteToPacket(pData);
        // The server type travels in the packet's tmp1 field.
        _server_type = packet.tmp1;
    }

    public override bool Update()
    {
        if (_server_type == (short)fcE_SERVER_TYPE.Loadbalance)
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.Packet_CheckCredentialsReq();
        else if (_server_type == (short)fcE_SERVER_TYPE.Community || _server_type == (short)fcE_SERVER_TYPE.Chat)
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_CheckCredentialsReq();
        else
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Auth.Packet_PlayerLoginReq();

        return false;
    }
}

/// <summary>
/// Handles the login result. On success it stores the credentials, asks for the player list and
/// saves the credentials. Two specific errors log the player out once the message box is confirmed,
/// and every other error quits the game once it is confirmed.
/// </summary>
public class fcGM_Net_PlayerLoginAck : fcGameMessage
{
    private fcE_NAK_TYPE _result;
    private int _credentials;
    private string _message = string.Empty;

    public fcGM_Net_PlayerLoginAck() { }

    public override void SetData(byte[] pData)
    {
        fcPacket_PlayerLoginAck packet = new fcPacket_PlayerLoginAck();
        packet.ByteToPacket(pData);
        // The message text key is "GT_NAK_" plus this enum's name, for example
        // "GT_NAK_InvalidCredentials".
        _result = (fcE_NAK_TYPE)packet.result;
        _credentials = (int)packet.credentials;
    }

    public override bool Update()
    {
        if (_result == fcE_NAK_TYPE.None)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials = _credentials;
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Auth.Packet_GetPlayerListReq();
            fcSingleton<fcAccountConfig>.Instance.SaveCredentials();
        }
        else if (_result == fcE_NAK_TYPE.InternalServerError || _result == fcE_NAK_TYPE.InvalidCredentials)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_NAK_" + _result.ToString()), fcE_MESSAGE_BOX_TYPE.OK, (_) => {
                fcSingleton<fcGameManager>.Instance.Logout(fcSingleton<fcPlayerInfo>.Instance.p_login_type);
                });
        }
        else
        {
            _message = fcSingleton<fcGameText>.Instance.GetText("GT_NAK_" + _result.ToString());
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcUIManager>.Instance.p_message_box.GetAddTryMessage(_message), fcE_MESSAGE_BOX_TYPE.OK, _GameQuit);
        }

        return false;
    }

    /// <summary>
    /// The confirm type is ignored, so any button on the message box quits the game.
    /// </summary>
    private void _GameQuit(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
    {
        fcSingleton<fcGameManager>.Instance.Quit();
    }
}

/// <summary>
/// Rebuilds the character list for the current world and decides among character selection,
/// basic-info loading, a create-limit message and entering the main scene.
/// </summary>
public class fcGM_Net_GetPlayerListAck : fcGameMessage
{
    private fcPlayerBaseInfo _account_info;
    private ulong _last_login_player_no;
    private int _world_no;

    public fcGM_Net_GetPlayerListAck() { }

    public fcGM_Net_GetPlayerListAck(fcPlayerBaseInfo account_info)
    {
        _account_info = account_info;
        // An empty name counts as having no created character.
        fcSingleton<fcPlayerInfo>.Instance.p_is_created_player = (account_info.m_name.Length > 0) ? true : false;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetPlayerListAck packet = new fcPacket_GetPlayerListAck();
        packet.ByteToPacket(pData);
        _world_no = packet.world_no;

        // A count of 0 leaves p_base_info_list untouched and marks that no character exists.
        if (packet.login_player_list_count > 0)
        {
            // The packet carries no chat-block data, so each rebuilt entry copies the block time
            // and reason from the current base info.
            System.DateTime local_time = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_chat_block_time;
            int local_block_reason = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_chat_block_reason;

            _last_login_player_no = packet.last_login_player_no;
            // The list is cleared first so that entries from an earlier list do not remain beside
            // the new ones.
            fcSingleton<fcPlayerInfo>.Instance.p_base_info_list.Clear();

            for (int i = 0; i < packet.login_player_list_count; ++i)
            {
                fcPlayerBaseInfo base_info = new fcPlayerBaseInfo();
                base_info.m_account_no = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no;
                base_info.m_player_no = packet.login_player_list[i].player_no;
                base_info.m_name = fcNetManager.ConvertString(packet.login_player_list[i].name);
                base_info.m_chat_block_time = local_time;
                base_info.m_chat_block_reason = local_block_reason;

                fcSingleton<fcPlayerInfo>.Instance.p_base_info_list.Add(base_info);

                if (packet.last_login_player_no == base_info.m_player_no)
                    _account_info = base_info;
            }

            // If no entry matches the last-login number, for example when that number is 0, the
            // first character becomes the account info.
            if (_account_info == null && fcSingleton<fcPlayerInfo>.Instance.p_base_info_list.Count > 0)
                _account_info = fcSingleton<fcPlayerInfo>.Instance.p_base_info_list[0];

            fcSingleton<fcPlayerInfo>.Instance.p_is_created_player = true;
        }
        else
        {
            fcSingleton<fcPlayerInfo>.Instance.p_is_created_player = false;
        }
    }

    public override bool Update()
    {
        if (_account_info != null)
            fcSingleton<fcPlayerInfo>.Instance.Init(_account_info);

        if (fcSingleton<fcPlayerInfo>.Instance.p_is_created_player)
        {
            // For example, a last-login number of 0 with two characters opens the selector. With
            // one character, it falls through to the basic-info request for the first entry. A
            // pending player change always opens the selector.
            if ((_last_login_player_no == 0 && fcSingleton<fcPlayerInfo>.Instance.p_base_info_list.Count > 1)
                || fcSingleton<fcPlayerInfo>.Instance.p_is_player_change)
            {
                fcSingleton<fcUIManager>.Instance.p_player_select.Show(true);
            }
            else
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetPlayerBasicInfoReq();
            }
        }
        else
        {
            //서버에 캐릭터가 없을때, 연합서버 목록에서 해당 서버의 캐릭터 차단여부 확인
            bool is_limit = false;
            // The create limit is checked only while the server selection UI is the current UI.
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.SS_SelectServer && fcSingleton<fcUIManager>.Instance.p_server_select_ui != null)
            {
                foreach (SMGetWorldServerStateList.WorldStatus world_info in fcSingleton<fcUIManager>.Instance.p_server_select_ui.p_change_window.p_server_info_list)
                {
                    if (world_info.WorldNo != _world_no)
                        continue;

                    // The first world entry whose number matches decides the result, and the loop
                    // stops there.
                    is_limit = (world_info.IsCreateLimit == (int)CStateCoder.eBoolean.True) ? true : false;
                    break;
                }
            }

            if(is_limit)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Server_CreateError");
                // After the error, the world list is requested again for the player's world
                // number.
                fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldList(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
            }
            else
            {
                fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.MainScene);
            }
        }

        return false;
    }
}

/// <summary>
/// Starts a battle or moves to another sector of the current battle, and shows a message for two
/// specific start failures.
/// </summary>
public class fcGM_Packet_StartBattleAck : fcGameMessage
{
    private int _result = 0;
    private int _mission_key;
    private int _prev_sector_index;
    private int _sector_index;
    private bool _is_sector_move;
    /// <summary>
    /// Both fields come from the same result value. The integer gates the start logic, and the enum
    /// selects the error messages.
    /// </summary>
    private fcPacket_StartBattleAck.result_type _resurt_type;

    public fcGM_Packet_StartBattleAck(){}

    /// <summary>
    /// The resurrection count is written to player info at construction time, not in Update.
    /// </summary>
    public fcGM_Packet_StartBattleAck(int mission_key, int sector_index, int prev_sector_index, int resurrection_count = 0, bool is_sector_move = false, int result = 0)
    {
        
        _mission_key = mission_key;
        _sector_index = sector_index;
        _prev_sector_index = prev_sector_index;
        _result = result;
        _resurt_type = (fcPacket_StartBattleAck.result_type)result;
        _is_sector_move = is_sector_move;
        fcSingleton<fcPlayerInfo>.Instance.p_resurrection_count = resurrection_count;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_StartBattleAck packet = new fcPacket_StartBattleAck();
        packet.ByteToPacket(pData);

        _mission_key = packet.mission_key;
        _sector_index = packet.sector_index;
        _prev_sector_index = packet.prev_sector_index;
        _is_sector_move = packet.is_sector_move;
        fcSingleton<fcPlayerInfo>.Instance.p_is_continue_battle = packet.is_continue_play; //파티 해산여부
        fcSingleton<fcPlayerInfo>.Instance.p_resurrection_count = packet.resurrection_count; //사용자 부활횟수
        fcSingleton<fcPlayerInfo>.Instance._battle_chat_group_no = packet.team_group_no;
        _result = packet.result;
        _resurt_type = (fcPacket_StartBattleAck.result_type)packet.result;
        // The party loading screen closes while decoding, before Update runs, whatever the result.
        if (fcSingleton<fcUIManager>.Instance.p_party_loading.p_is_active)
        {
            fcSingleton<fcUIManager>.Instance.p_party_loading.Close();
        }
    }

    public override bool Update()
    {
        // Only a result of 0 starts or moves the battle. A nonzero result skips all of it and
        // reaches only the error checks below.
        if (_result == 0)
        {
            if (!_is_sector_move)
            {
                // When StartBattle returns false, no scene change or group registration happens.
                if (fcSingleton<fcBattleManager>.Instance.StartBattle(_mission_key, _sector_index, _prev_sector_index))
                {
                    if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.High)
                    {
                        // High quality drops skinning to one bone while in battle;
                        // fcGM_Packet_FinishBattleAck sets TwoBones again when the battle ends.
                        QualitySettings.blendWeights = BlendWeights.OneBone;
                    }

                    // While this flag is set, fcGameMessageManager diverts battle messages into
                    // its loading list until AddLoadingMessage re-adds them.
                    fcSingleton<fcGameMessageManager>.Instance.p_is_battle_loading = true;

                    // Both branches reload BattleScene; when already in BattleScene, the UI is
                    // also switched to B_Loading explicitly.
                    if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
                    {
                        fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.BattleScene);
                        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.B_Loading);
                    }
                    else
                    {
                        fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.BattleScene);
                    }

                    // Only BattleZone and TrainingZone missions join the team chat group, using
                    // the group number stored by SetData.
                    if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone
                        || fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone)
                    {
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_BATTLE_TEAM, (long)fcSingleton<fcPlayerInfo>.Instance._battle_chat_group_no);
                    }
                }
            }
            else
            {
                // A sector move keeps the current battle, updating only the sector indices,
                // obstacles, sound, round display and move guide.
                fcSingleton<fcBattleManager>.Instance.SetSectorIndex(_sector_index, _prev_sector_index);
                
                // 장애물과 사운드 상태 업데이트
                fcSingleton<fcStageManager>.Instance.UpdateObstacleAndSound(_sector_index, _prev_sector_index);
                
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.UpdateRound();

                // When the guide should show, it points to the new sector's spawn position;
                // otherwise it is hidden.
                if(fcSingleton<fcPlayerInfo>.Instance.p_move_guide.CheckShow())
                {
                    Vector3 pos = fcSingleton<fcStageManager>.Instance.GetSectorSpawn(_sector_index);
                    fcSingleton<fcPlayerInfo>.Instance.p_move_guide.Next(pos);
                }
                else
                {
                    fcSingleton<fcPlayerInfo>.Instance.p_move_guide.Show(false);
                }
            }
        }

        if(_resurt_type == fcPacket_StartBattleAck.result_type.player_is_not_guild_member)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Start_Failed_Player_is_not_guildmember");
        }
        
        if( _resurt_type == fcPacket_StartBattleAck.result_type.guild_war_is_full)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_TrainingZone_Error_MaxPlayerCount");
        }

        return false;
    }
}

/// <summary>
/// Ends the battle and returns to the main scene through two passes of Update.
/// </summary>
public class fcGM_Packet_FinishBattleAck : fcGameMessage
{
    /// <summary>
    /// It is false on the first Update, which does the work, and true on later passes, which only
    /// finish the message.
    /// </summary>
    private bool _delay = false;
    public fcGM_Packet_FinishBattleAck() { }

    public override void SetData(byte[] pData)
    {
        fcPacket_FinishBattleAck packet = new fcPacket_FinishBattleAck();
        // The packet is decoded but none of its fields are kept.
        packet.ByteToPacket(pData);
    }

    /// <summary>
    /// The first pass ends the battle, changes scene, restores two-bone skinning, sets a
    /// half-second _delay_time and returns true so the manager keeps the message. Any later pass
    /// returns false. AddMessage keeps an immediately run message that returned true only while
    /// IsDelayRun() holds.
    /// </summary>
    public override bool Update()
    {
        if (!_delay)
        {
            fcSingleton<fcBattleManager>.Instance.EndBattle();
            fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.MainScene);

            _delay_time = 0.5f;
            _delay = true;

            QualitySettings.blendWeights = BlendWeights.TwoBones;

            return true;
        }

        return false;
    }
}

/// <summary>
/// Marks that the server finished sending the battle start info, so the battle manager may begin
/// loading the mission.
/// </summary>
public class fcGM_Packet_StartBattleInfoEndAck : fcGameMessage
{
    public fcGM_Packet_StartBattleInfoEndAck() { }

    public override void SetData(byte[] pData)
    {
        fcPacket_StartBattleInfoEndAck packet = new fcPacket_StartBattleInfoEndAck();
        packet.ByteToPacket(pData);
    }

    public override bool Update()
    {
        fcSingleton<fcBattleManager>.Instance.p_mission_load_start = true;
        return false;
    }
}
