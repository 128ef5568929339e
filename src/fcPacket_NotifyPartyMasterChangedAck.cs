/*
 * Decodes a party master change notice. Unlike most sibling replies it has no tmp1, and it reads
 * player_no, party_no and master_player_no directly after the header.
 */
using System;
using System.CodeDom;

public class fcPacket_NotifyPartyMasterChangedAck : fcPacketBase
{
    public fcPacket_NotifyPartyMasterChangedAck()
	{
		this.type = PacketType.CMSG_NOTIFY_PARTY_MASTER_CHANGED_ACK;
    }

	public void ByteToPacket(byte[] data)
	{
        fcByteStream byteStream = new fcByteStream(data);
        Deserialize(ref byteStream); // for packet header
        player_no = (UInt64)Deserialize(ref byteStream, player_no);
        party_no = (UInt64)Deserialize(ref byteStream, party_no);
        master_player_no = (UInt64)Deserialize(ref byteStream, master_player_no);
    }

    public UInt64 player_no;
    public UInt64 party_no;
    public UInt64 master_player_no;
};
