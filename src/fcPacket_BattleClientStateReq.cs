/// <summary>
/// Sends the client battle state request 11003, which writes tmp1, tmp2 and then a one-byte state
/// after the base data.
/// </summary>
public class fcPacket_BattleClientStateReq : fcPacketBase {
	public long		tmp1;
	public short	tmp2;
	public byte		state;
	
	public fcPacket_BattleClientStateReq() {
		type = 11003;
	}
	
	public byte[] 		PacketToByte() {
		fcByteStream 	stream		= new fcByteStream ();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		Serialize	(ref stream, state);
		
		return 	(stream.Data);
	}
}
