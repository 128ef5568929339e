/*
 * Shrinks and dims a glow plane as the player hero gets closer, measured horizontally from the
 * plane's position when it started. Start stores that position and the scale, then disables Update
 * until OnBecameVisible turns it back on.
 */
using UnityEngine;

public class fcGlowPlane : MonoBehaviour {

	public	float _min_glow = 0.2f;
	public	float _max_glow = 0.5f;
	public	Color _glow_color = Color.white;

	private Vector3 _pos;
	private Vector3 _scale;
	private Material _mat;

	//=================================================================
	private static int _color_name_id = Shader.PropertyToID("_Color");

	//=================================================================
	void Start() {
		_pos = transform.position;
		_scale = transform.localScale;
		_mat = GetComponent<Renderer>().material;

		enabled = false;
	}
	
	void Update () {
		Vector3 v = _pos - fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject.transform.position;
		// Dropping y makes the distance horizontal only.
		v.y = 0.0f;
		float dis = v.magnitude;

		// At distance 0 the scale is uniform _min_glow; from 1/0.35 ≈ 2.86 units away it reaches
		// the original scale.
		transform.localScale = Vector3.Lerp(Vector3.one * _min_glow, _scale, Mathf.Clamp01(dis * 0.35f));
		
		// Brightness is distance * 0.1 clamped to the min and max glow: with the defaults, 2 units
		// gives 0.2 and 5 or more gives 0.5.
		_mat.SetColor(_color_name_id, _glow_color * Mathf.Clamp(dis * 0.1f, _min_glow, _max_glow));
	}

	//=================================================================
	void OnBecameVisible() {
		enabled = true;
	}
	
	void OnBecameInvisible() {
		enabled = false;
	}
}
