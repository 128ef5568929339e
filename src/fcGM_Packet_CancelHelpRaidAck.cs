/// <summary>
/// Handles a cancelled help-raid reply. SetData clears the party manager and its party info and
/// closes the party loading UI. Update then sends a new helper request with the configured
/// _helper_request_time, but only while the main menu of the main scene is current.
/// </summary>
public class fcGM_Packet_CancelHelpRaidAck : fcGameMessage {

	public fcGM_Packet_CancelHelpRaidAck()
	{

	}

	public override void SetData( byte[] pData )
	{
		fcPacket_CancelHelpRaidAck pPacket = new fcPacket_CancelHelpRaidAck();
		pPacket.ByteToPacket( pData );
		fcSingleton< fcPartyManager >.Instance.Clear();
		fcSingleton< fcPartyManager >.Instance.p_party_info.Clear();
		fcSingleton< fcUIManager >.Instance.p_party_loading.Close();
	}

	public override bool Update()
	{
		if( fcSingleton< fcGameManager >.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene &&
			fcSingleton< fcUIManager >.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main )
		{
			fcSingleton<fcPlayerInfo>.Instance.HelperRequest( fcSingleton<fcDataManager>.Instance._other_data._helper_request_time, true );
		}
		return false;
	}
}
