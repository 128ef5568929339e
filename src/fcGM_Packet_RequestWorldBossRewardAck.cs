/*
 * Completes a world-boss reward request: SetData keeps the result code, and Update calls SetReward
 * on the world-boss panel only when the result is 0 and the panel exists, without checking which
 * UI part is current.
 */
using UnityEngine;


public class fcGM_Packet_RequestWorldBossRewardAck : fcGameMessage
{
    #region private var
    private int _result;

    #endregion private var
    #region public
    public fcGM_Packet_RequestWorldBossRewardAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_RequestWorldBossRewardAck packet = new fcPacket_RequestWorldBossRewardAck();
        packet.ByteToPacket(pData);

        _result = packet.result;
    }
    public override bool Update()
    {
        if (_result == 0 && fcSingleton<fcUIManager>.Instance.p_stage_ui.p_world_boss != null)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_world_boss.SetReward();
        }

        return false;
    }
    #endregion public
}
