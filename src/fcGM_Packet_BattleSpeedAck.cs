
/// <summary>
/// Sets Unity's global time scale from a server speed type while in the battle scene. Stop gives 0,
/// Speed2 gives 2 and Slow10 gives 0.1. Any other type, including the starting Init, leaves the
/// reset value of 1. Update returns false every time.
/// </summary>
public class fcGM_Packet_BattleSpeedAck : fcGameMessage
{
	private fcE_BATTLE_SPEED_TYPE _speed_type = fcE_BATTLE_SPEED_TYPE.Init;

	public fcGM_Packet_BattleSpeedAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_BattleSpeedAck BattleSpeedAck = new fcPacket_BattleSpeedAck();
		BattleSpeedAck.ByteToPacket(pData);

		_speed_type = (fcE_BATTLE_SPEED_TYPE)BattleSpeedAck.speed_type;
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
		{
			return false;
		}

		UnityEngine.Time.timeScale = 1.0f;
		switch (_speed_type)
		{
		case fcE_BATTLE_SPEED_TYPE.Stop:	UnityEngine.Time.timeScale = 0f;	break;
		case fcE_BATTLE_SPEED_TYPE.Speed2:	UnityEngine.Time.timeScale = 2f;	break;
		case fcE_BATTLE_SPEED_TYPE.Slow10:	UnityEngine.Time.timeScale = 0.1f;	break;
		}

		return false;
	}
}
