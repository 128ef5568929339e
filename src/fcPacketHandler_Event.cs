/*
 * Handles event notifications. FindPaketMessage creates messages for the active-events reply and
 * the activation and deactivation notices, and Packet_GetActiveEventsReq sends the query over the
 * main connection.
 */
using UnityEngine;

public class fcPacketHandler_Event : fcPacketHandler
{
    public fcPacketHandler_Event()
    {

    }

	/// <summary>
	/// Unlisted types return null, and _hide_indicator stays false for every event message.
	/// </summary>
	public override fcGameMessage FindPaketMessage(fcPacketType eType)
    {
		fcGameMessage pPaketMsg	= null;
		bool _hide_indicator = false;

		switch( eType )
		{
		case fcPacketType.Packet_GetActiveEventsAck:		pPaketMsg = new fcGM_Packet_GetActiveEventsAck();		break;
		case fcPacketType.Packet_NotifyEventActivatedAck:	pPaketMsg = new fcGM_Packet_NotifyEventActivatedAck();		break;
		case fcPacketType.Packet_NotifyEventDeactivatedAck:	pPaketMsg = new fcGM_Packet_NotifyEventDeactivatedAck();		break;
		}

		if( pPaketMsg != null ) pPaketMsg._hide_indicator	= _hide_indicator;

		return pPaketMsg;
	}

	public void Packet_GetActiveEventsReq()
    {
		fcPacket_GetActiveEventsReq packet = new fcPacket_GetActiveEventsReq();
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte(), false );
	}	
}
