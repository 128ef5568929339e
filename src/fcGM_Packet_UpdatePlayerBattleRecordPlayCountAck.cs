/*
 * Updates only the playable count for one or more missions in the battle record manager, then
 * refreshes the stage UI. The two-argument constructor applies the count for a single mission at
 * once. SetData applies the packet's single play_count to each listed mission key. Update
 * refreshes the stage UI only in the main scene and only if it exists.
 */
using UnityEngine;

/**
 * @brief (*)전투기록 실행 가능 갯수 갱신 응답
 * @ref fcPacket_UpdatePlayerBattleRecordPlayCountAck
*/
public class fcGM_Packet_UpdatePlayerBattleRecordPlayCountAck : fcGameMessage
{
	  //------------------------------------------------------------------------
    public fcGM_Packet_UpdatePlayerBattleRecordPlayCountAck()
    {
    }
    //------------------------------------------------------------------------
		public fcGM_Packet_UpdatePlayerBattleRecordPlayCountAck(int mission_key, int play_count)
		{
				// The count changes during construction, before the message is processed.
				fcSingleton<fcBattleRecordManager>.Instance.UpdateBattleRecordPlayableCount(mission_key, play_count);
		}
		//------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_UpdatePlayerBattleRecordPlayCountAck packet = new fcPacket_UpdatePlayerBattleRecordPlayCountAck();
        packet.ByteToPacket(pData);

				for(int i=0; i<packet.info_count; ++i)
				{
						// Every listed mission gets the same play_count.
						fcSingleton<fcBattleRecordManager>.Instance.UpdateBattleRecordPlayableCount(packet.mission_key[i], packet.play_count);
				}
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
				// Both the main scene and a non-null stage UI are required before UpdateInfo is
				// called.
				if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
				{
						if(fcSingleton<fcUIManager>.Instance.p_stage_ui != null)
						{
								fcSingleton<fcUIManager>.Instance.p_stage_ui.UpdateInfo();
						}
				}
				return false;
    }
    //------------------------------------------------------------------------
}
