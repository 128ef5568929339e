using UnityEngine;

//==========================================================================
// Class fcGM_Packet_SetBattleLocationPointAck
// 위치 지정
//==========================================================================
public class fcGM_Packet_SetBattleLocationPointAck : fcGameMessage
{
	private int 				_team_id;
	private int 				_battle_uid;
	
	// Constructor
	public fcGM_Packet_SetBattleLocationPointAck(  ) { }
	public fcGM_Packet_SetBattleLocationPointAck( int team_id, int battle_uid )
	{
		_team_id = team_id;
		_battle_uid = battle_uid;
	}
	
	#region GameMessage: Method ---------------------------------------------------
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_SetBattleLocationPointAck kPacket = new fcPacket_SetBattleLocationPointAck();
		kPacket.ByteToPacket(pData);

		// 팀 UID와 대상 UID
		_team_id = kPacket.team_id;
		_battle_uid = kPacket.battle_uid;
	}
	
	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		// 팀 UID가 다르다면 처리 안함
		if ( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id != _team_id ) 
		{
			// Pings are only shown to the team named in the message.
			return false;
		}

		// UI 가 비어 있다면
		if ( fcSingleton<fcUIManager>.Instance.p_battle_ui == null ) 
		{
			return false;
		}

		// 미니맵이 비어 있다면
		if ( fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.p_minimap == null ) 
		{
			return false;
		}

		// 미니맵이 보여지고 있지 않다면 표시하지 않음
		if ( fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.p_minimap.p_is_show == false ) 
		{
			return false;
		}

		// A ping is only placed for a character the battle manager knows; unknown uids are
		// dropped.
		fcCharacter target_chr = fcSingleton<fcBattleManager>.Instance.GetCharacter(_battle_uid);

		// 타겟이 비어 있다면
		if ( target_chr == null ) 
		{
			return false;
		}

		// 핑을 보낸다.
		fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.p_minimap.SetPingObject( _battle_uid );

		return false;
	}
	#endregion GameMessage --------------------------
}
