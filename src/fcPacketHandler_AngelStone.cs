/*
 * Handles angel stone packets in both directions. FindPaketMessage turns five acknowledgement
 * types into message objects, and any other type returns null. It flags the grade-up, level-up and
 * reinforce replies with _hide_indicator and leaves the list and update replies unflagged. The
 * three request methods each fill one packet and send it with true as the second argument.
 */
using UnityEngine;

public class fcPacketHandler_AngelStone : fcPacketHandler
{
    public fcPacketHandler_AngelStone()
    {
    }

    public override fcGameMessage FindPaketMessage(fcPacketType eType)
    {
        fcGameMessage packet = null;
        // Only the three acks answering the request methods below set this to true.
        bool hide_indicator = false;

        switch (eType)
        {
            case fcPacketType.Packet_AngelStoneListAck:
                packet = new fcGM_Packet_AngelStoneListAck();                
                break;
            case fcPacketType.Packet_AngelStoneUpdateAck:
                packet = new fcGM_Packet_AngelStoneUpdateAck();
                break;
            case fcPacketType.Packet_AngelStoneGradeUpAck:
                packet = new fcGM_Packet_AngelStoneGradeUpAck();
                hide_indicator = true;
                break;
            case fcPacketType.Packet_AngelStoneLevelUpAck:
                packet = new fcGM_Packet_AngelStoneLevelUpAck();
                hide_indicator = true;
                break;
            case fcPacketType.Packet_AngelStoneReinforceAck:
                packet = new fcGM_Packet_AngelStoneReinforceAck();
                hide_indicator = true;
                break;
        }
        
        // Skipped for unlisted types, which come back as null.
        if (packet != null)
        {
            packet._hide_indicator = hide_indicator;
        }
        
        return packet;
    }

    //  Business Logic
    public void Packet_AngelStoneGradeUpReq (int skill_key)
    {
        // The reply to this request, Packet_AngelStoneGradeUpAck, is one that FindPaketMessage
        // flags to hide the indicator.
        fcPacket_AngelStoneGradeUpReq packet = new fcPacket_AngelStoneGradeUpReq();
        packet.skill_key = skill_key;

        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte(), true, 10);
    }
    public void Packet_AngelStoneLevelUpReq (int skill_key, int add_level)
    {
        // add_level is passed through as given; no range check happens here.
        fcPacket_AngelStoneLevelUpReq packet = new fcPacket_AngelStoneLevelUpReq();
        packet.skill_key = skill_key;
        packet.add_level = add_level;

        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte(), true, 10);
    }
    public void Packet_AngelStoneReinforceReq (int skill_key, int add_reinforce_level)
    {
        fcPacket_AngelStoneReinforceReq packet = new fcPacket_AngelStoneReinforceReq();
        packet.skill_key = skill_key;
        packet.add_reinforce_level = add_reinforce_level;

        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte(), true, 10);
    }
}
