/// <summary>
/// Request and acknowledgement packet classes for sending a scalar, a character string or a
/// fixed-size byte buffer to a named receiver, to a group or to a world, plus packets for present
/// and buddy list operations. Each constructor stamps the class's type code. Request classes turn
/// their fields into bytes with PacketToByte, and acknowledgement classes fill their fields from
/// received bytes with ByteToPacket. Both use an fcByteStream: they first handle the base-class
/// part with the one-argument Serialize or Deserialize call, then take each field in a fixed
/// sequence. That call sequence, not the order the fields are declared in, is the wire layout, so a
/// reader must take fields in exactly the order the peer wrote them.
/// </summary>
public class fcPacket_UnicastScalarReq : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	/// <summary>
	/// Each instance gets its own 17-element array from this initializer, so filling one packet's
	/// name never touches another packet's buffer.
	/// </summary>
	public char[] sender_name = new char[17];
	public char[] receiver_name = new char[17];
	public byte cast_type;
	public long scalar;
	public fcPacket_UnicastScalarReq()
	{
		// The type code is set here, not by the caller; the matching acknowledgement class uses
		// the next number, 19126, so request and reply codes sit side by side.
		this.type = 19125;
	}
	public byte[] PacketToByte()
	{
		// A fresh stream is created on every call, so bytes from an earlier call do not carry into
		// this output.
		fcByteStream m = new fcByteStream();
		// The argument-free overload runs first so the base-class part comes before every field;
		// moving it after any field would shift every later field for the reader.
		this.Serialize(ref m);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.sender_name);
		this.Serialize(ref m, this.receiver_name);
		this.Serialize(ref m, this.cast_type);
		this.Serialize(ref m, this.scalar);
		return m.Data;
	}
}
public class fcPacket_UnicastScalarAck : fcPacketBase
{
	/// <summary>
	/// Values count up from success=0, so returning is 1 and not_connected_account is 2; result
	/// below is a plain byte, so compare it as (result_type)result or against these values cast to
	/// byte.
	/// </summary>
	public enum result_type
	{
		success=0,
		returning,
		not_connected_account,
	};
	/// <summary>
	/// Read first after the base part, ahead of every routing field, unlike the request, which has
	/// no result at all.
	/// </summary>
	public byte result;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	/// <summary>
	/// Only the acknowledgement carries this; the request names its receiver by receiver_name
	/// alone.
	/// </summary>
	public ulong receiver_account_no;
	public char[] sender_name = new char[17];
	public char[] receiver_name = new char[17];
	public byte cast_type;
	public long scalar;
	public fcPacket_UnicastScalarAck()
	{
		this.type = 19126;
	}
	public void ByteToPacket(byte[] data)
	{
		// The stream wraps the whole received buffer, and the base part is read from it first, so
		// data must start at the packet's beginning rather than after its header.
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		// The current field value is passed in and the returned value is cast back to the field's
		// type and assigned, so the field's declared type must match what the stream yields at
		// this position.
		this.result = (byte)this.Deserialize(ref p, this.result);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		// The array read back is assigned over the preallocated 17-element one, so this field ends
		// up holding whatever array Deserialize returns.
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		// receiver_account_no is read after sender_name, not in declaration order; the sender's
		// write order decides where each field sits.
		this.receiver_account_no = (ulong)this.Deserialize(ref p, this.receiver_account_no);
		this.receiver_name = (char[])this.Deserialize(ref p, this.receiver_name);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		// scalar is the last field read; any bytes left in data after it are ignored by this
		// method.
		this.scalar = (long)this.Deserialize(ref p, this.scalar);
	}
}
/// <summary>
/// Same addressing fields as the scalar request, but the payload is a length byte followed by a
/// 16-element byte buffer; type code 19127.
/// </summary>
public class fcPacket_UnicastBinary16Req : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public char[] sender_name = new char[17];
	public char[] receiver_name = new char[17];
	public byte cast_type;
	public byte binary_length;
	/// <summary>
	/// Fixed at 16 elements per instance; binary_length is a separate field, so both must be set
	/// for a send.
	/// </summary>
	public byte[] binary = new byte[16];
	public fcPacket_UnicastBinary16Req()
	{
		this.type = 19127;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.sender_name);
		this.Serialize(ref m, this.receiver_name);
		this.Serialize(ref m, this.cast_type);
		// binary_length is written before binary, so a reader gets the length ahead of the buffer
		// bytes.
		this.Serialize(ref m, this.binary_length);
		this.Serialize(ref m, this.binary);
		return m.Data;
	}
}
public class fcPacket_UnicastBinary16Ack : fcPacketBase
{
	public byte result;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public ulong receiver_account_no;
	public char[] sender_name = new char[17];
	public char[] receiver_name = new char[17];
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[16];
	public fcPacket_UnicastBinary16Ack()
	{
		this.type = 19128;
	}
	/// <summary>
	/// Reads the same routing sequence as the scalar acknowledgement, including receiver_account_no
	/// after sender_name, then the length and buffer in place of scalar.
	/// </summary>
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.result = (byte)this.Deserialize(ref p, this.result);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		this.receiver_account_no = (ulong)this.Deserialize(ref p, this.receiver_account_no);
		this.receiver_name = (char[])this.Deserialize(ref p, this.receiver_name);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.binary_length = (byte)this.Deserialize(ref p, this.binary_length);
		// The returned array replaces the 16-element default, and the result is not checked
		// against binary_length here.
		this.binary = (byte[])this.Deserialize(ref p, this.binary);
	}
}
/// <summary>
/// A group named by a 25-element character array; the ScalarGroupcast classes further down use a
/// long for group instead.
/// </summary>
public class fcPacket_StringGroupcastStringReq : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public ulong sender_player_no;
	public char[] group = new char[25];
	public byte cast_type;
	public char[] message = new char[65];
	/// <summary>
	/// language exists only on the request; the acknowledgement has no such field and carries
	/// sender_name in its place.
	/// </summary>
	public char[] language = new char[21];
	public fcPacket_StringGroupcastStringReq()
	{
		this.type = 19129;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		// group is written straight after the base part, ahead of game_id, though declared after
		// the routing fields; the acknowledgement reads it at the same position.
		this.Serialize(ref m, this.group);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.sender_player_no);
		this.Serialize(ref m, this.cast_type);
		// message is written before language, so language is the last field in the request.
		this.Serialize(ref m, this.message);
		this.Serialize(ref m, this.language);
		return m.Data;
	}
}
/// <summary>
/// Reply for the string-group send, type 19130; it drops language and adds sender_name.
/// </summary>
public class fcPacket_StringGroupcastStringAck : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public ulong sender_player_no;
	public char[] group = new char[25];
	public char[] sender_name = new char[17];
	public byte cast_type;
	public char[] message = new char[65];
	public fcPacket_StringGroupcastStringAck()
	{
		this.type = 19130;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.group = (char[])this.Deserialize(ref p, this.group);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		// sender_name sits between sender_account_no and sender_player_no on the wire, so those
		// two numbers are not adjacent in this packet.
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		this.sender_player_no = (ulong)this.Deserialize(ref p, this.sender_player_no);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		// message is the last field read; no language follows, unlike the request.
		this.message = (char[])this.Deserialize(ref p, this.message);
	}
}
/// <summary>
/// Same group string and routing fields as the string-group request, but with a long scalar in
/// place of message and language, and with no sender_player_no.
/// </summary>
public class fcPacket_StringGroupcastScalarReq : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public char[] group = new char[25];
	public byte cast_type;
	public long scalar;
	public fcPacket_StringGroupcastScalarReq()
	{
		this.type = 19131;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		// group leads again, straight after the base part, matching the read order in the
		// acknowledgement.
		this.Serialize(ref m, this.group);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.cast_type);
		this.Serialize(ref m, this.scalar);
		return m.Data;
	}
}
public class fcPacket_StringGroupcastScalarAck : fcPacketBase
{
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public char[] group = new char[25];
	public char[] sender_name = new char[17];
	public byte cast_type;
	public long scalar;
	public fcPacket_StringGroupcastScalarAck()
	{
		this.type = 19132;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.group = (char[])this.Deserialize(ref p, this.group);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		// sender_name follows sender_account_no and precedes cast_type, the same slot it takes in
		// the other group acknowledgements.
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.scalar = (long)this.Deserialize(ref p, this.scalar);
	}
}
/// <summary>
/// Same fields and write order as the string-group string request, except that group is a long
/// instead of a 25-element character array.
/// </summary>
public class fcPacket_ScalarGroupcastStringReq : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public ulong sender_player_no;
	public byte cast_type;
	public char[] message = new char[65];
	public char[] language = new char[21];
	public fcPacket_ScalarGroupcastStringReq()
	{
		this.type = 19133;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		// The long group is the first field after the base part, so a reader must treat the first
		// payload value as a number, not characters.
		this.Serialize(ref m, this.group);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.sender_player_no);
		this.Serialize(ref m, this.cast_type);
		this.Serialize(ref m, this.message);
		this.Serialize(ref m, this.language);
		return m.Data;
	}
}
public class fcPacket_ScalarGroupcastStringAck : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public ulong sender_player_no;
	public char[] sender_name = new char[17];
	public byte cast_type;
	public char[] message = new char[65];
	public fcPacket_ScalarGroupcastStringAck()
	{
		this.type = 19134;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		// group is read as a long, and the cast back must match that type.
		this.group = (long)this.Deserialize(ref p, this.group);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		// As in the string-group reply, sender_player_no comes after sender_name rather than
		// beside sender_account_no.
		this.sender_player_no = (ulong)this.Deserialize(ref p, this.sender_player_no);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.message = (char[])this.Deserialize(ref p, this.message);
	}
}
/// <summary>
/// Long group with a long scalar payload; the routing fields and their order match the string-keyed
/// scalar request, with group first.
/// </summary>
public class fcPacket_ScalarGroupcastScalarReq : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public byte cast_type;
	public long scalar;
	public fcPacket_ScalarGroupcastScalarReq()
	{
		this.type = 19135;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.group);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.cast_type);
		this.Serialize(ref m, this.scalar);
		return m.Data;
	}
}
public class fcPacket_ScalarGroupcastScalarAck : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public char[] sender_name = new char[17];
	public byte cast_type;
	public long scalar;
	public fcPacket_ScalarGroupcastScalarAck()
	{
		this.type = 19136;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		// Reads group, the routing fields and sender_name in the same order as the other
		// ScalarGroupcast acknowledgements, then cast_type and scalar.
		this.group = (long)this.Deserialize(ref p, this.group);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.scalar = (long)this.Deserialize(ref p, this.scalar);
	}
}
/// <summary>
/// First of five buffer variants for a long group; the 16, 32, 64, 128 and 256 versions differ only
/// in buffer size and type code.
/// </summary>
public class fcPacket_ScalarGroupcastBinary16Req : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[16];
	public fcPacket_ScalarGroupcastBinary16Req()
	{
		this.type = 19137;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		// group first, then the routing fields, then cast_type, binary_length and binary, the same
		// sequence used by all five buffer sizes.
		this.Serialize(ref m, this.group);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.cast_type);
		this.Serialize(ref m, this.binary_length);
		this.Serialize(ref m, this.binary);
		return m.Data;
	}
}
public class fcPacket_ScalarGroupcastBinary16Ack : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public char[] sender_name = new char[17];
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[16];
	public fcPacket_ScalarGroupcastBinary16Ack()
	{
		this.type = 19138;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.group = (long)this.Deserialize(ref p, this.group);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.binary_length = (byte)this.Deserialize(ref p, this.binary_length);
		// The buffer read back replaces the 16-element default; the length actually used is given
		// by binary_length, read just before it.
		this.binary = (byte[])this.Deserialize(ref p, this.binary);
	}
}
/// <summary>
/// Identical to the 16-element version apart from a 32-element buffer and type code 19139.
/// </summary>
public class fcPacket_ScalarGroupcastBinary32Req : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[32];
	public fcPacket_ScalarGroupcastBinary32Req()
	{
		this.type = 19139;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.group);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.cast_type);
		this.Serialize(ref m, this.binary_length);
		this.Serialize(ref m, this.binary);
		return m.Data;
	}
}
/// <summary>
/// Reply for the 32-element variant, type 19140, read in the same order as the 16-element reply.
/// </summary>
public class fcPacket_ScalarGroupcastBinary32Ack : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public char[] sender_name = new char[17];
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[32];
	public fcPacket_ScalarGroupcastBinary32Ack()
	{
		this.type = 19140;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.group = (long)this.Deserialize(ref p, this.group);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.binary_length = (byte)this.Deserialize(ref p, this.binary_length);
		this.binary = (byte[])this.Deserialize(ref p, this.binary);
	}
}
/// <summary>
/// Same as the smaller variants with a 64-element buffer and type code 19141.
/// </summary>
public class fcPacket_ScalarGroupcastBinary64Req : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[64];
	public fcPacket_ScalarGroupcastBinary64Req()
	{
		this.type = 19141;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.group);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.cast_type);
		this.Serialize(ref m, this.binary_length);
		this.Serialize(ref m, this.binary);
		return m.Data;
	}
}
/// <summary>
/// Reply for the 64-element variant, type 19142.
/// </summary>
public class fcPacket_ScalarGroupcastBinary64Ack : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public char[] sender_name = new char[17];
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[64];
	public fcPacket_ScalarGroupcastBinary64Ack()
	{
		this.type = 19142;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.group = (long)this.Deserialize(ref p, this.group);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.binary_length = (byte)this.Deserialize(ref p, this.binary_length);
		this.binary = (byte[])this.Deserialize(ref p, this.binary);
	}
}
/// <summary>
/// Same layout with a 128-element buffer and type code 19143.
/// </summary>
public class fcPacket_ScalarGroupcastBinary128Req : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[128];
	public fcPacket_ScalarGroupcastBinary128Req()
	{
		this.type = 19143;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.group);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.cast_type);
		this.Serialize(ref m, this.binary_length);
		this.Serialize(ref m, this.binary);
		return m.Data;
	}
}
/// <summary>
/// Reply for the 128-element variant, type 19144.
/// </summary>
public class fcPacket_ScalarGroupcastBinary128Ack : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public char[] sender_name = new char[17];
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[128];
	public fcPacket_ScalarGroupcastBinary128Ack()
	{
		this.type = 19144;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.group = (long)this.Deserialize(ref p, this.group);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.binary_length = (byte)this.Deserialize(ref p, this.binary_length);
		this.binary = (byte[])this.Deserialize(ref p, this.binary);
	}
}
/// <summary>
/// Largest variant: a 256-element buffer and type code 19145, with the same field sequence as the
/// others.
/// </summary>
public class fcPacket_ScalarGroupcastBinary256Req : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[256];
	public fcPacket_ScalarGroupcastBinary256Req()
	{
		this.type = 19145;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.group);
		this.Serialize(ref m, this.game_id);
		this.Serialize(ref m, this.world_no);
		this.Serialize(ref m, this.group_type);
		this.Serialize(ref m, this.sender_account_no);
		this.Serialize(ref m, this.cast_type);
		this.Serialize(ref m, this.binary_length);
		this.Serialize(ref m, this.binary);
		return m.Data;
	}
}
/// <summary>
/// Reply for the 256-element variant, type 19146, the last of the group-buffer pairs.
/// </summary>
public class fcPacket_ScalarGroupcastBinary256Ack : fcPacketBase
{
	public long group;
	public int game_id;
	public int world_no;
	public int group_type;
	public ulong sender_account_no;
	public char[] sender_name = new char[17];
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[256];
	public fcPacket_ScalarGroupcastBinary256Ack()
	{
		this.type = 19146;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.group = (long)this.Deserialize(ref p, this.group);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.group_type = (int)this.Deserialize(ref p, this.group_type);
		this.sender_account_no = (ulong)this.Deserialize(ref p, this.sender_account_no);
		this.sender_name = (char[])this.Deserialize(ref p, this.sender_name);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.binary_length = (byte)this.Deserialize(ref p, this.binary_length);
		this.binary = (byte[])this.Deserialize(ref p, this.binary);
	}
}
/// <summary>
/// The broadcast acknowledgements carry only game_id, world_no, cast_type and a payload, with no
/// group, group_type or sender fields; the four shown use the even codes 19148 to 19154 in steps of
/// two.
/// </summary>
public class fcPacket_BroadcastStringAck : fcPacketBase
{
	public int game_id;
	public int world_no;
	public byte cast_type;
	public char[] message = new char[65];
	public fcPacket_BroadcastStringAck()
	{
		this.type = 19148;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		// message is a 65-element character array, the same size as the group message fields.
		this.message = (char[])this.Deserialize(ref p, this.message);
	}
}
/// <summary>
/// Broadcast reply with a long scalar payload, type 19150.
/// </summary>
public class fcPacket_BroadcastScalarAck : fcPacketBase
{
	public int game_id;
	public int world_no;
	public byte cast_type;
	public long scalar;
	public fcPacket_BroadcastScalarAck()
	{
		this.type = 19150;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.scalar = (long)this.Deserialize(ref p, this.scalar);
	}
}
/// <summary>
/// Broadcast reply with a length byte and a 32-element buffer, type 19152.
/// </summary>
public class fcPacket_BroadcastBinary32Ack : fcPacketBase
{
	public int game_id;
	public int world_no;
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[32];
	public fcPacket_BroadcastBinary32Ack()
	{
		this.type = 19152;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.binary_length = (byte)this.Deserialize(ref p, this.binary_length);
		// binary_length is read before binary, as in every other buffer packet in this file.
		this.binary = (byte[])this.Deserialize(ref p, this.binary);
	}
}
/// <summary>
/// Broadcast reply with a 64-element buffer, type 19154; its layout otherwise matches the
/// 32-element broadcast reply.
/// </summary>
public class fcPacket_BroadcastBinary64Ack : fcPacketBase
{
	public int game_id;
	public int world_no;
	public byte cast_type;
	public byte binary_length;
	public byte[] binary = new byte[64];
	public fcPacket_BroadcastBinary64Ack()
	{
		this.type = 19154;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.game_id = (int)this.Deserialize(ref p, this.game_id);
		this.world_no = (int)this.Deserialize(ref p, this.world_no);
		this.cast_type = (byte)this.Deserialize(ref p, this.cast_type);
		this.binary_length = (byte)this.Deserialize(ref p, this.binary_length);
		this.binary = (byte[])this.Deserialize(ref p, this.binary);
	}
}
/// <summary>
/// Every present and buddy request in this file starts with tmp1 then tmp2 after the base part, and
/// only then adds its own fields.
/// </summary>
public class fcPacket_GetPresentListReq : fcPacketBase
{
	public ulong tmp1;
	public ushort tmp2;
	public ulong last_present_no;
	public fcPacket_GetPresentListReq()
	{
		this.type = 19163;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.tmp1);
		this.Serialize(ref m, this.tmp2);
		// last_present_no is the only field specific to this request, written after the shared
		// pair.
		this.Serialize(ref m, this.last_present_no);
		return m.Data;
	}
}
/// <summary>
/// Every present and buddy acknowledgement here starts with tmp1 alone after the base part; this
/// one then carries a fixed block of present entries and a count.
/// </summary>
public class fcPacket_GetPresentListAck : fcPacketBase
{
	public ulong tmp1;
	public PresentInfo[] present_data = new PresentInfo[11];
	public byte Present_count;
	public fcPacket_GetPresentListAck()
	{
		this.type = 19164;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.tmp1 = (ulong)this.Deserialize(ref p, this.tmp1);
		// Exactly 11 entries are read on every call, each into a new PresentInfo that reads itself
		// from the shared stream; the count comes after them, so the loop cannot use it and all 11
		// slots are always filled.
		for(int i=0; i<11; ++i){
			this.present_data[i] = new PresentInfo();
			this.present_data[i].Deserialize(ref p);
		}
		// Nothing here relates Present_count to the 11 slots, so code that indexes present_data by
		// this count relies on it being at most 11.
		this.Present_count = (byte)this.Deserialize(ref p, this.Present_count);
	}
}
/// <summary>
/// Carries nothing past tmp1; type 19165 breaks the odd-request, even-reply pattern of the codes
/// above.
/// </summary>
public class fcPacket_GetNewPresentAck : fcPacketBase
{
	public ulong tmp1;
	public fcPacket_GetNewPresentAck()
	{
		this.type = 19165;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.tmp1 = (ulong)this.Deserialize(ref p, this.tmp1);
	}
}
/// <summary>
/// Only the shared tmp1 and tmp2 pair is sent; there is no present-specific field.
/// </summary>
public class fcPacket_SendPresentReq : fcPacketBase
{
	public ulong tmp1;
	public ushort tmp2;
	public fcPacket_SendPresentReq()
	{
		this.type = 19166;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.tmp1);
		this.Serialize(ref m, this.tmp2);
		return m.Data;
	}
}
public class fcPacket_SendPresentAck : fcPacketBase
{
	public ulong tmp1;
	public fcPacket_SendPresentAck()
	{
		this.type = 19167;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.tmp1 = (ulong)this.Deserialize(ref p, this.tmp1);
	}
}
/// <summary>
/// present_no follows the shared pair and names the present to open.
/// </summary>
public class fcPacket_OpenPresentReq : fcPacketBase
{
	public ulong tmp1;
	public ushort tmp2;
	public ulong present_no;
	public fcPacket_OpenPresentReq()
	{
		this.type = 19168;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.tmp1);
		this.Serialize(ref m, this.tmp2);
		this.Serialize(ref m, this.present_no);
		return m.Data;
	}
}
/// <summary>
/// result comes before present_no, and present_no is returned so the reply can be matched to its
/// request.
/// </summary>
public class fcPacket_OpenPresentAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public ulong present_no;
	public fcPacket_OpenPresentAck()
	{
		this.type = 19169;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.tmp1 = (ulong)this.Deserialize(ref p, this.tmp1);
		this.result = (byte)this.Deserialize(ref p, this.result);
		this.present_no = (ulong)this.Deserialize(ref p, this.present_no);
	}
}
/// <summary>
/// Only the shared tmp1 and tmp2 pair is sent; the reply arrives as fcPacket_BuddyListAck.
/// </summary>
public class fcPacket_BuddyListReq : fcPacketBase
{
	public ulong tmp1;
	public ushort tmp2;
	public fcPacket_BuddyListReq()
	{
		this.type = 19170;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.tmp1);
		this.Serialize(ref m, this.tmp2);
		return m.Data;
	}
}
public class fcPacket_BuddyListAck : fcPacketBase
{
	public ulong tmp1;
	/// <summary>
	/// start and end are read right after tmp1 and before any buddy entry.
	/// </summary>
	public bool start;
	public bool end;
	public BuddyInfo[] buddy_data = new BuddyInfo[5];
	public byte buddy_count;
	public fcPacket_BuddyListAck()
	{
		this.type = 19171;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.tmp1 = (ulong)this.Deserialize(ref p, this.tmp1);
		this.start = (bool)this.Deserialize(ref p, this.start);
		this.end = (bool)this.Deserialize(ref p, this.end);
		// Exactly 5 entries are read on every call, each into a new BuddyInfo reading from the
		// shared stream, before buddy_count.
		for(int i=0; i<5; ++i){
			this.buddy_data[i] = new BuddyInfo();
			this.buddy_data[i].Deserialize(ref p);
		}
		// buddy_count is read last and is not compared with the 5 slots, so code that loops by it
		// relies on it being at most 5.
		this.buddy_count = (byte)this.Deserialize(ref p, this.buddy_count);
	}
}
public class fcPacket_RequestBuddyReq : fcPacketBase
{
	public ulong tmp1;
	public ushort tmp2;
	/// <summary>
	/// The buddy is named by a 17-element character array, the same size as the sender and receiver
	/// name buffers above.
	/// </summary>
	public char[] buddy_name = new char[17];
	public fcPacket_RequestBuddyReq()
	{
		this.type = 19172;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.tmp1);
		this.Serialize(ref m, this.tmp2);
		this.Serialize(ref m, this.buddy_name);
		return m.Data;
	}
}
/// <summary>
/// result comes before buddy_name, and buddy_name is returned so the reply can be matched to its
/// request.
/// </summary>
public class fcPacket_RequestBuddyAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public char[] buddy_name = new char[17];
	public fcPacket_RequestBuddyAck()
	{
		this.type = 19173;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.tmp1 = (ulong)this.Deserialize(ref p, this.tmp1);
		this.result = (byte)this.Deserialize(ref p, this.result);
		this.buddy_name = (char[])this.Deserialize(ref p, this.buddy_name);
	}
}
/// <summary>
/// Deletion names the buddy by number, unlike RequestBuddy, which uses a name.
/// </summary>
public class fcPacket_DeleteBuddyReq : fcPacketBase
{
	public ulong tmp1;
	public ushort tmp2;
	public ulong buddy_player_no;
	public fcPacket_DeleteBuddyReq()
	{
		this.type = 19174;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.tmp1);
		this.Serialize(ref m, this.tmp2);
		this.Serialize(ref m, this.buddy_player_no);
		return m.Data;
	}
}
/// <summary>
/// Echoes buddy_player_no after result, so a reply can be matched to its request.
/// </summary>
public class fcPacket_DeleteBuddyAck : fcPacketBase
{
	public ulong tmp1;
	public byte result;
	public ulong buddy_player_no;
	public fcPacket_DeleteBuddyAck()
	{
		this.type = 19175;
	}
	public void ByteToPacket(byte[] data)
	{
		fcByteStream p = new fcByteStream(data);
		this.Deserialize(ref p);
		this.tmp1 = (ulong)this.Deserialize(ref p, this.tmp1);
		this.result = (byte)this.Deserialize(ref p, this.result);
		this.buddy_player_no = (ulong)this.Deserialize(ref p, this.buddy_player_no);
	}
}
/// <summary>
/// Same field layout as fcPacket_BuddyListReq; only the type code 19176 tells the two apart.
/// </summary>
public class fcPacket_GetBuddyRequestListReq : fcPacketBase
{
	public ulong tmp1;
	public ushort tmp2;
	public fcPacket_GetBuddyRequestListReq()
	{
		this.type = 19176;
	}
	public byte[] PacketToByte()
	{
		fcByteStream m = new fcByteStream();
		this.Serialize(ref m);
		this.Serialize(ref m, this.tmp1);
		this.Serialize(ref m, this.tmp2);
		return m.Data;
	}
}
