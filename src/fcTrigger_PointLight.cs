/*
 * On trigger, fades the global point light's attenuation and brightness from their current values
 * to this trigger's range and brightness. Only the most recently triggered instance keeps fading.
 */
using UnityEngine;
using System.Collections;

public class fcTrigger_PointLight : fcTrigger
{
    public float _point_light_range = 0.5f;
    public float _point_light_bright = 1f;
    public float _time_scale = 1f;
    private bool _update = false;
    /// <summary>
    /// Static, so it is shared by every instance and names the one whose fade is running.
    /// </summary>
    private static fcTrigger_PointLight _update_point_light = null;

    protected override void Execution()
    {
        // Clearing the previous instance's flag makes its coroutine leave its loop at the next
        // check.
        if (_update_point_light != null) {
            _update_point_light._update = false;
        }
        StartCoroutine(Update_PointLight());
        _update_point_light = this;
    }

    IEnumerator Update_PointLight()
    {
        float start_attenuation = fcIBL.Instance._point_light_attenuation;
        float start_bright = fcIBL.Instance._point_light_bright;
        float d_time = 0f;
        // Progress grows by deltaTime / _time_scale, so the fade lasts about _time_scale seconds.
        // For example, 2 gives about 2 s.
        float s_time = 1f / _time_scale;
        
        _update = true;
        while (d_time < 1f && _update) {
            d_time += Time.deltaTime * s_time;
            d_time = Mathf.Clamp01(d_time);
            fcIBL.Instance._point_light_attenuation = Mathf.Lerp(start_attenuation, _point_light_range, d_time);
            fcIBL.Instance._point_light_bright = Mathf.Lerp(start_bright, _point_light_bright, d_time);
            yield return new WaitForSeconds(0.01f);
        }
        _update = false;
    }
}
