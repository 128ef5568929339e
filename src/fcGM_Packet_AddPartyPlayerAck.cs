/*
 * Handles a server notice that a player joined a party, using the party number and player info
 * that a subclass's SetData fills in. When another player arrives, they are added as a member and
 * their hero info is fetched. When the local player arrives, the client adopts the party number,
 * registers the party group and then asks for the full member list. Update returns false on every
 * path.
 */
using UnityEngine;

public class fcGM_Packet_AddPartyPlayerAck : fcGameMessage
{
	protected ulong _party_no;

	protected PartyPlayerInfo _player_info;

	public fcGM_Packet_AddPartyPlayerAck()
	{
	}

	public override bool Update()
	{
		// Without player info, as before any SetData has filled it, nothing is done.
		if (this._player_info == null)
		{
			return false;
		}
		if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no != this._player_info.player_no)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroInfoReq(this._player_info.player_no, (ulong)0, fcE_HERO_INFO_TYPE.Normal, fcE_PLAYER_INFO_TYPE.Nomal);
			fcSingleton<fcPartyManager>.Instance.p_party_info.AddMember(this._player_info);
			if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == 60)
			{
				// The list is refreshed at once when the other window is missing or inactive;
				// otherwise only p_show_player_window is set.
				if (!(fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window != null) || !(fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window).gameObject.activeSelf)
				{
					fcSingleton<fcPartyManager>.Instance.p_party_list.SetPartyMember();
				}
				else
				{
					fcSingleton<fcPartyManager>.Instance.p_show_player_window = true;
				}
			}
			return false;
		}
		else
		{
			if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission != null)
			{
				fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(fcSingleton<fcPartyManager>.Instance.p_party_info._mission);
			}
			// Stored before the group registration, which reads the number back from the party
			// info.
			fcSingleton<fcPartyManager>.Instance.p_party_info._no = this._party_no;
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_PARTY, (long)fcSingleton<fcPartyManager>.Instance.p_party_info._no, true);
			// With no mission on the party, no member list is requested; any mission type other
			// than Raid asks for the death match list.
			if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission != null)
			{
				if (fcSingleton<fcPartyManager>.Instance.p_party_info._mission._mission_type != fcE_MISSION_TYPE.Raid)
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_GetDeathMatchPartyPlayersReq(this._party_no);
				}
				else
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_GetRaidPartyPlayersReq(this._party_no);
				}
			}
			return false;
		}
	}
}
