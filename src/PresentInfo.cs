/*
 * Describes one present: no, sender_name, message_key, message_substitution, an attachment given
 * as type, value and count, and expire_time. Serialize and Deserialize move these eight fields
 * through fcByteStream in declaration order and must stay mirrored.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

public class PresentInfo : fcSerializedObject
{				
	public ulong no;
	public char[] sender_name = new char[17];
	public int message_key;
	/// <summary>
	/// Preallocated at 65 chars, like the message arrays in GuildLog and GuildRequestsToJoin.
	/// </summary>
	public char[] message_substitution = new char[65];
	public byte attach_type;
	public int attach_value;
	public int attach_count;
	public int expire_time;

	public void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, this.no);
		Serialize(ref stream, this.sender_name);
		Serialize(ref stream, this.message_key);
		Serialize(ref stream, this.message_substitution);
		// attach_type is the only byte in this sequence and sits between the 65-char array and
		// three ints. Deserialize casts it back to byte at the same position.
		Serialize(ref stream, this.attach_type);
		Serialize(ref stream, this.attach_value);
		Serialize(ref stream, this.attach_count);
		Serialize(ref stream, this.expire_time);
	}

	public void Deserialize(ref fcByteStream stream)
	{
		this.no = (ulong)Deserialize(ref stream, this.no);
		this.sender_name = (char[])Deserialize(ref stream, this.sender_name);
		this.message_key = (int)Deserialize(ref stream, this.message_key);
		this.message_substitution = (char[])Deserialize(ref stream, this.message_substitution);
		this.attach_type = (byte)Deserialize(ref stream, this.attach_type);
		this.attach_value = (int)Deserialize(ref stream, this.attach_value);
		this.attach_count = (int)Deserialize(ref stream, this.attach_count);
		this.expire_time = (int)Deserialize(ref stream, this.expire_time);
	}

}
