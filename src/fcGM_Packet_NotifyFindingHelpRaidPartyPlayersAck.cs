/// <summary>
/// When the server reports it is finding players for a help-raid party, SetData shows the party
/// loading UI in its PartyHelper mode. None of the packet's fields are read.
/// </summary>
public class fcGM_Packet_NotifyFindingHelpRaidPartyPlayersAck : fcGameMessage {

	public fcGM_Packet_NotifyFindingHelpRaidPartyPlayersAck()
	{

	}

	public override void SetData( byte[] pData )
	{
		fcPacket_NotifyFindingHelpRaidPartyPlayersAck pPacket = new fcPacket_NotifyFindingHelpRaidPartyPlayersAck();
		pPacket.ByteToPacket( pData );

		fcSingleton<fcUIManager>.Instance.p_party_loading.Show(fcE_Party_Loading_Type.PartyHelper, true);
	}

	public override bool Update()
	{
		return false;
	}
}
