/*
 * Reacts to a reward-received notice: SetData reads the reason code as a notify type, and Update
 * shows the quest-complete-check message for the three attendance types.
 */
using UnityEngine;

/**
 * 보상 받음(post 형태)_Ack
 * @since 2015.08.25
 * @version 1.0
 * @see NetWork
 */
public class fcGM_Packet_NotifyRewardReceivedAck : fcGameMessage
{
	#region private var
	private fcE_NOTIFY_TYPE _type;

	#endregion private var
	#region public
	public fcGM_Packet_NotifyRewardReceivedAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyRewardReceivedAck glp = new fcPacket_NotifyRewardReceivedAck();
		glp.ByteToPacket(pData);
		// A reason value that maps to no listed type is kept as is and matches no case in Update,
		// so nothing is shown.
		_type = (fcE_NOTIFY_TYPE)glp.reason_type;
	}

	public override bool Update()
	{
		fcRewardData reward = null;

        switch (_type)
        {
            case fcE_NOTIFY_TYPE.NomalAttend:
			case fcE_NOTIFY_TYPE.NewAttend:
			case fcE_NOTIFY_TYPE.TimeAttend:
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Quest_Complete_Check", fcE_MESSAGE_BOX_TYPE.OK);
                break;
        }
		
		if( reward != null )
			fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(reward);
		
		return false;
	}
	#endregion public

}
