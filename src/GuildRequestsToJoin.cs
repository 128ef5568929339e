/*
 * Holds one request to join a guild and writes or reads its eight fields through fcByteStream in
 * one fixed order. The fields are player_no, name, level, leader_hero_key, message,
 * request_time_seconds, vip_point and frame_no.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

public class GuildRequestsToJoin : fcSerializedObject
{				
	public ulong player_no;
	/// <summary>
	/// name and message start as 17- and 65-element arrays, the same sizes that GuildMemberInfo and
	/// GuildLog use for their name and message arrays.
	/// </summary>
	public char[] name = new char[17];
	public short level;
	public short leader_hero_key;
	public char[] message = new char[65];
	/// <summary>
	/// request_time_seconds is an int, while GuildMemberInfo keeps logout_time_seconds as a long,
	/// so these two times go through different overloads.
	/// </summary>
	public int request_time_seconds;
	public ulong vip_point;
	public ulong frame_no;

	public void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, this.player_no);
		Serialize(ref stream, this.name);
		Serialize(ref stream, this.level);
		Serialize(ref stream, this.leader_hero_key);
		Serialize(ref stream, this.message);
		Serialize(ref stream, this.request_time_seconds);
		Serialize(ref stream, this.vip_point);
		Serialize(ref stream, this.frame_no);
	}

	public void Deserialize(ref fcByteStream stream)
	{
		// Reads mirror the writes above line for line; a change to either list must be made in
		// both.
		this.player_no = (ulong)Deserialize(ref stream, this.player_no);
		this.name = (char[])Deserialize(ref stream, this.name);
		this.level = (short)Deserialize(ref stream, this.level);
		this.leader_hero_key = (short)Deserialize(ref stream, this.leader_hero_key);
		this.message = (char[])Deserialize(ref stream, this.message);
		this.request_time_seconds = (int)Deserialize(ref stream, this.request_time_seconds);
		this.vip_point = (ulong)Deserialize(ref stream, this.vip_point);
		this.frame_no = (ulong)Deserialize(ref stream, this.frame_no);
	}

}
