/*
 * Passes the server's normal play time to the battle UI, and does nothing without a battle UI. In
 * a BattleZone mission, it sets the result window's p_continue_count, except for the
 * GuildBattleZone sub-type or when the result window or its ui is missing. In every other mission
 * type, it sets p_normal_play_time.
 */
using UnityEngine;

//==========================================================================
// Class fcGM_Packet_SetNormalPlayTimeAck
// 일반 플레이 시간 설정
//==========================================================================
public class fcGM_Packet_SetNormalPlayTimeAck : fcGameMessage
{
	private float _normal_play_time;
	
	public fcGM_Packet_SetNormalPlayTimeAck() { }
	
	#region GameMessage: Method ---------------------------------------------------
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_SetNormalPlayTimeAck kPacket = new fcPacket_SetNormalPlayTimeAck();
		kPacket.ByteToPacket(pData);
		
		// The value is only stored here. Update writes it into the UI later and skips everything
		// if p_battle_ui is null then.
		_normal_play_time = kPacket.normal_play_time;
	}
	
	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		// ui를 찾아서
		if ( fcSingleton<fcUIManager>.Instance.p_battle_ui != null )
		{
			// 쟁탈전이라면
			if ( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone )
			{
				// 결과창
				if ( fcSingleton<fcUIManager>.Instance.p_battle_ui.p_result != null
					&& fcSingleton<fcUIManager>.Instance.p_battle_ui.p_result.p_ui != null
					&& fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type != fcE_SUB_MISSION_TYPE.GuildBattleZone )
				{
					fcSingleton<fcUIManager>.Instance.p_battle_ui.p_result.p_ui.p_continue_count = _normal_play_time;
				}
			}
			else
			{
				// 사용시간 지정
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_normal_play_time = _normal_play_time;
			}
		}
		
		return false;
	}
	#endregion GameMessage --------------------------
}
