//==========================================================================
// Class fcGM_Net_Packet_NotifyUnregisteredFromStringGroupAck
//==========================================================================
public class fcGM_Net_Packet_NotifyUnregisteredFromStringGroupAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		// Decodes the incoming bytes with the registration notice packet type and then drops the
		// result, so nothing is stored.
		fcPacket_NotifyRegisteredToStringGroupAck kPacket = new fcPacket_NotifyRegisteredToStringGroupAck();
		// The parsed values are never read.
		kPacket.ByteToPacket(pData);
	}
	
	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		// Update has no state to act on and returns false without side effects.
		return false;
	}
	#endregion GameMessage --------------------------
}
