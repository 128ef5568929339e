/*
 * Scrolls the main texture offset by _texture_scroll units per second, pausing while the renderer
 * is off every camera as reported by the visibility callbacks.
 */
using UnityEngine;

public class fcTexture_ScrollUV : MonoBehaviour 
{
    public Vector2 _texture_scroll;
	private Vector2 _texture_offset;
    private bool    _wait_update = false;
	private Renderer _renderer = null;
    void Awake()
	{
		_renderer = GetComponent<Renderer>();
	}

	void Update () 
	{
        if (_wait_update) return;
		_texture_offset += _texture_scroll * Time.deltaTime;
		// Each axis is pulled back by one whole step, so 1.02 becomes 0.02 and the offset stays
		// small.
		if (_texture_offset.x > 1)
			_texture_offset.x -= 1;
		else if (_texture_offset.x < -1)
			_texture_offset.x += 1;
		
		if (_texture_offset.y > 1)
			_texture_offset.y -= 1;
		else if (_texture_offset.y < -1)
			_texture_offset.y += 1;
		
		_renderer.material.SetTextureOffset("_MainTex", _texture_offset);
	}

    void OnBecameVisible()
    {
        _wait_update = false;
    }

    void OnBecameInvisible()
    {
        _wait_update = true; 
    }
}
