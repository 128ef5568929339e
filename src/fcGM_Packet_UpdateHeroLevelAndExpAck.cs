/*
 * Applies a server update of a character's level, exp and maximum HP and mana. In a battle scene
 * with a positive battle uid, the target is the battle character with that uid; otherwise it is
 * the player hero when the hero number matches. The player hero gets level-up effects, new max
 * stats, level and exp, and an SDK role report on a level rise. Any other character gets the level
 * with zero exp and full HP. Stage UI state is refreshed afterwards in the main scene.
 */
using UnityEngine;

public class fcGM_Packet_UpdateHeroLevelAndExpAck : fcGameMessage
{
    private	ulong   _hero_no     ;
    private	int     _battle_uid  ;
    private	int     _level       ;
    private	uint    _exp         ;
    private	int     _max_hp      ;
    private	int     _max_mana    ;
    /// <summary>
    /// Filled only by SetData; the constructor leaves it at 0.
    /// </summary>
    private	long	_level_up_time;

    public fcGM_Packet_UpdateHeroLevelAndExpAck()
    {
    }

    public fcGM_Packet_UpdateHeroLevelAndExpAck(ulong hero_no, int battle_uid, int level, uint exp, int max_hp, int max_mana)
    {
        _hero_no        = hero_no;
        _battle_uid     = battle_uid;
        _level          = level;
        _exp            = exp;
        _max_hp         = max_hp;
        _max_mana       = max_mana;
    }
    public override void SetData(byte[] pData)
    {
        fcPacket_UpdateHeroLevelAndExpAck packet = new fcPacket_UpdateHeroLevelAndExpAck();
        packet.ByteToPacket(pData);

        _hero_no        = packet.hero_no;
        _battle_uid     = packet.battle_uid;
        _level          = packet.level;
        _exp            = packet.exp;
        _max_hp         = packet.max_hp;
        _max_mana       = packet.max_mana;
        _level_up_time	= (long)packet.level_up_time;
    }

    public override bool Update()
    {
        fcCharacter pCharacter = null;
        
        // Outside the battle scene, a positive battle uid still falls through to the hero number
        // check.
        if (_battle_uid > 0 && fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
        {
            pCharacter = fcBattleManager.Instance.GetCharacter(_battle_uid);
        }
        else if (_hero_no == fcPlayerInfo.Instance.m_PlayerHero.p_Info._serial_no)
        {
            pCharacter = fcPlayerInfo.Instance.m_PlayerHero;
        }

        if (pCharacter != null)
        {
            if (pCharacter.p_IsPlayerHero)
            {
                bool show_effect = false;
                
                // Compared before SetLevelAndExp runs, while p_level still holds the old level: a
                // level 9 hero receiving 10 shows the effect, and one receiving 9 does not.
                if (pCharacter.p_level < _level)
                {
                    show_effect = true;
                }
                
                // The effect and sound need both a level rise and an existing battle UI; the SDK
                // report below needs only the level rise.
                if (fcUIManager.Instance.p_battle_ui != null && show_effect)
                {
                    Vector3 v3Pos = pCharacter.p_Position;
                    fcEffectManager.Instance.CreateEffect(fcE_EFFECT_TYPE.LevelUp, v3Pos);
                    fcSoundManager.Instance.PlaySound(fcE_SOUND_TYPE.Levelup);
                }
                
                pCharacter.SetMaxState(_max_hp, _max_mana);
                pCharacter.SetLevelAndExp(_level, _exp);
                
                // The report reads the player hero's level after SetLevelAndExp, plus the level-up
                // time taken from the packet.
                if(show_effect && fcJalvetixSDK.p_instance)
				{
					fcJalvetixSDK.SetGameRole_JalvetixSDK(
					    3, fcPlayerInfo.Instance.p_auth_credentials, fcPlayerInfo.Instance.p_name,
					    fcPlayerInfo.Instance.m_PlayerHero.p_level, fcPlayerInfo.Instance.p_world_no, fcPlayerInfo.Instance.p_server_name,
					    fcPlayerInfo.Instance.p_base_info.m_carat, fcPlayerInfo.Instance.p_guild_info._guild_name, fcPlayerInfo.Instance.p_base_info._vip, 
					    fcPlayerInfo.Instance._create_hero_time, _level_up_time);
				}
            }
            else
            {//not player hero
                // Other characters get exp 0 and HP set to the new max.
                pCharacter.SetLevelAndExp(_level, 0, true);
                pCharacter.p_hp = _max_hp;
            }
        }
        
        if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcUIManager.Instance.p_stage_ui != null)
        {
            fcUIManager.Instance.p_stage_ui.Check_HeroInfoNotify();

            if (fcUIManager.Instance.p_stage_ui.p_skip != null)
            {
                // Sets p_wait_exp_ack on the skip panel; this runs even when no character matched.
                fcUIManager.Instance.p_stage_ui.p_skip.p_wait_exp_ack = true;
            }
        }
        return false;
    }
}
