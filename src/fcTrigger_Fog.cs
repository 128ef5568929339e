/*
 * When triggered, fades Unity's global fog settings and the main camera background from their
 * current values toward this trigger's targets. A static reference lets a newer trigger stop an
 * older fade, and distances switch to the auto values while fcCameraBattleZoom reports an auto
 * camera.
 */
using UnityEngine;
using System.Collections;
 
public class fcTrigger_Fog : fcTrigger
{
	public Color _fog_color	= Color.white;
	public float _fog_density = 0.01f;
	public float _fog_start;
	public float _fog_end = 300f;
	public float _fog_start_auto = 6f;
	public float _fog_end_auto = 35f;
	public float _time_scale = 1f;
 
	private bool _update;
 
	protected override void Start_Trigger()
	{
		// Disables the whole trigger object when the user's fog quality option is off.
		if(!fcUserConfig.Instance._option_info._game_quality_use_fog)
			gameObject.SetActive(false);
	}
 
	//여러개 놓인 경우 하나의 코루틴만 실행해야 하므로 static
	static fcTrigger_Fog _update_fog = null;
 
	protected override void Execution()
	{
		//기존 코루틴을 멈추고 진행
		if(_update_fog)
			_update_fog._update = false;
		StartCoroutine(Update_Fog());
		_update_fog = this;
	}
 
	IEnumerator Update_Fog()
	{
		Color	start_color		= RenderSettings.fogColor;
		float	start_density	= RenderSettings.fogDensity;
		float	start_start		= RenderSettings.fogStartDistance;
		float	start_end		= RenderSettings.fogEndDistance;
 
		float	d_time	= 0f;
		// _time_scale is the fade length in seconds; for example, 2 gives 0.5 progress per second.
		float	s_time = 1f / _time_scale;
 
		_update = true;
		while(d_time < 1f && _update)
		{
			d_time += Time.deltaTime * s_time;
			d_time = Mathf.Clamp01(d_time);
 
			RenderSettings.fogColor				= Color.Lerp(start_color, _fog_color, d_time);
			RenderSettings.fogDensity			= Mathf.Lerp(start_density, _fog_density, d_time);
			// The camera mode is re-read each step, so switching modes mid-fade changes the
			// distance targets.
			RenderSettings.fogStartDistance		= Mathf.Lerp(start_start	,fcCameraBattleZoom.p_isAuto_cam ? _fog_start_auto	: _fog_start,	d_time);
			RenderSettings.fogEndDistance		= Mathf.Lerp(start_end		,fcCameraBattleZoom.p_isAuto_cam ? _fog_end_auto	: _fog_end,	d_time);
 
			if(Camera.main != null)
				Camera.main.backgroundColor =  RenderSettings.fogColor;
 
			yield return new WaitForSeconds(0.01f);
		}
		_update = false;
	}
}
