/*
 * Turns server battle packets into client state and UI changes. Each message class has two ways to
 * fill its private fields: SetData decodes a byte buffer through the matching fcPacket_ type's
 * ByteToPacket, or a constructor takes the same values directly. Update then pushes those fields
 * into shared singletons such as fcPlayerInfo, fcBattleManager, fcUIManager and fcStageManager, so
 * one of the fill paths has to run before Update. Most Update methods do nothing and return false
 * when the current scene is not BattleScene. Two paths instead set the inherited _delay_time and
 * return true. Every class except fcGM_ShowBattleMenu overrides p_is_battle_message to return
 * true.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// [GM_BattleRewardList] 전투 보상 목록
/// </summary>
public class fcGM_Packet_BattleRewardListAck : fcGameMessage
{
    /// <summary>
    /// Picks the follow-up in Update after the rewards are published. END returns at once,
    /// RECONNECT refreshes the battle drop UI, and SKIP refreshes the stage skip panel. Any other
    /// value does nothing beyond publishing the items.
    /// </summary>
    private BATTLE_REWARD_TYPE _type;
    /// <summary>
    /// Copied into the battle UI's p_normal_play_time, and only on a RECONNECT reward.
    /// </summary>
    private float _normal_play_time;
    /// <summary>
    /// Passed to the stage skip panel's SetResultData, and only on a SKIP reward.
    /// </summary>
    private int _skip_count;
    
    /// <summary>
    /// SetData appends decoded rewards to this list, so a second SetData on the same instance adds
    /// to the entries already here. The full constructor replaces the list with the caller's own
    /// List object, so later changes the caller makes to that list are visible here.
    /// </summary>
    private List<fcRewardData> _reward_list = new List<fcRewardData>();
    public fcGM_Packet_BattleRewardListAck()
	{
	}
    /// <summary>
    /// Fills the same state SetData fills from a packet, except event gold and guild skill gold,
    /// which this path never assigns. Gold totals go into fcPlayerInfo and the clear grade goes
    /// into fcBattleManager right away, not in Update.
    /// </summary>
    public fcGM_Packet_BattleRewardListAck(BATTLE_REWARD_TYPE reward_type, fcE_MISSION_CLEAR_GRADE clear_grade, int total_gold, int mission_add_gold, int grade_gold, List<fcRewardData> reward_list, int skip_count = 0, float play_time = 0f)
    {
        // ClearRewardData for the Gold category runs before the new gold totals are assigned, so
        // the fresh values are written after the reset and are not overwritten by it.
        fcSingleton<fcPlayerInfo>.Instance.ClearRewardData(fcE_CLEAR_REWARD_TYPE.Gold);
        _type = reward_type;
        _reward_list = reward_list;
        _normal_play_time = play_time;
        _skip_count = skip_count;

        fcSingleton<fcPlayerInfo>.Instance.p_drop_gold = total_gold;
        fcSingleton<fcPlayerInfo>.Instance.p_mission_add_gold = mission_add_gold;
        fcSingleton<fcPlayerInfo>.Instance.p_grade_gold = grade_gold;

        // The clear grade is kept on the battle manager, not in this message, so it takes effect
        // as soon as the message is built.
        fcSingleton<fcBattleManager>.Instance.p_clear_grade = clear_grade;
        return;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_BattleRewardListAck pk = new fcPacket_BattleRewardListAck();
        pk.ByteToPacket(pData);

        // Decoding has side effects. The Gold category is reset and five gold values are written
        // into fcPlayerInfo here, so the player's gold figures change as soon as the packet is
        // decoded, before Update runs.
        fcSingleton<fcPlayerInfo>.Instance.ClearRewardData(fcE_CLEAR_REWARD_TYPE.Gold);

        _type = (BATTLE_REWARD_TYPE)pk.reward_type;
        fcSingleton<fcPlayerInfo>.Instance.p_drop_gold = pk.total_gold;
        fcSingleton<fcPlayerInfo>.Instance.p_mission_add_gold = pk.mission_add_gold;
        fcSingleton<fcPlayerInfo>.Instance.p_grade_gold = pk.grade_gold;
        fcSingleton<fcPlayerInfo>.Instance.p_event_gold = pk.event_gold;
        fcSingleton<fcPlayerInfo>.Instance.p_guild_skill_gold = pk.guild_skill_gold;

        // The raw clear_grade and reward_type numbers are cast directly to their enums, with no
        // range check.
        fcSingleton<fcBattleManager>.Instance.p_clear_grade = (fcE_MISSION_CLEAR_GRADE)pk.clear_grade;
        
        // info_count sets how many entries are read from three parallel lists: entry i of the
        // type, value and count lists forms one reward. With count 2, types [a,b], values [10,20]
        // and counts [1,3], the result is two rewards, (a,10,1) and (b,20,3).
        int count = pk.info_count;

        for (int i = 0; i < count; ++i)
        {
            // Built with None/0/0 placeholders, and each field is then overwritten from the packet
            // lists.
            fcRewardData reward = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
            reward.type = (fcE_REWARD_TYPE)pk.reward_type_list[i];
            reward.value = pk.reward_value_list[i];
            reward.count = pk.reward_count_list[i];

            _reward_list.Add(reward);
        }

        _normal_play_time = pk.normal_play_time;
        _skip_count = pk.skip_count;
        return;
    }

    public override bool Update()
    {
        // The Item category is cleared, then every held reward is appended to p_drop_item_list.
        // This happens for every reward type, END included, before any branch runs.
        fcSingleton<fcPlayerInfo>.Instance.ClearRewardData(fcE_CLEAR_REWARD_TYPE.Item);
        foreach (fcRewardData reward_data in _reward_list)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list.Add(reward_data);
        }

        // All branches end by returning false. The reward type only decides which UI refresh
        // happens, if any.
        if (_type == BATTLE_REWARD_TYPE.END)
        {
            return false;
        }
        else if (_type == BATTLE_REWARD_TYPE.RECONNECT)
        {
            // The play time is set before DropItemUpdateList and UpdateDropBox run. The whole
            // refresh is skipped when no battle UI exists.
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_normal_play_time = _normal_play_time;
                fcSingleton<fcUIManager>.Instance.p_battle_ui.DropItemUpdateList();
                fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateDropBox();
            }
        }
        else if (_type == BATTLE_REWARD_TYPE.SKIP)
        {
            // The SKIP refresh needs a Normal, EndlessDungeon or DailyDungeon mission and
            // MainScene as the current scene. Any other mission type or scene leaves only the item
            // copy done above.
            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Normal || fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.EndlessDungeon || fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.DailyDungeon)
            {
                if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
                {
                    if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null)
                    {
                        fcSingleton<fcUIManager>.Instance.p_stage_ui.UpdateInfo(true);
                    }
                    // p_stage_ui is checked again together with p_skip. A stage UI that exists but
                    // has no skip panel still gets UpdateInfo(true) but no skip result.
                    if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_skip != null)
                    {
                        fcSingleton<fcUIManager>.Instance.p_stage_ui.p_skip.SetResultData(_skip_count);
                    }
                }
            }
        }
        return false;
    }
}

/// <summary>
/// Holds four bonus experience amounts. SetData resets the Exp reward category in fcPlayerInfo when
/// the packet is decoded, and Update later copies the four amounts into fcPlayerInfo's bonus exp
/// fields.
/// </summary>
public class fcGM_Packet_BattleRewardExpAck : fcGameMessage
{
    private int _mission_add_exp;
    private int _event_exp;
    private int _player_skill_exp;
    private int _guild_skill_exp;
    public fcGM_Packet_BattleRewardExpAck()
	{
	}
    /// <summary>
    /// This constructor takes no guild skill exp, so _guild_skill_exp keeps its default of 0 and
    /// Update writes 0 into p_bonus_exp_guild_skill.
    /// </summary>
    public fcGM_Packet_BattleRewardExpAck(int mission_add_exp, int event_exp, int player_skill_exp)
    {
        fcSingleton<fcPlayerInfo>.Instance.ClearRewardData(fcE_CLEAR_REWARD_TYPE.Exp);
        _mission_add_exp = mission_add_exp;
        _event_exp = event_exp;
        _player_skill_exp = player_skill_exp;
        return;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_BattleRewardExpAck pk = new fcPacket_BattleRewardExpAck();
        pk.ByteToPacket(pData);

        // The Exp category is cleared at decode time, while the bonus values themselves reach
        // fcPlayerInfo only when Update runs.
        fcSingleton<fcPlayerInfo>.Instance.ClearRewardData(fcE_CLEAR_REWARD_TYPE.Exp);

        _mission_add_exp = pk.mission_add_exp;
        _event_exp = pk.event_exp;
        _guild_skill_exp = pk.guild_skill_exp;
        _player_skill_exp = pk.player_skill_exp;
        return;
    }

    public override bool Update()
    {
        // No scene check is made here. The four values are written in every scene, each time
        // Update is called.
        fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_mission_add = _mission_add_exp;
        fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_event = _event_exp;
        fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_guild_skill = _guild_skill_exp;
        fcSingleton<fcPlayerInfo>.Instance.p_bonus_exp_player_skill = _player_skill_exp;
        return false;
    }
}

/// <summary>
/// Carries a movement path for one character, looked up by battle uid. Inside a battle scene,
/// Update hands the path and its start flag to that character's SetMovePath.
/// </summary>
public class fcGM_Packet_MovePathAck : fcGameMessage
{
    private int _battle_uid;
    private bool _is_start;
    /// <summary>
    /// Each point is a ground-plane position: the packet's x goes into Vector2.x and its z goes
    /// into Vector2.y.
    /// </summary>
    private List<Vector2> _move_path_list= new List<Vector2>();
    public fcGM_Packet_MovePathAck()
	{
	}
    public fcGM_Packet_MovePathAck(int battle_uid, Vector2[] path_list, bool is_start)
    {
        // AddRange appends to the list the field initializer created. A null path_list makes
        // AddRange throw ArgumentNullException.
        _move_path_list.AddRange(path_list);
        _battle_uid = battle_uid;
        _is_start = is_start;
        return;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_MovePathAck pk = new fcPacket_MovePathAck();
        pk.ByteToPacket(pData);

        _battle_uid = pk.battle_uid;
        _is_start = pk.is_start;

        int count = pk.info_count;
        for (int i = 0; i < count; ++i)
        {
            // Example: pos_x 3 and pos_z 7 become Vector2(3, 7). Points keep packet order, which
            // is the order they are passed to SetMovePath.
            _move_path_list.Add(new Vector2(pk.pos_x_list[i], pk.pos_z_list[i]));
        }
        return;
    }

    public override bool Update()
    {
        // Outside BattleScene the path is dropped, and the message does not wait for the scene.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }
        
        fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(_battle_uid);
        if (character == null)
        {
            return false;
        }
        // The list is turned into a fresh array on each call. A battle uid with no character ends
        // the update earlier without any effect.
        character.SetMovePath(_move_path_list.ToArray(), _is_start);
        return false;
    }
}

/// <summary>
/// Reports that a character entered, disconnected or left a battle. Update keeps party UI, training
/// zone heroes, notices and scores in step with that character.
/// </summary>
public class fcGM_Packet_HeroEnterOrLeaveInfoAck : fcGameMessage
{
    private int _battle_uid;
    private bool _is_enter;
    private bool _is_disconnect;
	public fcGM_Packet_HeroEnterOrLeaveInfoAck()
	{
	}
    public fcGM_Packet_HeroEnterOrLeaveInfoAck(int battle_uid, bool is_enter, bool is_disconnect)
    {
        _battle_uid = battle_uid;
        _is_enter = is_enter;
        _is_disconnect = is_disconnect;
        return;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_HeroEnterOrLeaveInfoAck pk = new fcPacket_HeroEnterOrLeaveInfoAck();
        pk.ByteToPacket(pData);

        _battle_uid = pk.battle_uid;
        _is_enter = pk.is_enter;
        _is_disconnect = pk.is_disconnect;

        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }

        fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(_battle_uid);
        if (character == null)
        {
            return false;
        }

        // The local player's own hero is ignored in all three cases, so the branches below only
        // handle other characters.
        if (character == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero)
        {
            return false;
        }

        // Enter takes priority, then disconnect, then leave. Example: is_enter false and
        // is_disconnect true only marks the party slot as disconnected. Both false kills the
        // character and flags it for destruction.
        if (_is_enter)
        {
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_player_info.EnterPlayer(character);
            }
            // EnterHero runs even when there is no battle UI, unlike the party entry above it.
            fcSingleton<fcTrainingzoneManager>.Instance.EnterHero(character);

            // The join notice appears only in PvP missions, and not when the enter flag comes with
            // is_disconnect set.
            if (_is_disconnect == false && fcSingleton<fcUIManager>.Instance.p_Notify != null && character != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero && fcSingleton<fcBattleManager>.Instance._mission_data._is_pvp_mission_type)
            {
              
                // The name colour depends on team: a team id equal to the local hero's gets
                // _team_our, anything else _team_enemy. Each colour prefix is closed with "[-]".
                string color = fcColor._team_enemy;
                if (character.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
                {
                    color = fcColor._team_our;
                }

                string msg = fcSingleton<fcGameText>.Instance.GetText("GT_Mission_Enter_Player");
                // The {name} placeholder in the localized text is replaced with the coloured name.
                // The same wrapped string goes to both the notify panel and the All chat channel.
                msg = msg.Replace("{name}", color + character.p_name + "[-]");
                fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(fcColor._system_message + msg + "[-]", Color.white);
                fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, fcColor._system_message + msg + "[-]", string.Empty, 0);

            }
        }
        else if (_is_disconnect)
        {
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_player_info.DisconnectPlayer(character);
            }
        }
        else
        {
            // On leave, OnDead is called with null and p_destroy_object is set before the UI
            // cleanup below, so the character is treated as dead before its UI entries are
            // removed.
            character.OnDead(null);
            character.p_destroy_object = true;

            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateCharacterInfo(character);
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_party_player_info.DeletePlayer(character);
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_result.DeadObserverPlayer(character.m_GameObject);
                fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.DeleteData(character);
                // DeleteHero sits inside the battle UI check, so it is skipped when no battle UI
                // exists, unlike EnterHero in the enter branch.
                fcSingleton<fcTrainingzoneManager>.Instance.DeleteHero(character);
            }

            if (fcSingleton<fcUIManager>.Instance.p_Notify != null && character != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero
                && fcSingleton<fcBattleManager>.Instance._mission_data._is_pvp_mission_type)
            {
                string color = fcColor._team_enemy;
                if (character.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
                {
                    color = fcColor._team_our;
                }

                string msg = fcSingleton<fcGameText>.Instance.GetText("GT_Mission_Exit_Player");
                msg = msg.Replace("{name}", color + character.p_name + "[-]");
                fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(fcColor._system_message + msg + "[-]", Color.white);
                fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.All, fcColor._system_message + msg + "[-]", string.Empty, 0);

                // The BattleZone score is removed only inside the notice branch. It therefore also
                // needs a PvP mission and a non-null p_Notify.
                if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
                {
                    fcSingleton<fcBattleManager>.Instance.RemoveBattleZoneScore(character.p_battle_uid);
                }
            }
        }
        return false;
    }
}

/// <summary>
/// Carries the auto skill and auto resurrection flags and passes them to the inner battle UI's
/// AutoSkillAndResurrection.
/// </summary>
public class fcGM_Packet_AutoSkillAck : fcGameMessage
{
    private bool _is_auto_skill;
    private bool _is_auto_resurrection;
	public fcGM_Packet_AutoSkillAck()
	{
	}
    public fcGM_Packet_AutoSkillAck(bool is_auto_skill, bool is_auto_resurrection)
    {
        _is_auto_skill = is_auto_skill;
        _is_auto_resurrection = is_auto_resurrection;
        return;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_AutoSkillAck pk = new fcPacket_AutoSkillAck();
        pk.ByteToPacket(pData);

        _is_auto_skill = pk.is_auto_skill;
        _is_auto_resurrection = pk.is_auto_resurrection;

        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            // Outside BattleScene this message sets _delay_time to 0.5 and returns true, instead
            // of dropping itself the way the other messages here do. It is the only path in this
            // method that returns true.
            _delay_time = 0.5f;
            return true;
        }

        // Both the outer battle UI and its nested p_battle_ui must exist. If either is missing,
        // the flags are discarded and false is returned.
        if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui != null)
        {
            fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.AutoSkillAndResurrection(_is_auto_skill, _is_auto_resurrection);
        }
        
        return false;
    }
}

/// <summary>
/// Brings a character back to life at a ground position. Update also plays the effect and sound and
/// refreshes the UI. Extra bookkeeping runs when the resurrected character is the local hero.
/// </summary>
public class fcGM_Packet_ResurrectionAck : fcGameMessage
{
    private int _hero_uid;
    private float _pos_x;
    private float _pos_z;
	public fcGM_Packet_ResurrectionAck()
	{
	}
    public fcGM_Packet_ResurrectionAck(int hero_uid, float pos_x, float pos_z)
    {
        _hero_uid = hero_uid;
        _pos_x = pos_x;
        _pos_z = pos_z;
        return;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ResurrectionAck pk = new fcPacket_ResurrectionAck();
        pk.ByteToPacket(pData);

        _hero_uid = pk.hero_uid;
        _pos_x = pk.pos_x;
        _pos_z = pk.pos_z;
        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }
                
        fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(_hero_uid);
        if (character == null)
        {
            return false;
        }

        // The height is fixed at 0. The effect below is placed at character.p_Position read after
        // Resurrection, not at the raw packet position.
        character.Resurrection(new Vector3(_pos_x, 0.0f, _pos_z));

        fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.Resurrection, character.p_Position);

        // Only for the local hero: the resurrection count goes up by one, the hero data is
        // re-initialised, the resurrection panel is hidden in DeathMatch, TrainingZone and
        // GuildMatch, and the observer party is reset to the hero.
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid == _hero_uid)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_resurrection_count += 1;
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.InitPlayerHeroData();
                if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch || fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.TrainingZone || fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch)
                {
                    fcSingleton<fcUIManager>.Instance.p_battle_ui.p_resurrection_ui.Show(false);
                }
            }

            fcSingleton<fcUIManager>.Instance.p_battle_ui.SetObserverParty(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);
        }

        // For any resurrected character, the play time is reset, the observer buttons are updated
        // and the character info is redrawn. The buff list is refreshed only when it is the local
        // hero.
        if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
        {
            fcSingleton<fcUIManager>.Instance.p_battle_ui.ResetNormalPlayTime();
            
            fcSingleton<fcUIManager>.Instance.p_battle_ui.p_result.UpdateObserverButtonUI();

            fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateCharacterInfo(character);
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid == character.p_battle_uid)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateBuffList();
            }
        }            

        // DropItem(false) and the 3D resurrection sound run for every resurrected character, not
        // only the local hero.
        fcSingleton<fcPlayerInfo>.Instance.DropItem(false);

        fcSingleton<fcSoundManager>.Instance.PlaySound3D(character.m_GameObject, fcE_SOUND_TYPE.Resurrection, 1.0f);    
        return false;
    }
}

/// <summary>
/// Updates the potion count for the local hero and plays potion pickup or use effects for any
/// character.
/// </summary>
public class fcGM_Packet_SetPotionInfoAck : fcGameMessage
{
    private int _potion_count;
    private fcE_SET_POTION_TYPE _type;
    /// <summary>
    /// SetData only sets x and z, so y keeps its earlier value, which is 0 on a fresh instance.
    /// </summary>
    private Vector3 _pos;
    private int _battle_uid;
	public fcGM_Packet_SetPotionInfoAck()
	{
	}
    public fcGM_Packet_SetPotionInfoAck(int battle_uid, int count, fcE_SET_POTION_TYPE type, Vector3 pos)
    {
        _battle_uid = battle_uid;
        _potion_count = count;
        _type = type;
        _pos = pos;
        return;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_SetPotionInfoAck pk = new fcPacket_SetPotionInfoAck();
        pk.ByteToPacket(pData);

        _battle_uid = pk.battle_uid;
        _potion_count = pk.potion_count;
        _type = (fcE_SET_POTION_TYPE)pk.set_type;
        _pos.x = pk.pos_x;
        _pos.z = pk.pos_z;  
        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }

        // Only the local hero's potion count is stored and shown. For other characters only the
        // GET or USE effects below apply.
        if (_battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid)
        {
            fcSingleton<fcBattleManager>.Instance.p_potion_count = _potion_count;
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdataPotion();
            }
        }

        // GET drops a potion at the terrain position. USE plays heal effects and resets the potion
        // cooldown of the character who used it. Any other type only updates the count.
        if (_type == fcE_SET_POTION_TYPE.GET)
        {
            // _pos is both the input and the out target, so the field is overwritten with the
            // result before DropPotion reads it.
            fcSingleton<fcStageManager>.Instance.GetTerrainPosition(_pos, out _pos);
            fcSingleton<fcDropitemManager>.Instance.DropPotion(_pos);
        }
        else if (_type == fcE_SET_POTION_TYPE.USE)
        {
            fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(_battle_uid);
            if (character != null)
            {
                fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.HealHp, character.m_GameObject);
                fcSingleton<fcSoundManager>.Instance.PlaySound3D(character.m_GameObject, fcE_SOUND_TYPE.Heal_Ball, 1.0f);
                // The effect, the sound and ResetPotionCooltime(true) all need the character to be
                // found. A missing uid skips all three without error.
                character.ResetPotionCooltime(true);
            }
        }
        return false;
    }
}

/// <summary>
/// Asks the stage manager to play the cut scene named by a hash code, but only while the battle UI
/// is the current UI.
/// </summary>
public class fcGM_Packet_PlayCutSceneAck : fcGameMessage
{
    private uint _hash_code;
	public fcGM_Packet_PlayCutSceneAck()
	{
	}
    public fcGM_Packet_PlayCutSceneAck(uint hash_code)
    {
        _hash_code = hash_code;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_PlayCutSceneAck pk = new fcPacket_PlayCutSceneAck();
        pk.ByteToPacket(pData);

        _hash_code = pk.hash_code;
        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }

        // Besides the battle scene, the current UI type must be B_Battle. Otherwise the request is
        // dropped rather than delayed.
        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.B_Battle)
        {
            return false;
        }

        fcSingleton<fcStageManager>.Instance.PlayCutScene(_hash_code);
        return false;
    }
}

/// <summary>
/// Ends the running cut scene through fcCutSceneManager when the battle scene is current. It
/// carries no data.
/// </summary>
public class fcGM_Packet_EndCutSceneAck : fcGameMessage
{
	public fcGM_Packet_EndCutSceneAck()
	{
	}

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        // The packet is decoded, but no field of it is read.
        fcPacket_EndCutSceneAck pk = new fcPacket_EndCutSceneAck();
        pk.ByteToPacket(pData);
        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }

        fcSingleton<fcCutSceneManager>.Instance.EndCutScene();
        return false;
    }
}

/// <summary>
/// A locally created message with no packet data. It pauses a single-player battle by requesting
/// Stop speed and then opens the game menu.
/// </summary>
public class fcGM_ShowBattleMenu: fcGameMessage
{
    public fcGM_ShowBattleMenu()
    {
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }

        // Missing mission data or a multiplayer mission ends the update, so only single-play
        // missions reach the pause.
        if (fcSingleton<fcBattleManager>.Instance._mission_data == null)
        {
            return false;
        }

        if (fcSingleton<fcBattleManager>.Instance._mission_data._is_multy_play_mission == true)
        {
            return false;
        }

        // While the intro UI is current, this sets _delay_time to 0.2 and returns true instead of
        // opening the menu.
        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.IntroScene)
        {
            _delay_time = 0.2f;
            return true;
        }

        if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_game_menu != null)
        {
            // The Stop speed request is sent before the menu is shown. Both happen only when the
            // battle UI and its game menu exist.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_SetBattleSpeedReq(fcE_BATTLE_SPEED_TYPE.Stop);

            fcSingleton<fcUIManager>.Instance.p_battle_ui.p_game_menu.Show(true);
        }
        return false;
    }
}
/// <summary>
/// Turns the obstacle between two gate indexes on or off through the stage manager's two-index
/// ActiveObstacle.
/// </summary>
public class fcGM_Packet_ActiveObstacleAck : fcGameMessage
{
    private int _gate_index_first;
    private int _gate_index_second;
    /// <summary>
    /// Starts as true, so an instance used before SetData or the full constructor would activate.
    /// </summary>
    private bool _active = true;

    public fcGM_Packet_ActiveObstacleAck()
    {
    }
    public fcGM_Packet_ActiveObstacleAck(int gate_index_first, int gate_index_second, bool active)
    {
        _gate_index_first = gate_index_first;
        _gate_index_second = gate_index_second;
        _active = active;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ActiveObstacleAck pk = new fcPacket_ActiveObstacleAck();
        pk.ByteToPacket(pData);

        _gate_index_first = pk.gate_first;
        _gate_index_second = pk.gate_second;
        _active = pk.active;
        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }

        fcSingleton<fcStageManager>.Instance.ActiveObstacle(_gate_index_first, _gate_index_second, _active);

        return false;
    }
}

/// <summary>
/// Applies a batch of obstacle states, each given by a single index, through the one-index
/// ActiveObstacle overload.
/// </summary>
public class fcGM_Packet_ActiveObstacleListAck : fcGameMessage
{
    private int _count;
    /// <summary>
    /// Fixed arrays of 10 entries. _count records how many leading entries SetData filled from the
    /// packet.
    /// </summary>
    private int[] _obstacle_index_list = new int[10];
    private bool[] _active = new bool[10];

    public fcGM_Packet_ActiveObstacleListAck()
    {
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ActiveObstacleListAck pk = new fcPacket_ActiveObstacleListAck();
        pk.ByteToPacket(pData);

        _count = pk.info_count;
        for (int i = 0; i < pk.info_count; ++i)
        {
            _obstacle_index_list[i] = pk.obstacle_indexs[i];
            _active[i] = pk.actives[i];
        }
        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }

        // Entries are applied in packet order. Only the first _count of the fixed slots are used.
        for (int i = 0; i < _count; ++i)
        {
            fcSingleton<fcStageManager>.Instance.ActiveObstacle(_obstacle_index_list[i], _active[i]);
        }
        return false;
    }
}
/// <summary>
/// Moves a character straight to a ground position. A live character is first put into the Wait AI
/// state.
/// </summary>
public class fcGM_Packet_WarpPositionAck : fcGameMessage
{
    private int _battle_uid;
    private float _pos_x;
    private float _pos_z;

    public fcGM_Packet_WarpPositionAck()
    {
    }
    public fcGM_Packet_WarpPositionAck(int battle_uid, float pos_x, float pos_z)
    {
        _battle_uid = battle_uid;
        _pos_x = pos_x;
        _pos_z = pos_z;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_WarpPositionAck pk = new fcPacket_WarpPositionAck();
        pk.ByteToPacket(pData);

        _battle_uid = pk.battle_uid;
        _pos_x = pk.pos_x;
        _pos_z = pk.pos_z;
        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }

        fcCharacter ch = fcSingleton<fcBattleManager>.Instance.GetCharacter(_battle_uid);
        if (ch == null)
        {
            return false;
        }

        // A living character is set to Wait with empty AI parameters before the move. A dead one
        // is only moved.
        if (ch.p_live == true)
        {
            ch.SetAIState(fcE_AI_STATE.Wait, new fcAIStateParam(null, null, Vector3.zero, 0.0f, 0.0f));
        }

        // The position is set from x and z alone, with false as the third argument, whatever the
        // character's state.
        ch.SetPosition(_pos_x, _pos_z, false);
        return false;
    }
}

/// <summary>
/// Switches one map event, identified by hash code, on or off through the stage manager.
/// </summary>
public class fcGM_Packet_ActiveMapEventAck : fcGameMessage
{
    private uint _hash_code;
    private bool _active;

    public fcGM_Packet_ActiveMapEventAck()
    {
    }
    public fcGM_Packet_ActiveMapEventAck(uint hash, bool active)
    {
        _hash_code = hash;
        _active = active;
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ActiveMapEventAck pk = new fcPacket_ActiveMapEventAck();
        pk.ByteToPacket(pData);

        _hash_code = pk.hash_code;
        _active = pk.active;
        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }
        fcSingleton<fcStageManager>.Instance.ActiveMapEvent(_hash_code, _active);
        return false;
    }
}

/// <summary>
/// Applies a batch of map event states. It uses 10-slot arrays and a count, like the obstacle list
/// message.
/// </summary>
public class fcGM_Packet_ActiveMapEventListAck : fcGameMessage
{
    private int _count;
    private uint[] _map_event_list = new uint[10];
    private bool[] _active = new bool[10];

    public fcGM_Packet_ActiveMapEventListAck()
    {
    }

    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ActiveMapEventListAck pk = new fcPacket_ActiveMapEventListAck();
        pk.ByteToPacket(pData);

        _count = pk.info_count;
        for (int i = 0; i < pk.info_count; ++i)
        {
            _map_event_list[i] = pk.map_event_hash[i];
            _active[i] = pk.actives[i];
        }
        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }

        for (int i = 0; i < _count; ++i)
        {
            // Each hash is sent with its matching flag, in packet order, up to _count entries.
            fcSingleton<fcStageManager>.Instance.ActiveMapEvent(_map_event_list[i], _active[i]);
        }
        return false;
    }
}

/// <summary>
/// Holds per-character kill and gold scores. Update sends them to the battle manager, and on the
/// final score updates the PvP score UI and the local hero's BattleZone gold.
/// </summary>
public class fcGM_Packet_BattleScoreAck : fcGameMessage
{
    private List<fcBattleZoneScoreInfo> _score_list = new List<fcBattleZoneScoreInfo>();
    private bool _start;
    private bool _end;

    public fcGM_Packet_BattleScoreAck()
    {
    }

    /// <summary>
    /// Builds the score list from an already decoded packet, field for field like SetData.
    /// </summary>
    public fcGM_Packet_BattleScoreAck(fcPacket_BattleScoreAck ack)
    {
        for (int i = 0; i < ack.score_count; ++i)
        {
            fcBattleZoneScoreInfo score = new fcBattleZoneScoreInfo();
            score._battle_uid = ack.score[i].battle_uid;
            score._kill = ack.score[i].kill;            
            score._gold = ack.score[i].gold;
            _score_list.Add(score);
        }
        _start = ack.start;
        _end = ack.end;
    }
    public override bool p_is_battle_message
    {
        get
        {
            return true;
        }
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_BattleScoreAck pk = new fcPacket_BattleScoreAck();
        pk.ByteToPacket(pData);

        // Scores are appended to the list, one fcBattleZoneScoreInfo per packet entry, in packet
        // order.
        for (int i = 0; i < pk.score_count; ++i)
        {
            fcBattleZoneScoreInfo score = new fcBattleZoneScoreInfo();
            score._battle_uid = pk.score[i].battle_uid;
            score._kill = pk.score[i].kill;
            score._gold = pk.score[i].gold;
            _score_list.Add(score);
        }
        _start = pk.start;
        _end = pk.end;

        return;
    }

    public override bool Update()
    {
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            return false;
        }

        // The scores and the start flag go to the battle manager on every update in the battle
        // scene, whatever _end is.
        fcSingleton<fcBattleManager>.Instance.SetBattleZoneScore(_score_list.ToArray(),_start);

        // The UI score refresh needs a battle UI, the end flag and a PvP mission all at once.
        if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null && _end == true && fcSingleton<fcBattleManager>.Instance._mission_data._is_pvp_mission_type)
        {
            fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_state.UpdateScore();

            if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone)
            {
                // Finds the local hero's own entry. When there is none, drop gold and the drop
                // list stay as they are. When there is one, its gold is cast to int and replaces
                // p_drop_gold.
                fcBattleZoneScoreInfo info = _score_list.Find(x => x._battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid);
                if (info != null)
                {
                    fcSingleton<fcPlayerInfo>.Instance.p_drop_gold = (int)info._gold;
                    fcSingleton<fcUIManager>.Instance.p_battle_ui.DropItemUpdateList();
                }
            }
        }
        return false;
    }
}
