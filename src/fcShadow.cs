/*
 * Keeps a blob shadow under its original parent after Start moves it to the root: each Update
 * places it at the parent's x and z at the root's height, levels it and fades it with height.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class fcShadow : MonoBehaviour 
{
    public static Quaternion _shadow_angle = Quaternion.identity;
    private Transform _parent   = null;
	private Color _color;
	private Vector3 _position	= Vector3.zero;
	private Renderer _renderer	= null;

	public float _alpha_scale	= 1.0f;
	public float _alpha			= 1.0f;
	public float _hide_height	= -0.5f;

	void Start()
	{
		_parent = transform.parent;
		transform.parent = _parent.root;
		
        this.gameObject.layer = fcSingleton<fcLayer>.Instance.p_terrain;

		_renderer = GetComponent<Renderer>();
		_color = GetComponent<Renderer>().material.color;
	}
	
	void Update () 
	{
		// Invisible shadows still follow the unit but skip the colour update.
		if (_parent == null) return;

		transform.up = Vector3.up;

		_position = _parent.transform.position;
		float h_dis = (_position.y - transform.parent.position.y);
	
		if (h_dis < _hide_height)
		{
			_color.a = 0f;
		}
		else
		{
	        // With _alpha_scale 1, a height of 0.3 gives 0.7 times _alpha, reaching zero at height
	        // 1.
	        _color.a = (1.0f - Mathf.Clamp01(h_dis * _alpha_scale)) * _alpha;
		}

		_position.y = transform.parent.position.y;
		if (_renderer.isVisible) _renderer.material.color = _color;
		transform.position = _position;
		
		transform.rotation = _shadow_angle;
	}
}
