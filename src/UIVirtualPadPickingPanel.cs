using UnityEngine;

public class UIVirtualPadPickingPanel : MonoBehaviour
{
    // 이중 NGUI 처리를 막기 위해서 하는 아이템 및 NPC들이 존재 하지 않는 판넬 처리용
    void OnClick()
    {
        if (fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad == false)
            return;

        // 가상패드가 중복 터치 되었을 경우
        if ( fcSingleton<fcUIManager>.Instance.p_battle_ui.p_virtual_pad._touch_id == UICamera.currentTouchID  )
            return;

        Vector3 pos = UICamera.GetTouch(UICamera.currentTouchID).pos;

        fcSingleton<fcBattleManager>.Instance.ProcessPickingLeft(pos);
    }
}
