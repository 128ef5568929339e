using UnityEngine;

//==========================================================================
// Class fcGM_Packet_ChangeTargetAck
//==========================================================================
public class fcGM_Packet_ChangeTargetAck : fcGameMessage
{
	private int _battle_uid;
	private int _target_uid;
	
	// Constructor
	public fcGM_Packet_ChangeTargetAck( )
	{
	}
	public fcGM_Packet_ChangeTargetAck( int battle_uid, int target_uid )
	{
		_battle_uid = battle_uid;
		_target_uid = target_uid;
	}
	
	#region 変数 : p_is_battle_message -------------------------------------------------
	// Property : p_is_battle_message
	// 전투 메세지 인가?
	public override bool p_is_battle_message {
		get { return true; }
	}
	
	#endregion 변수 -----------------------------------------------------
	
	// Method : ********************* Public

	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_ChangeTargetAck kPacket = new fcPacket_ChangeTargetAck();
		kPacket.ByteToPacket(pData);
		
		// Data
		_battle_uid = kPacket.battle_uid;
		_target_uid = kPacket.target_uid;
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
		
		// 나랑 관련 없다면 스킵한다.
		if ( _battle_uid != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid ) 
		{
			// Only target changes for the local player's hero are applied; others are ignored.
			return false;
		}
		
		fcCharacter target  = null;
		
		// A target uid of 0 or less leaves target null, so nothing is shown or set and the message
		// ends quietly.
		if ( _target_uid > 0 )
		{
			// Target 에 지정된 Character를 찾아본다.
			target = fcSingleton<fcBattleManager>.Instance.GetCharacter( _target_uid );
			
			// 없으면 무시한다.
			if ( target == null )
			{
				return false;
			}
		}
		
		// A found but dead target is also skipped, leaving the previous boss HP display and
		// outline in place.
		if ( target != null && target.p_live )
		{
			// 보스 HP 표시 설정
			if ( fcSingleton<fcUIManager>.Instance.p_battle_ui != null ) 
			{
				fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowBossHP( target );
			}
			
			// 타겟 설정
			fcSingleton<fcBattleManager>.Instance.SetTargetCircleOutLine( target );
		}
		
		return false;
	}
}
