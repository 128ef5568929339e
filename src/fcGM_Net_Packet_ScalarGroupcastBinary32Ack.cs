using UnityEngine;

public class fcGM_Net_Packet_ScalarGroupcastBinary32Ack : fcGameMessage
{
    #region ☆ Constructs

    public fcGM_Net_Packet_ScalarGroupcastBinary32Ack()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        // The packet is decoded but no field is read, so this message has no effect beyond
        // parsing.
        fcPacket_ScalarGroupcastBinary32Ack _packetStruct = new fcPacket_ScalarGroupcastBinary32Ack();
        _packetStruct.ByteToPacket(pData);
    }

    /// <summary>
    /// 실제 로직이 실행 되는 부분
    /// </summary>
    public override bool Update()
    {
        // Returning false means Update does no per-frame work; all handling happens in SetData.
        return false;
    }

    #endregion
}
