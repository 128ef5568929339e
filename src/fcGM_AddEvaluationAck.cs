/*
 * Handles the server's reply to posting an evaluation for a skill. On result 0 it builds an
 * Evaluation from the packet's article number and contents, together with the local player's
 * number, name and current level of that skill, then stores it as the board manager's own post and
 * refreshes it. Results 1 and 3 show the already-posted and filtered-post messages, and any other
 * result shows the unknown-error message. All of the work happens in SetData, so Update does
 * nothing and returns false.
 */
using UnityEngine;

/**
 * @brief 스킬 글 쓰기 성공 여부 확인
 */
public class fcGM_AddEvaluationAck : fcGameMessage
{
    //------------------------------------------------------------------------
    public fcGM_AddEvaluationAck()
    {
    }
    //------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_AddEvaluationAck packet = new fcPacket_AddEvaluationAck();
        packet.ByteToPacket(pData);

        if (packet.result == 0)
        {
            // The packet key is looked up among the hero's skills because the evaluation records
            // the level the player has in that skill now.
            fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(packet.key);
            if (skill == null)
            {
                // With no matching skill nothing is stored and no message is shown, so the reply
                // is dropped without notice.
                return;
            }

            Evaluation new_evaluation = new Evaluation(packet.article_no,(long)fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no, fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_name, (short)skill.p_skill_level, fcNetManager.ConvertString(packet.contents), 0);
            // This replaces any earlier own post held by the board manager before UpdateMyPost
            // redraws it.
            fcSingleton<fcBoardManager>.Instance.p_my_board = new_evaluation;

            fcSingleton<fcBoardManager>.Instance.UpdateMyPost(true);
        }
        else if (packet.result == 1)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Board_Already_Post", fcE_MESSAGE_BOX_TYPE.OK);
        }
        else if (packet.result == 3)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Board_Filter_Post", fcE_MESSAGE_BOX_TYPE.OK);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Unknown_Error", fcE_MESSAGE_BOX_TYPE.OK);
        }
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        return false;
    }
}
