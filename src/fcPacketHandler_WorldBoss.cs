/// <summary>
/// Maps three world-boss acknowledgement types to new message objects, setting _hide_indicator true
/// only for the reward ack, and sends the info and reward requests. Both requests carry no fields;
/// the info request passes false and the reward request true as Send's second argument.
/// </summary>
public class fcPacketHandler_WorldBoss : fcPacketHandler
{
	public fcPacketHandler_WorldBoss()
	{
	}

	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		switch (eType)
		{
			case fcPacketType.Packet_GetWorldBossInfoAck:
			{
				fcGameMessage = new fcGM_Packet_GetWorldBossInfoAck();
				break;
			}
			case fcPacketType.Packet_GetPlayerWorldBossInfoAck:
			{
				fcGameMessage = new fcGM_Packet_GetPlayerWorldBossInfoAck();
				break;
			}
			case fcPacketType.Packet_RequestWorldBossRewardAck:
			{
				fcGameMessage = new fcGM_Packet_RequestWorldBossRewardAck();
				flag = true;
				break;
			}
		}
		// An unlisted type leaves the message null, and null is returned.
		if (fcGameMessage != null)
		{
			fcGameMessage._hide_indicator = flag;
		}
		return fcGameMessage;
	}

	public void Packet_GetWorldBossInfoReq()
	{
		fcPacket_GetWorldBossInfoReq _fcPacketGetWorldBossInfoReq = new fcPacket_GetWorldBossInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketGetWorldBossInfoReq.PacketToByte(), false, 10f);
	}

	public void Packet_RequestWorldBossRewardReq()
	{
		fcPacket_RequestWorldBossRewardReq _fcPacketRequestWorldBossRewardReq = new fcPacket_RequestWorldBossRewardReq();
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketRequestWorldBossRewardReq.PacketToByte(), true, 10f);
	}
}
