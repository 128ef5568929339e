/*
 * Parses the reply to a scalar group registration request and keeps nothing from it. The result
 * field is not checked, so success and failure look the same here, and Update returns false.
 */
using UnityEngine;

//==========================================================================
// Class fcGM_Net_Packet_RegisterToScalarGroupAck
// 스칼라 그룹 등록에 대한 응답
//==========================================================================
public class fcGM_Net_Packet_RegisterToScalarGroupAck : fcGameMessage
{
	#region GameMessage: Method ---------------------------------------------------
	
	//-------------------------------------------------------------------
	// Method : SetData(override)
	// Desc : 데이터 설정
	public override void SetData( byte[] pData)
	{
		fcPacket_RegisterToScalarGroupAck kPacket = new fcPacket_RegisterToScalarGroupAck();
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
