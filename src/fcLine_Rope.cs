/*
 * Drives a rope shader on top of fcLine: Update builds a damping value that rises when the rope is
 * pulled quickly and decays otherwise, and OnWillRenderObject passes tiling and wobble intensity
 * to the material.
 */
using UnityEngine;

public class fcLine_Rope : fcLine 
{
	static int _id_rope_int = Shader.PropertyToID("_RopeInt");

	private MeshRenderer	_renderer 			= null;
	private float			_invert_scale		= 0;
	private float			_damping			= 0;
	private float			_pre_distance		= 0;
	private float			_rope_intensity		= 0;
	private Vector2 		_scale 				= Vector2.one;
	// Use this for initialization 
	void Start () 
	{
		Init();
		_renderer = base.gameObject.GetComponentInChildren<MeshRenderer>();
		// Multiplying z scale by this inverse yields the distance itself, so the tiling y tracks
		// rope length; scale 2 and distance 3 give z 6 and tiling 3.
		_invert_scale = 1.0f / _local_scale.z;
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdatePoint();

		float dis = _distance - _pre_distance;
		if (_distance > 3.0f && dis > 0.1f)
		{
			_damping += _distance * Time.deltaTime * 10.0f;
			_damping = Mathf.Clamp01(_damping);
		}
		else if (dis < -0.1f)
		{
			_damping -= _damping * 0.1f;
		}

		_scale.Set(1, _transform.localScale.z * _invert_scale);

		_rope_intensity = (Mathf.PingPong(Time.time * _scale.y * 10, 10) - 5) * _damping;

		_damping -= Time.deltaTime * _damping;
		_pre_distance = _distance;
	}

	void OnWillRenderObject()
	{
		_renderer.material.SetTextureScale("_MainTex", _scale);
		_renderer.material.SetFloat(_id_rope_int, _rope_intensity);
	}
}
