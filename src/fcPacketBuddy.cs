/*
 * Request and reply packets for the buddy feature. Each Req class builds a byte array with
 * PacketToByte, and each Ack class fills its public fields from received bytes with ByteToPacket.
 * In both directions the fcPacketBase part comes first, then tmp1, and every request here adds
 * tmp2 before its own fields. The byte order is set by the order of the Serialize and Deserialize
 * calls, not by the order in which fields are declared. List replies carry fixed-size arrays of
 * ten BuddyInfo or thirty RecommendBuddyInfo records, and every slot is read whatever count the
 * packet reports.
 */
using System.Net.Sockets;

///////////////////////////////////////////////////
// DO NOT MODIFY BECAUSE WE WILL OVERWRITE IT!!! //
///////////////////////////////////////////////////

public class fcPacket_GetBuddyRequestListAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		result;
	public bool		start;
	public bool		end;
	public byte		buddy_count;
	/// <summary>
	/// Slots stay null until ByteToPacket runs. That method creates a new BuddyInfo for each of the
	/// ten slots on every call.
	/// </summary>
	public BuddyInfo[] buddy_data = new BuddyInfo[10];

	public fcPacket_GetBuddyRequestListAck()
	{
		// Each constructor only tags the object with its PACKETID value. All other fields keep
		// their defaults until they are set or deserialized.
		type = (uint)PACKETID.GET_BUDDY_REQUEST_LIST_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream	stream = new fcByteStream(data);
		 // Reads the fcPacketBase part first. Every later read depends on the stream being
		 // positioned just after it.
		 Deserialize(ref stream);
		 // Each read passes the field's current value and casts the returned object back to the
		 // field's type. The sequence of these calls is the wire layout, so reordering them
		 // misreads every later field.
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 result = (byte)Deserialize(ref stream, result);
		 start = (bool)Deserialize(ref stream, start);
		 end = (bool)Deserialize(ref stream, end);
		 // All ten entries are read in order, however many are actually in use.
		 for (int i = 0; i < 10; i++)
		 {
		 	 buddy_data[i] = new BuddyInfo();
			 buddy_data[i].Deserialize(ref stream);
		 }
		 // buddy_count comes after the ten records on the wire, even though it is declared before
		 // them. Its value is therefore not known while the loop above runs.
		 buddy_count = (byte)Deserialize(ref stream, buddy_count);
	}
}

public class fcPacket_GetBuddyReceiveListReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;

	public fcPacket_GetBuddyReceiveListReq()
	{
		type = (uint)PACKETID.GET_BUDDY_RECEIVE_LIST_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		// Writes the fcPacketBase part before any field. This mirrors the Deserialize(ref stream)
		// call that opens every ByteToPacket.
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		// A new stream is made on each call, so the returned bytes hold only this call's writes.
		return stream.Data;
	}
}

public class fcPacket_GetBuddyReceiveListAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		result;
	public bool		start;
	public bool		end;
	public byte		buddy_count;
	public BuddyInfo[] buddy_data = new BuddyInfo[10];

	public fcPacket_GetBuddyReceiveListAck()
	{
		type = (uint)PACKETID.GET_BUDDY_RECEIVE_LIST_ACK;
	}

	/// <summary>
	/// Same layout as the request-list reply: base part, tmp1, result, start, end, ten BuddyInfo
	/// records, then buddy_count.
	/// </summary>
	public void ByteToPacket(byte[] data)
	{
		 fcByteStream	stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 result = (byte)Deserialize(ref stream, result);
		 start = (bool)Deserialize(ref stream, start);
		 end = (bool)Deserialize(ref stream, end);
		 for (int i = 0; i < 10; i++)
		 {
		 	 buddy_data[i] = new BuddyInfo();
			 buddy_data[i].Deserialize(ref stream);
		 }
		 buddy_count = (byte)Deserialize(ref stream, buddy_count);
	}
}

public class fcPacket_AcceptBuddyReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;
	public ulong		buddy_player_no;

	public fcPacket_AcceptBuddyReq()
	{
		type = (uint)PACKETID.ACCEPT_BUDDY_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		// The Refuse, Cancel and Help requests below write these same three fields in the same
		// order, each under its own PACKETID.
		Serialize(ref stream, buddy_player_no);
		return stream.Data;
	}
}

public class fcPacket_AcceptBuddyAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		result;
	public ulong		buddy_account_no;
	public ulong		buddy_player_no;
	/// <summary>
	/// Seventeen chars are allocated here. ByteToPacket replaces this array with whatever
	/// Deserialize returns for it.
	/// </summary>
	public char[]		buddy_name = new char[17];

	public fcPacket_AcceptBuddyAck()
	{
		type = (uint)PACKETID.ACCEPT_BUDDY_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream	stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 result = (byte)Deserialize(ref stream, result);
		 buddy_account_no = (ulong)Deserialize(ref stream, buddy_account_no);
		 buddy_player_no = (ulong)Deserialize(ref stream, buddy_player_no);
		 buddy_name = (char[])Deserialize(ref stream, buddy_name);
	}
}

public class fcPacket_RefuseBuddyReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;
	public ulong		buddy_player_no;

	public fcPacket_RefuseBuddyReq()
	{
		type = (uint)PACKETID.REFUSE_BUDDY_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, buddy_player_no);
		return stream.Data;
	}
}

public class fcPacket_RefuseBuddyAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		result;
	public ulong		buddy_player_no;

	public fcPacket_RefuseBuddyAck()
	{
		type = (uint)PACKETID.REFUSE_BUDDY_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream	stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 result = (byte)Deserialize(ref stream, result);
		 buddy_player_no = (ulong)Deserialize(ref stream, buddy_player_no);
	}
}

public class fcPacket_CancelBuddyRequestReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;
	public ulong		buddy_player_no;

	public fcPacket_CancelBuddyRequestReq()
	{
		type = (uint)PACKETID.CANCEL_BUDDY_REQUEST_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, buddy_player_no);
		return stream.Data;
	}
}

public class fcPacket_CancelBuddyRequestAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		result;
	public ulong		buddy_player_no;

	public fcPacket_CancelBuddyRequestAck()
	{
		type = (uint)PACKETID.CANCEL_BUDDY_REQUEST_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream	stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 result = (byte)Deserialize(ref stream, result);
		 buddy_player_no = (ulong)Deserialize(ref stream, buddy_player_no);
	}
}

public class fcPacket_SearchBuddyReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;
	/// <summary>
	/// The array is handed to Serialize as is. Elements the caller does not fill keep the default
	/// value '\0'.
	/// </summary>
	public char[]		buddy_name = new char[17];

	public fcPacket_SearchBuddyReq()
	{
		type = (uint)PACKETID.SEARCH_BUDDY_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, buddy_name);
		return stream.Data;
	}
}

public class fcPacket_SearchBuddyAck:fcPacketBase
{
	public ulong		tmp1;
	public int		search_count;
	public BuddyInfo[] search_buddies = new BuddyInfo[10];
	public char[][]		messages = new char[10][];									// 매칭되는 플레이어가 없거나 오류가 발생할 때 사용합니다.

	public fcPacket_SearchBuddyAck()
	{
		type = (uint)PACKETID.SEARCH_BUDDY_ACK;
		// Unlike the list replies above, entries are created once here and reused, so ByteToPacket
		// deserializes into them in place instead of allocating.
		for (int i = 0; i < 10; i++)
		{
			search_buddies[i] = new BuddyInfo();
			// Each message slot starts as a 33-element array that is handed to Deserialize and
			// then replaced by its result.
			messages[i] = new char[33];
		}
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream	stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 // search_count is an int here, unlike the byte counts of the other buddy lists. It is
		 // read before the records but does not bound either loop.
		 search_count = (int)Deserialize(ref stream, search_count);
		 for (int i = 0; i < 10; i++)
		 {
		 	 search_buddies[i].Deserialize(ref stream);
		 }
		 // All ten BuddyInfo records come before all ten messages, so the two arrays are not
		 // interleaved on the wire.
		 for (int i = 0; i < 10; i++)
		 {
		 	 messages[i] = (char[])Deserialize(ref stream, messages[i]);
		 }
	}
}

public class fcPacket_HelpBuddyReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;
	public ulong		buddy_player_no;

	public fcPacket_HelpBuddyReq()
	{
		type = (uint)PACKETID.HELP_BUDDY_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, buddy_player_no);
		return stream.Data;
	}
}

public class fcPacket_HelpBuddyAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		result;
	public ulong		buddy_player_no;

	public fcPacket_HelpBuddyAck()
	{
		type = (uint)PACKETID.HELP_BUDDY_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream	stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 result = (byte)Deserialize(ref stream, result);
		 buddy_player_no = (ulong)Deserialize(ref stream, buddy_player_no);
	}
}

public class fcPacket_ReceiveBuddyHelpReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;
	public ulong		buddy_player_no;
	public byte		is_all;

	public fcPacket_ReceiveBuddyHelpReq()
	{
		type = (uint)PACKETID.RECEIVE_BUDDY_HELP_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		Serialize(ref stream, buddy_player_no);
		// is_all is written last, after buddy_player_no. The matching reply reads those two back
		// in the same order, followed by result_point.
		Serialize(ref stream, is_all);
		return stream.Data;
	}
}

public class fcPacket_ReceiveBuddyHelpAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		result;																		// 결과 코드입니다.
	public ulong		buddy_player_no;														// 도움을 받은 플레이어의 번호입니다.
	public byte		is_all;																		// 모든 보상을 한번에 받았는지의 여부입니다.
	public uint		result_point;																// 계산된 결과 포인트입니다.

	public fcPacket_ReceiveBuddyHelpAck()
	{
		type = (uint)PACKETID.RECEIVE_BUDDY_HELP_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream	stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 result = (byte)Deserialize(ref stream, result);
		 buddy_player_no = (ulong)Deserialize(ref stream, buddy_player_no);
		 is_all = (byte)Deserialize(ref stream, is_all);
		 result_point = (uint)Deserialize(ref stream, result_point);
	}
}

public class fcPacket_BuddyRewardReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;

	public fcPacket_BuddyRewardReq()
	{
		type = (uint)PACKETID.BUDDY_REWARD_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		return stream.Data;
	}
}

public class fcPacket_RecommendBuddyListReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;

	public fcPacket_RecommendBuddyListReq()
	{
		type = (uint)PACKETID.RECOMMEND_BUDDY_LIST_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		return stream.Data;
	}
}

public class fcPacket_RecommendBuddyListAck:fcPacketBase
{
	public ulong		tmp1;
	public byte		buddy_count;
	/// <summary>
	/// Thirty slots, each filled with a fresh RecommendBuddyInfo object on every ByteToPacket call.
	/// </summary>
	public RecommendBuddyInfo[] buddy_info = new RecommendBuddyInfo[30];

	public fcPacket_RecommendBuddyListAck()
	{
		type = (uint)PACKETID.RECOMMEND_BUDDY_LIST_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream	stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 for (int i = 0; i < 30; i++)
		 {
		 	 buddy_info[i] = new RecommendBuddyInfo();
			 buddy_info[i].Deserialize(ref stream);
		 }
		 // As in the other buddy lists, the count comes after the thirty records it describes.
		 buddy_count = (byte)Deserialize(ref stream, buddy_count);
	}
}
