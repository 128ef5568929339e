/// <summary>
/// Requests the player list (10207) with tmp1 and tmp2, and reads the reply (10208): a uint, the
/// world number, the last logged-in player number, a fixed block of five PlayerListInfo entries and
/// then their count.
/// </summary>
public class fcPacket_GetPlayerListReq : fcPacketBase {
	public ulong		tmp1;
	public uint			tmp2;
	
	public fcPacket_GetPlayerListReq() {
		type = 10207;
	}
	
	public byte[] 		PacketToByte() {
		fcByteStream 	stream	= new fcByteStream ();
		
		Serialize 	(ref stream);
		Serialize	(ref stream, tmp1);
		Serialize	(ref stream, tmp2);
		
		return 	(stream.Data);
	}
}

public class fcPacket_GetPlayerListAck : fcPacketBase {
	public uint			tmp1;
	public short		world_no;
	public ulong		last_login_player_no;
	public byte			login_player_list_count;
	public PlayerListInfo [ ]		login_player_list							= new PlayerListInfo [5];
	
	public fcPacket_GetPlayerListAck() {
		type = 10208;
	}
	
	public void			ByteToPacket(byte[] data) {
		fcByteStream stream		= new fcByteStream (data);
		
		Deserialize	(ref stream);
		tmp1					= (uint)Deserialize	(ref stream, (object)tmp1);
		world_no				= (short)Deserialize	(ref stream, (object)world_no);
		last_login_player_no	= (ulong)Deserialize	(ref stream, (object)last_login_player_no);
		// All five entries are replaced and read before login_player_list_count, which arrives
		// last and so cannot limit the loop.
		for (int i = 0; i < 5; i++) {
			login_player_list[i]	= new PlayerListInfo();
			login_player_list[i].Deserialize(ref stream);
		}
		login_player_list_count	= (byte)Deserialize	(ref stream, (object)login_player_list_count);
	}
}
