/// <summary>
/// Reads the type 9001 packet from bytes: after the base data it reads two shorts, tmp1 and then
/// tmp2.
/// </summary>
public class fcPacket_AuthorizeReq: fcPacketBase {
	public short		tmp1;
	public short		tmp2;

	public fcPacket_AuthorizeReq () {
		type = 9001;
	}
	
	public void			ByteToPacket(byte[] data)
	{
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (short)Deserialize	(ref stream, (object)tmp1);
		tmp2					= (short)Deserialize	(ref stream, (object)tmp2);
	}
}
