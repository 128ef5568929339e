/*
 * Handles a negative acknowledgement, either decoded from a server packet or built locally through
 * the parameter constructor. The message carries an error type, a flag that says whether to show
 * text, and a numeric parameter. Update shows the text as a timed battle notice or a message box,
 * depending on the code range. It then runs follow-ups for a few codes whether or not any text was
 * shown.
 */
using UnityEngine;

public class fcGM_Packet_Nak : fcGameMessage
{
    /// <summary>
    /// None marks an empty acknowledgement, and Update returns at once without showing or sending
    /// anything.
    /// </summary>
    fcE_NAK_TYPE _nak_type = fcE_NAK_TYPE.None;
    bool _show_message = false;
    int _param;

    public fcGM_Packet_Nak() {}

    public fcGM_Packet_Nak(fcPacketType packet_type, fcE_NAK_TYPE nak_type, bool show_message = true, bool disconnect = false, int param = 0)
    {
        _nak_type = nak_type;
        _show_message = show_message;
        _param = param;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_Nak resPacket = new fcPacket_Nak();
        resPacket.ByteToPacket(pData);

        // The server error code is cast straight to the enum, so the enum's numeric values must
        // match the server codes.
        _nak_type = (fcE_NAK_TYPE)resPacket.error_code;
        _show_message = resPacket.show_msg;
        _param = resPacket.param;
    }

    public override bool Update()
    {
        if(_nak_type == fcE_NAK_TYPE.None)
        {
            return false;
        }

        if(_show_message == true)
        {
            // This range test depends on the enum's declaration order. Codes from
            // NotUseSkill_WrongInfo through NotUsePotion_Cooltime appear as a five-second battle
            // notice. If the notify UI is absent, no text appears.
            if(_nak_type >= fcE_NAK_TYPE.NotUseSkill_WrongInfo && _nak_type <= fcE_NAK_TYPE.NotUsePotion_Cooltime)
            {
                if(fcSingleton<fcUIManager>.Instance.p_Notify != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_Notify.AddMessage(fcSingleton<fcGameText>.Instance.GetText("GT_NAK_" + _nak_type.ToString(), true), fcColor._color_Battle_message, 5.0f);
                }
            }
            else
            {
                // The text key comes from the enum name, so StartBattleError looks up
                // "GT_NAK_StartBattleError". "{Value}" is replaced by the parameter, so a
                // parameter of 3 shows "3".
                string strContent = fcSingleton<fcGameText>.Instance.GetText("GT_NAK_" + _nak_type.ToString(), true);
                strContent = strContent.Replace("{Value}", _param.ToString());
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(strContent, fcE_MESSAGE_BOX_TYPE.OK, (fcE_MESSAGE_BOX_CONFIRM_TYPE confirm_type) =>
                    {
                        // Only a StartBattleError confirmed with OK returns to the main UI. Every
                        // other code just closes the box.
                        if(_nak_type == fcE_NAK_TYPE.StartBattleError)
                        {
                            if(confirm_type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
                        }
                    });
            }
        }
    
        // The follow-ups below run even when _show_message is false.
        if(_nak_type == fcE_NAK_TYPE.PartyAlreadyExist)
        {
            if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Raid)
            {
                fcSingleton<fcUIManager>.Instance.MovePrevScene();
            }

            //자기 자신 이미 파티에 존재할때는 파티 삭제
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RemoveRaidPartyPlayerReq();
            // Both the raid and the death match removal requests are sent, whichever party the
            // error concerned.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_RemoveDeathMatchPartyPlayerReq();
        }
        else if(_nak_type >= fcE_NAK_TYPE.NotUseSkill_WrongInfo && _nak_type <= fcE_NAK_TYPE.NotUseSkill_Long_Distance)
        {
            // This narrower skill subrange also hides the skill guide line on the local hero.
            fcSingleton<fcSkillGuideLine>.Instance.Hide(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);
        }

        return false;
    }
}
