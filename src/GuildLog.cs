/*
 * Holds one guild log entry and copies it through fcByteStream. In the stream, sender_name comes
 * ahead of log_type, unlike the declaration order.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

public class GuildLog : fcSerializedObject
{				
	public byte log_type;
	/// <summary>
	/// Both arrays are created at their fixed sizes, 17 and 65, so each instance has them before
	/// any Deserialize call.
	/// </summary>
	public char[] sender_name = new char[17];
	public char[] message = new char[65];
	public long value;
	public long time;

	public void Serialize(ref fcByteStream stream)
	{
		// Reordering these lines in only one of the two methods would misalign every field read
		// after that point.
		Serialize(ref stream, this.sender_name);
		Serialize(ref stream, this.log_type);
		Serialize(ref stream, this.message);
		Serialize(ref stream, this.value);
		Serialize(ref stream, this.time);
	}

	public void Deserialize(ref fcByteStream stream)
	{
		this.sender_name = (char[])Deserialize(ref stream, this.sender_name);
		this.log_type = (byte)Deserialize(ref stream, this.log_type);
		this.message = (char[])Deserialize(ref stream, this.message);
		this.value = (long)Deserialize(ref stream, this.value);
		this.time = (long)Deserialize(ref stream, this.time);
	}

}
