/*
 * Applies a hide or unhide to one battle character, built through the two-argument constructor,
 * and has no SetData. Update looks up the character by uid and, if found, calls SetHide with
 * whether it shares the player's team. For characters on the other team, it also removes or
 * re-adds them on the radar and in a gauge manager: the player-hero gauges for player heroes and
 * the mob gauges for the rest.
 */
using UnityEngine;

//==========================================================================
// Class fcGM_Packet_Process_Hide
// 숨어 있기
//==========================================================================
public class fcGM_Packet_Process_Hide : fcGameMessage
{
	private int						_uid;
	private bool					_hide;

	public fcGM_Packet_Process_Hide() { }
	public fcGM_Packet_Process_Hide(int uid, bool hide) 
	{
		_uid = uid;
		_hide = hide;
	}
	
	#region GameMessage: Method ---------------------------------------------------
	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : 업데이트
	public override bool Update()
	{
		// UID를 찾는다.
		fcCharacter chr = fcSingleton<fcBattleManager>.Instance.GetCharacter(_uid);
		if ( chr != null )
		{
			// 캐릭터 숨김 처리
			bool b_hero = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id == chr.p_team_id;
			chr.SetHide(b_hero, _hide);
			
			// 상대팀은 레이더와 게이지바 숨김 상태를 여기에서 처리
			if ( !b_hero )
			{
				// 배틀 UI에서도 숨김 처리
				if ( fcSingleton<fcUIManager>.Instance.p_battle_ui != null )
				{
					if ( _hide)
					{
						fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.DeleteData(chr);
					}
					else
					{
						fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.AddData(chr);
					}
					
					if ( chr.p_IsPlayerHero == true )
						{
						if ( _hide)
						{
							fcSingleton<fcUIManager>.Instance.p_battle_ui.p_gageUIMgr.Delete(chr);
						}
						else
						{
							fcSingleton<fcUIManager>.Instance.p_battle_ui.p_gageUIMgr.Add(chr);
						}
					}
					else
					{
						if ( _hide)
						{
							fcSingleton<fcUIManager>.Instance.p_battle_ui.p_mob_gageUIMgr.Delete(chr);
						}
						else
						{
							fcSingleton<fcUIManager>.Instance.p_battle_ui.p_mob_gageUIMgr.Add(chr);
						}
					}
				}
			}
		}

		return false;
	}
	#endregion GameMessage --------------------------
}
