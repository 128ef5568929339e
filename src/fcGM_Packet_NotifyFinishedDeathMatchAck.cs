/*
 * Shows the deathmatch result panel, and is flagged as a battle message. SetData stores the new
 * rating, the change from the old rating and the two team HP rates, and sets the inherited
 * _delay_time to 1.0. Update runs only in the battle scene, where it copies these values into an
 * fcDeathmacthResultInfo and shows it.
 */
using UnityEngine;

//==========================================================================
// Class fcGM_Packet_NotifyFinishedDeathMatchAck
// Dethmatch 결과를 알려준다.
//==========================================================================
public class fcGM_Packet_NotifyFinishedDeathMatchAck : fcGameMessage
{
	private int 	_rating;
	private int		_add_value;
	private int		_red_hp;
	private int		_blue_hp;
	
	
	public fcGM_Packet_NotifyFinishedDeathMatchAck() 
	{
	}
	
	#region 変数 : p_is_battle_message -------------------------------------------------
	// Property : p_is_battle_message
	// 전투 메세지 인가?
	public override bool p_is_battle_message {
		get { return true; }
	}
	
	#endregion 변수 -----------------------------------------------------

	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 패킷 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_NotifyFinishedDeathMatchAck kPacket = new fcPacket_NotifyFinishedDeathMatchAck();
		kPacket.ByteToPacket( pData );

		_rating = kPacket.new_rating;
		// The change is new minus old, so a drop is negative: old 1200 and new 1185 give
		// _add_value -15.
		_add_value = kPacket.new_rating - kPacket.old_rating;
		_delay_time = 1.0f;
		
		// Index 0 is stored as red and index 1 as blue, so team_hp_rates needs at least two
		// entries.
		_red_hp = kPacket.team_hp_rates[0];
		_blue_hp = kPacket.team_hp_rates[1];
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
		
		// Result UI 설정
		fcDeathmacthResultInfo result_info = new fcDeathmacthResultInfo();
		result_info._new_rating = _rating;
		result_info._add_rating = _add_value;
		result_info._red_hp = _red_hp;
		result_info._blue_hp = _blue_hp;
		
		fcSingleton<fcUIManager>.Instance.p_battle_ui.p_deathmatch_result.Show(result_info);
		
		return false;
	}
}
