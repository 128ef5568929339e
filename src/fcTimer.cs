/*
 * Base for fixed-duration effects: Begin resets the clock and stores the reciprocal duration, and
 * Update reports 0..1 progress to OnUpdate, disabling itself after the finished call.
 */
using UnityEngine;

public abstract class  fcTimer : MonoBehaviour 
{
	protected float _run_time;
	protected float _per_time;
	public static T Begin<T>(GameObject go, float time_value, bool make_new = false) where T : fcTimer
	{
		T comp = go.GetComponent<T>();
		if (comp == null || make_new)
		{
			comp = go.AddComponent<T>();
		}

		comp.enabled = true;
		
		comp._run_time = 0;
		comp._per_time = 1/time_value;
		
		return comp;
	}
	
	void Update () 
	{
		// A zero duration makes _per_time infinite, so the timer finishes on its first frame.
		float factor = float.IsInfinity(_per_time) ? 1 : Mathf.Clamp01(_run_time * _per_time);
		if (factor >= 1)
		{
			enabled = false;
			OnUpdate(1, true);
		}
		else
		{
			OnUpdate(factor, false);
		}

		_run_time += Time.deltaTime;
	}

	protected abstract void OnUpdate(float factor, bool is_finished);
}
