/*
 * On a zero result, clears the remaining time of the matching hero and resets the hero selection
 * screen if it exists; any other result leaves everything unchanged. The constructor sets only the
 * hero number and leaves _result at 0, so a message built that way is applied as a success.
 */
using UnityEngine;

public class fcGM_Packet_RestoreHeroAck : fcGameMessage
{
    private ulong _hero_no;
    private int _result;

    public fcGM_Packet_RestoreHeroAck()
    {
    }

    public fcGM_Packet_RestoreHeroAck(ulong hero_no)
    {
        _hero_no = hero_no;
    }
    public override void SetData(byte[] pData)
    {
        fcPacket_RestoreHeroAck packet = new fcPacket_RestoreHeroAck();
        packet.ByteToPacket(pData);

        _hero_no = packet.hero_no;
        _result = packet.result;
    }

    public override bool Update()
    {
        if(_result == 0)
        {
            foreach (fcHeroSimpleInfo info in fcPlayerInfo.Instance.p_hero_list)
            {
                // Only the first hero with this number is updated.
                if (info._no == _hero_no)
                {
                    info._remain_time = 0;
                    break;
                }
            }
            
            if (fcUIManager.Instance.p_select_hero_ui != null)
            {
                fcUIManager.Instance.p_select_hero_ui.ResetScene();
            }
        }

        return false;
    }
}
