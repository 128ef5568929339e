/*
 * Plays the damage animation on entry; with no Update, it stays until the controller changes
 * state.
 */
using UnityEngine;

public class fcAIStateDamage : fcAIState
{
    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.Damage;
    }

    public override void Start()
    {
        _character.Play( "Damage", string.Empty, 1, 0.2f );
    }
}
