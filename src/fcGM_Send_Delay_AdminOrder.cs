/*
 * Sends an admin command with up to three integer parameters through the admin packet handler,
 * after a delay given at construction.
 */
using UnityEngine;


public class fcGM_Send_Delay_AdminOrder : fcGameMessage
{
    private fcE_ADMIN_COMMAND _admin_type;
    private int _param1;
    private int _param2;
    private int _param3;

    public fcGM_Send_Delay_AdminOrder(float delay_time, fcE_ADMIN_COMMAND admin_type, int param1 = 0, int param2 = 0, int param3 = 0)
    {
        _delay_time = delay_time;

        _admin_type = admin_type;
        _param1 = param1;
        _param2 = param2;
        _param3 = param3;
    }

    /// <summary>
    /// The command is sent once, then the message finishes by returning false.
    /// </summary>
    public override bool Update()
    {
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Admin.Packet_AdminReq(_admin_type, _param1, _param2, _param3);
        return false;
    }
}
