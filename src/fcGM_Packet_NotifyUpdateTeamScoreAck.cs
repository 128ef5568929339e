//==========================================================================
// Class fcGM_Packet_NotifyUpdateTeamScoreAck
// 팀의 점수 갱신 요청 전달
//==========================================================================
public class fcGM_Packet_NotifyUpdateTeamScoreAck : fcGameMessage
{
	private bool 			_is_process_score;		// 실제 점수 반영되었나?
	private int				_win_team_id;			// 승리 팀
	/// <summary>
	/// Index 0 and 1 hold the two teams' scores; SetData replaces the whole array with the
	/// packet's, so its length follows the packet.
	/// </summary>
	public 	int[]			_team_score = new int[2];
	
	// Constructor
	public fcGM_Packet_NotifyUpdateTeamScoreAck( )
	{
	}
	public fcGM_Packet_NotifyUpdateTeamScoreAck( int[] team_score, int win_team_id, bool is_process_score )
	{
		_team_score = team_score;
		_is_process_score = is_process_score;
		_win_team_id = win_team_id;
	}
	
	#region 변수 : p_is_battle_message -------------------------------------------------
	// Property : p_is_battle_message
	// 전투 메세지 인가?
	public override bool 				p_is_battle_message
	{
		get { return true; }
	}
	
	#endregion 변수 -----------------------------------------------------
	
	// Method : ********************* Public

	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_NotifyUpdateTeamScoreAck kPacket = new fcPacket_NotifyUpdateTeamScoreAck();
		kPacket.ByteToPacket(pData);
		
		// Data
		_is_process_score = kPacket.is_process_score;
		_win_team_id = kPacket.win_team_id;
		_team_score = kPacket.team_score;
	}

	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{	
		// 게임 씬 타입이 전투가 아니라면
		if ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene ) 
		{
			return false;
		}

		// 승리 표시
		if ( _is_process_score)
		{
			// Victory is shown only when the score was actually applied, and before the score
			// refresh below.
			if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
			{
				fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowVictory(_win_team_id);
			}
		}
		
		// UI 팀 점수를 갱신
		if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
		{
			// The score refresh runs whether or not a victory was shown.
			fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateTeamScroe(_team_score);
		}
		
		return false;
	}
}
