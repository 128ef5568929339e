/*
 * Handles hero-related server replies: each class decodes its packet in SetData into fields or
 * into the shared player info singleton, and Update applies it to game state and UI. The list
 * reply rebuilds the player's hero list and opens hero selection; the add reply builds the
 * playable character, resets per-hero progress and enters the main scene; the delete reply updates
 * or removes one list entry. The create and change replies only decode their packets.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcGM_Packet_CreateHeroAck : fcGameMessage
{

    #region Fields (1)
    /// <summary>
    /// Stored by SetData or the second constructor, but Update does not read it.
    /// </summary>
    private uint _result;
    #endregion Fields

    #region Constructors (2)
    public fcGM_Packet_CreateHeroAck() { }

    public fcGM_Packet_CreateHeroAck(uint result)
    { _result = result; }
    #endregion Constructors


    #region Override Methods (2)

    public override void SetData(byte[] pData)
    {
        fcPacket_CreateHeroAck ack = new fcPacket_CreateHeroAck();
        ack.ByteToPacket(pData);

        _result = ack.result;
    }

    public override bool Update()
    {

        return false;
    }
    #endregion Override Methods

}// END public class fcGM_Packet_CreateHeroAck : fcGameMessage

public class fcGM_Packet_GetHeroListAck : fcGameMessage
{
    #region Constructors (2)
    public fcGM_Packet_GetHeroListAck() { }
    /// <summary>
    /// This constructor replaces the player's hero list as soon as the object is built, without
    /// SetData or Update.
    /// </summary>
    public fcGM_Packet_GetHeroListAck(List<fcHeroSimpleInfo> list)
    {
        fcSingleton<fcPlayerInfo>.Instance.p_hero_list.Clear();
        foreach (fcHeroSimpleInfo info in list)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_hero_list.Add(info);
        }
    }
    #endregion Constructors

    #region Override Methods (2)

    public override void SetData(byte[] pData)
    {
        fcPacket_GetHeroListAck ack = new fcPacket_GetHeroListAck();
        ack.ByteToPacket(pData);

        // Clearing first makes the list match the packet exactly, with no leftover heroes.
        fcSingleton<fcPlayerInfo>.Instance.p_hero_list.Clear();

        // Loops for hero_list_count entries, so that count, not the array length, decides how many
        // heroes are read.
        for (int i = 0, iCount = ack.hero_list_count; i < iCount; ++i)
        {
            fcHeroSimpleInfo info = new fcHeroSimpleInfo();

            info._no = ack.hero_list[i].hero_no;
            info._key = (int)ack.hero_list[i].hero_key;
            info._level = ack.hero_list[i].level;
            info._name = fcNetManager.ConvertString(ack.hero_list[i].name);
            // The wait time is cast to ulong and kept as the hero's remaining time.
            info._remain_time = (ulong)ack.hero_list[i].wait_time;

            fcSingleton<fcPlayerInfo>.Instance.p_hero_list.Add(info);
        }
    }

    public override bool Update()
    {
        // Opens hero selection, which reads the list just rebuilt.
        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_SelectHero);

        return false;
    }
    #endregion Override Methods

}// END public class fcGM_Packet_GetHeroListAck : fcGameMessage

public class fcGM_Packet_AddHeroAck : fcGameMessage
{
    #region Fields (4)
    private fcCharacterInfo _HeroInfo;
    private fcE_ITEM_DECK_TYPE _current_deck;
    private long _create_time;
    private fcE_ADD_HERO_TYPE _add_hero_type;
    #endregion Fields

    #region Constructors (2)
    public fcGM_Packet_AddHeroAck() { }

    /// <summary>
    /// Builds the message from an existing character and deck without a packet.
    /// </summary>
    public fcGM_Packet_AddHeroAck(fcCharacterInfo info, fcE_ITEM_DECK_TYPE current_deck)
    {
        _HeroInfo = info;
        _current_deck = current_deck;
    }
    #endregion Constructors


    #region Override Methods (2)

    public override void SetData(byte[] pData)
    {
        fcPacket_AddHeroAck ack = new fcPacket_AddHeroAck();
        ack.ByteToPacket(pData);

        fcCharacterInfo hero = new fcCharacterInfo();
        // Character data is looked up by the hero key; the other fields come straight from the
        // packet.
        hero._data_character = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(ack.hero_key, fcE_DATAINFO_TYPE.Character);
        hero._serial_no = ack.hero_no;
        hero._level = ack.level;
        hero._exp = ack.exp;
        hero._name = fcNetManager.ConvertString(ack.name);
        hero._max_inven_slot = ack.max_inven_slot;

        // The deck number is cast through int to the deck type enum.
        _current_deck = (fcE_ITEM_DECK_TYPE)(int)ack.current_deck_no;

        _HeroInfo = hero;

        _create_time = (long)ack.create_hero_time;

        _add_hero_type = (fcE_ADD_HERO_TYPE)ack.add_hero_type;
    }

    public override bool Update()
    {
        // The character is built from its data first and then initialised with the hero info; Init
        // needs the object created here.
        fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero = new fcCharacter(_HeroInfo._data_character);
        fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init(_HeroInfo);

        // 현재 스킬정보 SkillInfo 동기화
        fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.SkillDeckClear();
        // The skill deck is cleared before the deck type is set.
        fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_cur_deck_type = _current_deck;

        fcSingleton<fcPlayerInfo>.Instance._create_hero_time = _create_time;

        // Day 관련 초기화
        fcSingleton<fcBattleRecordManager>.Instance.Init();
        // Battle records and main quests are reset for the new hero, and the mission view is
        // cleared below if it exists.
        fcSingleton<fcMainQuestManager>.Instance.ResetQuest();

        if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission != null)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.Clear();
        }

        // The selected stage is set to -1.
        fcSingleton<fcPlayerInfo>.Instance.p_select_stage = -1;



        //200112 서버이동으로 인해 임시 영웅 추가
        if (fcSingleton<fcNetManager>.Instance.p_is_move_to_server == true)
        {
            // The flag is used once: it is cleared, and this path skips both the scene change and
            // the SDK report.
            fcSingleton<fcNetManager>.Instance.p_is_move_to_server = false;
        }
        else
        {
            fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.MainScene);

            // The role is reported only when an SDK instance exists.
            if (fcJalvetixSDK.p_instance)
            {
                // A created hero is reported as CREATEROLE and any other add type as ENTER, with
                // the same arguments.
                if (_add_hero_type == fcE_ADD_HERO_TYPE.fcAHT_Create)
                {
                    fcJalvetixSDK.SetGameRole_JalvetixSDK((int)fcE_GAMEROLE_TYPE.CREATEROLE,
                fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials,
                fcSingleton<fcPlayerInfo>.Instance.p_name,
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level,
                fcSingleton<fcPlayerInfo>.Instance.p_world_no,
                fcSingleton<fcPlayerInfo>.Instance.p_server_name,
                fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat,
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_name,
                fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip,
                fcSingleton<fcPlayerInfo>.Instance._create_hero_time,
                -1);
                }
                else
                {
                    fcJalvetixSDK.SetGameRole_JalvetixSDK((int)fcE_GAMEROLE_TYPE.ENTER,
                            fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials,
                            fcSingleton<fcPlayerInfo>.Instance.p_name,
                            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level,
                            fcSingleton<fcPlayerInfo>.Instance.p_world_no,
                            fcSingleton<fcPlayerInfo>.Instance.p_server_name,
                            fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat,
                            fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_name,
                            fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip,
                            fcSingleton<fcPlayerInfo>.Instance._create_hero_time,
                            -1);
                }
            }
        }

        return false;
    }
    #endregion Override Methods

}// END public class fcGM_Packet_AddHeroAck : fcGameMessage

public class fcGM_Packet_ChangeHeroAck : fcGameMessage
{
    #region Constructors (1)
    public fcGM_Packet_ChangeHeroAck() { }
    #endregion Constructors

    #region Override Methods (2)

    public override void SetData(byte[] pData)
    {
        fcPacket_ChangeHeroAck ack = new fcPacket_ChangeHeroAck();
        ack.ByteToPacket(pData);
    }

    public override bool Update()
    {

        return false;
    }
    #endregion Override Methods
}

public class fcGM_Packet_DeleteHeroAck : fcGameMessage
{
    #region Fields (2)
    private ulong _delete_uid;
    /// <summary>
    /// Default of 24, replaced by the packet value in SetData.
    /// </summary>
    private int _wait_delete_time = 24;
    #endregion Fields

    #region Constructors (2)
    public fcGM_Packet_DeleteHeroAck() { }

    public fcGM_Packet_DeleteHeroAck(ulong uid)
    { _delete_uid = uid; }
    #endregion Constructors

    #region Override Methods (2)

    public override void SetData(byte[] pData)
    {
        fcPacket_DeleteHeroAck ack = new fcPacket_DeleteHeroAck();
        ack.ByteToPacket(pData);

        _delete_uid = ack.hero_no;
        _wait_delete_time = ack.wait_delete;
    }

    /// <summary>
    /// Finds the hero by serial number; a wait of 0 or less removes it, otherwise its remaining
    /// time is updated. The break right after Remove matters because a List changed during foreach
    /// throws InvalidOperationException on the next step.
    /// </summary>
    public override bool Update()
    {
        // 처리할 것 유아이 리셋
        foreach (fcHeroSimpleInfo info in fcSingleton<fcPlayerInfo>.Instance.p_hero_list)
        {
            if (info._no == _delete_uid)
            {
                if (_wait_delete_time <= 0)
                {
                    fcSingleton<fcPlayerInfo>.Instance.p_hero_list.Remove(info);
                }
                else
                {
                    info._remain_time = (ulong)_wait_delete_time;
                }

                break;
            }
        }

        // Resets the hero selection screen, if it exists, so it shows the changed list.
        if (fcSingleton<fcUIManager>.Instance.p_select_hero_ui != null)
        {
            fcSingleton<fcUIManager>.Instance.p_select_hero_ui.ResetScene();
        }

        return false;
    }
    #endregion Override Methods

}// END public class fcGM_Packet_DeleteHeroAck : fcGameMessage
