/*
 * Uses the count of players waiting for raid help to toggle the helper UI, and ends a pending
 * match search when nobody is waiting.
 */
using UnityEngine;

public class fcGM_Packet_GetNeedsOfHelpRaidAck : fcGameMessage
{
	private int _count;

	public fcGM_Packet_GetNeedsOfHelpRaidAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetNeedsOfHelpRaidAck fcPacketGetNeedsOfHelpRaidAck = new fcPacket_GetNeedsOfHelpRaidAck();
		fcPacketGetNeedsOfHelpRaidAck.ByteToPacket(pData);
		this._count = fcPacketGetNeedsOfHelpRaidAck.waiting_count;
	}

	public override bool Update()
	{
		// The helper UI is on for any count above 0.
		fcSingleton<fcPlayerInfo>.Instance.SetHelperUI((this._count > 0 ? true : false));
		// With a count of 0 while the loading window is open, the player sees a matching-failed
		// message and a cancel is requested.
		if (fcSingleton<fcUIManager>.Instance.p_party_loading != null && fcSingleton<fcUIManager>.Instance.p_party_loading.p_is_active && this._count <= 0)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Matching_Failed", fcE_MESSAGE_BOX_TYPE.OK, null);
			fcSingleton<fcUIManager>.Instance.p_party_loading.RequstCancel();
		}
		return false;
	}
}
