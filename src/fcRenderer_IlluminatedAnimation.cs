/*
 * Evaluates _curve_exposure at the seconds elapsed since start, times 10, and writes the result to
 * _IlluminatedColorInt on every material just before the object renders.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class fcRenderer_IlluminatedAnimation : MonoBehaviour 
{
	public AnimationCurve _curve_exposure;
	private Renderer _renderer;
	int _illuminated_color_int;
	float _run_time = 0.0f;
	float _value = 0.0f;

	void Awake()
	{
		_renderer = GetComponent<Renderer>();
	}

	void Start () 
	{
		_illuminated_color_int = Shader.PropertyToID("_IlluminatedColorInt");
	}
	
	public void Update () 
	{
		_run_time += Time.deltaTime;
		_value = _curve_exposure.Evaluate(_run_time)*10.0f;
	}

	void OnWillRenderObject() 
	{
		foreach(var mat in _renderer.materials)
		{
			mat.SetFloat(_illuminated_color_int,_value);
		}
	}
}
