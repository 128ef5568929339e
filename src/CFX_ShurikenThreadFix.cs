using System.Collections;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour {
    ParticleSystem[] systems;
    
    void OnEnable() {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in systems) {
            // Emission stays off until the next frame, so no system spawns particles early.
            ps.enableEmission = false;
        }
        // Started by name, so it can be stopped by the same name.
        StartCoroutine("WaitFrame");
    }
    
    IEnumerator WaitFrame() {
        //Wait 1 frame before playing so all systems are awaken for sure (so they ignore their delayed Particle Effect options)
        yield return null;
        
        foreach (ParticleSystem ps in systems) {
            
            ps.enableEmission = true;
            // true also plays child systems.
            ps.Play(true);
            
            
            
        }
        
        
        
        
    }
    
}
