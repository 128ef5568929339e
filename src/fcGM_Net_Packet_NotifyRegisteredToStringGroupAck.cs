/*
 * Parses a string group registration notice and discards it. Neither SetData nor Update changes
 * any state, and Update returns false.
 */
using UnityEngine;

//==========================================================================
// Class fcGM_Net_Packet_NotifyRegisteredToStringGroupAck
// 스트링 그룹 등록 알림
//==========================================================================
public class fcGM_Net_Packet_NotifyRegisteredToStringGroupAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		// The packet is decoded into a local that goes out of scope, so none of its fields are
		// used.
		fcPacket_NotifyRegisteredToStringGroupAck kPacket = new fcPacket_NotifyRegisteredToStringGroupAck();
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
