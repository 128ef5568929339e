/*
 * Fills one reward row: the step with a trailing period (step 3 shows "3."), the kill count and
 * the coin amount.
 */
using UnityEngine;

public class fcUIM_GuildMatch_Reward_Item : MonoBehaviour {

    public void SetData( fcOtherData.fcGuildMatchHeroKillReward data ) {
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Step_Label", data._step + ".", false );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Kill_Count_Label", fcSingleton<fcGameText>.Instance.GetNumberComma( data._kill ) , false );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Coin_Count_Label", fcSingleton<fcGameText>.Instance.GetNumberComma( data._coin ) , false);
    }
}
