/*
 * Holds the shared removal logic. Another player is removed from the party list or queued, while
 * the local player's removal clears all party state and resets the party number to 0.
 */
using UnityEngine;

public class fcGM_Packet_RemovePartyPlayerAck : fcGameMessage
{
	protected ulong _remove_player_no;

	public fcGM_Packet_RemovePartyPlayerAck()
	{
	}

	public void Processing()
	{
		if (this._remove_player_no != fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
		{
			// Away from UI type 60, the number is queued in p_stack_remove_member rather than
			// removed from the list.
			if (fcSingleton<fcUIManager>.Instance.m_iCurUIType != 60)
			{
				fcSingleton<fcPartyManager>.Instance.p_stack_remove_member.Add(this._remove_player_no);
			}
			else
			{
				fcSingleton<fcPartyManager>.Instance.p_party_list.RemovePartyMember(this._remove_player_no, false);
			}
		}
		else
		{
			fcSingleton<fcPartyManager>.Instance.Clear();
			fcSingleton<fcPartyManager>.Instance.p_party_accept_reject_list.Clear();
			fcSingleton<fcPartyManager>.Instance.p_party_invite_account_no.Clear();
			fcSingleton<fcPartyManager>.Instance.p_party_invite_name.Clear();
			fcSingleton<fcPartyManager>.Instance.p_party_info._no = 0L;
		}
	}

	public override bool Update()
	{
		// Subclasses override _Update; the base version does nothing and returns false.
		return this._Update();
	}

	public virtual bool _Update()
	{
		return false;
	}
}
