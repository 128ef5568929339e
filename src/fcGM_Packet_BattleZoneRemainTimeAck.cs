using UnityEngine;

//==========================================================================
// Class fcGM_Packet_BattleZoneRemainTimeAck
// 거점 남은 시간에 대한 패킷
//==========================================================================
public class fcGM_Packet_BattleZoneRemainTimeAck : fcGameMessage
{
	private float _remain_time;
	
	// Constructor
	public fcGM_Packet_BattleZoneRemainTimeAck(  )
	{
	}
	public fcGM_Packet_BattleZoneRemainTimeAck( float remain_time )
	{
		_remain_time = remain_time;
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
		// The payload field is spelled remian_time and is copied as is into _remain_time; the
		// constructor taking a float sets the same field without parsing.
		fcPacket_BattleZoneRemainTimeAck kPacket = new fcPacket_BattleZoneRemainTimeAck();
		kPacket.ByteToPacket(pData);
		
		// Data
		_remain_time = kPacket.remian_time;
	}

	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{	
		// 게임 씬 타입이 전투가 아니라면
		if ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene ) 
		{
			// Outside the battle scene the value is dropped, not kept for later, so a message
			// arriving during a scene change leaves the battle manager with its old time.
			return false;
		}

		// 매니저에 세팅한다.
		fcSingleton<fcBattleManager>.Instance.SetRemainTime(_remain_time);
		
		// UI
		if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
		{
			// The manager is updated first because the UI reads p_is_able_reward_battle_zone back
			// from it after SetRemainTime.
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_zone.UpdateRemainTimeUI(
				fcSingleton<fcBattleManager>.Instance.p_is_able_reward_battle_zone
				);
		}
		
		// Every handler here returns false from Update; the shown code gives false no other
		// meaning.
		return false;
	}
}
