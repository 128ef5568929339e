/*
 * Shows the outcome of a coupon use. SetData stores the packet result as a result_type, and Update
 * picks the game text for the message box from it. Success and five named failures each have their
 * own text. Any other value falls through to a default text.
 */
using UnityEngine;

/**
 * @brief 쿠폰 사용 응답
 * @ref fcPacket_UseCouponAck
*/
public class fcGM_Packet_UseCouponAck : fcGameMessage
{
    /// <summary>
    /// Set only by SetData, so Update needs SetData to run first.
    /// </summary>
    fcPacket_UseCouponAck.result_type _result_type;
    //------------------------------------------------------------------------
    public fcGM_Packet_UseCouponAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_UseCouponAck packet = new fcPacket_UseCouponAck();
        packet.ByteToPacket(pData);
        // The raw result is cast straight to the enum, so numbers with no named member reach the
        // default case.
        _result_type = (fcPacket_UseCouponAck.result_type)packet.result;
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        switch (_result_type)
        {
            case fcPacket_UseCouponAck.result_type.succes:
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Coupon_Succes", fcE_MESSAGE_BOX_TYPE.OK);
                break;

            case fcPacket_UseCouponAck.result_type.coupon_invalid:
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Coupon_Error_1", fcE_MESSAGE_BOX_TYPE.OK);
                break;

            case fcPacket_UseCouponAck.result_type.coupon_expired:
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Coupon_Error_2", fcE_MESSAGE_BOX_TYPE.OK);
                break;

            case fcPacket_UseCouponAck.result_type.coupon_already_used:
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Coupon_Error_3", fcE_MESSAGE_BOX_TYPE.OK);
                break;

            // The text keys do not follow the order of the cases; GT_Coupon_Error_4 is used only
            // as the fallback.
            case fcPacket_UseCouponAck.result_type.tried_invalid_coupon_5_times_more:
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Coupon_Error_5", fcE_MESSAGE_BOX_TYPE.OK);
                break;

            case fcPacket_UseCouponAck.result_type.not_available_world:
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Coupon_Error_7", fcE_MESSAGE_BOX_TYPE.OK);
                break;
            // Any result not listed above, including unnamed values, shows GT_Coupon_Error_4.
            default:
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Coupon_Error_4", fcE_MESSAGE_BOX_TYPE.OK);
                break;


        }
        return false;
    }
    //------------------------------------------------------------------------
}
