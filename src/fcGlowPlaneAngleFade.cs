/*
 * Scales a glow colour by how directly the main camera looks along the plane's down axis. Update
 * computes the factor and OnWillRenderObject applies it just before rendering.
 */
using UnityEngine;

public class fcGlowPlaneAngleFade : MonoBehaviour {

	Transform	_camera_transform;
	Transform	_cached_transform;
	Renderer	_renderer;
	
	public	Color		_glow_color = Color.grey;
	private float		_dot = 0.5f;

	//=================================================================
	private static int _color_name_id = Shader.PropertyToID("_Color");

	//=================================================================
	void Awake() {
		_renderer = GetComponent<Renderer>();
	}
	
	//=================================================================
	void Start() {
		_camera_transform = Camera.main.transform;
		_cached_transform = transform;
	}

	//=================================================================
	void Update() {
		// Camera looking straight down the plane's −up gives 1.5 * 0.75 = 1.125; dot products of
		// 0.25 or less give 0, hiding the glow.
		_dot = 1.5f * Mathf.Clamp01( Vector3.Dot(_camera_transform.forward, -_cached_transform.up) - 0.25f );
	}

	//=================================================================
	void OnWillRenderObject() {
		// Writes to this renderer's own material instance, so each plane fades independently.
		_renderer.material.SetColor(_color_name_id,  _glow_color * _dot);
	}
}
