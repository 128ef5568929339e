/*
 * Applies training-zone team assignments to characters in the running battle, and is flagged as a
 * battle message. SetData appends the first info_count hero entries, and Update works in two
 * passes: first every matching character gets its team id, then each one's gauge and radar entries
 * are removed and re-added, and the player's own team score is refreshed. Afterwards it sets the
 * radar's hero icons by observer status, resets the battle UI's layout and event messages, and
 * clears kill counts.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 트레이닝존 히어로 정보 Ack
 * @since 2015.06.02
 * @version 1.0
 * @see NetWork
 */
public class fcGM_Packet_SetTrainingzoneHeroInfoAck : fcGameMessage
{
	#region private var
	List<TrainingzoneHeroInfoData> _hero_info_list = new List<TrainingzoneHeroInfoData>();
	#endregion private var
	
	#region public
	public fcGM_Packet_SetTrainingzoneHeroInfoAck()
	{

	}

	public fcGM_Packet_SetTrainingzoneHeroInfoAck(List<TrainingzoneHeroInfoData> info_list ) 
	{
		_hero_info_list.AddRange (info_list);
	}
	
	public override bool p_is_battle_message { get { return true; } }

	public override void SetData(byte[] pData)
	{
		fcPacket_SetTrainingzoneHeroInfoAck glp = new fcPacket_SetTrainingzoneHeroInfoAck();
		glp.ByteToPacket(pData);
		int count = glp.info_count;
		for(int ii = 0; ii < count; ++ii) _hero_info_list.Add( glp.info_list[ii] );
	}
	
	public override bool Update()
	{
		//먼저 실행한다.
		foreach(TrainingzoneHeroInfoData info in _hero_info_list)
		{
			fcCharacter hero = fcSingleton<fcBattleManager>.Instance.GetCharacter((int)info.battle_uid);
			// Uids with no character in the battle are skipped.
			if(hero != null) hero.p_team_id = info.team_id;
		}
		
		// This second pass runs only after every team id above is set, so no gauge or radar entry
		// is rebuilt while another character still holds its old team.
		foreach(TrainingzoneHeroInfoData info in _hero_info_list)
		{
			fcCharacter npc = fcSingleton<fcBattleManager>.Instance.GetCharacter((int)info.battle_uid);
			if(npc != null && fcSingleton<fcUIManager>.Instance.p_battle_ui != null) 
			{
				//캐릭터 이름 슬라이더 리프레쉬
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_gageUIMgr.Delete(npc);
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_gageUIMgr.Add(npc);
				
				//레이더 업데이트
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.DeleteData(npc);
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.AddData(npc);
				
				//내 팀 점수 UI 업데이트
				if(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid == npc.p_battle_uid) fcSingleton<fcUIManager>.Instance.p_battle_ui.SetUITeamScore();
			}
		}
		
		//Show로 UI상태 변경한다.
		if(fcSingleton<fcUIManager>.Instance.p_battle_ui != null) fcSingleton<fcUIManager>.Instance.p_battle_ui.p_radar.ShowHeroIcon(!fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer);
		if(fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
		{
			fcSingleton<fcUIManager>.Instance.p_battle_ui.SetUIType(fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos);
			fcSingleton<fcUIManager>.Instance.p_battle_ui.ResetEventMessage();
		}
		
		//킬 카운트 리셋
		fcSingleton<fcKillNotifyManager>.Instance.ResetKillCount();
		
		return false;
	}
	#endregion public
}
