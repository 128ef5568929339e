/*
 * Serializes a gateway lookup request that holds only the header and account_no, which is zero
 * unless it is set before PacketToByte.
 */
using System;
using System.CodeDom;

public class fcPacket_GetGatewayInfoReq : fcPacketBase
{
    public fcPacket_GetGatewayInfoReq()
	{
		this.type = PacketType.CS_GET_GATEWAY_INFO_REQ;
    }

	public byte[] PacketToByte()
	{
        fcByteStream byteStream = new fcByteStream();
        Serialize(ref byteStream); // for packet header
        Serialize(ref byteStream, account_no);

        return byteStream.Data;
	}

    public UInt64 account_no = 0;
};
