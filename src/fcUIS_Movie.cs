/*
 * Moves to the S_CheckVersion UI one second after the scene opens, or at once when BG is clicked.
 * Closing the scene cancels the timed switch.
 */
using UnityEngine;

public class fcUIS_Movie : fcUIScene {
    private const string _bg = "BG";

    private void Awake() {
        fcUIEventButton.EventClick(base.gameObject, _bg, fcE_SOUND_TYPE.Button);
    }

    public override void _ChangeScene(int iPartType) {
        base.Invoke("NextScene", 1f);
    }

    public override void _CloseScene() {
        base.CancelInvoke("NextScene");
    }

    private void Event_Click(string obj_name) {
        if (obj_name == _bg) {
            this.NextScene();
        }
    }

    private void NextScene() {
        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.S_CheckVersion);
    }
}
