/*
 * On trigger, spawns the named effect at the chosen marker slot on each effect marker under the
 * player's object. Each spawned effect can be given an angle about the world up axis and a height
 * relative to this trigger.
 */
using System;
using UnityEngine;

public class fcTrigger_AttachEffect : fcTrigger
{
    public fcEffectMarker.eMarkingPosition _maker_position = fcEffectMarker.eMarkingPosition.eNone;
    public string _maker_effect;
    public bool _use_angle = false;
    public float _effect_angle = 0f;
    public bool _use_height = false;
    public float _effect_height;

    protected override void Execution()
    {
        // Does nothing without a player, an effect name or a marker slot.
        if (_inside_object == null || String.IsNullOrEmpty(_maker_effect) || _maker_position == fcEffectMarker.eMarkingPosition.eNone) {
            return;
        }
        Quaternion quat = Quaternion.AngleAxis(_effect_angle, Vector3.up);

        fcEffectMarker[] effect_marker = _inside_object.GetComponentsInChildren<fcEffectMarker>();
        foreach (fcEffectMarker marker in effect_marker) {
		    var effect = marker.ExecuteEffectMarker((int)_maker_position, _maker_effect);
		    if(effect) {
		        if(_use_angle) { effect.transform.rotation = quat; }
		        if(_use_height) { 
		            // Keeps the marker's x and z but measures height from this trigger's y, for
		            // example trigger y 2 and _effect_height 0.5 gives y 2.5.
		            effect.transform.position = new Vector3(marker.transform.position.x, transform.position.y + _effect_height, marker.transform.position.z);
		        }
		    }
        }
    }
}
