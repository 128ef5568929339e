/*
 * Decodes the reply to a move into gameplay: after the header it reads tmp1, a result byte named
 * by result_type, a moving_to_gameplay_type byte and gameplay_no as Int16.
 */
using System;
using System.CodeDom;

public class fcPacket_MoveToGameplayAck : fcPacketBase
{
    /// <summary>
    /// Zero is success; each other value, from 1 to 5, names what could not be found or moved to.
    /// </summary>
    public enum result_type
    {
        success                             = 0,
        failed_to_move_to_battleplay        = 1,
        not_found_client                    = 2,
        not_found_client_gameplay           = 3,
        not_found_gameplay	                = 4,
        not_found_battleplay                = 5
    }
    
    public fcPacket_MoveToGameplayAck()
	{
		this.type = PacketType.CMSG_MOVE_TO_GAMEPLAY_ACK;
    }

	public void ByteToPacket(byte[] data)
	{
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        tmp1 = (UInt64)Deserialize(ref byteStream, tmp1);
        result = (byte)Deserialize(ref byteStream, result);
        moving_to_gameplay_type = (byte)Deserialize(ref byteStream, moving_to_gameplay_type);
        gameplay_no = (Int16)Deserialize(ref byteStream, gameplay_no);
    }

    public UInt64 tmp1;
    public byte result = 0;
    public byte moving_to_gameplay_type = 0;
    public Int16 gameplay_no = 0;
};
