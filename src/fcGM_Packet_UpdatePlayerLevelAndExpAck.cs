/*
 * Stores a server-sent account level and exp in the player's base info. Before that, it sets
 * p_wait_exp_ack on the stage skip panel when in the main scene and that panel exists. Unlike the
 * hero level update, it plays no effects and touches no character.
 */
using UnityEngine;

public class fcGM_Packet_UpdatePlayerLevelAndExpAck : fcGameMessage
{
    private int _level;
    private uint _exp;

    public fcGM_Packet_UpdatePlayerLevelAndExpAck()
    {
    }

    public fcGM_Packet_UpdatePlayerLevelAndExpAck(int level, uint exp)
    {
        _level  = level;
        _exp    = exp;
    }
    public override void SetData(byte[] pData)
    {
        fcPacket_UpdatePlayerLevelAndExpAck packet = new fcPacket_UpdatePlayerLevelAndExpAck();
        packet.ByteToPacket(pData);

        _level = packet.level;
        _exp    = packet.exp;
    }

    public override bool Update()
    {
        if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcUIManager.Instance.p_stage_ui != null)
        {
            if (fcUIManager.Instance.p_stage_ui.p_skip != null)
            {
                fcUIManager.Instance.p_stage_ui.p_skip.p_wait_exp_ack = true;
            }
        }
        
        // Written as given; no level-up comparison is made here.
        fcPlayerInfo.Instance.p_base_info.p_level   = _level;
        fcPlayerInfo.Instance.p_base_info.m_exp     = _exp;
        return false;
    }
}
