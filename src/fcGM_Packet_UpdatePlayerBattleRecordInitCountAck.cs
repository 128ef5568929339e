/*
 * Updates the battle record manager's reset count and playable count for one or more missions,
 * then refreshes the stage UI. The three-argument constructor applies the counts for a single
 * mission at once. SetData applies the packet's single init_count and play_count to every listed
 * mission key. Update refreshes the stage UI whenever it exists, in any scene.
 */
using UnityEngine;

/**
 * @brief (*)전투기록 초기화 갯수 갱신 응답
 * @ref fcPacket_UpdatePlayerBattleRecordInitCountAck
*/
public class fcGM_Packet_UpdatePlayerBattleRecordInitCountAck : fcGameMessage
{
		//------------------------------------------------------------------------
    public fcGM_Packet_UpdatePlayerBattleRecordInitCountAck()
    {
    }
    //------------------------------------------------------------------------
		public fcGM_Packet_UpdatePlayerBattleRecordInitCountAck(int mission_key, int init_count, int play_count)
		{
				// These counts change as soon as the message is constructed, before any Update.
				fcSingleton<fcBattleRecordManager>.Instance.UpdateBattleRecordInitCount(mission_key, init_count);
				fcSingleton<fcBattleRecordManager>.Instance.UpdateBattleRecordPlayableCount(mission_key, play_count);
		}
		//------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_UpdatePlayerBattleRecordInitCountAck packet = new fcPacket_UpdatePlayerBattleRecordInitCountAck();
        packet.ByteToPacket(pData);

				for(int i=0; i<packet.info_count; ++i)
				{
						// The same two counts go to each mission key; for example, keys 3 and 5
						// with an init_count of 1 both get 1.
						fcSingleton<fcBattleRecordManager>.Instance.UpdateBattleRecordInitCount(packet.mission_key[i], packet.init_count);
						fcSingleton<fcBattleRecordManager>.Instance.UpdateBattleRecordPlayableCount(packet.mission_key[i], packet.play_count);
				}
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
				// There is no scene check here; a non-null stage UI is enough for the refresh.
				if(fcSingleton<fcUIManager>.Instance.p_stage_ui != null)
				{
						fcSingleton<fcUIManager>.Instance.p_stage_ui.UpdateInfo();
				}
				return false;
    }
    //------------------------------------------------------------------------
}
