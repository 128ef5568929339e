/*
 * Extends PartyPlayerInfo with a name, two levels, hero_key, elo and battle_point, and overrides
 * both stream methods. The base class's fields go into the stream first and these follow in one
 * fixed sequence.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

public class DeathMatchPartyPlayerInfo : PartyPlayerInfo
{
	public short player_level;
	public int level;
	public int hero_key;
	public int elo;
	public int battle_point;
    public char[] name = new char[17];

	public override void Serialize(ref fcByteStream stream)
	{
		// The base part is written first because Deserialize reads it first; the two methods must
		// mirror each other exactly.
		base.Serialize(ref stream);
        // name is written ahead of player_level even though it is declared last, and Deserialize
        // reads it in the same place.
        Serialize(ref stream, this.name);
        Serialize(ref stream, this.player_level);
		Serialize(ref stream, this.level);
		Serialize(ref stream, this.hero_key);
		Serialize(ref stream, this.elo);
		Serialize(ref stream, this.battle_point);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		base.Deserialize(ref stream);
        this.name = (char[])Deserialize(ref stream, this.name);
        this.player_level = (short)Deserialize(ref stream, this.player_level);
		this.level = (int)Deserialize(ref stream, this.level);
		this.hero_key = (int)Deserialize(ref stream, this.hero_key);
		this.elo = (int)Deserialize(ref stream, this.elo);
		this.battle_point = (int)Deserialize(ref stream, this.battle_point);
	}
}
