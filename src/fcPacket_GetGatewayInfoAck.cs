/*
 * Decodes the gateway lookup reply, which has no tmp1: after the header come the result byte, the
 * gateway ip and port, gameplay_no, and the community manager ip and port.
 */
using System;
using System.CodeDom;

public class fcPacket_GetGatewayInfoAck : fcPacketBase
{
    public enum result_type
    {
        success                     = 0,
        no_gateway			        = 1,    // infra 전체에 게이트웨이가 없음
        all_gateways_are_full       = 2,    // 현재 infra에서 시작할 수있는 모든 게이트웨이에 자리가 없음
        unregistered_gateway        = 3     // client0 서버에 게이트 웨이가 등록되지 않고 있는 경우
    }

    public fcPacket_GetGatewayInfoAck()
	{
		this.type = PacketType.SC_GET_GATEWAY_INFO_ACK;
    }

	public void ByteToPacket(byte[] data)
	{
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        result = (byte)Deserialize(ref byteStream, result);
        // The field is reassigned to the array that Deserialize returns, so the preallocated
        // buffer is replaced rather than filled.
        ip = (char[])Deserialize(ref byteStream, ip);
        port = (UInt16)Deserialize(ref byteStream, port);
        gameplay_no = (Int16)Deserialize(ref byteStream, gameplay_no);
        community_manager_ip = (char[])Deserialize(ref byteStream, community_manager_ip);
        community_manager_port = (UInt16)Deserialize(ref byteStream, community_manager_port);
    }
    /// <summary>
    /// Defaults to success until decoding overwrites it, so a packet that has not been decoded
    /// looks successful.
    /// </summary>
    public byte result = (byte)result_type.success;

    public char[] ip = new char[257];
    public UInt16 port = 0;
    public Int16 gameplay_no = 0;
    public char[] community_manager_ip = new char[257];
    public UInt16 community_manager_port = 0;
};
