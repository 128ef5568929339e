/// <summary>
/// Passes the parsed raid waiting-count reply straight to the party info window in SetData. Update
/// does nothing more.
/// </summary>
public class fcGM_Packet_GetRaidWaitingPlayerCountAck : fcGameMessage {

	public fcGM_Packet_GetRaidWaitingPlayerCountAck()
	{

	}

	public override void SetData( byte[] pData )
	{
		fcPacket_GetRaidWaitingPlayerCountAck pPacket = new fcPacket_GetRaidWaitingPlayerCountAck();
		pPacket.ByteToPacket( pData );

		fcSingleton<fcUIManager>.Instance.p_partyinfo_window.SetPartyInfo(pPacket);
	}

	public override bool Update()
	{
		return false;
	}
}
