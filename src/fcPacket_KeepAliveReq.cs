/// <summary>
/// Sends the keep-alive request 10107, which has no fields of its own; only the base data is
/// written.
/// </summary>
public class fcPacket_KeepAliveReq : fcPacketBase {
	public fcPacket_KeepAliveReq() {
		type = 10107;
	}
	
	public byte[] 		PacketToByte() {
		fcByteStream 	stream	= new fcByteStream ();
		
		Serialize 	(ref stream);
		
		return 	(stream.Data);
	}
}
