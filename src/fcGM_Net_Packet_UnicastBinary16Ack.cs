/*
 * Dispatches a unicast reply with a small binary payload about death-match invitations to the
 * party manager. Only the string unicast group is handled. The result code chooses between success
 * (0), receiver offline (1) and failure (2), and within each the cast type picks the
 * fcPartyManager call.
 */
using UnityEngine;

public class fcGM_Net_Packet_UnicastBinary16Ack : fcGameMessage
{
    #region ☆ Constructs

    public fcGM_Net_Packet_UnicastBinary16Ack()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_UnicastBinary16Ack _packetStruct = new fcPacket_UnicastBinary16Ack();
        _packetStruct.ByteToPacket(pData);

        fcE_COMMUNITY_GROUP_TYPE eGroupType = fcPacketHandler_Community.GetGroupType(_packetStruct.group_type);
        fcE_COMMUNITY_CAST_TYPE eCastType = (fcE_COMMUNITY_CAST_TYPE)_packetStruct.cast_type;

        // Any group type other than string unicast is ignored.
        switch (eGroupType)
        {
            case fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_UNICAST:
                {
					switch (_packetStruct.result)
					{
						// Only the success branch deserializes the payload into fcDeathMatchInfo.
						// The other results use header fields such as the receiver's name and
						// account number.
						case 0:
						{
							fcDeathMatchInfo _info = new fcDeathMatchInfo();
							fcByteStream _byteStream = new fcByteStream(_packetStruct.binary);
							_info.Deserialize(ref _byteStream);

							switch (eCastType)
							{
								case fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_INVITATION:
									// An invitation passes the map key and mode. An acceptance
									// passes the sender's account number and mode. A request to
									// add a player passes the map key cast to ulong.
									fcSingleton<fcPartyManager>.Instance.SuccessCastDeathMatchInvitation(_packetStruct.sender_name, _info.map_key, _info.mode);
									break;
								case fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_ACCEPTANCE:
									fcSingleton<fcPartyManager>.Instance.SuccessCastDeathMatchAcceptance(_packetStruct.sender_name, _packetStruct.sender_account_no, _info.mode);
									break;
								case fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_REQUEST_TO_ADD_PLAYER:
									fcSingleton<fcPartyManager>.Instance.SuccessCastDeathMatchRequestToAddPlayer((ulong)_info.map_key);
									break;
							}


						}
						break;
						//오프라인
						case 1:
						{
							// An offline result for a death-match invitation reuses the party
							// invitation return handler with the receiver's name and account
							// number.
							switch ((fcE_COMMUNITY_CAST_TYPE)_packetStruct.cast_type)
							{
								case fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_INVITATION:
									fcSingleton<fcPartyManager>.Instance.ReturningCastPartyInvitation(_packetStruct.receiver_name, _packetStruct.receiver_account_no);
									break;
							}
						}
						break;
						// On failure, invitation and acceptance go to the party manager's error
						// handlers. Result codes other than 0, 1 and 2 match no case and do
						// nothing.
						case 2:
						{
							switch (eCastType)
							{
								//초대하기
								case fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_INVITATION:
									fcSingleton<fcPartyManager>.Instance.ErrorCastPartyInvitation(_packetStruct.receiver_name);
									break;
								//수락하기
								case fcE_COMMUNITY_CAST_TYPE.CAST_DEATH_MATCH_ACCEPTANCE:
									fcSingleton<fcPartyManager>.Instance.ErrorCastPartyAccept();
									break;
							}
                           
						}
						break;
					}
                }
                break;
        }
    }

    /// <summary>
    /// 실제 로직이 실행 되는 부분
    /// </summary>
    public override bool Update()
    {
        return false;
    }

    #endregion
}
