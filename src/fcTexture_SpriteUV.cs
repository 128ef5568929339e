/*
 * Plays a flipbook from a grid of tiles in the main texture: Start scales it to one tile and
 * derives the frame time, and Update steps frames and shifts the offset.
 */
using UnityEngine;

public class fcTexture_SpriteUV : MonoBehaviour 
{
	public int   _uv_animation_tile_x = 1;
	public int   _uv_animation_tile_y = 1;
	public float _second = 1.0f;
	private Vector2 _uv_tile_size;
	private Vector2 _texture_offset;
	private int _frame_index;
	private float _run_time;
	private float _frames_pers_second;
	private Renderer _renderer = null;

	void Start()
	{
		_renderer = GetComponent<Renderer >();
		_uv_tile_size = new Vector2(1.0f / _uv_animation_tile_x, 1.0f / _uv_animation_tile_y);
		_renderer.material.SetTextureScale("_MainTex", _uv_tile_size);
		// _second spans the whole cycle; 1 second over a 4x2 grid gives 0.125 seconds per frame.
		_frames_pers_second = _second / (_uv_animation_tile_x*_uv_animation_tile_y);
	}

	public void Update()
	{
		_run_time += Time.deltaTime;
		if (_run_time > _frames_pers_second)
		{
			_frame_index++;
			if (_frame_index >= (_uv_animation_tile_x*_uv_animation_tile_y))
			{
				_frame_index =0;
			}
			
			int column = _frame_index/_uv_animation_tile_x;
			int row = _frame_index - _uv_animation_tile_x*column;
			
			// Tiles count from the top since UV y starts at the bottom; frame 5 of a 4x2 grid
			// gives offset (0.25, 0).
			_texture_offset.Set(_uv_tile_size.x*row, 1.0f - _uv_tile_size.y*(column+1));
			
			_renderer.material.SetTextureOffset("_MainTex", _texture_offset);
			
			_run_time =0;
		}
	}
}
