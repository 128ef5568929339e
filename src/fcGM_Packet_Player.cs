/*
 * Applies player status replies to the shared player info singleton. Level, experience and
 * currency replies are held until Update, while slot, timer, dungeon and stamina replies are
 * written directly in SetData. The stamina messages reset the update time sum and pass their
 * values to SetStaminaDateTime. The list reply splits into single stamina messages, and each one
 * writes its values as it is built, before it is queued.
 */
using UnityEngine;

public class fcGM_Packet_GetPlayerAdditoryInfoAck : fcGameMessage
{
	int _level;
	uint _exp;
    int _reward_carat;
    int _purchase_carat;
    int _reward_gold;
    int _purchase_gold;
    /// <summary>
    /// The reply holds no monthly carat, so the stored value is kept.
    /// </summary>
    int _month_carat;

	public fcGM_Packet_GetPlayerAdditoryInfoAck()
	{
	}

	/// <summary>
	/// Builds the message from existing base info, with purchase gold set to zero.
	/// </summary>
	public fcGM_Packet_GetPlayerAdditoryInfoAck(fcPlayerBaseInfo player_info)
	{
		_level = player_info.p_level;
		_exp = player_info.m_exp;
        _reward_gold = player_info.m_gold;
        _purchase_gold = 0;
        _reward_carat = player_info.m_reward_carat;
        _purchase_carat = player_info.m_purchase_carat;
        _month_carat = player_info.m_month_carat;
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetPlayerAdditoryInfoAck resPacket = new fcPacket_GetPlayerAdditoryInfoAck();
		resPacket.ByteToPacket(pData);

		_level = resPacket.level;
		_exp = resPacket.exp;
        _reward_gold = resPacket.gold_reward;
        _purchase_gold = resPacket.gold_purchase;
        _reward_carat = resPacket.carat_reward;
        _purchase_carat = resPacket.carat_purchase;
        _month_carat = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_month_carat;
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level = _level;
		fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_exp = _exp;
		// The VIP level is copied from base info onto the hero. It is not part of this reply.
		fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_vip = fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip;
        
		// Both deltas are taken before AddGold and AddCarat change the stored values. For example,
		// stored gold of 1000 and reply gold of 1500 gives 500.
		int gold = _reward_gold - fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold;
        int carat = _reward_carat - fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat;
        
		fcSingleton<fcPlayerInfo>.Instance.p_base_info.AddGold(_reward_gold, _purchase_gold);
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.AddCarat(_reward_carat, _purchase_carat);
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_month_carat = _month_carat;

        // In the battle scene the values are stored but no title bar or shop effect is shown.
        if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
        {
            if(fcSingleton<fcUIManager>.Instance.p_titlebar != null)
            {
                fcSingleton<fcUIManager>.Instance.p_titlebar.UpdateUI();
            }

            if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Shop)
            {
                // At most one effect plays, and gold wins when both rose. A delta of zero or less
                // plays nothing.
                if(gold > 0)
                {
                    fcRewardData rew = new fcRewardData(fcE_REWARD_TYPE.Gold, 0, gold);
                    fcSingleton<fcUIManager>.Instance.p_shop_ui.SetRewardEffect(fcE_SHOP_SELL_TYPE.Item, rew);
                }
                else if(carat > 0)
                {
                    fcRewardData rew = new fcRewardData(fcE_REWARD_TYPE.CaratReward, 0, carat);
                    fcSingleton<fcUIManager>.Instance.p_shop_ui.SetRewardEffect(fcE_SHOP_SELL_TYPE.Item, rew);
                }
            }
        }

        return false;
	}
}

public class fcGM_Packet_GetPlayerExpandableInfoAck : fcGameMessage
{
    public fcGM_Packet_GetPlayerExpandableInfoAck()
    {
    }

    /// <summary>
    /// The slot count is written as soon as the message is constructed.
    /// </summary>
    public fcGM_Packet_GetPlayerExpandableInfoAck(int slot)
    {
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_slot_count = slot;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetPlayerExpandableInfoAck resPacket = new fcPacket_GetPlayerExpandableInfoAck();
        resPacket.ByteToPacket(pData);

        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_slot_count = resPacket.max_hero_slot;
        fcSingleton<fcPlayerInfo>.Instance.p_last_daily_time = resPacket.last_received_stamina;
        fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_clear_time = resPacket.endless_dungeon_clear_time;
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_frame_key = (int)resPacket.frame_no;

        if(fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
        {
            fcSingleton<fcUIManager>.Instance.p_battle_ui.p_result.p_ui.p_is_endlessdungeon_first_clear = (fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step < (short)resPacket.endless_dungeon_step);
        }
        
        fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step = (short)resPacket.endless_dungeon_step;

        // The cooldown end is the local clock plus the reply seconds, so 90 means ninety seconds
        // from now. A value of 0 clears the flag and sets the end to now.
        fcSingleton<fcPlayerInfo>.Instance.p_rankingmatch_cooltime = (resPacket.ranking_match_time > 0)?true:false;
        fcSingleton<fcPlayerInfo>.Instance.p_rankingmatch_remove_cooltime = System.DateTime.Now.AddSeconds(resPacket.ranking_match_time);
    }

    public override bool Update()
    {
        if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
            {
                if(fcSingleton<fcUIManager>.Instance.p_main_ui != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_main_ui.UpdateFrameInfo();
                }
            }
            if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Stage)
            {
                if(fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.RankingMatch)
                {
                    if(fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match != null)
                    {
                        fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match.RefleshTime();
                    }
                }
            }
        }

        return false;
    }
}

public class fcGM_Packet_GetLatestActivityAck : fcGameMessage
{
    public fcGM_Packet_GetLatestActivityAck()
    {
    }

    /// <summary>
    /// The stamina values are applied during construction through the private overload, not when
    /// the message is processed.
    /// </summary>
    public fcGM_Packet_GetLatestActivityAck(ActivityInfo info)
    {
        SetData(info);
    }

    void SetData(ActivityInfo info)
    {
        fcSingleton<fcPlayerInfo>.Instance.SetStaminaDateTime((fcE_STAMINA_TYPE)info.activity_type,
                                                          info.activity,
                                                          info.next_activity_update_second,
                                                          info.activity_purchase_count);
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetLatestActivityAck resPacket = new fcPacket_GetLatestActivityAck();
        resPacket.ByteToPacket(pData);

        fcSingleton<fcPlayerInfo>.Instance.p_update_time_sum = 0;
        SetData(resPacket.info);
    }

    public override bool Update()
    {
        return false;
    }
}

public class fcGM_Packet_GetLatestActivityListAck : fcGameMessage
{
    public fcGM_Packet_GetLatestActivityListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetLatestActivityListAck resPacket = new fcPacket_GetLatestActivityListAck();
        resPacket.ByteToPacket(pData);

        fcSingleton<fcPlayerInfo>.Instance.p_update_time_sum = 0;
        for(int i = 0 ; i < resPacket.info_count ; ++i)
        {
            // Each entry becomes its own queued message, and its constructor has already written
            // that entry's stamina.
            fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Packet_GetLatestActivityAck(resPacket.info[i]));
        }
        
    }

    public override bool Update()
    {
        return false;
    }
}

public class fcGM_Packet_ConsumeActivityAck : fcGameMessage
{
    public fcGM_Packet_ConsumeActivityAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ConsumeActivityAck resPacket = new fcPacket_ConsumeActivityAck();
        resPacket.ByteToPacket(pData);
        
        fcSingleton<fcPlayerInfo>.Instance.p_update_time_sum = 0;
        // The reply has no purchase count, so the stored count indexed by activity_type is passed
        // back unchanged.
        fcSingleton<fcPlayerInfo>.Instance.SetStaminaDateTime((fcE_STAMINA_TYPE)resPacket.activity_type,
                                                          resPacket.activity,
                                                          resPacket.next_activity_update_second,
                                                          fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina_purchase_count[resPacket.activity_type]);
    }

    public override bool Update()
    {
        return false;
    }
}
