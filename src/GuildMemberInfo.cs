/*
 * Describes one guild member: account and player numbers, level, name, leader hero number, level
 * and key, grade, login state, logout time, nation_code, guild_point_accumulate, vip_point and
 * frame_no. Serialize and Deserialize move all fourteen fields through fcByteStream in declaration
 * order. That shared sequence is what keeps writer and reader aligned, so any field added, removed
 * or retyped in one method has to be matched at the same position in the other.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

public class GuildMemberInfo : fcSerializedObject
{
    public ulong account_no;
    public ulong player_no;
    public short player_level;
    /// <summary>
    /// Starts as a 17-element array; Deserialize replaces it with the array the helper returns.
    /// </summary>
    public char[] name = new char[17];
    public ulong leader_hero_no;
    public short leader_hero_level;
    public short leader_hero_key;
    public byte grade;
    public bool login;
    public long logout_time_seconds;
    public uint nation_code;
    public int guild_point_accumulate;
    public ulong vip_point;
    public ulong frame_no;

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, this.account_no);
        Serialize(ref stream, this.player_no);
        Serialize(ref stream, this.player_level);
        Serialize(ref stream, this.name);
        Serialize(ref stream, this.leader_hero_no);
        Serialize(ref stream, this.leader_hero_level);
        Serialize(ref stream, this.leader_hero_key);
        Serialize(ref stream, this.grade);
        // Fields of bool, byte, short, int, long and their unsigned types all go through the same
        // Serialize name, so each field's declared type picks the overload that writes it.
        Serialize(ref stream, this.login);
        Serialize(ref stream, this.logout_time_seconds);
        Serialize(ref stream, this.nation_code);
        Serialize(ref stream, this.guild_point_accumulate);
        Serialize(ref stream, this.vip_point);
        Serialize(ref stream, this.frame_no);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        // Each cast matches the declared type of its field, so retyping a field means changing its
        // cast here as well as its line in Serialize.
        this.account_no = (ulong)Deserialize(ref stream, this.account_no);
        this.player_no = (ulong)Deserialize(ref stream, this.player_no);
        this.player_level = (short)Deserialize(ref stream, this.player_level);
        this.name = (char[])Deserialize(ref stream, this.name);
        this.leader_hero_no = (ulong)Deserialize(ref stream, this.leader_hero_no);
        this.leader_hero_level = (short)Deserialize(ref stream, this.leader_hero_level);
        this.leader_hero_key = (short)Deserialize(ref stream, this.leader_hero_key);
        this.grade = (byte)Deserialize(ref stream, this.grade);
        this.login = (bool)Deserialize(ref stream, this.login);
        this.logout_time_seconds = (long)Deserialize(ref stream, this.logout_time_seconds);
        this.nation_code = (uint)Deserialize(ref stream, this.nation_code);
        this.guild_point_accumulate = (int)Deserialize(ref stream, this.guild_point_accumulate);
        this.vip_point = (ulong)Deserialize(ref stream, this.vip_point);
        this.frame_no = (ulong)Deserialize(ref stream, this.frame_no);
    }

}
