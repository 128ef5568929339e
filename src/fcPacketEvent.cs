/*
 * Packets for in-game events: a request for the active event list, its reply with five
 * EventComposition records, and two server notices. One notice carries a full EventComposition and
 * the other only an event_composition_no. Replies are filled by ByteToPacket, which always reads
 * the fcPacketBase part first.
 */
using System.Net.Sockets;

///////////////////////////////////////////////////
// DO NOT MODIFY BECAUSE WE WILL OVERWRITE IT!!! //
///////////////////////////////////////////////////

public class fcPacket_GetActiveEventsReq:fcPacketBase
{
	public ulong		tmp1;
	public ushort		tmp2;

	public fcPacket_GetActiveEventsReq()
	{
		type = (uint)PACKETID.GET_ACTIVE_EVENTS_REQ;
	}

	public byte[] PacketToByte()
	{
		fcByteStream stream = new fcByteStream();
		Serialize(ref stream);
		Serialize(ref stream, tmp1);
		Serialize(ref stream, tmp2);
		return stream.Data;
	}
}

public class fcPacket_GetActiveEventsAck:fcPacketBase
{
	public ulong		tmp1;
	public bool		start;
	public bool		end;
	public int		event_composition_count;										// 전체 event_composition 배열 크기
	public EventComposition[] event_compositions = new EventComposition[5];			// 이벤트 구성들의 배열

	public fcPacket_GetActiveEventsAck()
	{
		type = (uint)PACKETID.GET_ACTIVE_EVENTS_ACK;
		// Slots are created once here and overwritten in place by each ByteToPacket call. Without
		// them, the Deserialize calls would hit null entries.
		for (int i = 0; i < 5; i++)
			event_compositions[i] = new EventComposition();
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 tmp1 = (ulong)Deserialize(ref stream, tmp1);
		 start = (bool)Deserialize(ref stream, start);
		 end = (bool)Deserialize(ref stream, end);
		 event_composition_count = (int)Deserialize(ref stream, event_composition_count);
		 // The bound is the array length, not event_composition_count, so all five records are
		 // always read. Resizing the array changes how many records are taken from the stream.
		 for (int i = 0; i < event_compositions.Length; i++)
				event_compositions[i].Deserialize(ref stream);
	}
}

// 이벤트 활성화 알림
public class fcPacket_NotifyEventActivatedAck:fcPacketBase
{
	public EventComposition event_composition = new EventComposition();

	public fcPacket_NotifyEventActivatedAck()
	{
		type = (uint)PACKETID.NOTIFY_EVENT_ACTIVATED_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 // No tmp1 follows the base part in this packet; the composition comes straight after it.
		 Deserialize(ref stream);
		 event_composition.Deserialize(ref stream);
	}
}

// 이벤트 비활성화 알림
public class fcPacket_NotifyEventDeactivatedAck:fcPacketBase
{
	public int		event_composition_no;

	public fcPacket_NotifyEventDeactivatedAck()
	{
		type = (uint)PACKETID.NOTIFY_EVENT_DEACTIVATED_ACK;
	}

	public void ByteToPacket(byte[] data)
	{
		 fcByteStream stream = new fcByteStream(data);
		 Deserialize(ref stream);
		 event_composition_no = (int)Deserialize(ref stream, event_composition_no);
	}
}
