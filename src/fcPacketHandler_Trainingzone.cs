/*
 * Sends training-zone requests and maps its three acknowledgement types to new messages, each
 * marked with _hide_indicator true. Hero info is sent in batches of up to ten entries per packet,
 * with is_start and is_end marking the ends of the sequence. Adding a monster is gated by scene, a
 * data-table check and a cap on live monsters, and shows a message box when the cap is reached.
 */
using System.Collections.Generic;

public class fcPacketHandler_Trainingzone : fcPacketHandler
{
	public fcPacketHandler_Trainingzone()
	{
	}

	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		switch (eType)
		{
			case fcPacketType.Packet_EnterTrainingzoneAck:
			{
				fcGameMessage = new fcGM_Packet_EnterTrainingzoneAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_SetTrainingzoneHostUidAck:
			{
				fcGameMessage = new fcGM_Packet_SetTrainingzoneHostUidAck();
				flag = true;
				break;
			}
			case fcPacketType.Packet_SetTrainingzoneHeroInfoAck:
			{
				fcGameMessage = new fcGM_Packet_SetTrainingzoneHeroInfoAck();
				flag = true;
				break;
			}
		}
		if (fcGameMessage != null)
		{
			fcGameMessage._hide_indicator = flag;
		}
		return fcGameMessage;
	}

	public void Packet_EnterTrainingzoneReq(ulong sender_player_no)
	{
		fcPacket_EnterTrainingzoneReq _fcPacketEnterTrainingzoneReq = new fcPacket_EnterTrainingzoneReq();
		_fcPacketEnterTrainingzoneReq.sender_player_no = sender_player_no;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketEnterTrainingzoneReq.PacketToByte(), true, 10f);
	}

	/// <summary>
	/// Reuses one packet, resetting info_count after each send. is_start is true only on the first
	/// packet and only when send_all_info is true; is_end is true on the packet holding the last
	/// entry. With 23 entries: 10 (start), 10 (neither), then 3 sent after the loop (end). With
	/// exactly 10, the single packet is both start and end and nothing is left over. An empty list
	/// sends nothing.
	/// </summary>
	public void Packet_SetTrainingzoneHeroInfoReq(List<TrainingzoneHeroInfoData> info_list, int kill_count, bool send_all_info = true)
	{
		int num = 0;
		fcPacket_SetTrainingzoneHeroInfoReq _fcPacketSetTrainingzoneHeroInfoReq = new fcPacket_SetTrainingzoneHeroInfoReq();
		_fcPacketSetTrainingzoneHeroInfoReq.kill_count = kill_count;
		_fcPacketSetTrainingzoneHeroInfoReq.info_count = 0;
		for (int i = 0; i < info_list.Count; i++)
		{
			_fcPacketSetTrainingzoneHeroInfoReq.info_list[(int)_fcPacketSetTrainingzoneHeroInfoReq.info_count] = info_list[i];
			_fcPacketSetTrainingzoneHeroInfoReq.info_count++;
			// The size is checked after adding, so a full packet goes out before the next entry is
			// written at index 0.
			if (_fcPacketSetTrainingzoneHeroInfoReq.info_count >= 10)
			{
				if (!send_all_info || num != 0)
				{
					_fcPacketSetTrainingzoneHeroInfoReq.is_start = false;
				}
				else
				{
					_fcPacketSetTrainingzoneHeroInfoReq.is_start = true;
				}
				if (i != info_list.Count - 1)
				{
					_fcPacketSetTrainingzoneHeroInfoReq.is_end = false;
				}
				else
				{
					_fcPacketSetTrainingzoneHeroInfoReq.is_end = true;
				}
				fcSingleton<fcNetManager>.Instance.Send(_fcPacketSetTrainingzoneHeroInfoReq.PacketToByte(), false, 10f);
				_fcPacketSetTrainingzoneHeroInfoReq.info_count = 0;
				num++;
			}
		}
		if (_fcPacketSetTrainingzoneHeroInfoReq.info_count > 0)
		{
			if (!send_all_info || num != 0)
			{
				_fcPacketSetTrainingzoneHeroInfoReq.is_start = false;
			}
			else
			{
				_fcPacketSetTrainingzoneHeroInfoReq.is_start = true;
			}
			_fcPacketSetTrainingzoneHeroInfoReq.is_end = true;
			fcSingleton<fcNetManager>.Instance.Send(_fcPacketSetTrainingzoneHeroInfoReq.PacketToByte(), false, 10f);
		}
	}

	/// <summary>
	/// Returns silently unless the current scene is BattleScene and fcDataManager lists monster_key
	/// as a training-zone monster.
	/// </summary>
	public void Packet_AddMonsterTrainingzoneReq(int monster_key)
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
		{
			return;
		}
		if (!fcSingleton<fcDataManager>.Instance._other_data.IsTrainingZoneMonsterList(monster_key))
		{
			return;
		}
		// Counts characters that are alive and have team_id 1; with a cap of 5 and five such
		// characters, the message box shows and no request is sent.
		int num = 0;
		foreach (fcCharacter value in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
		{
			if (!value.p_live || value.p_team_id != 1)
			{
				continue;
			}
			num++;
		}
		if (num >= fcSingleton<fcDataManager>.Instance._other_data._max_trainingzone_monster_count)
		{
			((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_TrainingZone_Error_MaxMonsterCount", fcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}
		fcPacket_AddMonsterTrainingzoneReq _fcPacketAddMonsterTrainingzoneReq = new fcPacket_AddMonsterTrainingzoneReq();
		_fcPacketAddMonsterTrainingzoneReq.monster_key = monster_key;
		fcSingleton<fcNetManager>.Instance.Send(_fcPacketAddMonsterTrainingzoneReq.PacketToByte(), false, 10f);
	}
}
