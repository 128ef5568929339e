/*
 * Shows the sync-error message box as soon as an out-of-sync notice is decoded. None of the
 * packet's fields are read, and Update does nothing.
 */
using UnityEngine;

/**
 * @ref fcPacket_NotifyOutOfSyncAck
*/
public class fcGM_Packet_NotifyOutOfSyncAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_Packet_NotifyOutOfSyncAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_NotifyOutOfSyncAck packet = new fcPacket_NotifyOutOfSyncAck();
        packet.ByteToPacket(pData);
        // The message appears during SetData itself, not in Update.
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_System_SyncErorr", fcE_MESSAGE_BOX_TYPE.OK);
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        return false;
    }
}
