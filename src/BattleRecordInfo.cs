/*
 * Holds one mission record and writes or reads it as an int, a byte and two ints, in one fixed
 * order, through fcByteStream.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

public class BattleRecordInfo : fcSerializedObject
{				
	public int mission_key;
	public byte grade;
	public int play_count;
	public int init_count;

	public void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, this.mission_key);
		// grade is a byte, so the byte overload writes it; changing its type changes the overload,
		// and Deserialize must change with it.
		Serialize(ref stream, this.grade);
		Serialize(ref stream, this.play_count);
		Serialize(ref stream, this.init_count);
	}

	public void Deserialize(ref fcByteStream stream)
	{
		this.mission_key = (int)Deserialize(ref stream, this.mission_key);
		this.grade = (byte)Deserialize(ref stream, this.grade);
		this.play_count = (int)Deserialize(ref stream, this.play_count);
		this.init_count = (int)Deserialize(ref stream, this.init_count);
	}

}
