/*
 * Shows another player's results for ranking match, world boss, deathmatch and the endless
 * dungeon. ResetUILabel writes the four titles and fills each content label with a dash in place
 * of every value. UpdateLabel starts from that reset, then rewrites a block only when its packet
 * from the other player window is present and holds a positive value. Text is built in the shared
 * fcGameText buffer, so each block resets it, appends, fills its values and sets its label before
 * the next block starts. The deathmatch section is shown only when that content is switched on.
 */
using UnityEngine;

public class fcUIM_OtherPlayerInfo_PlayerRank : MonoBehaviour
{
	#region Member var...
	
	//-------------------------------------------------------------------------

	private UIScrollView _scroll;

	#endregion

	#region System...

	private void Awake()
	{		
		fcGameObject.FindComponent<UIScrollView>	( this.gameObject, 	"ScrollView",			ref _scroll,		false	);
		// Writing the placeholders at Awake makes the panel read as empty before any data arrives.
		ResetUILabel();
	}

	private void ResetUILabel()
	{
		//-----------------------------------------------------------

		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Worldboss_Titlt_Label", "GT_WorldBoss", true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "DeathMatch_Titlt_Label", "GT_DeathMatch", true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "EndlessDungeon_Titlt_Label", "GT_EndlessDungeon", true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "RankingMatch_Titlt_Label", "GT_RankingMatch", true );

		//-----------------------------------------------------------

		fcGameText.Reset();
		// Each line is a caption, a colon and a unit text carrying a {Value} token that the
		// Replace after it fills; here the rank becomes a dash.
		fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Main_Rank", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Th", true ) );
		fcGameText.Replace( "{Value}", " - " );

		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "RankingMatch_Content_Label", fcGameText.p_temp_text, false );

		fcGameText.Reset();
		// Each Replace comes right after its own Append, so the score is filled before the rank
		// line adds a second token; the world boss and deathmatch blocks below keep the same
		// order.
		fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_DeathMatch_Score", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Point", true ) );
		fcGameText.Replace( "{Value}", " - " );
		fcGameText.Append( "\n\n" );
		fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Main_Rank", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Th", true ) );
		fcGameText.Replace( "{Value}", " - " );

		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Worldboss_Content_Label", fcGameText.p_temp_text, false );

		fcGameText.Reset();
		fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_DeathMatch_Score", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Point", true ) );
		fcGameText.Replace( "{Value}", " - " );
		fcGameText.Append( "\n\n" );
		fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Main_Rank", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Th", true ) );
		fcGameText.Replace( "{Value}", " - " );

		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "DeathMatch_Content_Label", fcGameText.p_temp_text, false );

		fcGameText.Reset();
		fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_High_Step", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Step", true ) );
		fcGameText.Replace( "{Value}", " - " );
		fcGameText.Append( "\n\n" );
		// The clear time has no token and is appended with a literal dash.
		fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_ClearTime", true ) + " :  - " );


		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "EndlessDungeon_Content_Label", fcGameText.p_temp_text, false );
	}

	#endregion

	#region Set...

	/// <summary>
	/// A block is overwritten only when its value is above 0. Otherwise the block shows the
	/// placeholder written at the start of this call.
	/// </summary>
	public void UpdateLabel()
	{
		// Resetting first clears values left by a previously shown player, since the blocks below
		// write only when they have data.
		ResetUILabel();
		fcPacket_GetPlayerRankingAck ranking = fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_ranking_data;
		fcPacket_GetPlayerEndlessScoreAck endless = fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_endless_data;
		fcPacket_GetPlayerRankingMatchAck	ranking_match	=	fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_rankingmatch_data;

		if( ranking_match != null &&  ranking_match.ranking_no > 0 )
		{
			fcGameText.Reset();
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Main_Rank", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Th", true ) );
			fcGameText.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( (int)ranking_match.ranking_no ) );

			fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "RankingMatch_Content_Label", fcGameText.p_temp_text, false );
		}

		// A world boss score of 0 keeps the dash placeholder for both score and rank, even when a
		// rank is present; the deathmatch block follows the same rule.
		if( ranking != null && ranking.world_boss_score > 0 )
		{
			fcGameText.Reset();
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_DeathMatch_Score", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Point", true ) );
			fcGameText.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( ranking.world_boss_score ) );
			fcGameText.Append( "\n\n" );
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Main_Rank", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Th", true ) );
			fcGameText.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( ranking.world_boss_ranking ) );

			fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Worldboss_Content_Label", fcGameText.p_temp_text, false );
		}
		if( ranking != null && ranking.death_match_score > 0 )
		{
			fcGameText.Reset();
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_DeathMatch_Score", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Point", true ) );
			fcGameText.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( ranking.death_match_score ) );
			fcGameText.Append( "\n\n" );
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_Main_Rank", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Th", true ) );
			fcGameText.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( ranking.death_match_ranking ) );
			fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "DeathMatch_Content_Label", fcGameText.p_temp_text, false );
		}
		// The endless block keys on the step; the clear time in seconds is turned into text by
		// GetTimeString only when the step is positive.
		if( endless != null && endless.step > 0 ) 
		{
			fcGameText.Reset();
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_High_Step", true ) + " : " + fcSingleton<fcGameText>.Instance.GetText( "GT_Step", true ) );
			fcGameText.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( endless.step ) );
			fcGameText.Append( "\n\n" );
			fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_ClearTime", true ) + " : " + fcSingleton<fcGameText>.Instance.GetTimeString( endless.clear_time_seconds ) );

			fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "EndlessDungeon_Content_Label", fcGameText.p_temp_text, false );
		}

		//-----------------------------------------------------------

		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "DeathMatch", fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.Deathmatch ) );

		// Runs last, after every label and the deathmatch toggle have been set.
		_scroll.ResetPosition();
	}

	#endregion

}
