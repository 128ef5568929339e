/// <summary>
/// Handles a ranking reward reply by refreshing the stage UI. SetData updates the reward state on
/// the world boss, ranking match or deathmatch panel that matches the packet's ranking type,
/// skipping a missing panel. It then refreshes the mission notify UI and fills the contents reward
/// box with game points, carat, ranking, join count and the item reward.
/// </summary>
public class fcGM_Packet_PlayerRewardAck : fcGameMessage {

	public fcGM_Packet_PlayerRewardAck()
	{

	}

	public override void SetData( byte[] pData )
	{
		fcPacket_PlayerRewardAck pPacket = new fcPacket_PlayerRewardAck();
		pPacket.ByteToPacket( pData );

		fcE_RANKING_TYPE rankingType = (fcE_RANKING_TYPE)pPacket.ranking_type;
		// Other ranking types skip the switch but still reach the mission refresh and the reward
		// box below.
		switch( rankingType )
		{
		case fcE_RANKING_TYPE.WorldBossTotal:
			if( fcSingleton<fcUIManager>.Instance.p_stage_ui.p_world_boss != null )
			{
				fcSingleton<fcUIManager>.Instance.p_stage_ui.p_world_boss.SetReward();
			}
			break;
		case fcE_RANKING_TYPE.RankingMatchTotal:
			if( fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match != null)
			{
				fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match.SetReward(pPacket.next_reward_time_seconds);
			}
			break;
		case fcE_RANKING_TYPE.DeathMatchTotal:
			if( fcSingleton<fcUIManager>.Instance.p_stage_ui.p_deathmatch != null )
			{
				fcSingleton<fcUIManager>.Instance.p_stage_ui.p_deathmatch.SetReward();
			}
			break;
		}

		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.p_sv.UpdateNotifyUI();

		fcSingleton<fcUIManager>.Instance.p_contents_reward_box.SetData((fcE_ITEM_GAMEPOINT_TYPE)pPacket.gamepoint_type, pPacket.point_count, pPacket.carat, pPacket.ranking, pPacket.total_join_count, new fcRewardData(fcE_REWARD_TYPE.Item, pPacket.item_key, pPacket.item_count));
	}

	public override bool Update()
	{
		return false;
	}
}
