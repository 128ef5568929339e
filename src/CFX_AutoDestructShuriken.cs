/*
 * Declares three public flags on a component that requires a ParticleSystem on its GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
    public bool OnlyDeactivate;
    
    
    public bool OnlyUseEffectPool;
    public bool OnlyUseEffectPoolParent;
    
}
