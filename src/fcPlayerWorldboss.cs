public class fcPlayerWorldboss
{
    public int _all_rank = 0;																//ワールドボス 全体ダメージ順位
    public int _all_point = 0;																//ワールドボス 全体ダメージ
    public int _all_participant = 0;														//ワールドボス 全体ダメージ順 現在最大参加人数

    public int _before_all_rank = 0;														//ワールドボス 前回の全体ダメージ順位
    public int _before_all_participant = 0;												//ワールドボス 前回戦闘人数

    public int _worldboss_remain_time = 0;
    public ulong _remain_time_second = 0;
    public PlayerWorldBossInfo _player_worldboss_info = new PlayerWorldBossInfo();			//プレイヤーの各World Boss戦情報
    /// <summary>
    /// The array starts with five null slots, one per boss route, and each element stays null until
    /// assigned.
    /// </summary>
    public WorldBossInfo[] _boss_info = new WorldBossInfo[5];	//World Bossの各路討伐情報
    /// <summary>
    /// Defaults to true, so before any update the rank reward reads as already collected.
    /// </summary>
    public bool _is_get_rank_reward = true;
}; //public class fcPlayerWorldboss {
