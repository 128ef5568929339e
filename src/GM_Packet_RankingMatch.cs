/// <summary>
/// Routes ranking-match server replies to the player info, the party manager and the ranking-match
/// UI. The info and history replies pass a chain of guards before updating a window: main scene,
/// stage UI, ranking-match part, then non-null windows. They return at the first guard that fails.
/// The character-list reply replaces the party manager's loading list, and the result reply keeps
/// its packet for Update to show while in battle. Deck-update replies are only parsed.
/// </summary>
public class fcGM_Packet_GetRankingMatchInfoAck : fcGameMessage {

	public fcGM_Packet_GetRankingMatchInfoAck()
	{

	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetRankingMatchInfoAck pPacket = new fcPacket_GetRankingMatchInfoAck();
		pPacket.ByteToPacket( pData );

		// The reward flag is stored before the guards, so it is kept even when no window gets
		// updated.
		fcSingleton<fcPlayerInfo>.Instance.p_rankingmatch_reward = pPacket.is_rewarded;

		if( fcE_GAMESCENE_TYPE.MainScene != fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType )
			return;

		if( (int)fcE_UI_TYPE.M_Stage != fcSingleton<fcUIManager>.Instance.m_iCurUIType )
			return;

		if( (int)fcE_UI_PART.RankingMatch != fcSingleton<fcUIManager>.Instance.m_iCurPart )
			return;

		if( fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match == null )
			return;

		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match.SetEnemyInfo( pPacket );
	}

	public override bool Update()
	{
		return false;
	}
}

public class fcGM_Packet_UpdateRankingMatchDeckInfoAck : fcGameMessage {

	public fcGM_Packet_UpdateRankingMatchDeckInfoAck()
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_UpdateRankingMatchDeckInfoAck pPacket = new fcPacket_UpdateRankingMatchDeckInfoAck();
		pPacket.ByteToPacket( pData );
	}

	public override bool Update()
	{
		return false;
	}
}

public class fcGM_Packet_GetRankingMatchHistoryAck : fcGameMessage {

	public fcGM_Packet_GetRankingMatchHistoryAck()
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetRankingMatchHistoryAck pPacket = new fcPacket_GetRankingMatchHistoryAck();
		pPacket.ByteToPacket( pData );

		if( fcE_GAMESCENE_TYPE.MainScene != fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType )
			return;

		if( (int)fcE_UI_TYPE.M_Stage != fcSingleton<fcUIManager>.Instance.m_iCurUIType )
			return;

		if( (int)fcE_UI_PART.RankingMatch != fcSingleton<fcUIManager>.Instance.m_iCurPart )
			return;

		if( fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match == null )
			return;

		if( fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match.p_history_window == null )
			return;

		fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match.p_history_window.SetData( pPacket );
	}

	public override bool Update()
	{
		return false;
	}
}

public class fcGM_Packet_RemoveRankingMatchCooltimeAck : fcGameMessage {

	public fcGM_Packet_RemoveRankingMatchCooltimeAck()
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_RemoveRankingMatchCooltimeAck pPacket = new fcPacket_RemoveRankingMatchCooltimeAck();
		pPacket.ByteToPacket( pData );

		// A nonzero result shows the cooldown error. Success has no further effect here.
		if( pPacket.result != 0 )
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_RankingMatch_Remove_CoolTime_Error", fcE_MESSAGE_BOX_TYPE.OK );
			return;
		}
	}

	public override bool Update()
	{
		return false;
	}
}

public class fcGM_Packet_RankingMatchCharacterListAck : fcGameMessage {

	public fcGM_Packet_RankingMatchCharacterListAck()
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_RankingMatchCharacterListAck pPacket = new fcPacket_RankingMatchCharacterListAck();
		pPacket.ByteToPacket( pData );

		// Clearing first makes the list match this reply exactly, rather than appending to an
		// earlier one.
		fcSingleton<fcPartyManager>.Instance.p_ranking_match_loading_info.Clear();
		foreach( RankingMatchPlayer Info in pPacket.players )
		{
			fcSingleton<fcPartyManager>.Instance.p_ranking_match_loading_info.Add( Info );
		}
	}

	public override bool Update()
	{
		return false;
	}
}

public class fcGM_Packet_RankingMatchResultAck : fcGameMessage {
	private fcPacket_RankingMatchResultAck	_ack;

	public fcGM_Packet_RankingMatchResultAck()
	{

	}

	public override void SetData( byte[] pData )
	{
		fcPacket_RankingMatchResultAck pPacket = new fcPacket_RankingMatchResultAck();

		pPacket.ByteToPacket( pData );

		// Sets the inherited _delay_time to 1 before keeping the packet for Update.
		_delay_time = 1;

		_ack = pPacket;
	}

	public override bool Update()
	{
		// Outside the battle scene, the result is not shown.
		if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene )
			return false;

		fcSingleton<fcUIManager>.Instance.p_battle_ui.p_deathmatch_result.Show(_ack);

		return false;
	}
}
