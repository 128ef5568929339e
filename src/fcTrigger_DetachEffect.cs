/*
 * On trigger, asks each effect marker under the player's object to remove the named effect at the
 * chosen slot, after the same guards as the attach trigger.
 */
using System;
using UnityEngine;

public class fcTrigger_DetachEffect : fcTrigger
{
    public fcEffectMarker.eMarkingPosition _maker_position = fcEffectMarker.eMarkingPosition.eNone;
    public string _maker_effect;

    protected override void Execution()
    {
        if(_inside_object == null || String.IsNullOrEmpty(_maker_effect) || _maker_position == fcEffectMarker.eMarkingPosition.eNone) {
            return;
        }

        fcEffectMarker[] effect_marker = _inside_object.GetComponentsInChildren<fcEffectMarker>();
        foreach (fcEffectMarker marker in effect_marker) {
            marker.DestroyEffectMarker((int)_maker_position, _maker_effect);
        }
    }
}
