using UnityEngine;

//==========================================================================
// Class fcGM_Net_Packet_BroadcastStringAck
// Server에게 보낸 하나의 스트링에 대한 응답
//==========================================================================
public class fcGM_Net_Packet_BroadcastStringAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		// Parsed for its arrival only; no field is used.
		fcPacket_BroadcastStringAck kPacket = new fcPacket_BroadcastStringAck();
		kPacket.ByteToPacket(pData);
	}
	
	//-------------------------------------------------------------------
	// Method : Update(override)
	// Desc : Update
	public override bool Update()
	{
		return false;
	}
	#endregion GameMessage --------------------------
}
