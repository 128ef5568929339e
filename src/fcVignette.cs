/*
 * Disables this component at start unless image effects are supported, the vignette option is on
 * and graphics quality is High.
 */
using UnityEngine;

public class fcVignette : MonoBehaviour
{
    void Start()
    {
        if (!SystemInfo.supportsImageEffects || !fcIBL.Instance._use_vignette || fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base != fcE_GRAPHIC_QUALITY.High)
            enabled = false;
    }
}
