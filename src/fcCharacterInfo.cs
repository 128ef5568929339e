/// <summary>
/// Holds a character's battle data, filled by Set from a network CharacterBattleInfo. Set looks up
/// the character data by key and converts the name, takes experience from the local player hero
/// rather than from the info, and reads max experience from level data. Copy returns a shallow
/// clone, so the clone shares the same _data_character reference.
/// </summary>
public class fcCharacterInfo
{
    public ulong _serial_no = 0;
    public int _battle_uid = 0;
    public int _team_id = 0;

    public fcDataInfoCharacter _data_character = null;

    public int _hp = 1;
    public int _mana = 0;
    public int _level = 1;
    public string _name = string.Empty;

    public uint _exp = 0;
    public uint _max_exp = 0;
    public uint _max_inven_slot = 0;

	public fcE_CREATE_CHARACTER_TYPE _create_type = fcE_CREATE_CHARACTER_TYPE.None;

	public fcCharacterInfo Copy()
	{
		return (fcCharacterInfo)this.MemberwiseClone();
	}

	public void Set(CharacterBattleInfo info)
	{
        _serial_no = info.hero_no;
		_battle_uid = info.battle_id;
        _data_character = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(info.character_key, fcE_DATAINFO_TYPE.Character);
		_team_id = info.team_id;
		_hp = info.hp;
		_mana = info.mana;
		_level = info.level;
		_name = fcNetManager.ConvertString(info.name) ;
        _exp = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_exp;
        _max_exp = fcSingleton<fcDataManager>.Instance.GetCharacterMaxExp(_level);
		_create_type = (fcE_CREATE_CHARACTER_TYPE)info.create_type;
	}
}
