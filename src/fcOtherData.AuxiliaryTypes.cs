/*
 * Declares the small records that fcOtherData's loaders fill from table rows and its getters read
 * back. Most are plain public-field holders. fcReinforceCostInfo exposes settable properties,
 * while fcCharacterStateInfo and fcGameTipInfo are fixed at construction and read-only afterwards.
 * Guild match map entries are shared: two kinds of row fill the same object for a map number.
 */
using System.Collections.Generic;

// fcOtherData 의 보조 데이터 클래스
public partial class fcOtherData
{
    // 랭킹 더미데이터 (순위, 캐릭터)
    public partial class fcRankingMatchDummy
    {
        // 이 순위까지 쓰이는 더미
        public int _rank;
        /// <summary>
        /// Must name a Character data row, or AddRankingMatchDummy rejects the row;
        /// GetRankingMatchDummyData builds the fcCharacter from it.
        /// </summary>
        public int _character_key;
        /// <summary>
        /// Becomes the built character's level, and it is also the level passed to
        /// GetBaseBattlePoint.
        /// </summary>
        public int _level;
    }

    // 장비 강화 비용 / 분해 보상
    public class fcReinforceCostInfo
    {
        private fcE_ITEM_GRADE _grade;
        private int _consumable_key;
        private int _consumable_cnt;
        private int _ancient_cnt;
        private int _gold;

        /// <summary>
        /// The properties pass values straight through, with no range or grade checks.
        /// </summary>
        public fcE_ITEM_GRADE p_grade { get { return _grade; } set { _grade = value; } }
        public int p_consumable_key { get { return _consumable_key; } set { _consumable_key = value; } }
        public int p_consumable_cnt { get { return _consumable_cnt; } set { _consumable_cnt = value; } }
        public int p_ancient_cnt { get { return _ancient_cnt; } set { _ancient_cnt = value; } }
        public int p_gold { get { return _gold; } set { _gold = value; } }
    }

    // 캐릭터 상태 정보 (공격, 방어, 난이도)
    public class fcCharacterStateInfo
    {
        /// <summary>
        /// These are set only by the constructor and have no setters, so an instance never changes
        /// after it is built.
        /// </summary>
        private float _attack;
        private float _defence;
        private float _difficulty;

        public fcCharacterStateInfo(float attack, float defence, float difficulty)
        {
            _attack = attack;
            _defence = defence;
            _difficulty = difficulty;
        }

        public float p_attack { get { return _attack; } }
        public float p_defence { get { return _defence; } }
        public float p_difficulty { get { return _difficulty; } }
    }

    // 미션 로딩 팁
    public class fcGameTipInfo
    {
        private int _level;
        private string _text_key;
        private string _prefab_name;
        private fcE_GAME_CONTENTS_TYPE _contents_type;

        /// <summary>
        /// All four values are fixed here; the getters below only read them back.
        /// </summary>
        public fcGameTipInfo(int level, string text_key, string prefab_name, fcE_GAME_CONTENTS_TYPE contents_type)
        {
            _level = level;
            _text_key = text_key;
            _prefab_name = prefab_name;
            _contents_type = contents_type;
        }

        public int p_level { get { return _level; } }
        public string p_text_key { get { return _text_key; } }
        public string p_prefab_name { get { return _prefab_name; } }
        public fcE_GAME_CONTENTS_TYPE p_contents_type { get { return _contents_type; } }
    }

    // 무한던전 단계 보상
    public class fcEndlessDungeonRewardInfo
    {
        public int _step;
        public int _group_key;
    }

    // 길드전 맵 정보
    public class fcGuildMatchMapInfo
    {
        /// <summary>
        /// _no is the map number. _GetGuildMatchMap creates the entry the first time a map is
        /// referenced, so either AddGuildMatchMap or AddGuildMatchMapKeyInfo may run first, and
        /// both fill this same object.
        /// </summary>
        public int _no;
        public int _guildmatch_key;
        public int _guildmatch_battlezone_key;
        public int _min_guild_level;
        /// <summary>
        /// An empty max level column is read as 0 by _ToInt.
        /// </summary>
        public int _max_guild_level;
        /// <summary>
        /// Stays 0 while only the key row has been loaded for a map, and GetGuildMatchUseGuildPoint
        /// returns it as is.
        /// </summary>
        public int _use_guild_point;
    }

    // 길드전 승패 보상 (길드 포인트)
    public class fcGuildMatchReward
    {
        public int _win;
        public int _lose;
    }

    // 길드전 시간 (시간 번호, 시작 시)
    public class fcGuildMatchTime
    {
        /// <summary>
        /// Each pair is (time number, start hour), kept in load order. Repeated time numbers are
        /// kept, and GetGuildMatchTime(world, key) returns the first one.
        /// </summary>
        public List<KeyValuePair<int, int>> _time_list = new List<KeyValuePair<int, int>>();
    }

    // 길드전 스테이지 정보
    public class fcGuildMatchStage
    {
        /// <summary>
        /// Each AddGuildMatchStage row overwrites this value, so the last row loaded wins.
        /// </summary>
        public int _count;
    }

    // 길드전 버프 단계
    public class fcGuildMatchBuff
    {
        /// <summary>
        /// GetGuildMatchBuffInfo takes the largest _step whose _point the given point reaches.
        /// </summary>
        public int _step;
        public int _point;
        public int _attack;
        public int _deffence;
    }

    // 길드전 영웅 처치 보상
    public class fcGuildMatchHeroKillReward
    {
        /// <summary>
        /// Kept in a list per map number, in load order.
        /// </summary>
        public int _step;
        public int _kill;
        public int _coin;
    }

    // 길드전 타워
    public class fcGuildMatchTower
    {
        public int _no;
        /// <summary>
        /// Starts empty and is then replaced by Param2 exactly as read.
        /// </summary>
        public string _tower_name = string.Empty;
    }

    // 각인석 강화 필요 재료 (각인석 타입별 재료 수, 골드)
    public class fcSkillReinforceNeedMaterialInfo
    {
        public int _reinforce_level;
        /// <summary>
        /// One count per skill stone type, indexed by the enum value. The array has
        /// fcE_ITEM_SKILLSTONE_TYPE.Count slots, and any slot the loader does not fill stays 0.
        /// </summary>
        public int[] _material_count = new int[(int)fcE_ITEM_SKILLSTONE_TYPE.Count];
        /// <summary>
        /// Param5 of the row, or 0 when that column is empty.
        /// </summary>
        public int _reinforce_cost;
    }

    // 캐릭터 외형 강화 이펙트
    public class fcCharacterView_ReinforceEffect
    {
    }
}
