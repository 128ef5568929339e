/*
 * Turns the server's answer to a death match reward claim into UI feedback. Result 0 marks the
 * reward in the death match panel, and three known refusals each show their own message. Any other
 * value shows a generic error followed by the code.
 */
using System.Linq;
using UnityEngine;

public class fcGM_Packet_GetDeathMatchRewardAck : fcGameMessage
{
	/// <summary>
	/// _result is copied from the packet's result code.
	/// </summary>
	private fcPacket_GetDeathMatchRewardAck.result_type _result;

	public fcGM_Packet_GetDeathMatchRewardAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetDeathMatchRewardAck fcPacketGetDeathMatchRewardAck = new fcPacket_GetDeathMatchRewardAck();
		fcPacketGetDeathMatchRewardAck.ByteToPacket(pData);
		this._result = (fcPacket_GetDeathMatchRewardAck.result_type)fcPacketGetDeathMatchRewardAck.result;
	}

	public override bool Update()
	{
		switch (this._result)
		{
			// Result 0 is the only case that changes the death match panel; it needs the stage UI
			// and its panel to exist.
			case 0:
			{
				fcSingleton<fcUIManager>.Instance.p_stage_ui.p_deathmatch.SetReward();
				break;
			}
			case fcPacket_GetDeathMatchRewardAck.result_type.already_rewarded:
			{
				// SetText fills p_temp_text, which the next call shows, so the two calls must stay
				// in this order.
				fcGameText.SetText("GT_DeathMatch_Reward_Already_Get");
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
				break;
			}
			case fcPacket_GetDeathMatchRewardAck.result_type.processing_season_off:
			{
				fcGameText.SetText("GT_Not_Get_Message");
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
				break;
			}
			case fcPacket_GetDeathMatchRewardAck.result_type.placement_match_not_enough:
			{
				fcGameText.SetText("GT_DeathMatch_Reward_Not_Enough_Match_Count");
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
				break;
			}
			// The enum value is appended in parentheses, and a value with no named member prints
			// as its number, so 7 gives the unknown-error text followed by (7).
			default:
			{
				fcGameText.SetText("GT_Unknown_Error");
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(string.Concat(fcGameText.p_temp_text, "(", this._result.ToString(), ")"), fcE_MESSAGE_BOX_TYPE.OK, null);
				break;
			}
		}
		return false;
	}
}
