/*
 * On trigger, passes the footprint and foot effect names to the global lighting object.
 */
using UnityEngine;

public class fcTrigger_FootStep : fcTrigger
{
    public string foot_print;
    public string foot_effect;

    protected override void Execution()
    {
        fcIBL.Instance.SetFootStep(foot_print, foot_effect);
    }
}
