/*
 * Reports why entry to the training zone was refused: SetData keeps the result code, and Update
 * casts it to the entry-result enum and shows a message for two of its values while any other
 * result shows nothing.
 */
using UnityEngine;

/**
 * 트레이닝존 입장 Ack
 * @since 2015.06.02
 * @version 1.0
 * @see NetWork
 */
public class fcGM_Packet_EnterTrainingzoneAck : fcGameMessage {

	private int _result;
	
	#region public
	public fcGM_Packet_EnterTrainingzoneAck() {
		
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_EnterTrainingzoneAck glp = new fcPacket_EnterTrainingzoneAck();
		glp.ByteToPacket(pData);
		_result = glp.result;
	}
	
	public override bool Update()
	{
		fcE_ENTER_TRAININGZONE_RESULT enter = (fcE_ENTER_TRAININGZONE_RESULT)_result;
		
		switch(enter)
		{
			case fcE_ENTER_TRAININGZONE_RESULT.NotFoundPlayer:
				// The text key is built from the enum member's name, for example
				// "GT_TrainingZone_Error_" plus "MaxPlayerCount", so renaming a member changes
				// which text is looked up.
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_TrainingZone_Error_" + fcE_ENTER_TRAININGZONE_RESULT.NotFoundPlayer.ToString(), fcE_MESSAGE_BOX_TYPE.OK);
				break;
			case fcE_ENTER_TRAININGZONE_RESULT.MaxPlayerCount:
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_TrainingZone_Error_" + fcE_ENTER_TRAININGZONE_RESULT.MaxPlayerCount.ToString(), fcE_MESSAGE_BOX_TYPE.OK);
				break;
		}
		
		return false;
	}
	#endregion public
}
