/*
 * Dispatches string-unicast replies whose payload is one scalar. The result code splits success
 * (0), receiver offline (1) and cast failure (2), and within each the cast type chooses a guild,
 * party, friend or training-zone action. Depending on the cast, the scalar is used as a guild
 * number, as a group key, as an int passed to party and training calls, or as a ulong.
 */
using UnityEngine;
using System;

public class fcGM_Net_Packet_UnicastScalarAck : fcGameMessage
{
    private ulong _sender_player_no;
    #region ☆ Constructs

    public fcGM_Net_Packet_UnicastScalarAck()
    {

    }

    #endregion

    #region ☆ Methods

    /// <summary>
    /// 메시지 데이터 설정
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_UnicastScalarAck _packetStruct = new fcPacket_UnicastScalarAck();
        _packetStruct.ByteToPacket(pData);

        fcE_COMMUNITY_GROUP_TYPE eGroupType = fcPacketHandler_Community.GetGroupType(_packetStruct.group_type);
        fcE_COMMUNITY_CAST_TYPE eCastType = (fcE_COMMUNITY_CAST_TYPE)_packetStruct.cast_type;
        
        // Any group type other than string unicast is ignored, and result codes outside 0 to 2
        // match no case.
        switch(eGroupType)
        {
            case fcE_COMMUNITY_GROUP_TYPE.STRING_GROUP_UNICAST:
                {
                    //파티
					switch (_packetStruct.result)
					{
						//성공
						case 0:
						{
							switch (eCastType)
							{
								//길드 생성
								case fcE_COMMUNITY_CAST_TYPE.CAST_ADD_GUILD_MEMBER:
								{
									// The scalar is stored as the guild number before the register
									// call, because that call reads the field just set. If the
									// order were swapped, registration would use the old guild
									// number.
									fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no = _packetStruct.scalar;

									//길드 동시 접속 멤버 알림을 위해 그롭 조인
									fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_GUILD,
									fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no, true);
								}
								break;
                                //초대하기
                                case fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_INVITATION:
                                    // For invitations and rejections the scalar is narrowed to int
                                    // before it is passed on with the sender's name.
                                    fcSingleton<fcPartyManager>.Instance.SuccessCastPartyInvitation(_packetStruct.sender_name, (int)_packetStruct.scalar);
                                    break;

                                case fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_ACCEPTANCE:
                                    fcSingleton<fcPartyManager>.Instance.SuccessCastPartyAcceptance(_packetStruct.sender_name, _packetStruct.sender_account_no);
                                    break;

                                case fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REJECTION:
                                    fcSingleton<fcPartyManager>.Instance.SuccessCastPartyRejection(_packetStruct.sender_name, (int)_packetStruct.scalar);
                                    break;
                                //호스트가 파티 플레이어에게 캐릭터 정보 요청
                                case fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_REQUEST_TO_ADD_PLAYER:
                                    // A host's request to add a player passes the scalar converted
                                    // to ulong.
                                    fcSingleton<fcPartyManager>.Instance.SuccessCastPartyRequestToAddPlayer((ulong)_packetStruct.scalar);
                                    break;
                                //파티 실패
                                case fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_FAILED_TO_ACCEPT:
                                    fcSingleton<fcPartyManager>.Instance.SuccessCastPartyFailedToAccept();
                                    break;
                                //상대방이 파티중이라 파티 초대가 불가 할때
                                case fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_NOT_AVAILABLE_PLAYER:
                                    fcSingleton<fcPartyManager>.Instance.SuccessCastPartyNotAvailablePlayer(_packetStruct.sender_name);
                                    break;
								//친구 맺기
								case fcE_COMMUNITY_CAST_TYPE.CAST_FRIEND_ACCEPTED:
								{
									// An accepted friendship registers for the friend scalar group
									// keyed by the scalar, using the two-argument form of the
									// call.
									fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_RegisterToScalarGroupReq(fcE_COMMUNITY_GROUP_TYPE.SCALAR_GROUP_FRIEND, _packetStruct.scalar);
								}
								break;
                                //초대하기 트레이닝 존
                                case fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_INVITATION:
                                {
                                    // A training-zone invitation passes the sender's name and the
                                    // scalar converted to ulong.
                                    fcSingleton<fcTrainingzoneManager>.Instance.SuccessCastInvitation(_packetStruct.sender_name, (ulong)_packetStruct.scalar);
                                }
                                break;

                                case fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_REJECTION:
                                    // A training-zone rejection passes the sender's name and the
                                    // scalar narrowed to int.
                                    fcSingleton<fcTrainingzoneManager>.Instance.SuccessCastRejection(_packetStruct.sender_name, (int)_packetStruct.scalar);
                                    break;
							}

							
						}
						break;
            		    //오프라인
						case 1:
						{
							//오프라인인경우
							switch ((fcE_COMMUNITY_CAST_TYPE)_packetStruct.cast_type)
							{
                                //초대하기
								case fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_INVITATION:
                                    // An offline party invitation is returned to the party manager
                                    // with the receiver's name and account number.
                                    fcSingleton<fcPartyManager>.Instance.ReturningCastPartyInvitation(_packetStruct.receiver_name, _packetStruct.receiver_account_no);
                                    break;
                                //초대하기 트레이닝 존
								case fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_INVITATION:
								{
									//팀원 초대를 완료하였습니다.
									string _message = fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_Invite_Completion");
									// For a training invitation to an offline player, {Name} in
									// the completion text becomes the receiver's converted name.
									// The text is shown for 5 seconds in the battle message
									// colour.
									_message = _message.Replace("{Name}", fcNetManager.ConvertString(_packetStruct.receiver_name));

									fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(_message, fcColor._color_Battle_message, 5f);
								}
                                break;
							}
						}
						break;
                        //그룹 캐스트 실패
						case 2:
						{
							// On cast failure, the party invitation and acceptance cases go to the
							// party manager's error handlers, while a failed training invitation
							// shows a raid system message box.
							switch ((fcE_COMMUNITY_CAST_TYPE)_packetStruct.cast_type)
							{
                                //초대하기
								case fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_INVITATION:
                                    fcSingleton<fcPartyManager>.Instance.ErrorCastPartyInvitation(_packetStruct.receiver_name);
                                    break;
                                //파티 수락 실패
                                case fcE_COMMUNITY_CAST_TYPE.CAST_PARTY_ACCEPTANCE:
                                    fcSingleton<fcPartyManager>.Instance.ErrorCastPartyAccept();
                                    break;
                                //초대하기 트레이닝 존
	                            case fcE_COMMUNITY_CAST_TYPE.CAST_TRAINING_INVITATION:
		                            ((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Raid_System_Message_1"), fcE_MESSAGE_BOX_TYPE.OK);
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

	/// <summary>
	/// Sends a training-zone enter request for the player number held in _sender_player_no.
	/// </summary>
	private void _GoStartTrainingzone()
	{
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Trainingzone.Packet_EnterTrainingzoneReq(_sender_player_no);
	}

    #endregion
}
