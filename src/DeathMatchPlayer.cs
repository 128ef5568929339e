/*
 * Reads and writes a death match player record, and a result record that extends it with ratings,
 * on an fcByteStream. Each Serialize writes the fields in a fixed order, and the matching
 * Deserialize reads them back in that same order. The subclass runs the base step first and then
 * appends its own fields.
 */
using UnityEngine;

public class DeathMatchPlayer : fcSerializedObject
{
	public ulong 	party_no;			//1. number(=party_no)
	public ulong 	player_no;			//1. number(=char_no)
	public short	player_level;		//1. number(= leader char level)
	public char[] 	name = new char[17];		//1. string[17]player_name
	public short 	level;				//1. number leader_hero_level
	public int		hero_key;			//1. number(= hero_pid) leader_hero_pid
	public ulong 	hero_no;			//1. number(= hero_number leader_hero_number)

	public DeathMatchPlayer()
	{
	}

	/// <summary>
	/// Wire order is party_no, player_no, player_level, name, level, hero_key, hero_no. Deserialize
	/// must read in exactly this order, so reordering or inserting a field here needs the same
	/// change there.
	/// </summary>
	public virtual void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, party_no);
		Serialize(ref stream, player_no);
		Serialize(ref stream, player_level);
		Serialize(ref stream, name);
		Serialize(ref stream, level);
		Serialize(ref stream, hero_key);
		Serialize(ref stream, hero_no);
	}

	public virtual void Deserialize(ref fcByteStream stream)
	{
		party_no = (ulong)Deserialize(ref stream, party_no);
		player_no = (ulong)Deserialize(ref stream, player_no);
		player_level = (short)Deserialize(ref stream, player_level);
		name = (char[])Deserialize(ref stream, name);
		level = (short)Deserialize(ref stream, level);
		hero_key = (int)Deserialize(ref stream, hero_key);
		hero_no = (ulong)Deserialize(ref stream, hero_no);
	}
}


public class DeathMatchPlayerResult : DeathMatchPlayer
{
	public int		old_rating;	//1. number(= party_rating(before calc value))
	public int		new_rating;	//1. number(= party_rating(after calc value))

	public DeathMatchPlayerResult()
	{
	}
	
	/// <summary>
	/// Base fields go first, so a result record is a full player record followed by old_rating and
	/// then new_rating.
	/// </summary>
	public override void Serialize(ref fcByteStream stream)
	{
		base.Serialize(ref stream);
		Serialize(ref stream, old_rating);
		Serialize(ref stream, new_rating);
	}
	
	public override void Deserialize(ref fcByteStream stream)
	{
		base.Deserialize(ref stream);
		old_rating = (int)Deserialize(ref stream, old_rating);
		new_rating = (int)Deserialize(ref stream, new_rating);
	}
}
