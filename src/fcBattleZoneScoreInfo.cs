#region Using
using UnityEngine;
#endregion

// 대전장 킬수, 골드 정보

#region Class fcBattleZoneScoreInfo
public class fcBattleZoneScoreInfo
{
	public int		_battle_uid;
	public int		_kill;
	public uint		_gold;
}
#endregion
