/*
 * Serializes guild member sync records on an fcByteStream. The base holds a player name and
 * number, and subclasses add a staff name, a grade, or a leader hero number and level, with a
 * further subclass adding the leader hero key. Every override calls the base first and then
 * appends its own fields, so each record begins with the base layout.
 */
using UnityEngine;

public class SyncGuildMember : fcSerializedObject
{
	public ulong	player_no;
	public char[]	player_name = new char[17];

	public SyncGuildMember()
	{
	}

    /// <summary>
    /// The name is written before player_no, the reverse of the field declarations. Deserialize
    /// reads in the same name-first order, and the two must stay in step.
    /// </summary>
    public virtual void Serialize(ref fcByteStream stream)
    {
		Serialize(ref stream, player_name);
		Serialize(ref stream, player_no);
    }

	public virtual void Deserialize(ref fcByteStream stream)
	{
		player_name = (char[])Deserialize(ref stream, player_name);
		player_no = (ulong)Deserialize(ref stream, player_no);
	}
}



public class SyncGuildMemberStaffName : SyncGuildMember
{
	public char[]	staff_name = new char[17];

	public SyncGuildMemberStaffName()
	{
	}

	public override void Serialize(ref fcByteStream stream)
	{
		base.Serialize(ref stream);
		Serialize(ref stream, staff_name);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		base.Deserialize(ref stream);
		staff_name = (char[])Deserialize(ref stream, staff_name);
	}
}

public class SyncGuildMemberGrade : SyncGuildMember
{
	public byte	grade;

	public SyncGuildMemberGrade()
	{
	}

	public override void Serialize(ref fcByteStream stream)
	{
		base.Serialize(ref stream);
		Serialize(ref stream, grade);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		base.Deserialize(ref stream);
		grade = (byte)Deserialize(ref stream, grade);
	}
}

public class SyncGuildMemberLevel : SyncGuildMember
{
	public ulong	leader_hero_no;
	public short	leader_hero_level;

	public SyncGuildMemberLevel()
	{
	}
	
	public override void Serialize(ref fcByteStream stream)
	{
		base.Serialize(ref stream);
		Serialize(ref stream, leader_hero_no);
		Serialize(ref stream, leader_hero_level);
	}
	
	public override void Deserialize(ref fcByteStream stream)
	{
		base.Deserialize(ref stream);
		leader_hero_no = (ulong)Deserialize(ref stream, leader_hero_no);
		leader_hero_level = (short)Deserialize(ref stream, leader_hero_level);
	}
}

/// <summary>
/// This builds on SyncGuildMemberLevel, so its layout is name, player_no, leader_hero_no,
/// leader_hero_level, then leader_hero_key.
/// </summary>
public class SyncGuildMemberLeader : SyncGuildMemberLevel
{
	public short		leader_hero_key;

	public SyncGuildMemberLeader()
	{
	}
	
	public override void Serialize(ref fcByteStream stream)
	{
		base.Serialize(ref stream);
		Serialize(ref stream, leader_hero_key);
	}
	
	/// <summary>
	/// The key is read last, after the level fields that the base chain reads.
	/// </summary>
	public override void Deserialize(ref fcByteStream stream)
	{
		base.Deserialize(ref stream);
		leader_hero_key = (short)Deserialize(ref stream, leader_hero_key);
	}
}
