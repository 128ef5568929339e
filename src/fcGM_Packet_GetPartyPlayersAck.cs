/*
 * Adds every member from a party list, filled in by a subclass's SetData, to the party info, and
 * opens the raid screen for raid or death match missions.
 */
using UnityEngine;

public class fcGM_Packet_GetPartyPlayersAck : fcGameMessage
{
	protected int _count;

	protected PartyPlayerInfo[] _party_players;

	public fcGM_Packet_GetPartyPlayersAck()
	{
		// The subclasses' SetData replace this array with the packet's own; _count must not exceed
		// the array's length.
		this._party_players = new PartyPlayerInfo[3];
	}

	public override bool Update()
	{
		for (int i = 0; i < this._count; i++)
		{
			fcSingleton<fcPartyManager>.Instance.p_party_info.AddMember(this._party_players[i]);
			// Hero info is requested for every member except the local player, who is still added
			// to the party.
			if (this._party_players[i].player_no != fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroInfoReq(this._party_players[i].player_no, (ulong)0, fcE_HERO_INFO_TYPE.Normal, fcE_PLAYER_INFO_TYPE.Nomal);
			}
		}
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null)
		{
			// A party without a mission takes the player's selected mission, so the switch below
			// always has one to read.
			if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission == null)
			{
				fcSingleton<fcPartyManager>.Instance.p_party_info._mission = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
			}
			switch (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type)
			{
				case fcE_MISSION_TYPE.Raid:
				case fcE_MISSION_TYPE.DeathMatch:
				{
					// The scene change is skipped when UI type 60 is already current, but the raid
					// UI data is set in both cases; other mission types do nothing.
					if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != 60)
					{
						fcSingleton<fcUIManager>.Instance.SetReservationScene();
						fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Raid, 0);
					}
					fcSingleton<fcUIManager>.Instance.p_raid_ui.SetData(false);
					break;
				}
			}
		}
		return false;
	}
}
