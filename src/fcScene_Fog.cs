/*
 * Copies its linear fog settings into RenderSettings on Start when the user's quality options
 * enable fog, then deactivates its own GameObject whether or not fog was applied.
 */
using UnityEngine;

public class fcScene_Fog : MonoBehaviour 
{
    public float _fog_start         = 0;
    public Color _fog_color         = Color.white;
    public float _fog_density       = 0.01f;
    public float _fog_end           = 300;
    
    void Start()
    {
        if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_fog)
        {
            RenderSettings.fog = true;
            RenderSettings.fogColor = this._fog_color;
            RenderSettings.fogDensity = this._fog_density;
            RenderSettings.fogStartDistance = this._fog_start;
            RenderSettings.fogEndDistance = this._fog_end;
            RenderSettings.fogMode = FogMode.Linear;
        }
        gameObject.SetActive(false);
    }
}
