/*
 * Records whether a party member is in battle and, on the party screen, calls FinishBattle for
 * that member.
 */
using UnityEngine;

public class fcGM_Packet_NotifyPartyPlayerBattleAck : fcGameMessage
{
	private ulong _player_no;

	private bool _battle;

	public fcGM_Packet_NotifyPartyPlayerBattleAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyPartyPlayerBattleAck fcPacketNotifyPartyPlayerBattleAck = new fcPacket_NotifyPartyPlayerBattleAck();
		fcPacketNotifyPartyPlayerBattleAck.ByteToPacket(pData);
		this._player_no = fcPacketNotifyPartyPlayerBattleAck.battle_player_no;
		this._battle = fcPacketNotifyPartyPlayerBattleAck.battle;
	}

	public override bool Update()
	{
		// The membership check skips players missing from p_member_info, so an unknown number
		// changes no stored flag.
		if (fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info.ContainsKey(this._player_no))
		{
			fcSingleton<fcPartyManager>.Instance.p_party_info.p_member_info[this._player_no].player_info.battle = this._battle;
		}
		// FinishBattle runs on the party screen whatever the battle flag is, and whether or not
		// the player was found above.
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == 60)
		{
			fcSingleton<fcPartyManager>.Instance.FinishBattle(this._player_no);
		}
		return false;
	}
}
