/*
 * Data holders nested in fcOtherData for special game data: ranking dummy loadouts, ranking reset
 * times, time-limited content windows, daily stamina grants and quick menu entries. The members
 * declared here are public fields only, with no behavior.
 */
using UnityEngine;
using System.Collections.Generic;

/* *
 * 프로모션 등 특수 데이터
 * 
 */
public partial class fcOtherData
{
    // 랭킹 더미데이터
    public partial class fcRankingMatchDummy
    {
        /// <summary>
        /// The lists start empty rather than null, so callers can add to them directly.
        /// </summary>
        public List<fcDataInfoItem> _equips = new List<fcDataInfoItem>();
        public List<fcDataInfoItem> _artifacts = new List<fcDataInfoItem>();
        public List<fcDataInfoSkill> _skills = new List<fcDataInfoSkill>();
    }

    // 랭킹 리셋 시간
    public class fcRankingResetTime
    {
        public fcE_RANKING_TYPE _type;
        public fcE_TIME_TYPE _reset_type;
        public int _time;
    }

    // 시간 제한 콘텐츠 정보
    public class fcTimeContentsInfo
    {
        public fcE_RANKING_TYPE _type;
        public fcE_TIME_TYPE _time_type;
        public int _end_time;
        public int _calculation_time;
        public int _start_time;
    }

    public class fcDailyStaminaTime
    {
        public int _receive_time;
        public int _add_stamina;
        public int _restrict_time;
    }

    public class fcQuickMenuInfo
    {
        /// <summary>
        /// Entries default to index 0, an empty name and map key 0 until they are filled in.
        /// </summary>
        public int _index = 0;

        public string _name = string.Empty;

        public int _map_key = 0;
    }
}
