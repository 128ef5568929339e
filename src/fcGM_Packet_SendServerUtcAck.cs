/*
 * Stores the server's UTC value from the packet into fcPlayerInfo during SetData, cast to int;
 * Update has nothing to do.
 */
using UnityEngine;

/**
 * 서버 UTC
 * @since 2015.08.17
 * @version 1.0
 * @see NetWork
 */
public class fcGM_Packet_SendServerUtcAck : fcGameMessage
{
	#region public
	public fcGM_Packet_SendServerUtcAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SendServerUtcAck glp = new fcPacket_SendServerUtcAck();
		glp.ByteToPacket(pData);
		fcSingleton<fcPlayerInfo>.Instance.p_server_utc = (int)glp.server_utc;
	}
	
	public override bool Update()
	{

		return false;
	}
	#endregion public

}
