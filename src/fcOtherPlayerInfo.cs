public class fcOtherPlayerInfo
{
    //! 相手プレイヤーの情報型
    public ulong receiver_player_no;	//!< 行動した人(味方)のプレイヤーNo
    public ulong receiver_hero_no;	    //!< 行動した人(味方)の英雄No
    public short hero_key;				//!< 英雄の種類
    /// <summary>
    /// Fixed 17-char buffer for the name; the array is allocated even before a name is set.
    /// </summary>
    public char[] player_name = new char[17];//!< プレーヤー名
    public short hero_level;			//!< 英雄のレベル
    public short player_level;		    //!< プレイヤーレベル
    public uint nation_code;	        //!<国コード
    public long frame_no;			    //!<フレーム番号
    public long vip_point;			    //!<Vipポイント
    public long guild_no;				//!< (ver1.6.1.0) 所属ギルド番号
    /// <summary>
    /// Same fixed 17-char length as player_name.
    /// </summary>
    public char[] guild_name = new char[17]; //!< (ver1.6.1.0) 所属ギルド名
    /// <summary>
    /// Always four entries describing the guild symbol.
    /// </summary>
    public short[] guild_symbol = new short[4];//!< (ver1.6.1.0) ギルドシンボル
};
