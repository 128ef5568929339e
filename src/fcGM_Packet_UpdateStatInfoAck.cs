

/// <summary>
/// Applies a server movement speed and attack speed to the character with _target_uid, then
/// recomputes its animation speed. Values come either from the packet in SetData or from the
/// constructor. Update changes nothing outside the battle scene or when no character has that uid,
/// and it returns false every time.
/// </summary>
public class fcGM_Packet_UpdateStatInfoAck : fcGameMessage
{
	private int _target_uid;
	private float _move_speed;
	private float _attack_speed;

	public fcGM_Packet_UpdateStatInfoAck()
	{
	}

	public fcGM_Packet_UpdateStatInfoAck(int target_uid, float move_speed, float attack_speed)
	{
		_target_uid = target_uid;
		_move_speed = move_speed;
		_attack_speed = attack_speed;
	}

	public override bool p_is_battle_message	{ get { return true; } }

	public override void SetData(byte[] pData)
	{
		fcPacket_UpdateStatInfoAck UpdateStatInfoAck = new fcPacket_UpdateStatInfoAck();
		UpdateStatInfoAck.ByteToPacket(pData);

		_target_uid = UpdateStatInfoAck.target_uid;
		_move_speed = UpdateStatInfoAck.move_speed;
		_attack_speed = UpdateStatInfoAck.attack_speed;
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
		{
			return false;
		}

		fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(_target_uid);
		if (character == null)
		{
			return false;
		}

		character.SetMoveAndAttackSpeed(_move_speed, _attack_speed);
		character.ComputeSpeedAnimation();

		return false;
	}
}
