/*
 * Starts the whole game, opens the UI manager's message box with a game-text message and an
 * OK/CANCEL callback, and checks the labels that SetUI filled. It then simulates a click on the
 * close button and checks that the callback received CANCEL and the box hid itself. Host.Run
 * advances game time between steps, and GameRun.Stop in the finally block ends the run even when
 * an assertion fails.
 */
using UnityEngine;
using Xunit;

public class NguiTests
{
    [Fact]
    public void MessageBoxButtonClickRunsTheBoxHandlerAndItsLabelsHoldTheGameTexts()
    {
        GameRun.Start();
        try
        {
            Host.Run(0.2f);
            fcUIG_MessageBox box = fcSingleton<fcUIManager>.Instance.p_message_box;
            Assert.True(box != null);
            // Stays null until the box calls the callback, so a missing click handler shows up as
            // a null answer.
            fcE_MESSAGE_BOX_CONFIRM_TYPE? answer = null;
            box.ShowMessageFromGameText("GT_DownLoad_Message_0", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, type => answer = type);
            Host.Run(0.1f);

            // SetUI wrote the message and, through fcUIManager.SetUILabel, the buttons' texts.
            Transform buttons = box.transform.Find("UI/Buttons");
            fcGameText text = fcSingleton<fcGameText>.Instance;
            Assert.Equal(text.GetText("GT_DownLoad_Message_0"), box.transform.Find("UI/Message").GetComponent<UILabel>().text);
            Assert.Equal(text.GetText("GT_Cancel"), buttons.Find("CloseButton/Label").GetComponent<UILabel>().text);
            Assert.NotEqual("", text.GetText("GT_Cancel"));
            // An OK_CANCEL box leaves the single center button hidden.
            Assert.False(buttons.Find("CenterButton").gameObject.activeSelf);

            // UICamera sends OnClick to the button; fcUIEventButton hands it to the box's Event_Click.
            UICamera.SimulateClick(buttons.Find("CloseButton").gameObject);
            // The 0.4 seconds covers the button's delayed click before the answer is read.
            Host.Run(0.4f);
            Assert.Equal(fcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL, answer);
            Assert.False(box.p_is_show);
        }
        finally
        {
            GameRun.Stop();
        }
    }
}
